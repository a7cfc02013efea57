/*
 * Lets managed code hold and call Java objects that implement five interfaces of the nativeads
 * package when no managed class backs them. Each invoker wraps a JNI handle in a Java.Lang.Object
 * and works in two directions. Its public members call into Java through one shared
 * JniPeerMembers, naming each method by a JNI name-and-signature string. Its static n_ methods
 * receive calls from Java, find the managed object for the incoming handle and forward to its
 * interface member. The Get...Handler methods build each n_ method's JNI delegate once and cache
 * it in a static field, and arguments sent to Java are kept alive until the call returns.
 */
using System;
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Common;
using Java.Interop;
using Java.Lang;

namespace Com.Yandex.Mobile.Ads.Nativeads

{
  // Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdImageLoadingListener']"
  [Register ("com/yandex/mobile/ads/nativeads/NativeAdImageLoadingListener", DoNotGenerateAcw = true)]
  internal class INativeAdImageLoadingListenerInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListener
  {
    /// <summary>
    /// Every member of this invoker goes through this one static instance, which resolves the Java
    /// interface by its JNI name and looks up the method IDs used by the InvokeAbstract calls; the
    /// Register attribute above carries DoNotGenerateAcw, so no Java class is generated for the
    /// wrapper itself.
    /// </summary>
    static readonly JniPeerMembers _members_com_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeAdImageLoadingListener", typeof (INativeAdImageLoadingListenerInvoker));

    /// <summary>
    /// JNI callback delegate for onFinishLoadingImages; stays null until
    /// GetOnFinishLoadingImagesHandler first runs, then holds the same instance for the life of the
    /// process.
    /// </summary>
    static Delegate? cb_onFinishLoadingImages_OnFinishLoadingImages_V;

    /// <summary>
    /// Raw handle of the Java interface class, read from the peer members' resolved type rather
    /// than looked up again.
    /// </summary>
    static IntPtr java_class_ref => _members_com_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener.JniPeerType.PeerReference.Handle;

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members_com_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener;

    /// <summary>
    /// The two threshold overrides report the Java interface class and this invoker type, the pair
    /// the base Java.Lang.Object uses to tell which class this wrapper was bound for.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override IntPtr ThresholdClass {
      get { return _members_com_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener.JniPeerType.PeerReference.Handle; }
    }

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override global::System.Type ThresholdType => _members_com_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener.ManagedPeerType;

    /// <summary>
    /// transfer tells the base class whether the wrapper takes over the JNI reference in handle or
    /// only borrows it (DoNotTransfer); it is passed through unchanged.
    /// </summary>
    public INativeAdImageLoadingListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
    {
    }

