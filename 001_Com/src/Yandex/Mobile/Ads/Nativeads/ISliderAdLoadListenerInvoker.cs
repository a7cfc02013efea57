/*
 * Wraps a Java object that implements the SliderAdLoadListener interface, so managed code can
 * report slider load results to it as an ISliderAdLoadListener, and routes Java's calls on that
 * interface into a managed listener. Both callbacks, success and failure, follow the same pattern.
 * The public method packs its single argument into a one-slot JNI argument buffer and invokes the
 * abstract Java method by signature. The static n_ method is the entry point Java reaches; it
 * resolves the listener and the argument from their handles and forwards the call. The
 * Get...Handler methods create each native delegate on first request and reuse the cached one
 * after that.
 */
#pragma warning disable CS1591
#pragma warning disable CS0108

using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads;

[Register("com/yandex/mobile/ads/nativeads/SliderAdLoadListener", DoNotGenerateAcw = true)]
internal class ISliderAdLoadListenerInvoker : Java.Lang.Object, ISliderAdLoadListener
{
    /// <summary>
    /// Shared by all instances, this table maps the class to the Java listener type and holds the
    /// method lookups used by both callbacks.
    /// </summary>
    static readonly JniPeerMembers _members_com_yandex_mobile_ads_nativeads_SliderAdLoadListener = new XAPeerMembers("com/yandex/mobile/ads/nativeads/SliderAdLoadListener", typeof(ISliderAdLoadListenerInvoker));

    static nint java_class_ref => _members_com_yandex_mobile_ads_nativeads_SliderAdLoadListener.JniPeerType.PeerReference.Handle;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public override JniPeerMembers JniPeerMembers => _members_com_yandex_mobile_ads_nativeads_SliderAdLoadListener;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    protected override nint ThresholdClass => _members_com_yandex_mobile_ads_nativeads_SliderAdLoadListener.JniPeerType.PeerReference.Handle;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    protected override System.Type ThresholdType => _members_com_yandex_mobile_ads_nativeads_SliderAdLoadListener.ManagedPeerType;

    /// <summary>
    /// Wraps an existing Java listener reference; transfer decides whether this wrapper becomes
    /// responsible for releasing it.
    /// </summary>
    public ISliderAdLoadListenerInvoker(System.IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

    static System.Delegate? cb_onSliderAdFailedToLoad_OnSliderAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V;
    static System.Delegate GetOnSliderAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_Handler()
    {
        // The delegate is built only while the static field is null, so later requests return the
        // same delegate instance.
        if (cb_onSliderAdFailedToLoad_OnSliderAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V == null)
        {
            cb_onSliderAdFailedToLoad_OnSliderAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_OnSliderAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_));
        }
        return cb_onSliderAdFailedToLoad_OnSliderAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V;
    }

    static void n_OnSliderAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_error)
    {
        ISliderAdLoadListener __this = Java.Lang.Object.GetObject<ISliderAdLoadListener>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
        // The error wrapper does not take ownership of native_error; the reference stays with the
        // JNI frame that made the callback.
        Com.Yandex.Mobile.Ads.Common.AdRequestError? error = Java.Lang.Object.GetObject<Com.Yandex.Mobile.Ads.Common.AdRequestError>(native_error, Android.Runtime.JniHandleOwnership.DoNotTransfer);
        __this.OnSliderAdFailedToLoad(error!);
    }

    public unsafe void OnSliderAdFailedToLoad(Com.Yandex.Mobile.Ads.Common.AdRequestError error)
    {
        const string __id = "onSliderAdFailedToLoad.(Lcom/yandex/mobile/ads/common/AdRequestError;)V";
        try
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            // A null error is passed to Java as a null reference instead of failing here.
            __args[0] = new JniArgumentValue((error == null) ? System.IntPtr.Zero : ((global::Java.Lang.Object)error).Handle);
            _members_com_yandex_mobile_ads_nativeads_SliderAdLoadListener.InstanceMethods.InvokeAbstractVoidMethod(__id, this, __args);
        }
        finally
        {
            // Stops the error wrapper from being collected, which would invalidate its handle,
            // before the Java method has used it.
            System.GC.KeepAlive(error);
        }
    }

    static System.Delegate? cb_onSliderAdLoaded_OnSliderAdLoaded_Lcom_yandex_mobile_ads_nativeads_SliderAd__V;
    static System.Delegate GetOnSliderAdLoaded_Lcom_yandex_mobile_ads_nativeads_SliderAd_Handler()
    {
        if (cb_onSliderAdLoaded_OnSliderAdLoaded_Lcom_yandex_mobile_ads_nativeads_SliderAd__V == null)
        {
            cb_onSliderAdLoaded_OnSliderAdLoaded_Lcom_yandex_mobile_ads_nativeads_SliderAd__V = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_OnSliderAdLoaded_Lcom_yandex_mobile_ads_nativeads_SliderAd_));
        }
        return cb_onSliderAdLoaded_OnSliderAdLoaded_Lcom_yandex_mobile_ads_nativeads_SliderAd__V;
    }

    static void n_OnSliderAdLoaded_Lcom_yandex_mobile_ads_nativeads_SliderAd_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_sliderAd)
    {
        ISliderAdLoadListener __this = Java.Lang.Object.GetObject<ISliderAdLoadListener>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
        // Resolves the Java slider ad to its managed ISliderAd peer; for an object created on the
        // Java side, that peer is an ISliderAdInvoker wrapper.
        ISliderAd? sliderAd = Java.Lang.Object.GetObject<ISliderAd>(native_sliderAd, Android.Runtime.JniHandleOwnership.DoNotTransfer);
        __this.OnSliderAdLoaded(sliderAd!);
    }

    public unsafe void OnSliderAdLoaded(ISliderAd sliderAd)
    {
        const string __id = "onSliderAdLoaded.(Lcom/yandex/mobile/ads/nativeads/SliderAd;)V";
        try
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            // ISliderAd is an interface, so it is cast to Java.Lang.Object first, both to test for
            // null and to read its JNI handle.
            __args[0] = new JniArgumentValue(((global::Java.Lang.Object?)sliderAd) == null ? System.IntPtr.Zero : ((global::Java.Lang.Object)sliderAd).Handle);
            _members_com_yandex_mobile_ads_nativeads_SliderAdLoadListener.InstanceMethods.InvokeAbstractVoidMethod(__id, this, __args);
        }
        finally
        {
            // As in the failure callback, the slider ad has to stay alive while its handle sits in
            // __args for the Java call.
            System.GC.KeepAlive(sliderAd);
        }
    }

}
