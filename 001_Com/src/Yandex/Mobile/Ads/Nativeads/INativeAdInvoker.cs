/*
 * Lets managed code call a Java object that implements the native ad interface through JNI, and
 * lets Java code call back into managed implementations of that interface. Each interface member
 * follows the same pattern. A cached delegate field is filled once by its Get...Handler method,
 * and it wraps an n_ static method that turns the raw JNI this-handle into the managed peer and
 * forwards the call. A public member runs the Java method in the other direction, using a
 * name-and-signature string and the single static peer-members table. Java results come back as
 * local references owned by the new wrapper, and managed arguments are kept alive until the Java
 * call returns.
 */
using System;
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Common;
using Java.Interop;
using Java.Lang;

namespace Com.Yandex.Mobile.Ads.Nativeads
{
    /// <summary>
    /// A loaded native ad.
    /// It encapsulates the ad contents and their retrieval API.
    /// <para>See https://yandex.com/dev/mobile-ads/doc/en/reference/android/com/yandex/mobile/ads/nativeads/NativeAd</para>
    /// </summary>
    [Register ("com/yandex/mobile/ads/nativeads/NativeAd", DoNotGenerateAcw=true)]
    internal class INativeAdInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd
    {
        /// <summary>
        /// Shared by every instance and every member below. It binds the Java type name to this
        /// invoker type, and the InstanceMethods lookups resolve Java methods from the id strings
        /// through it.
        /// </summary>
        static readonly JniPeerMembers _members_com_yandex_mobile_ads_nativeads_NativeAd = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeAd", typeof (INativeAdInvoker));

        /// <summary>
        /// Raw JNI handle of the Java class, read from the same table, so it always refers to the
        /// class the methods are resolved against.
        /// </summary>
        static IntPtr java_class_ref => _members_com_yandex_mobile_ads_nativeads_NativeAd.JniPeerType.PeerReference.Handle;

        /// <summary>
        /// Hands the shared table to the Java.Lang.Object base, so base-class lookups and the calls
        /// below resolve against the same Java type. The attributes hide it from debugger views and
        /// editor completion.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members_com_yandex_mobile_ads_nativeads_NativeAd;

        /// <summary>
        /// Tells the base class which Java class this wrapper stands for. The value comes from the
        /// same table as ThresholdType, so the two stay consistent.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass => _members_com_yandex_mobile_ads_nativeads_NativeAd.JniPeerType.PeerReference.Handle;

        /// <summary>
        /// Managed counterpart of ThresholdClass, taken from the same peer-members table.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType => _members_com_yandex_mobile_ads_nativeads_NativeAd.ManagedPeerType;

        /// <summary>
        /// Wraps an existing Java reference. The transfer value decides whether the wrapper takes
        /// ownership of the handle, as with TransferLocalRef, or leaves it with the caller, as with
        /// DoNotTransfer.
        /// </summary>
        public INativeAdInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

        /// <summary>
        /// Stays null until GetGetAdAssetsHandler first runs, then holds the delegate for every
        /// later request.
        /// </summary>
        static global::System.Delegate? cb_getAdAssets_GetAdAssets_Lcom_yandex_mobile_ads_nativeads_NativeAdAssets_;
#pragma warning disable 0169
        /// <summary>
        /// The first call wraps n_GetAdAssets with JNINativeWrapper.CreateDelegate and caches it.
        /// Later calls return the cached delegate instead of building a new wrapper.
        /// </summary>
        static global::System.Delegate GetGetAdAssetsHandler ()
        {
            if (cb_getAdAssets_GetAdAssets_Lcom_yandex_mobile_ads_nativeads_NativeAdAssets_ is null)
                cb_getAdAssets_GetAdAssets_Lcom_yandex_mobile_ads_nativeads_NativeAdAssets_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAdAssets);
            return cb_getAdAssets_GetAdAssets_Lcom_yandex_mobile_ads_nativeads_NativeAdAssets_;
        }

        /// <summary>
        /// Entry point for calls arriving from Java. native__this is only borrowed from the JNI
        /// caller, so DoNotTransfer leaves its reference alone. The result is returned as a fresh
        /// local handle that the Java side receives.
        /// </summary>
        static IntPtr n_GetAdAssets (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.AdAssets);
        }
