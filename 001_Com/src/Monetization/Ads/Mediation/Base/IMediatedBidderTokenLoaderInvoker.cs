/*
 * Lets managed code call loadBidderToken on a Java MediatedBidderTokenLoader, and lets Java call a
 * managed implementation through a cached native handler. On the way out, context and listener go
 * by their existing handles. The string dictionary becomes a new Java Map local reference, deleted
 * once the call returns. On the way in, the raw handles are turned back into a Context, a
 * JavaDictionary and a listener object. The method returns void, so any token or failure has to
 * reach the caller through the listener callbacks.
 */
using Android.Runtime;
using Com.Monetization.Ads.Mediation.Banner;
using Java.Interop;
using System;

namespace Com.Monetization.Ads.Mediation.Base
{
    [global::Android.Runtime.RegisterAttribute("com/monetization/ads/mediation/base/MediatedBidderTokenLoader", DoNotGenerateAcw = true)]
    internal class IMediatedBidderTokenLoaderInvoker : global::Java.Lang.Object, global::Com.Monetization.Ads.Mediation.Base.IMediatedBidderTokenLoader
    {
        /// <summary>
        /// Peer table keyed on the Java loader interface name, shared by all instances and by the
        /// threshold overrides.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members_com_monetization_ads_mediation_base_MediatedBidderTokenLoader = new global::Android.Runtime.XAPeerMembers("com/monetization/ads/mediation/base/MediatedBidderTokenLoader", typeof(IMediatedBidderTokenLoaderInvoker));

        /// <summary>
        /// Handler delegate cache, filled on first request.
        /// </summary>
        static global::System.Delegate cb_loadBidderToken_LoadBidderToken_Landroid_content_Context_Ljava_util_Map_Lcom_monetization_ads_mediation_base_MediatedBidderTokenLoadListener__V;

        static nint java_class_ref => _members_com_monetization_ads_mediation_base_MediatedBidderTokenLoader.JniPeerType.PeerReference.Handle;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members_com_monetization_ads_mediation_base_MediatedBidderTokenLoader;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override nint ThresholdClass => _members_com_monetization_ads_mediation_base_MediatedBidderTokenLoader.JniPeerType.PeerReference.Handle;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType => _members_com_monetization_ads_mediation_base_MediatedBidderTokenLoader.ManagedPeerType;

        /// <summary>
        /// Wraps an existing Java reference, with ownership decided by transfer.
        /// </summary>
        public IMediatedBidderTokenLoaderInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        /// <summary>
        /// First call builds the delegate over the static n_ method with the PPLLL shape (env,
        /// this, three object references) and caches it; later calls return the cached one.
        /// </summary>
        static global::System.Delegate GetLoadBidderToken_Landroid_content_Context_Ljava_util_Map_Lcom_monetization_ads_mediation_base_MediatedBidderTokenLoadListener_Handler()
        {
            if (cb_loadBidderToken_LoadBidderToken_Landroid_content_Context_Ljava_util_Map_Lcom_monetization_ads_mediation_base_MediatedBidderTokenLoadListener__V is null)
                cb_loadBidderToken_LoadBidderToken_Landroid_content_Context_Ljava_util_Map_Lcom_monetization_ads_mediation_base_MediatedBidderTokenLoadListener__V = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLLL_V)n_LoadBidderToken_Landroid_content_Context_Ljava_util_Map_Lcom_monetization_ads_mediation_base_MediatedBidderTokenLoadListener_);

            return cb_loadBidderToken_LoadBidderToken_Landroid_content_Context_Ljava_util_Map_Lcom_monetization_ads_mediation_base_MediatedBidderTokenLoadListener__V;
        }

        /// <summary>
        /// Runs when Java calls loadBidderToken on a managed loader; every handle is resolved with
        /// DoNotTransfer, so Java keeps ownership of what it passed.
        /// </summary>
        static void n_LoadBidderToken_Landroid_content_Context_Ljava_util_Map_Lcom_monetization_ads_mediation_base_MediatedBidderTokenLoadListener_(nint jnienv, nint native__this, nint native_context, nint native_extras, nint native_listener)
        {
            global::Com.Monetization.Ads.Mediation.Base.IMediatedBidderTokenLoader __this = global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Base.IMediatedBidderTokenLoader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Android.Content.Context? context = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_context, JniHandleOwnership.DoNotTransfer)!;
            // JavaDictionary.FromJniHandle yields a JavaDictionary over the Java Map handle, seen
            // here as IDictionary<string, string>.
            global::System.Collections.Generic.IDictionary<string, string>? extras = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle(native_extras, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Monetization.Ads.Mediation.Base.IMediatedBidderTokenLoadListener? listener = global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Base.IMediatedBidderTokenLoadListener>(native_listener, JniHandleOwnership.DoNotTransfer)!;
            __this.LoadBidderToken(context, extras, listener);
        }
        /// <summary>
        /// Outbound path; of the three arguments, only extras is converted into a new Java
        /// reference.
        /// </summary>
        public unsafe void LoadBidderToken(global::Android.Content.Context? context, global::System.Collections.Generic.IDictionary<string, string>? extras, global::Com.Monetization.Ads.Mediation.Base.IMediatedBidderTokenLoadListener? listener)
        {
            // ToLocalJniHandle builds a Java Map local reference from extras; this method owns it.
            nint native_extras = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle(extras);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                // Null context or listener becomes a zero handle. A listener that does not derive
                // from Java.Lang.Object fails the cast with InvalidCastException before the call.
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
                __args[1] = new JniArgumentValue(native_extras);
                __args[2] = new JniArgumentValue((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object)listener).Handle);
                _members_com_monetization_ads_mediation_base_MediatedBidderTokenLoader.InstanceMethods.InvokeAbstractVoidMethod("loadBidderToken.(Landroid/content/Context;Ljava/util/Map;Lcom/monetization/ads/mediation/base/MediatedBidderTokenLoadListener;)V", this, __args);
            }
            finally
            {
                // The Map is the only reference created here, so it is the only one deleted.
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_extras);
                // KeepAlive keeps context, extras and listener reachable until the Java call has
                // finished with their handles.
                global::System.GC.KeepAlive(context);
                global::System.GC.KeepAlive(extras);
                global::System.GC.KeepAlive(listener);
            }
        }
    }
}
