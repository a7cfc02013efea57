/*
 * Wraps a Java object that implements the Java banner ad listener interface so it can be used as a
 * managed IBannerAdEventListener, with calls flowing both ways. Each public method calls the Java
 * method of the same name through _members, naming it by a JNI name-and-descriptor string and
 * passing object arguments as raw handles. Each static n_ method is the entry point for a call
 * arriving from Java: it resolves the managed object behind the Java reference and forwards to
 * that object's interface method. The Get...Handler methods build an entry point's delegate on
 * first request and cache it in a static field for reuse.
 */
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Common;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Yandex.Mobile.Ads.Banner
{
    // ============================ IBannerAdEventListener ============================

    [Register("com/yandex/mobile/ads/banner/BannerAdEventListener", DoNotGenerateAcw = true)]
    internal class IBannerAdEventListenerInvoker : global::Java.Lang.Object, IBannerAdEventListener
    {
        /// <summary>
        /// One cached delegate per Java callback, shared by all instances; each stays null until
        /// its getter first runs.
        /// </summary>
        static Delegate cb_onAdClicked_OnAdClicked_V;
        static Delegate cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V;
        static Delegate cb_onAdLoaded_OnAdLoaded_V;
        static Delegate cb_onImpression_OnImpression_Lcom_yandex_mobile_ads_common_ImpressionData__V;
        static Delegate cb_onLeftApplication_OnLeftApplication_V;
        static Delegate cb_onReturnedToApplication_OnReturnedToApplication_V;

        static IntPtr java_class_ref => _members.JniPeerType.PeerReference.Handle;

        /// <summary>
        /// Member lookups for this wrapper go through the interface's peer table built in _members,
        /// not the base Object's table.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers => _members;

        /// <summary>
        /// Tells the Java.Lang.Object base which Java class this wrapper is bound to, here the
        /// listener interface.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType => _members.ManagedPeerType;

        /// <summary>
        /// Wraps an existing Java reference; transfer states whether this wrapper takes over
        /// ownership of that reference.
        /// </summary>
        public IBannerAdEventListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        static Delegate GetOnAdClickedHandler()
        {
            // If two threads race here, each may create a delegate and the later assignment wins;
            // either one works as the entry point.
            if (cb_onAdClicked_OnAdClicked_V == null)
                cb_onAdClicked_OnAdClicked_V = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_OnAdClicked);
            return cb_onAdClicked_OnAdClicked_V;
        }

        static void n_OnAdClicked(IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer leaves ownership of the incoming local reference with the JNI caller.
            // The ! only silences nullability warnings, so a missing peer surfaces as a
            // NullReferenceException on the next line.
            IBannerAdEventListener __this = GetObject<IBannerAdEventListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.OnAdClicked();
        }

        public unsafe void OnAdClicked()
        {
            // No argument array is passed because the Java method takes no parameters. The string
            // selects the method as name, dot, then JNI descriptor.
            _members.InstanceMethods.InvokeAbstractVoidMethod("onAdClicked.()V", this, null);
        }

        static Delegate GetOnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_Handler()
        {
            if (cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V == null)
                cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_);
            return cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V;
        }

        static void n_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_(IntPtr jnienv, IntPtr native__this, IntPtr native_error)
        {
            IBannerAdEventListener __this = GetObject<IBannerAdEventListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // A null Java argument arrives as a zero handle, and the managed listener then
            // receives a null error.
            AdRequestError error = GetObject<AdRequestError>(native_error, JniHandleOwnership.DoNotTransfer)!;
            __this.OnAdFailedToLoad(error);
        }

        public unsafe void OnAdFailedToLoad(Com.Yandex.Mobile.Ads.Common.AdRequestError error)
        {
            const string __id = "onAdFailedToLoad.(Lcom/yandex/mobile/ads/common/AdRequestError;)V";
            try
            {
                // One stack slot holds the single argument and lives only for this call. A null
                // error is sent as a zero handle, which Java sees as null.
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(error == null ? IntPtr.Zero : ((global::Java.Lang.Object)error).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod(__id, this, __args);
            }
            finally
            {
                // Keeps the managed wrapper of error reachable until the Java call returns, so its
                // handle cannot be released while Java still uses it.
                GC.KeepAlive(error);
            }
        }

        static Delegate GetOnAdLoadedHandler()
        {
            if (cb_onAdLoaded_OnAdLoaded_V == null)
                cb_onAdLoaded_OnAdLoaded_V = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_OnAdLoaded);
            return cb_onAdLoaded_OnAdLoaded_V;
        }

        static void n_OnAdLoaded(IntPtr jnienv, IntPtr native__this)
        {
            IBannerAdEventListener __this = GetObject<IBannerAdEventListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.OnAdLoaded();
        }

        public unsafe void OnAdLoaded()
        {
            _members.InstanceMethods.InvokeAbstractVoidMethod("onAdLoaded.()V", this, null);
        }

        static Delegate GetOnImpression_Lcom_yandex_mobile_ads_common_ImpressionData_Handler()
        {
            if (cb_onImpression_OnImpression_Lcom_yandex_mobile_ads_common_ImpressionData__V == null)
                cb_onImpression_OnImpression_Lcom_yandex_mobile_ads_common_ImpressionData__V = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_OnImpression_Lcom_yandex_mobile_ads_common_ImpressionData_);
            return cb_onImpression_OnImpression_Lcom_yandex_mobile_ads_common_ImpressionData__V;
        }

        static void n_OnImpression_Lcom_yandex_mobile_ads_common_ImpressionData_(IntPtr jnienv, IntPtr native__this, IntPtr native_impressionData)
        {
            IBannerAdEventListener __this = GetObject<IBannerAdEventListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // As with the error callback, a null Java impression reaches the managed listener as
            // null.
            IImpressionData impressionData = GetObject<IImpressionData>(native_impressionData, JniHandleOwnership.DoNotTransfer)!;
            __this.OnImpression(impressionData);
        }

        public unsafe void OnImpression(Com.Yandex.Mobile.Ads.Common.IImpressionData impressionData)
        {
            const string __id = "onImpression.(Lcom/yandex/mobile/ads/common/ImpressionData;)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // The cast requires the IImpressionData implementation to derive from
                // Java.Lang.Object; any other implementation throws InvalidCastException here,
                // before the Java call.
                __args[0] = new JniArgumentValue(impressionData == null ? IntPtr.Zero : ((global::Java.Lang.Object)impressionData).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod(__id, this, __args);
            }
            finally
            {
                // Holds impressionData alive across the Java call for the same reason as error
                // above.
                GC.KeepAlive(impressionData);
            }
        }

        static Delegate GetOnLeftApplicationHandler()
        {
            if (cb_onLeftApplication_OnLeftApplication_V == null)
                cb_onLeftApplication_OnLeftApplication_V = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_OnLeftApplication);
            return cb_onLeftApplication_OnLeftApplication_V;
        }

        static void n_OnLeftApplication(IntPtr jnienv, IntPtr native__this)
        {
            IBannerAdEventListener __this = GetObject<IBannerAdEventListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Passes no data; the Java-side event is forwarded as is.
            __this.OnLeftApplication();
        }

        public unsafe void OnLeftApplication()
        {
            _members.InstanceMethods.InvokeAbstractVoidMethod("onLeftApplication.()V", this, null);
        }

        static Delegate GetOnReturnedToApplicationHandler()
        {
            if (cb_onReturnedToApplication_OnReturnedToApplication_V == null)
                cb_onReturnedToApplication_OnReturnedToApplication_V = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_OnReturnedToApplication);
            return cb_onReturnedToApplication_OnReturnedToApplication_V;
        }

        static void n_OnReturnedToApplication(IntPtr jnienv, IntPtr native__this)
        {
            // Resolves the same kind of managed listener as every other entry point, then forwards
            // with no arguments.
            IBannerAdEventListener __this = GetObject<IBannerAdEventListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.OnReturnedToApplication();
        }

        public unsafe void OnReturnedToApplication()
        {
            _members.InstanceMethods.InvokeAbstractVoidMethod("onReturnedToApplication.()V", this, null);
        }

        /// <summary>
        /// Binds member lookups to the Java interface
        /// com/yandex/mobile/ads/banner/BannerAdEventListener. As a static readonly field it is set
        /// before any member of the class first uses it, even though it is declared last.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/yandex/mobile/ads/banner/BannerAdEventListener", typeof(IBannerAdEventListenerInvoker));
    }
}