#pragma warning restore 0169

        /// <summary>
        /// Calls the Java getAdAssets method with no arguments. The returned local reference is
        /// handed to GetObject with TransferLocalRef, so the resulting wrapper takes ownership of
        /// it.
        /// </summary>
        public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdAssets? AdAssets {
            get {
                // Method name, a dot, then the exact JNI signature; the lookup succeeds only if
                // this matches the Java declaration exactly.
                const string __id = "getAdAssets.()Lcom/yandex/mobile/ads/nativeads/NativeAdAssets;";
                var __rm = _members_com_yandex_mobile_ads_nativeads_NativeAd.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdAssets> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static global::System.Delegate? cb_getAdAttributes_GetAdAttributes_Lcom_yandex_mobile_ads_common_AdAttributes_;
#pragma warning disable 0169
        /// <summary>
        /// Same caching scheme as GetGetAdAssetsHandler, here wrapping n_GetAdAttributes.
        /// </summary>
        static global::System.Delegate GetGetAdAttributesHandler ()
        {
            if (cb_getAdAttributes_GetAdAttributes_Lcom_yandex_mobile_ads_common_AdAttributes_ is null)
                cb_getAdAttributes_GetAdAttributes_Lcom_yandex_mobile_ads_common_AdAttributes_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAdAttributes);
            return cb_getAdAttributes_GetAdAttributes_Lcom_yandex_mobile_ads_common_AdAttributes_;
        }

        /// <summary>
        /// Borrows the Java this-handle, reads AdAttributes on the managed peer and returns the
        /// result as a new local handle.
        /// </summary>
        static IntPtr n_GetAdAttributes (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.AdAttributes);
        }
#pragma warning restore 0169

        /// <summary>
        /// Invokes getAdAttributes on the Java object. Ownership of the returned local reference
        /// passes to the IAdAttributes wrapper through TransferLocalRef.
        /// </summary>
        public unsafe global::Com.Yandex.Mobile.Ads.Common.IAdAttributes? AdAttributes {
            get {
                const string __id = "getAdAttributes.()Lcom/yandex/mobile/ads/common/AdAttributes;";
                var __rm = _members_com_yandex_mobile_ads_nativeads_NativeAd.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.IAdAttributes> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static global::System.Delegate? cb_getAdType_GetAdType_Lcom_yandex_mobile_ads_nativeads_NativeAdType_;
#pragma warning disable 0169
        /// <summary>
        /// Builds and caches the n_GetAdType delegate on the first request.
        /// </summary>
        static global::System.Delegate GetGetAdTypeHandler ()
        {
            if (cb_getAdType_GetAdType_Lcom_yandex_mobile_ads_nativeads_NativeAdType_ is null)
                cb_getAdType_GetAdType_Lcom_yandex_mobile_ads_nativeads_NativeAdType_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAdType);
            return cb_getAdType_GetAdType_Lcom_yandex_mobile_ads_nativeads_NativeAdType_;
        }

        /// <summary>
        /// Forwards a Java call to AdType on the managed peer and returns the value as a local JNI
        /// handle.
        /// </summary>
        static IntPtr n_GetAdType (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.AdType);
        }
#pragma warning restore 0169

        /// <summary>
        /// NativeAdType is bound as a class rather than an interface, so GetObject here yields an
        /// instance of that class for the returned reference.
        /// </summary>
        public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdType? AdType {
            get {
                const string __id = "getAdType.()Lcom/yandex/mobile/ads/nativeads/NativeAdType;";
                var __rm = _members_com_yandex_mobile_ads_nativeads_NativeAd.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static global::System.Delegate? cb_getInfo_GetInfo_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Caches the delegate for n_GetInfo after creating it on the first call.
        /// </summary>
        static global::System.Delegate GetGetInfoHandler ()
        {
            if (cb_getInfo_GetInfo_Ljava_lang_String_ is null)
                cb_getInfo_GetInfo_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetInfo);
            return cb_getInfo_GetInfo_Ljava_lang_String_;
        }

        /// <summary>
        /// A managed string has no JNI handle of its own, so NewString creates a Java string from
        /// Info for the caller instead of using ToLocalJniHandle.
        /// </summary>
        static IntPtr n_GetInfo (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.Info);
        }
