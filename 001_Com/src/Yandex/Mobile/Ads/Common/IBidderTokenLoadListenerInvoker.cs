/*
 * Connects .NET code to a Java object that implements the bidder token load listener, in both
 * directions. When managed code calls OnBidderTokenLoaded or OnBidderTokenFailedToLoad, the string
 * becomes a Java local reference, the matching abstract Java method is invoked on the wrapped
 * object, and the reference is deleted afterwards. Calls coming from Java enter through the n_
 * callbacks. Each callback finds the managed listener for the incoming handle, converts the Java
 * string and calls the interface method. The Get...Handler methods build these callbacks'
 * delegates on first use and cache them in static fields. Every class lookup and method dispatch
 * goes through one shared static peer-members object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Common {
	[global::Android.Runtime.RegisterAttribute ("com/yandex/mobile/ads/common/BidderTokenLoadListener", DoNotGenerateAcw = true)]
	internal class IBidderTokenLoadListenerInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Common.IBidderTokenLoadListener {
		/// <summary>
		/// Class handle of the listener interface, read from the shared peer members.
		/// </summary>
		static nint java_class_ref => _members_com_yandex_mobile_ads_common_BidderTokenLoadListener.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members_com_yandex_mobile_ads_common_BidderTokenLoadListener;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass => _members_com_yandex_mobile_ads_common_BidderTokenLoadListener.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType => _members_com_yandex_mobile_ads_common_BidderTokenLoadListener.ManagedPeerType;

		/// <summary>
		/// Wraps an existing Java handle; transfer decides whether this wrapper takes over the
		/// reference or leaves it with the caller.
		/// </summary>
		public IBidderTokenLoadListenerInvoker (nint handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Null until the first handler request, then reused for all later requests.
		/// </summary>
		static Delegate? cb_onBidderTokenFailedToLoad_OnBidderTokenFailedToLoad_Ljava_lang_String__V;
#pragma warning disable 0169
		static Delegate GetOnBidderTokenFailedToLoad_Ljava_lang_String_Handler ()
		{
			// The delegate is built only on the first call; later calls return the cached
			// instance.
			if (cb_onBidderTokenFailedToLoad_OnBidderTokenFailedToLoad_Ljava_lang_String__V is null)
				cb_onBidderTokenFailedToLoad_OnBidderTokenFailedToLoad_Ljava_lang_String__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnBidderTokenFailedToLoad_Ljava_lang_String_);
			return cb_onBidderTokenFailedToLoad_OnBidderTokenFailedToLoad_Ljava_lang_String__V;
		}

		static void n_OnBidderTokenFailedToLoad_Ljava_lang_String_ (nint jnienv, nint native__this, nint native_failureReason)
		{
			// Both handles are borrowed from the Java caller (DoNotTransfer), so this method
			// releases neither of them.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.IBidderTokenLoadListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var failureReason = JNIEnv.GetString (native_failureReason, JniHandleOwnership.DoNotTransfer)!;
			__this.OnBidderTokenFailedToLoad (failureReason);
		}
#pragma warning restore 0169

		public unsafe void OnBidderTokenFailedToLoad (string? failureReason)
		{
			// Creates a Java local reference that this method owns and must release.
			var native_failureReason = JNIEnv.NewString (failureReason);
			try {
				// One stack slot for the method's single String argument; it is valid only for the
				// duration of this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_failureReason);
				// Dispatches by name and JNI signature to whatever Java class implements the
				// listener behind this handle.
				_members_com_yandex_mobile_ads_common_BidderTokenLoadListener.InstanceMethods.InvokeAbstractVoidMethod ("onBidderTokenFailedToLoad.(Ljava/lang/String;)V", this, __args);
			} finally {
				// Runs even if the Java call throws, so repeated calls do not pile up local
				// references.
				JNIEnv.DeleteLocalRef (native_failureReason);
			}
		}

		static Delegate? cb_onBidderTokenLoaded_OnBidderTokenLoaded_Ljava_lang_String__V;
#pragma warning disable 0169
		static Delegate GetOnBidderTokenLoaded_Ljava_lang_String_Handler ()
		{
			if (cb_onBidderTokenLoaded_OnBidderTokenLoaded_Ljava_lang_String__V is null)
				cb_onBidderTokenLoaded_OnBidderTokenLoaded_Ljava_lang_String__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnBidderTokenLoaded_Ljava_lang_String_);
			return cb_onBidderTokenLoaded_OnBidderTokenLoaded_Ljava_lang_String__V;
		}

		/// <summary>
		/// Same path as the failure callback, but carries the loaded token instead of a reason.
		/// </summary>
		static void n_OnBidderTokenLoaded_Ljava_lang_String_ (nint jnienv, nint native__this, nint native_bidderToken)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.IBidderTokenLoadListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var bidderToken = JNIEnv.GetString (native_bidderToken, JniHandleOwnership.DoNotTransfer)!;
			__this.OnBidderTokenLoaded (bidderToken);
		}
#pragma warning restore 0169

		public unsafe void OnBidderTokenLoaded (string? bidderToken)
		{
			// The local reference is released in the finally block below, whether or not the call
			// succeeds.
			var native_bidderToken = JNIEnv.NewString (bidderToken);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_bidderToken);
				_members_com_yandex_mobile_ads_common_BidderTokenLoadListener.InstanceMethods.InvokeAbstractVoidMethod ("onBidderTokenLoaded.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_bidderToken);
			}
		}

		/// <summary>
		/// Binds the Java interface name to this invoker type; every member above resolves class
		/// and method IDs through this object.
		/// </summary>
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_common_BidderTokenLoadListener = new XAPeerMembers ("com/yandex/mobile/ads/common/BidderTokenLoadListener", typeof (IBidderTokenLoadListenerInvoker));
	}
}
