/*
 * Managed wrapper for a Java request-error object that holds a text description. The public
 * constructor turns the managed string into a Java string, builds the Java object from it in two
 * steps and then frees that temporary string. The Description getter calls Java non-virtually and
 * returns the text as a managed string. The internal constructor wraps an error object received
 * from Java.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream.Newapi {
	[global::Android.Runtime.RegisterAttribute ("com/yandex/mobile/ads/instream/newapi/InstreamAdRequestError", DoNotGenerateAcw=true)]
	public sealed class InstreamAdRequestError : global::Java.Lang.Object {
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

		internal InstreamAdRequestError (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		// Generating Constructor, for (1) request creation with type (Ljava/lang/String;)V
		[global::Android.Runtime.RegisterAttribute (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe InstreamAdRequestError (string? description) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java peer is already attached, so construction is skipped.
			if (Handle != IntPtr.Zero)
				return;

			// This Java string is a local reference owned here; the finally block deletes it once
			// construction ends, whether it succeeded or threw.
			global::System.IntPtr native_description = JNIEnv.NewString (description);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_description);
				// The new Java reference must be bound by SetHandle before FinishCreateInstance
				// reuses the same argument array.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_description);
			}
		}
		public unsafe string? Description {
			[global::Android.Runtime.RegisterAttribute ("getDescription", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getDescription.()Ljava/lang/String;";
				// Non-virtual call, matching the sealed Java class.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// A null Java description becomes null; otherwise the text is copied and the local
				// reference released.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Lookup table for the error's Java class, used by the constructor, Description and the
		/// Threshold members.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/instream/newapi/InstreamAdRequestError", typeof (InstreamAdRequestError));
	}
}
