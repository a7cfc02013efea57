/*
 * Wraps a Java object that implements the closable banner listener interface so it can serve as
 * both IClosableBannerAdEventListener and IBannerAdEventListener. Like the plain banner invoker,
 * it pairs an outgoing call with an incoming n_ entry point for closeBannerAd and for each of the
 * six banner callbacks, each backed by a lazily cached static delegate. It keeps two peer member
 * tables. _members, bound to the closable interface, serves closeBannerAd and the wrapper's own
 * identity, while _bannerMembers, bound to the parent banner interface, serves the six banner
 * methods. Every incoming entry point resolves the Java reference as the closable interface before
 * forwarding.
 */
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Common;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Yandex.Mobile.Ads.Banner
{
    [Register("com/yandex/mobile/ads/banner/ClosableBannerAdEventListener", DoNotGenerateAcw = true)]
    internal class IClosableBannerAdEventListenerInvoker : global::Java.Lang.Object, IClosableBannerAdEventListener, IBannerAdEventListener
    {
        /// <summary>
        /// Seven cached delegates, one per Java callback including closeBannerAd; each is null
        /// until its getter first runs and is shared by all instances.
        /// </summary>
        static System.Delegate cb_closeBannerAd_CloseBannerAd_V;
        static System.Delegate cb_onAdClicked_OnAdClicked_V;
        static System.Delegate cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V;
        static System.Delegate cb_onAdLoaded_OnAdLoaded_V;
        static System.Delegate cb_onImpression_OnImpression_Lcom_yandex_mobile_ads_common_ImpressionData__V;
        static System.Delegate cb_onLeftApplication_OnLeftApplication_V;
        static System.Delegate cb_onReturnedToApplication_OnReturnedToApplication_V;

        static System.IntPtr java_class_ref => _members.JniPeerType.PeerReference.Handle;

        /// <summary>
        /// JniPeerMembers, ThresholdClass and ThresholdType all read _members. The wrapper is
        /// therefore identified with the closable Java interface even though the banner calls go
        /// through _bannerMembers.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers => _members;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override System.IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override System.Type ThresholdType => _members.ManagedPeerType;

        /// <summary>
        /// Wraps an existing Java reference; transfer decides whether this wrapper takes ownership
        /// of it.
        /// </summary>
        public IClosableBannerAdEventListenerInvoker(System.IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        static System.Delegate GetCloseBannerAdHandler()
        {
            // Built once on first request; a racing second caller may build a duplicate delegate,
            // and the later one is kept.
            if (cb_closeBannerAd_CloseBannerAd_V == null)
                cb_closeBannerAd_CloseBannerAd_V = Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_CloseBannerAd);
            return cb_closeBannerAd_CloseBannerAd_V;
        }

        static void n_CloseBannerAd(System.IntPtr jnienv, System.IntPtr native__this)
        {
            // DoNotTransfer leaves the incoming reference owned by the JNI caller; the ! only
            // suppresses nullability warnings.
            IClosableBannerAdEventListener __this = GetObject<IClosableBannerAdEventListener>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            __this.CloseBannerAd();
        }

        public unsafe void CloseBannerAd()
        {
            // This is the only outgoing call routed through _members, because closeBannerAd is
            // looked up on the closable interface.
            _members.InstanceMethods.InvokeAbstractVoidMethod("closeBannerAd.()V", this, null);
        }

        static System.Delegate GetOnAdClickedHandler()
        {
            if (cb_onAdClicked_OnAdClicked_V == null)
                cb_onAdClicked_OnAdClicked_V = Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_OnAdClicked);
            return cb_onAdClicked_OnAdClicked_V;
        }

        static void n_OnAdClicked(System.IntPtr jnienv, System.IntPtr native__this)
        {
            // The object is fetched as the closable interface, and the following cast to
            // IBannerAdEventListener selects that interface's OnAdClicked. An object that does not
            // implement it would throw InvalidCastException.
            IClosableBannerAdEventListener __this = GetObject<IClosableBannerAdEventListener>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            ((IBannerAdEventListener)__this).OnAdClicked();
        }

        public unsafe void OnAdClicked()
        {
            // Resolved through _bannerMembers, so onAdClicked is looked up on the
            // BannerAdEventListener class rather than the closable one.
            _bannerMembers.InstanceMethods.InvokeAbstractVoidMethod("onAdClicked.()V", this, null);
        }

        static System.Delegate GetOnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_Handler()
        {
            if (cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V == null)
                cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V = Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_);
            return cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V;
        }

        static void n_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_error)
        {
            IClosableBannerAdEventListener __this = GetObject<IClosableBannerAdEventListener>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            // A zero Java handle yields a null error for the managed listener.
            AdRequestError error = GetObject<AdRequestError>(native_error, Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            ((IBannerAdEventListener)__this).OnAdFailedToLoad(error);
        }

        public unsafe void OnAdFailedToLoad(Com.Yandex.Mobile.Ads.Common.AdRequestError error)
        {
            const string __id = "onAdFailedToLoad.(Lcom/yandex/mobile/ads/common/AdRequestError;)V";
            try
            {
                // The single argument occupies one stack slot for the duration of the call; a null
                // error becomes a zero handle, which Java treats as null.
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(error == null ? System.IntPtr.Zero : ((global::Java.Lang.Object)error).Handle);
                _bannerMembers.InstanceMethods.InvokeAbstractVoidMethod(__id, this, __args);
            }
            finally
            {
                // Keeps error's managed wrapper reachable until the Java call returns, so its
                // handle stays valid while Java reads it.
                System.GC.KeepAlive(error);
            }
        }

        static System.Delegate GetOnAdLoadedHandler()
        {
            if (cb_onAdLoaded_OnAdLoaded_V == null)
                cb_onAdLoaded_OnAdLoaded_V = Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_OnAdLoaded);
            return cb_onAdLoaded_OnAdLoaded_V;
        }

        static void n_OnAdLoaded(System.IntPtr jnienv, System.IntPtr native__this)
        {
            IClosableBannerAdEventListener __this = GetObject<IClosableBannerAdEventListener>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            ((IBannerAdEventListener)__this).OnAdLoaded();
        }

        public unsafe void OnAdLoaded()
        {
            // No arguments are passed, and the lookup again goes through the banner interface's
            // table.
            _bannerMembers.InstanceMethods.InvokeAbstractVoidMethod("onAdLoaded.()V", this, null);
        }

        static System.Delegate GetOnImpression_Lcom_yandex_mobile_ads_common_ImpressionData_Handler()
        {
            if (cb_onImpression_OnImpression_Lcom_yandex_mobile_ads_common_ImpressionData__V == null)
                cb_onImpression_OnImpression_Lcom_yandex_mobile_ads_common_ImpressionData__V = Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_OnImpression_Lcom_yandex_mobile_ads_common_ImpressionData_);
            return cb_onImpression_OnImpression_Lcom_yandex_mobile_ads_common_ImpressionData__V;
        }

        static void n_OnImpression_Lcom_yandex_mobile_ads_common_ImpressionData_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_impressionData)
        {
            IClosableBannerAdEventListener __this = GetObject<IClosableBannerAdEventListener>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            // A null Java impression reaches the managed listener as null, as with the error
            // callback.
            IImpressionData impressionData = GetObject<IImpressionData>(native_impressionData, Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            ((IBannerAdEventListener)__this).OnImpression(impressionData);
        }

        public unsafe void OnImpression(Com.Yandex.Mobile.Ads.Common.IImpressionData impressionData)
        {
            const string __id = "onImpression.(Lcom/yandex/mobile/ads/common/ImpressionData;)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // The cast throws InvalidCastException if the IImpressionData implementation is
                // not a Java.Lang.Object, and does so before any Java call is made.
                __args[0] = new JniArgumentValue(impressionData == null ? System.IntPtr.Zero : ((global::Java.Lang.Object)impressionData).Handle);
                _bannerMembers.InstanceMethods.InvokeAbstractVoidMethod(__id, this, __args);
            }
            finally
            {
                // Holds impressionData alive across the Java call for the same reason as error
                // above.
                System.GC.KeepAlive(impressionData);
            }
        }

        static System.Delegate GetOnLeftApplicationHandler()
        {
            if (cb_onLeftApplication_OnLeftApplication_V == null)
                cb_onLeftApplication_OnLeftApplication_V = Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_OnLeftApplication);
            return cb_onLeftApplication_OnLeftApplication_V;
        }

        static void n_OnLeftApplication(System.IntPtr jnienv, System.IntPtr native__this)
        {
            // Fetched as the closable interface like every other entry point, then forwarded
            // through the base-interface cast.
            IClosableBannerAdEventListener __this = GetObject<IClosableBannerAdEventListener>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            ((IBannerAdEventListener)__this).OnLeftApplication();
        }

        public unsafe void OnLeftApplication()
        {
            // Like every inherited callback, it is resolved on the banner interface through
            // _bannerMembers.
            _bannerMembers.InstanceMethods.InvokeAbstractVoidMethod("onLeftApplication.()V", this, null);
        }

        static System.Delegate GetOnReturnedToApplicationHandler()
        {
            if (cb_onReturnedToApplication_OnReturnedToApplication_V == null)
                cb_onReturnedToApplication_OnReturnedToApplication_V = Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_OnReturnedToApplication);
            return cb_onReturnedToApplication_OnReturnedToApplication_V;
        }

        static void n_OnReturnedToApplication(System.IntPtr jnienv, System.IntPtr native__this)
        {
            // Forwards with no arguments, after the same lookup and base-interface cast as the
            // other banner entry points.
            IClosableBannerAdEventListener __this = GetObject<IClosableBannerAdEventListener>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            ((IBannerAdEventListener)__this).OnReturnedToApplication();
        }

        public unsafe void OnReturnedToApplication()
        {
            // The last of the six banner methods sent through _bannerMembers; only closeBannerAd
            // uses _members.
            _bannerMembers.InstanceMethods.InvokeAbstractVoidMethod("onReturnedToApplication.()V", this, null);
        }

        /// <summary>
        /// Both tables name this invoker as the managed type, so ManagedPeerType is the same
        /// whichever table is consulted; only the Java class used for method lookup differs.
        /// </summary>
        static readonly JniPeerMembers _bannerMembers = new XAPeerMembers("com/yandex/mobile/ads/banner/BannerAdEventListener", typeof(IClosableBannerAdEventListenerInvoker));
        /// <summary>
        /// Bound to the closable interface; JniPeerMembers, ThresholdClass, ThresholdType and
        /// closeBannerAd all depend on it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/yandex/mobile/ads/banner/ClosableBannerAdEventListener", typeof(IClosableBannerAdEventListenerInvoker));
    }
}