#pragma warning restore 0169

        /// <summary>
        /// GetString copies the returned Java string into a managed string. TransferLocalRef lets
        /// it release the local reference afterwards.
        /// </summary>
        public unsafe string? Info {
            get {
                const string __id = "getInfo.()Ljava/lang/String;";
                var __rm = _members_com_yandex_mobile_ads_nativeads_NativeAd.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
                return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static global::System.Delegate? cb_addImageLoadingListener_AddImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener__V;
#pragma warning disable 0169
        /// <summary>
        /// Lazily creates and caches the delegate wrapping the add-listener callback, using the
        /// one-argument void marshal shape.
        /// </summary>
        static global::System.Delegate GetAddImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_Handler ()
        {
            if (cb_addImageLoadingListener_AddImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener__V is null)
                cb_addImageLoadingListener_AddImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_);
            return cb_addImageLoadingListener_AddImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener__V;
        }

        /// <summary>
        /// Both handles are borrowed from the JNI caller and resolved with DoNotTransfer before the
        /// call goes to the managed peer.
        /// </summary>
        static void n_AddImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var listener = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListener> (native_listener, JniHandleOwnership.DoNotTransfer)!;
            __this.AddImageLoadingListener (listener);
        }
#pragma warning restore 0169

        /// <summary>
        /// Passes the listener to the Java addImageLoadingListener. The listener is cast to
        /// Java.Lang.Object to get its handle, so a non-null argument must be a Java-backed object.
        /// </summary>
        public unsafe void AddImageLoadingListener (global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListener? listener)
        {
            const string __id = "addImageLoadingListener.(Lcom/yandex/mobile/ads/nativeads/NativeAdImageLoadingListener;)V";
            try {
                // A single argument slot on the stack. A null listener is sent as IntPtr.Zero,
                // which Java sees as null.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
                _members_com_yandex_mobile_ads_nativeads_NativeAd.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
            } finally {
                // After its Handle is read, nothing else references the listener. This keeps it
                // from being collected, and its handle released, before the Java call finishes.
                global::System.GC.KeepAlive (listener);
            }
        }

        static global::System.Delegate? cb_bindNativeAd_BindNativeAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder__V;
#pragma warning disable 0169
        /// <summary>
        /// Caches the delegate that lets Java reach n_BindNativeAd; it is created only once.
        /// </summary>
        static global::System.Delegate GetBindNativeAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder_Handler ()
        {
            if (cb_bindNativeAd_BindNativeAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder__V is null)
                cb_bindNativeAd_BindNativeAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_BindNativeAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder_);
            return cb_bindNativeAd_BindNativeAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder__V;
        }

        /// <summary>
        /// Resolves the borrowed this-handle and view-binder handle into managed objects and
        /// forwards them to BindNativeAd.
        /// </summary>
        static void n_BindNativeAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_viewBinder)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var viewBinder = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder> (native_viewBinder, JniHandleOwnership.DoNotTransfer)!;
            __this.BindNativeAd (viewBinder);
        }
#pragma warning restore 0169

        /// <summary>
        /// Sends the view binder's handle to the Java bindNativeAd method, or IntPtr.Zero when the
        /// binder is null.
        /// </summary>
        public unsafe void BindNativeAd (global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder? viewBinder)
        {
            const string __id = "bindNativeAd.(Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((viewBinder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewBinder).Handle);
                _members_com_yandex_mobile_ads_nativeads_NativeAd.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
            } finally {
                // Keeps the binder reachable until the Java call returns, for the same reason as
                // in AddImageLoadingListener.
                global::System.GC.KeepAlive (viewBinder);
            }
        }

        static global::System.Delegate? cb_loadImages_LoadImages_V;
#pragma warning disable 0169
        /// <summary>
        /// Caches the delegate for n_LoadImages, which takes no arguments besides the environment
        /// and this-handle.
        /// </summary>
        static global::System.Delegate GetLoadImagesHandler ()
        {
            if (cb_loadImages_LoadImages_V is null)
                cb_loadImages_LoadImages_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_LoadImages);
            return cb_loadImages_LoadImages_V;
        }

        /// <summary>
        /// Forwards a Java loadImages call to the managed peer's LoadImages.
        /// </summary>
        static void n_LoadImages (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.LoadImages ();
        }
