/*
 * Lets managed code call the two callbacks of a Java MediatedBidderTokenLoadListener, and lets
 * Java call a managed implementation of it. In the managed-to-Java direction, each public method
 * turns its string into a new JNI local reference and packs the arguments into a stack buffer. It
 * then invokes the abstract Java method by name and JNI signature and releases the string in
 * finally. In the Java-to-managed direction, a Get…Handler method lazily builds and caches a
 * delegate over a static n_ method, which resolves the receiver and arguments from raw handles and
 * forwards the call. All instances share the static peer table and the cached delegates.
 */
using Android.Runtime;
using Com.Monetization.Ads.Mediation.Banner;
using Java.Interop;
using System;

namespace Com.Monetization.Ads.Mediation.Base
{
    [global::Android.Runtime.RegisterAttribute("com/monetization/ads/mediation/base/MediatedBidderTokenLoadListener", DoNotGenerateAcw = true)]
    internal class IMediatedBidderTokenLoadListenerInvoker : global::Java.Lang.Object, global::Com.Monetization.Ads.Mediation.Base.IMediatedBidderTokenLoadListener
    {
        /// <summary>
        /// Peer table for the Java interface; method invocation and the threshold overrides all
        /// look up through it, so the class name string must match the Java type exactly.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members_com_monetization_ads_mediation_base_MediatedBidderTokenLoadListener = new global::Android.Runtime.XAPeerMembers("com/monetization/ads/mediation/base/MediatedBidderTokenLoadListener", typeof(IMediatedBidderTokenLoadListenerInvoker));

        /// <summary>
        /// Cached handler delegates, empty until their Get…Handler method first runs and reused
        /// afterwards.
        /// </summary>
        static global::System.Delegate cb_onBidderTokenFailedToLoad_OnBidderTokenFailedToLoad_Ljava_lang_String__V;
        static global::System.Delegate cb_onBidderTokenLoaded_OnBidderTokenLoaded_Ljava_lang_String_Lcom_monetization_ads_mediation_banner_MediatedBannerSize__V;

        /// <summary>
        /// Raw JNI class handle for the interface, read from the same peer table.
        /// </summary>
        static nint java_class_ref => _members_com_monetization_ads_mediation_base_MediatedBidderTokenLoadListener.JniPeerType.PeerReference.Handle;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members_com_monetization_ads_mediation_base_MediatedBidderTokenLoadListener;

        /// <summary>
        /// Gives the Java.Lang.Object base the interface's class handle, the same value as
        /// java_class_ref.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override nint ThresholdClass => _members_com_monetization_ads_mediation_base_MediatedBidderTokenLoadListener.JniPeerType.PeerReference.Handle;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType => _members_com_monetization_ads_mediation_base_MediatedBidderTokenLoadListener.ManagedPeerType;

        /// <summary>
        /// Wraps an existing Java reference; transfer tells the base whether this wrapper takes
        /// ownership of the handle.
        /// </summary>
        public IMediatedBidderTokenLoadListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        /// <summary>
        /// Creates a delegate over n_OnBidderTokenFailedToLoad_… with
        /// JNINativeWrapper.CreateDelegate on the first call and stores it, so every later call
        /// returns that same instance.
        /// </summary>
        static global::System.Delegate GetOnBidderTokenFailedToLoad_Ljava_lang_String_Handler()
        {
            if (cb_onBidderTokenFailedToLoad_OnBidderTokenFailedToLoad_Ljava_lang_String__V is null)
                cb_onBidderTokenFailedToLoad_OnBidderTokenFailedToLoad_Ljava_lang_String__V = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_OnBidderTokenFailedToLoad_Ljava_lang_String_);

            return cb_onBidderTokenFailedToLoad_OnBidderTokenFailedToLoad_Ljava_lang_String__V;
        }

        /// <summary>
        /// Runs when Java calls onBidderTokenFailedToLoad on a managed listener. native__this is
        /// resolved to the managed object and the Java string is read into a .NET string, both with
        /// DoNotTransfer so Java keeps its references. The ! operators only silence nullable
        /// warnings and change no value.
        /// </summary>
        static void n_OnBidderTokenFailedToLoad_Ljava_lang_String_(nint jnienv, nint native__this, nint native_failureReason)
        {
            global::Com.Monetization.Ads.Mediation.Base.IMediatedBidderTokenLoadListener __this = global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Base.IMediatedBidderTokenLoadListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            string? failureReason = global::Android.Runtime.JNIEnv.GetString(native_failureReason, JniHandleOwnership.DoNotTransfer)!;
            __this.OnBidderTokenFailedToLoad(failureReason);
        }

