/*
 * Lets managed code drive a Java interstitial-ad object through JNI, and lets Java call into
 * managed implementations of the same interface. In the outbound direction, each property or
 * method looks up a Java method by name and JNI signature in one class-wide member cache and
 * invokes it on the wrapped reference. In the inbound direction, each Get...Handler builds its
 * delegate on first request and caches it in a static field. The matching n_ callback resolves the
 * Java receiver to its managed object, wraps any argument and forwards the call.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Interstitial {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.interstitial']/interface[@name='InterstitialAd']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/interstitial/InterstitialAd", DoNotGenerateAcw=true)]
	internal partial class IInterstitialAdInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAd {
		/// <summary>
		/// Class-wide JNI member cache for the Java interface. Every outbound call below resolves
		/// its method ID through it, and the invoker type recorded here is what ThresholdType
		/// reports.
		/// </summary>
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_interstitial_InterstitialAd = new XAPeerMembers ("com/yandex/mobile/ads/interstitial/InterstitialAd", typeof (IInterstitialAdInvoker));

		/// <summary>
		/// Raw JNI class handle read from the cached peer type; it is the same value ThresholdClass
		/// returns.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members_com_yandex_mobile_ads_interstitial_InterstitialAd.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Points the Java.Lang.Object base at this interface's cache. The two attributes only hide
		/// the member from debugger views and editor completion.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members_com_yandex_mobile_ads_interstitial_InterstitialAd; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_yandex_mobile_ads_interstitial_InterstitialAd.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_yandex_mobile_ads_interstitial_InterstitialAd.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object that implements the interface; transfer decides whether
		/// the wrapper takes ownership of handle.
		/// </summary>
		public IInterstitialAdInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Stays null until the runtime first asks for the getAdAttributes handler; after that, the
		/// static field keeps the delegate reachable.
		/// </summary>
		static Delegate? cb_getAdAttributes_GetAdAttributes__Ljava_util_List_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate over n_GetAdAttributes on the first call and returns the cached one
		/// afterwards. The _JniMarshal_PP_L cast fixes the shape as env and this, with a reference
		/// result.
		/// </summary>
		static Delegate GetGetAdAttributesHandler ()
		{
			if (cb_getAdAttributes_GetAdAttributes__Ljava_util_List_ == null)
				cb_getAdAttributes_GetAdAttributes__Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAdAttributes);
			return cb_getAdAttributes_GetAdAttributes__Ljava_util_List_;
		}

		/// <summary>
		/// Java enters here when a managed implementation's getAdAttributes runs. The receiver is
		/// looked up without taking ownership, and the managed list is turned into a new local Java
		/// list reference for Java to receive.
		/// </summary>
		static IntPtr n_GetAdAttributes (IntPtr jnienv, IntPtr native__this)
		{
			return JavaList<global::Com.Yandex.Mobile.Ads.Common.IAdAttributes>.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.AdAttributes);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls into Java on every read; nothing is cached on the managed side.
		/// </summary>
		public unsafe global::System.Collections.Generic.IList<global::Com.Yandex.Mobile.Ads.Common.IAdAttributes> AdAttributes {
			get {
				const string __id = "getAdAttributes.()Ljava/util/List;";
				// The id getAdAttributes.()Ljava/util/List; means no parameters and a
				// java.util.List result, so the argument pointer is null.
				var __rm = _members_com_yandex_mobile_ads_interstitial_InterstitialAd.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// TransferLocalRef hands the returned local reference to the JavaList wrapper,
				// which then owns releasing it; the ! adds no runtime check.
				return global::Android.Runtime.JavaList<global::Com.Yandex.Mobile.Ads.Common.IAdAttributes>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate? cb_getInfo_GetInfo__Lcom_yandex_mobile_ads_common_AdInfo_;
#pragma warning disable 0169
		static Delegate GetGetInfoHandler ()
		{
			if (cb_getInfo_GetInfo__Lcom_yandex_mobile_ads_common_AdInfo_ == null)
				cb_getInfo_GetInfo__Lcom_yandex_mobile_ads_common_AdInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetInfo);
			return cb_getInfo_GetInfo__Lcom_yandex_mobile_ads_common_AdInfo_;
		}

		static IntPtr n_GetInfo (IntPtr jnienv, IntPtr native__this)
		{
			// JNIEnv.ToLocalJniHandle turns the managed AdInfo into a local JNI reference that
			// becomes Java's return value.
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Info);
		}
#pragma warning restore 0169

		public unsafe global::Com.Yandex.Mobile.Ads.Common.AdInfo Info {
			get {
				const string __id = "getInfo.()Lcom/yandex/mobile/ads/common/AdInfo;";
				var __rm = _members_com_yandex_mobile_ads_interstitial_InterstitialAd.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The AdInfo wrapper takes over the local reference returned by getInfo.
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate? cb_setAdEventListener_SetAdEventListener_Lcom_yandex_mobile_ads_interstitial_InterstitialAdEventListener__V;
#pragma warning disable 0169
		static Delegate GetSetAdEventListener_Lcom_yandex_mobile_ads_interstitial_InterstitialAdEventListener_Handler ()
		{
			if (cb_setAdEventListener_SetAdEventListener_Lcom_yandex_mobile_ads_interstitial_InterstitialAdEventListener__V == null)
				cb_setAdEventListener_SetAdEventListener_Lcom_yandex_mobile_ads_interstitial_InterstitialAdEventListener__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetAdEventListener_Lcom_yandex_mobile_ads_interstitial_InterstitialAdEventListener_);
			return cb_setAdEventListener_SetAdEventListener_Lcom_yandex_mobile_ads_interstitial_InterstitialAdEventListener__V;
		}

		/// <summary>
		/// Both the receiver and the listener handles still belong to Java, hence DoNotTransfer;
		/// the listener is forwarded as it is.
		/// </summary>
		static void n_SetAdEventListener_Lcom_yandex_mobile_ads_interstitial_InterstitialAdEventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_interstitialAdEventListener)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var interstitialAdEventListener = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdEventListener> (native_interstitialAdEventListener, JniHandleOwnership.DoNotTransfer);
			__this.SetAdEventListener (interstitialAdEventListener!);
		}
#pragma warning restore 0169

		/// <summary>
		/// A non-null listener must be a Java.Lang.Object at run time, or the cast below throws
		/// InvalidCastException before any JNI call.
		/// </summary>
		public unsafe void SetAdEventListener (global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdEventListener interstitialAdEventListener)
		{
			const string __id = "setAdEventListener.(Lcom/yandex/mobile/ads/interstitial/InterstitialAdEventListener;)V";
			try {
				// One JNI argument slot on the stack, released when the method returns, so a call
				// makes no heap allocation for arguments.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null listener is sent as IntPtr.Zero, which Java sees as null.
				__args [0] = new JniArgumentValue ((interstitialAdEventListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) interstitialAdEventListener).Handle);
				_members_com_yandex_mobile_ads_interstitial_InterstitialAd.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the listener reachable until the JNI call ends, even if it throws, so its
				// Java reference can't be released mid-call.
				global::System.GC.KeepAlive (interstitialAdEventListener);
			}
		}

		static Delegate? cb_show_Show_Landroid_app_Activity__V;
#pragma warning disable 0169
		/// <summary>
		/// Caches the show(Activity) delegate; _JniMarshal_PPL_V means env, this and one reference
		/// argument, with no result.
		/// </summary>
		static Delegate GetShow_Landroid_app_Activity_Handler ()
		{
			if (cb_show_Show_Landroid_app_Activity__V == null)
				cb_show_Show_Landroid_app_Activity__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Show_Landroid_app_Activity_);
			return cb_show_Show_Landroid_app_Activity__V;
		}

		/// <summary>
		/// Wraps the Activity handle without taking ownership and calls Show on the managed
		/// implementation.
		/// </summary>
		static void n_Show_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_activity)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
			__this.Show (activity!);
		}
#pragma warning restore 0169

		/// <summary>
		/// Outbound show with the id (Landroid/app/Activity;)V: one Activity argument and a void
		/// return.
		/// </summary>
		public unsafe void Show (global::Android.App.Activity activity)
		{
			const string __id = "show.(Landroid/app/Activity;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				_members_com_yandex_mobile_ads_interstitial_InterstitialAd.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// The same keep-alive as in SetAdEventListener, here applied to the Activity.
				global::System.GC.KeepAlive (activity);
			}
		}
	}
}
