/*
 * Wraps a Java object that implements the SliderAd interface so managed code can use it as
 * ISliderAd, and lets Java call back into a managed ISliderAd implementation. Calls from managed
 * code look up the Java method by name and signature through the shared static peer members and
 * invoke it as an abstract method on this instance's handle. Calls from Java enter through the
 * static n_ methods, whose delegates the Get...Handler methods build once and cache in static
 * fields. Each n_ method resolves the managed object behind the incoming handle and forwards the
 * call to its member.
 */
#pragma warning disable CS1591
#pragma warning disable CS0108

using Android.Runtime;
using Java.Interop;
using Java.Lang;
using System.Collections.Generic;

namespace Com.Yandex.Mobile.Ads.Nativeads;

[Register("com/yandex/mobile/ads/nativeads/SliderAd", DoNotGenerateAcw = true)]
internal class ISliderAdInvoker : Java.Lang.Object, ISliderAd
{
    /// <summary>
    /// One peer-members table serves the whole class, and every property and call below resolves
    /// its Java method through it, so the class name string has to match the Java type exactly.
    /// </summary>
    static readonly JniPeerMembers _members_com_yandex_mobile_ads_nativeads_SliderAd = new XAPeerMembers("com/yandex/mobile/ads/nativeads/SliderAd", typeof(ISliderAdInvoker));

    static nint java_class_ref => _members_com_yandex_mobile_ads_nativeads_SliderAd.JniPeerType.PeerReference.Handle;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public override JniPeerMembers JniPeerMembers => _members_com_yandex_mobile_ads_nativeads_SliderAd;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    protected override nint ThresholdClass => _members_com_yandex_mobile_ads_nativeads_SliderAd.JniPeerType.PeerReference.Handle;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    protected override System.Type ThresholdType => _members_com_yandex_mobile_ads_nativeads_SliderAd.ManagedPeerType;

    /// <summary>
    /// Wraps an existing Java reference; transfer says whether this wrapper takes over the JNI
    /// reference or leaves it with the caller.
    /// </summary>
    public ISliderAdInvoker(System.IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

    static System.Delegate? cb_getNativeAds_GetNativeAds_Ljava_util_List_;
    static System.Delegate GetGetNativeAdsHandler()
    {
        if (cb_getNativeAds_GetNativeAds_Ljava_util_List_ == null)
        {
            cb_getNativeAds_GetNativeAds_Ljava_util_List_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetNativeAds));
        }
        return cb_getNativeAds_GetNativeAds_Ljava_util_List_;
    }

    /// <summary>
    /// Reads NativeAds from the managed object and turns the list into a new local JNI reference,
    /// which is returned to the Java caller.
    /// </summary>
    static System.IntPtr n_GetNativeAds(System.IntPtr jnienv, System.IntPtr native__this)
        => JavaList<INativeAd>.ToLocalJniHandle(Java.Lang.Object.GetObject<ISliderAd>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer)!.NativeAds!);

    public unsafe IList<INativeAd> NativeAds
    {
        get
        {
            const string __id = "getNativeAds.()Ljava/util/List;";
            var __rm = _members_com_yandex_mobile_ads_nativeads_SliderAd.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null);
            // TransferLocalRef makes the list wrapper own the local reference returned by the call
            // and release it later.
            return JavaList<INativeAd>.FromJniHandle(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
        }
    }

    static System.Delegate? cb_bindSliderAd_BindSliderAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder__V;
    static System.Delegate GetBindSliderAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder_Handler()
    {
        if (cb_bindSliderAd_BindSliderAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder__V == null)
        {
            cb_bindSliderAd_BindSliderAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder__V = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_BindSliderAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder_));
        }
        return cb_bindSliderAd_BindSliderAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder__V;
    }

    static void n_BindSliderAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_viewBinder)
    {
        ISliderAd __this = Java.Lang.Object.GetObject<ISliderAd>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
        // With DoNotTransfer, both handles stay owned by the JNI call frame, so the wrappers must
        // not free them.
        NativeAdViewBinder? viewBinder = Java.Lang.Object.GetObject<NativeAdViewBinder>(native_viewBinder, Android.Runtime.JniHandleOwnership.DoNotTransfer);
        __this.BindSliderAd(viewBinder!);
    }

    public unsafe void BindSliderAd(NativeAdViewBinder viewBinder)
    {
        const string __id = "bindSliderAd.(Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder;)V";
        try
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            // A null binder is sent to Java as a null reference (IntPtr.Zero).
            __args[0] = new JniArgumentValue((viewBinder == null) ? System.IntPtr.Zero : ((global::Java.Lang.Object)viewBinder).Handle);
            _members_com_yandex_mobile_ads_nativeads_SliderAd.InstanceMethods.InvokeAbstractVoidMethod(__id, this, __args);
        }
        finally
        {
            // Keeps the binder reachable until the Java call returns, so its handle in __args is
            // not released by a collection partway through the call.
            System.GC.KeepAlive(viewBinder);
        }
    }

}
