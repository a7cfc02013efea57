/*
 * Exposes a Java loader of rewarded ads to .NET through JNI: each instance wraps a handle to a
 * Java object, and each call looks up the Java constructor or method by its JNI signature string
 * in the shared _members table, passing arguments as raw object handles. A listener is set with
 * SetAdLoadListener and a load is started with LoadAd, and the code here enforces no order between
 * the two. A null argument is passed as IntPtr.Zero, which Java receives as null.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Rewarded {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.rewarded']/class[@name='RewardedAdLoader']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/rewarded/RewardedAdLoader", DoNotGenerateAcw=true)]
	public sealed partial class RewardedAdLoader : global::Java.Lang.Object {
		/// <summary>
		/// Every member below finds the Java class, constructor and methods through this one table,
		/// keyed by the Java class name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/rewarded/RewardedAdLoader", typeof (RewardedAdLoader));

		/// <summary>
		/// Same handle that ThresholdClass returns: the reference to the Java class itself, not to
		/// an instance.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the reference to the handle.
		/// </summary>
		internal RewardedAdLoader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.rewarded']/class[@name='RewardedAdLoader']/constructor[@name='RewardedAdLoader' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe RewardedAdLoader (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Landroid/content/Context;)V";

			// A nonzero Handle means a Java object is already bound, so no second Java instance is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Context derives from Java.Lang.Object, so the cast always works; only the raw
				// handle crosses to Java.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Creation runs in two steps around SetHandle, so this wrapper holds the new
				// handle before FinishCreateInstance completes the constructor call with the same
				// arguments.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Only the handle was passed, so the context wrapper is kept from collection until
				// the Java call has returned.
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.rewarded']/class[@name='RewardedAdLoader']/method[@name='loadAd' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.common.AdRequestConfiguration']]"
		[Register ("loadAd", "(Lcom/yandex/mobile/ads/common/AdRequestConfiguration;)V", "")]
		public unsafe void LoadAd (global::Com.Yandex.Mobile.Ads.Common.AdRequestConfiguration adRequestConfiguration)
		{
			// The id is the Java method name plus its signature: one AdRequestConfiguration
			// parameter and a void (V) return.
			const string __id = "loadAd.(Lcom/yandex/mobile/ads/common/AdRequestConfiguration;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((adRequestConfiguration == null) ? IntPtr.Zero : adRequestConfiguration.Handle);
				// Nonvirtual dispatch calls this exact class's loadAd; the class is sealed, so no
				// override could be skipped.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (adRequestConfiguration);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.rewarded']/class[@name='RewardedAdLoader']/method[@name='setAdLoadListener' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.rewarded.RewardedAdLoadListener']]"
		[Register ("setAdLoadListener", "(Lcom/yandex/mobile/ads/rewarded/RewardedAdLoadListener;)V", "")]
		public unsafe void SetAdLoadListener (global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdLoadListener rewardedAdLoadListener)
		{
			const string __id = "setAdLoadListener.(Lcom/yandex/mobile/ads/rewarded/RewardedAdLoadListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A listener object that does not derive from Java.Lang.Object fails this cast
				// with InvalidCastException before Java is called.
				__args [0] = new JniArgumentValue ((rewardedAdLoadListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) rewardedAdLoadListener).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the listener wrapper alive until the call returns, since Java received
				// only its handle.
				global::System.GC.KeepAlive (rewardedAdLoadListener);
			}
		}
	}
}