        public unsafe void OnBidderTokenFailedToLoad(string? failureReason)
        {
            // This method owns the new local string reference and must delete it.
            nint native_failureReason = global::Android.Runtime.JNIEnv.NewString(failureReason);
            try
            {
                // One slot, matching the single String parameter in the signature passed to
                // InvokeAbstractVoidMethod.
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_failureReason);
                _members_com_monetization_ads_mediation_base_MediatedBidderTokenLoadListener.InstanceMethods.InvokeAbstractVoidMethod("onBidderTokenFailedToLoad.(Ljava/lang/String;)V", this, __args);
            }
            finally
            {
                // Deleting in finally releases the local reference even when the Java call throws.
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_failureReason);
            }
        }

        /// <summary>
        /// Same lazy caching for the onBidderTokenLoaded handler, which uses the PPLL shape: env,
        /// this and two object references.
        /// </summary>
        static global::System.Delegate GetOnBidderTokenLoaded_Ljava_lang_String_Lcom_monetization_ads_mediation_banner_MediatedBannerSize_Handler()
        {
            if (cb_onBidderTokenLoaded_OnBidderTokenLoaded_Ljava_lang_String_Lcom_monetization_ads_mediation_banner_MediatedBannerSize__V is null)
                cb_onBidderTokenLoaded_OnBidderTokenLoaded_Ljava_lang_String_Lcom_monetization_ads_mediation_banner_MediatedBannerSize__V = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_V)n_OnBidderTokenLoaded_Ljava_lang_String_Lcom_monetization_ads_mediation_banner_MediatedBannerSize_);

            return cb_onBidderTokenLoaded_OnBidderTokenLoaded_Ljava_lang_String_Lcom_monetization_ads_mediation_banner_MediatedBannerSize__V;
        }

        /// <summary>
        /// Java-to-managed path for onBidderTokenLoaded: the token string and the
        /// MediatedBannerSize peer are both looked up without taking ownership, then forwarded.
        /// </summary>
        static void n_OnBidderTokenLoaded_Ljava_lang_String_Lcom_monetization_ads_mediation_banner_MediatedBannerSize_(nint jnienv, nint native__this, nint native_bidderToken, nint native_bannerSize)
        {
            global::Com.Monetization.Ads.Mediation.Base.IMediatedBidderTokenLoadListener __this = global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Base.IMediatedBidderTokenLoadListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            string? bidderToken = global::Android.Runtime.JNIEnv.GetString(native_bidderToken, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Monetization.Ads.Mediation.Banner.MediatedBannerSize? bannerSize = global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Banner.MediatedBannerSize>(native_bannerSize, JniHandleOwnership.DoNotTransfer)!;
            __this.OnBidderTokenLoaded(bidderToken, bannerSize);
        }

        public unsafe void OnBidderTokenLoaded(string? bidderToken, global::Com.Monetization.Ads.Mediation.Banner.MediatedBannerSize? bannerSize)
        {
            // Only the token needs a new reference; bannerSize passes its existing handle.
            nint native_bidderToken = global::Android.Runtime.JNIEnv.NewString(bidderToken);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(native_bidderToken);
                // A null bannerSize is sent to Java as a zero handle, that is, a Java null.
                __args[1] = new JniArgumentValue((bannerSize == null) ? IntPtr.Zero : bannerSize.Handle);
                _members_com_monetization_ads_mediation_base_MediatedBidderTokenLoadListener.InstanceMethods.InvokeAbstractVoidMethod("onBidderTokenLoaded.(Ljava/lang/String;Lcom/monetization/ads/mediation/banner/MediatedBannerSize;)V", this, __args);
            }
            finally
            {
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_bidderToken);
                // Keeps the bannerSize wrapper reachable until the Java call has returned, so its
                // handle is not collected while Java may still be using it.
                global::System.GC.KeepAlive(bannerSize);
            }
        }
    }
}