#pragma warning restore 0169

        /// <summary>
        /// The Java method takes no arguments, so a null argument pointer is passed instead of a
        /// stack array.
        /// </summary>
        public unsafe void LoadImages ()
        {
            const string __id = "loadImages.()V";
            _members_com_yandex_mobile_ads_nativeads_NativeAd.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
        }

        static global::System.Delegate? cb_removeImageLoadingListener_RemoveImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener__V;
#pragma warning disable 0169
        /// <summary>
        /// Creates the remove-listener callback delegate on the first request and reuses it
        /// afterwards.
        /// </summary>
        static global::System.Delegate GetRemoveImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_Handler ()
        {
            if (cb_removeImageLoadingListener_RemoveImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener__V is null)
                cb_removeImageLoadingListener_RemoveImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RemoveImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_);
            return cb_removeImageLoadingListener_RemoveImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener__V;
        }

        /// <summary>
        /// Mirrors the add-listener callback: it borrows both handles and passes the resolved
        /// listener to RemoveImageLoadingListener.
        /// </summary>
        static void n_RemoveImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var listener = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListener> (native_listener, JniHandleOwnership.DoNotTransfer)!;
            __this.RemoveImageLoadingListener (listener);
        }
#pragma warning restore 0169

        /// <summary>
        /// Same argument marshalling as AddImageLoadingListener, sent to the Java
        /// removeImageLoadingListener method.
        /// </summary>
        public unsafe void RemoveImageLoadingListener (global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListener? listener)
        {
            const string __id = "removeImageLoadingListener.(Lcom/yandex/mobile/ads/nativeads/NativeAdImageLoadingListener;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
                _members_com_yandex_mobile_ads_nativeads_NativeAd.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
            } finally {
                // Keeps the listener alive through the native call so its handle stays valid.
                global::System.GC.KeepAlive (listener);
            }
        }

        static global::System.Delegate? cb_setNativeAdEventListener_SetNativeAdEventListener_Lcom_yandex_mobile_ads_nativeads_NativeAdEventListener__V;
#pragma warning disable 0169
        /// <summary>
        /// Lazily builds the delegate for the Java-to-managed event-listener setter.
        /// </summary>
        static global::System.Delegate GetSetNativeAdEventListener_Lcom_yandex_mobile_ads_nativeads_NativeAdEventListener_Handler ()
        {
            if (cb_setNativeAdEventListener_SetNativeAdEventListener_Lcom_yandex_mobile_ads_nativeads_NativeAdEventListener__V is null)
                cb_setNativeAdEventListener_SetNativeAdEventListener_Lcom_yandex_mobile_ads_nativeads_NativeAdEventListener__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetNativeAdEventListener_Lcom_yandex_mobile_ads_nativeads_NativeAdEventListener_);
            return cb_setNativeAdEventListener_SetNativeAdEventListener_Lcom_yandex_mobile_ads_nativeads_NativeAdEventListener__V;
        }

        /// <summary>
        /// Resolves the borrowed this-handle and listener handle, then hands the listener to
        /// SetNativeAdEventListener on the managed peer.
        /// </summary>
        static void n_SetNativeAdEventListener_Lcom_yandex_mobile_ads_nativeads_NativeAdEventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_eventListener)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var eventListener = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListener> (native_eventListener, JniHandleOwnership.DoNotTransfer)!;
            __this.SetNativeAdEventListener (eventListener);
        }
#pragma warning restore 0169

        /// <summary>
        /// Passes the event listener's handle to the Java setNativeAdEventListener, or IntPtr.Zero
        /// for a null listener.
        /// </summary>
        public unsafe void SetNativeAdEventListener (global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListener? eventListener)
        {
            const string __id = "setNativeAdEventListener.(Lcom/yandex/mobile/ads/nativeads/NativeAdEventListener;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((eventListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eventListener).Handle);
                _members_com_yandex_mobile_ads_nativeads_NativeAd.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
            } finally {
                // Guards the listener from collection until the Java call has returned.
                global::System.GC.KeepAlive (eventListener);
            }
        }

    }
}