    /// <summary>
    /// Creates the delegate on first call and returns the cached one afterwards; the static field
    /// keeps it reachable while native code may call it. The _JniMarshal_PP_V cast fixes its shape
    /// as (env, this) returning void, and JNINativeWrapper.CreateDelegate wraps
    /// n_OnFinishLoadingImages for use as a JNI native method.
    /// </summary>
    static Delegate GetOnFinishLoadingImagesHandler ()
    {
      if (cb_onFinishLoadingImages_OnFinishLoadingImages_V is null)
        cb_onFinishLoadingImages_OnFinishLoadingImages_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnFinishLoadingImages);
      return cb_onFinishLoadingImages_OnFinishLoadingImages_V;
    }

    /// <summary>
    /// Entry point for calls from Java: native__this is resolved to the managed listener with
    /// DoNotTransfer, because that reference belongs to the calling JNI frame. The ! only silences
    /// the nullable warning and adds no runtime check.
    /// </summary>
    static void n_OnFinishLoadingImages (IntPtr jnienv, IntPtr native__this)
    {
      var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
      __this.OnFinishLoadingImages ();
    }

    /// <summary>
    /// Calls the Java method: in "onFinishLoadingImages.()V" the name comes before the dot, the
    /// empty parentheses mean no parameters and V a void return, so null is passed as the argument
    /// array.
    /// </summary>
    public unsafe void OnFinishLoadingImages ()
    {
      _members_com_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener.InstanceMethods.InvokeAbstractVoidMethod ("onFinishLoadingImages.()V", this, null);
    }

  }


  // Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeBulkAdLoadListener']"
  [Register ("com/yandex/mobile/ads/nativeads/NativeBulkAdLoadListener", DoNotGenerateAcw = true)]
  internal class INativeBulkAdLoadListenerInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListener
  {
    /// <summary>
    /// One peer-members instance serves both bulk-load callbacks below; their method IDs are found
    /// by the signature strings passed to InvokeAbstractVoidMethod.
    /// </summary>
    static readonly JniPeerMembers _members_com_yandex_mobile_ads_nativeads_NativeBulkAdLoadListener = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeBulkAdLoadListener", typeof (INativeBulkAdLoadListenerInvoker));

    // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeBulkAdLoadListener']/method[@name='onAdsFailedToLoad' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.common.AdRequestError']]"
    static Delegate? cb_onAdsFailedToLoad_OnAdsFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V;

    static IntPtr java_class_ref => _members_com_yandex_mobile_ads_nativeads_NativeBulkAdLoadListener.JniPeerType.PeerReference.Handle;

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members_com_yandex_mobile_ads_nativeads_NativeBulkAdLoadListener;

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override IntPtr ThresholdClass {
      get { return _members_com_yandex_mobile_ads_nativeads_NativeBulkAdLoadListener.JniPeerType.PeerReference.Handle; }
    }

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override global::System.Type ThresholdType => _members_com_yandex_mobile_ads_nativeads_NativeBulkAdLoadListener.ManagedPeerType;

    public INativeBulkAdLoadListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
    {
    }

    /// <summary>
    /// Same lazy caching as the other handlers; _JniMarshal_PPL_V is (env, this, one object
    /// reference) returning void, matching the single AdRequestError parameter.
    /// </summary>
    static Delegate GetOnAdsFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_Handler ()
    {
      if (cb_onAdsFailedToLoad_OnAdsFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V is null)
        cb_onAdsFailedToLoad_OnAdsFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdsFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_);
      return cb_onAdsFailedToLoad_OnAdsFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V;
    }

    /// <summary>
    /// Both handles are borrowed from the Java caller, so each is wrapped with DoNotTransfer; a
    /// null Java error reaches OnAdsFailedToLoad as null in spite of the ! operator.
    /// </summary>
    static void n_OnAdsFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_error)
    {
      var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
      var error = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdRequestError> (native_error, JniHandleOwnership.DoNotTransfer)!;
      __this.OnAdsFailedToLoad (error);
    }

    /// <summary>
    /// The error travels as a raw handle in a one-slot stackalloc buffer, with IntPtr.Zero standing
    /// for Java null. GC.KeepAlive in finally keeps the managed error wrapper reachable until the
    /// Java call has returned or thrown, so its handle cannot be released by collection mid-call.
    /// </summary>
    public unsafe void OnAdsFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError error)
    {
      try {
        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
        __args [0] = new JniArgumentValue ((error == null) ? IntPtr.Zero : ((global::Java.Lang.Object) error).Handle);
        _members_com_yandex_mobile_ads_nativeads_NativeBulkAdLoadListener.InstanceMethods.InvokeAbstractVoidMethod ("onAdsFailedToLoad.(Lcom/yandex/mobile/ads/common/AdRequestError;)V", this, __args);
      } finally {
        global::System.GC.KeepAlive (error);
      }
    }

    // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeBulkAdLoadListener']/method[@name='onAdsLoaded' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.yandex.mobile.ads.nativeads.NativeAd&gt;']]"
    static Delegate? cb_onAdsLoaded_OnAdsLoaded_Ljava_util_List__V;

    /// <summary>
    /// Cached like the other handlers; the Java List parameter arrives as one object reference,
    /// hence _JniMarshal_PPL_V.
    /// </summary>
    static Delegate GetOnAdsLoaded_Ljava_util_List_Handler ()
    {
      if (cb_onAdsLoaded_OnAdsLoaded_Ljava_util_List__V is null)
        cb_onAdsLoaded_OnAdsLoaded_Ljava_util_List__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdsLoaded_Ljava_util_List_);
      return cb_onAdsLoaded_OnAdsLoaded_Ljava_util_List__V;
    }

    /// <summary>
    /// Wraps the borrowed Java list as a JavaList&lt;INativeAd&gt; so the managed handler receives
    /// an IList; this method does not convert the elements itself.
    /// </summary>
    static void n_OnAdsLoaded_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_nativeAds)
    {
      var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
      var nativeAds = global::Android.Runtime.JavaList<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd>.FromJniHandle (native_nativeAds, JniHandleOwnership.DoNotTransfer)!;
      __this.OnAdsLoaded (nativeAds);
    }

    /// <summary>
    /// ToLocalJniHandle yields a JNI local reference that this method owns. The signature uses the
    /// erased java/util/List, since JNI signatures carry no generic arguments.
    /// </summary>
    public unsafe void OnAdsLoaded (global::System.Collections.Generic.IList<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd>? nativeAds)
    {
      IntPtr native_nativeAds = global::Android.Runtime.JavaList<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd>.ToLocalJniHandle (nativeAds);
      try {
        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
        __args [0] = new JniArgumentValue (native_nativeAds);
        _members_com_yandex_mobile_ads_nativeads_NativeBulkAdLoadListener.InstanceMethods.InvokeAbstractVoidMethod ("onAdsLoaded.(Ljava/util/List;)V", this, __args);
      } finally {
        // Deleting the local reference in finally frees it whether or not the Java call throws;
        // without it each call would leave one more entry in the thread's local reference table.
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_nativeAds);
        global::System.GC.KeepAlive (nativeAds);
      }
    }

  }

  /// <summary>
  /// Wraps a Java NativeAdImage: three read-only properties each call a getter on the Java object,
  /// and three n_ methods let Java read the same values from a managed implementation.
  /// </summary>
  [Register ("com/yandex/mobile/ads/nativeads/NativeAdImage", DoNotGenerateAcw = true)]
  internal class INativeAdImageInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImage
  {
    static readonly JniPeerMembers _members_com_yandex_mobile_ads_nativeads_NativeAdImage = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeAdImage", typeof (INativeAdImageInvoker));

    // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdImage']/method[@name='getBitmap' and count(parameter)=0]"
    static Delegate? cb_getBitmap_GetBitmap_Landroid_graphics_Bitmap_;

    static IntPtr java_class_ref => _members_com_yandex_mobile_ads_nativeads_NativeAdImage.JniPeerType.PeerReference.Handle;

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members_com_yandex_mobile_ads_nativeads_NativeAdImage;

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override IntPtr ThresholdClass {
      get { return _members_com_yandex_mobile_ads_nativeads_NativeAdImage.JniPeerType.PeerReference.Handle; }
    }

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override global::System.Type ThresholdType => _members_com_yandex_mobile_ads_nativeads_NativeAdImage.ManagedPeerType;

    public INativeAdImageInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
    {
    }

    /// <summary>
    /// _JniMarshal_PP_L is (env, this) returning an object reference, matching getBitmap's Bitmap
    /// result.
    /// </summary>
    static Delegate GetGetBitmapHandler ()
    {
      if (cb_getBitmap_GetBitmap_Landroid_graphics_Bitmap_ is null)
        cb_getBitmap_GetBitmap_Landroid_graphics_Bitmap_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBitmap);
      return cb_getBitmap_GetBitmap_Landroid_graphics_Bitmap_;
    }

    /// <summary>
    /// Java receives the result as a new local reference to the Bitmap's Java object, and ownership
    /// of that reference passes to the JVM with the return; a null Bitmap becomes a null reference.
    /// </summary>
    static IntPtr n_GetBitmap (IntPtr jnienv, IntPtr native__this)
    {
      var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
      return JNIEnv.ToLocalJniHandle (__this.Bitmap);
    }

    /// <summary>
    /// InvokeAbstractObjectMethod returns a local reference, and TransferLocalRef hands it to
    /// GetObject, which takes ownership, so no DeleteLocalRef follows here; a null result from Java
    /// gives a null Bitmap.
    /// </summary>
    public unsafe global::Android.Graphics.Bitmap? Bitmap {
      get {
        const string __id = "getBitmap.()Landroid/graphics/Bitmap;";
        var __rm = _members_com_yandex_mobile_ads_nativeads_NativeAdImage.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
        return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
      }
    }

    // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdImage']/method[@name='getHeight' and count(parameter)=0]"
    static Delegate? cb_getHeight_GetHeight_I;

    /// <summary>
    /// _JniMarshal_PP_I is (env, this) returning a Java int, which crosses JNI as a plain value
    /// with no reference to manage.
    /// </summary>
    static Delegate GetGetHeightHandler ()
    {
      if (cb_getHeight_GetHeight_I is null)
        cb_getHeight_GetHeight_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetHeight);
      return cb_getHeight_GetHeight_I;
    }

    static int n_GetHeight (IntPtr jnienv, IntPtr native__this)
    {
      var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
      return __this.Height;
    }

    /// <summary>
    /// A Java int maps directly to a C# int, so the result of InvokeAbstractInt32Method is returned
    /// as is; with no arguments there is nothing to keep alive.
    /// </summary>
    public unsafe int Height {
      get {
        const string __id = "getHeight.()I";
        return _members_com_yandex_mobile_ads_nativeads_NativeAdImage.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
      }
    }

    // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdImage']/method[@name='getWidth' and count(parameter)=0]"
    static Delegate? cb_getWidth_GetWidth_I;

    static Delegate GetGetWidthHandler ()
    {
      if (cb_getWidth_GetWidth_I is null)
        cb_getWidth_GetWidth_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetWidth);
      return cb_getWidth_GetWidth_I;
    }

    static int n_GetWidth (IntPtr jnienv, IntPtr native__this)
    {
      var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
      return __this.Width;
    }

    /// <summary>
    /// Same pattern as Height, with signature getWidth.()I.
    /// </summary>
    public unsafe int Width {
      get {
        const string __id = "getWidth.()I";
        return _members_com_yandex_mobile_ads_nativeads_NativeAdImage.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
      }
    }

  }

  /// <summary>
  /// Single-ad counterpart of the bulk listener: the failure callback takes an AdRequestError and
  /// the success callback one NativeAd instead of a list, with the same marshalling rules.
  /// </summary>
  [Register ("com/yandex/mobile/ads/nativeads/NativeAdLoadListener", DoNotGenerateAcw = true)]
  internal class INativeAdLoadListenerInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListener
  {
    static readonly JniPeerMembers _members_com_yandex_mobile_ads_nativeads_NativeAdLoadListener = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeAdLoadListener", typeof (INativeAdLoadListenerInvoker));

    // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdLoadListener']/method[@name='onAdFailedToLoad' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.common.AdRequestError']]"
    static Delegate? cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V;

    static IntPtr java_class_ref => _members_com_yandex_mobile_ads_nativeads_NativeAdLoadListener.JniPeerType.PeerReference.Handle;

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members_com_yandex_mobile_ads_nativeads_NativeAdLoadListener;

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override IntPtr ThresholdClass {
      get { return _members_com_yandex_mobile_ads_nativeads_NativeAdLoadListener.JniPeerType.PeerReference.Handle; }
    }

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override global::System.Type ThresholdType => _members_com_yandex_mobile_ads_nativeads_NativeAdLoadListener.ManagedPeerType;

    public INativeAdLoadListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
    {
    }

    /// <summary>
    /// Lazily caches the delegate for n_OnAdFailedToLoad; _JniMarshal_PPL_V matches its one
    /// object-reference parameter.
    /// </summary>
    static Delegate GetOnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_Handler ()
    {
      if (cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V is null)
        cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_);
      return cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V;
    }

    /// <summary>
    /// Listener and error handles both belong to the calling JNI frame and are wrapped with
    /// DoNotTransfer before the managed OnAdFailedToLoad runs.
    /// </summary>
    static void n_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_error)
    {
      var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
      var error = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdRequestError> (native_error, JniHandleOwnership.DoNotTransfer)!;
      __this.OnAdFailedToLoad (error);
    }

    /// <summary>
    /// A null error is sent as IntPtr.Zero, which Java sees as null; GC.KeepAlive holds the wrapper
    /// until the call finishes.
    /// </summary>
    public unsafe void OnAdFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError error)
    {
      try {
        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
        __args [0] = new JniArgumentValue ((error == null) ? IntPtr.Zero : ((global::Java.Lang.Object) error).Handle);
        _members_com_yandex_mobile_ads_nativeads_NativeAdLoadListener.InstanceMethods.InvokeAbstractVoidMethod ("onAdFailedToLoad.(Lcom/yandex/mobile/ads/common/AdRequestError;)V", this, __args);
      } finally {
        global::System.GC.KeepAlive (error);
      }
    }

    // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdLoadListener']/method[@name='onAdLoaded' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.nativeads.NativeAd']]"
    static Delegate? cb_onAdLoaded_OnAdLoaded_Lcom_yandex_mobile_ads_nativeads_NativeAd__V;

    static Delegate GetOnAdLoaded_Lcom_yandex_mobile_ads_nativeads_NativeAd_Handler ()
    {
      if (cb_onAdLoaded_OnAdLoaded_Lcom_yandex_mobile_ads_nativeads_NativeAd__V is null)
        cb_onAdLoaded_OnAdLoaded_Lcom_yandex_mobile_ads_nativeads_NativeAd__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdLoaded_Lcom_yandex_mobile_ads_nativeads_NativeAd_);
      return cb_onAdLoaded_OnAdLoaded_Lcom_yandex_mobile_ads_nativeads_NativeAd__V;
    }

    /// <summary>
    /// The ad handle is borrowed like the listener handle and resolved to an INativeAd without
    /// taking ownership of the reference.
    /// </summary>
    static void n_OnAdLoaded_Lcom_yandex_mobile_ads_nativeads_NativeAd_ (IntPtr jnienv, IntPtr native__this, IntPtr native_nativeAd)
    {
      var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
      var nativeAd = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> (native_nativeAd, JniHandleOwnership.DoNotTransfer)!;
      __this.OnAdLoaded (nativeAd);
    }

    /// <summary>
    /// Same marshalling as OnAdFailedToLoad: the ad's handle goes in one stackalloc slot,
    /// IntPtr.Zero for null, and GC.KeepAlive keeps the wrapper alive until the Java call returns.
    /// </summary>
    public unsafe void OnAdLoaded (global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd nativeAd)
    {
      try {
        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
        __args [0] = new JniArgumentValue ((nativeAd == null) ? IntPtr.Zero : ((global::Java.Lang.Object) nativeAd).Handle);
        _members_com_yandex_mobile_ads_nativeads_NativeAdLoadListener.InstanceMethods.InvokeAbstractVoidMethod ("onAdLoaded.(Lcom/yandex/mobile/ads/nativeads/NativeAd;)V", this, __args);
      } finally {
        global::System.GC.KeepAlive (nativeAd);
      }
    }

  }

  /// <summary>
  /// Wraps a Java NativeAdMedia, whose only member here is a float aspect ratio read through the
  /// same call and callback pattern.
  /// </summary>
  [Register ("com/yandex/mobile/ads/nativeads/NativeAdMedia", DoNotGenerateAcw = true)]
  internal class INativeAdMediaInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdMedia
  {
    static readonly JniPeerMembers _members_com_yandex_mobile_ads_nativeads_NativeAdMedia = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeAdMedia", typeof (INativeAdMediaInvoker));

    // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdMedia']/method[@name='getAspectRatio' and count(parameter)=0]"
    static Delegate? cb_getAspectRatio_GetAspectRatio_F;

    static IntPtr java_class_ref => _members_com_yandex_mobile_ads_nativeads_NativeAdMedia.JniPeerType.PeerReference.Handle;

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members_com_yandex_mobile_ads_nativeads_NativeAdMedia;

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override IntPtr ThresholdClass {
      get { return _members_com_yandex_mobile_ads_nativeads_NativeAdMedia.JniPeerType.PeerReference.Handle; }
    }

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override global::System.Type ThresholdType => _members_com_yandex_mobile_ads_nativeads_NativeAdMedia.ManagedPeerType;

    public INativeAdMediaInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
    {
    }

    /// <summary>
    /// _JniMarshal_PP_F is (env, this) returning a Java float.
    /// </summary>
    static Delegate GetGetAspectRatioHandler ()
    {
      if (cb_getAspectRatio_GetAspectRatio_F is null)
        cb_getAspectRatio_GetAspectRatio_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetAspectRatio);
      return cb_getAspectRatio_GetAspectRatio_F;
    }

    static float n_GetAspectRatio (IntPtr jnienv, IntPtr native__this)
    {
      var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdMedia> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
      return __this.AspectRatio;
    }

    /// <summary>
    /// In "getAspectRatio.()F" the F is Java float, the same 32-bit type as C# float, so
    /// InvokeAbstractSingleMethod's result needs no conversion.
    /// </summary>
    public unsafe float AspectRatio {
      get {
        const string __id = "getAspectRatio.()F";
        return _members_com_yandex_mobile_ads_nativeads_NativeAdMedia.InstanceMethods.InvokeAbstractSingleMethod (__id, this, null);
      }
    }

  }
}
