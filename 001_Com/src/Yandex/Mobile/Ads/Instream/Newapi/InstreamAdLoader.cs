/*
 * Managed handle on a sealed Java ad loader: construct it with an Android Context, start a request
 * with LoadInstreamAd and stop it with CancelLoading. The public constructor creates the Java
 * object and binds it to this wrapper; the internal constructor wraps a Java reference that
 * already exists. Both calls go non-virtually through one peer-member table, which fits a sealed
 * class that no subclass can override.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream.Newapi {
	[global::Android.Runtime.RegisterAttribute ("com/yandex/mobile/ads/instream/newapi/InstreamAdLoader", DoNotGenerateAcw=true)]
	public sealed class InstreamAdLoader : global::Java.Lang.Object {
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal InstreamAdLoader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		// Generating Constructor, for (1) request creation with type (Landroid/content/Context;)V
		[global::Android.Runtime.RegisterAttribute (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe InstreamAdLoader (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base was given a zero handle, so a non-zero handle here means a Java peer is
			// already attached and the Java constructor must not run again.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is sent as IntPtr.Zero, which Java sees as null.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// StartCreateInstance returns the new Java reference, and SetHandle must bind it
				// to this wrapper before FinishCreateInstance completes construction with the same
				// arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps the context wrapper reachable until the Java constructor has used its
				// handle.
				global::System.GC.KeepAlive (context);
			}
		}
		[global::Android.Runtime.RegisterAttribute ("cancelLoading", "()V", "")]
		public unsafe void CancelLoading ()
		{
			// Non-virtual call to this Java class's own cancelLoading, with no arguments.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("cancelLoading.()V", this, null);
		}

		[global::Android.Runtime.RegisterAttribute ("loadInstreamAd", "(Lcom/yandex/mobile/ads/instream/InstreamAdRequestConfiguration;)V", "")]
		public unsafe void LoadInstreamAd (global::Com.Yandex.Mobile.Ads.Instream.InstreamAdRequestConfiguration configuration)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null configuration reaches Java as null through IntPtr.Zero.
				__args [0] = new JniArgumentValue ((configuration == null) ? IntPtr.Zero : ((global::Java.Lang.Object) configuration).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("loadInstreamAd.(Lcom/yandex/mobile/ads/instream/InstreamAdRequestConfiguration;)V", this, __args);
			} finally {
				// Keeps the configuration wrapper alive for the duration of the Java call.
				global::System.GC.KeepAlive (configuration);
			}
		}

		/// <summary>
		/// Single lookup table for the loader's Java class, shared by both constructors, both
		/// methods and the Threshold members.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/instream/newapi/InstreamAdLoader", typeof (InstreamAdLoader));
	}
}
