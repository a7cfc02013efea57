/*
 * Managed wrapper around the Java NativeAdLoader. The loader is built from an Android Context,
 * started with LoadAd, stopped with CancelLoading, and reports results to the listener passed to
 * SetNativeAdLoadListener. Each method hands its argument to Java through a one-slot JNI buffer,
 * calls the Java implementation nonvirtually, and keeps the argument alive until the call returns.
 * The AdLoaded and AdFailedToLoad events are a managed front for that listener. Both events share
 * one implementor, weakly referenced in a field, which is registered through
 * SetNativeAdLoadListener when handlers are added and cleared when none remain. The events and
 * direct SetNativeAdLoadListener calls use the same Java listener slot, so setting a listener
 * directly replaces the one the events depend on.
 */
using Android.Content;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads;

[Register("com/yandex/mobile/ads/nativeads/NativeAdLoader", DoNotGenerateAcw = true)]
public class NativeAdLoader : Java.Lang.Object
{
    static readonly JniPeerMembers _members = new XAPeerMembers("com/yandex/mobile/ads/nativeads/NativeAdLoader", typeof(NativeAdLoader));

    /// <summary>
    /// A weak reference, so the loader itself does not keep the event implementor alive; both
    /// events share it so they feed a single listener.
    /// </summary>
    WeakReference? weak_implementor_SetNativeAdLoadListener;

    internal static nint class_ref => _members.JniPeerType.PeerReference.Handle;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public override JniPeerMembers JniPeerMembers => _members;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    protected override nint ThresholdClass => _members.JniPeerType.PeerReference.Handle;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    protected override Type ThresholdType => _members.ManagedPeerType;

    /// <summary>
    /// Wraps an existing Java reference instead of creating a new Java object; transfer sets who
    /// releases that reference.
    /// </summary>
    protected NativeAdLoader(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

    [Register(".ctor", "(Landroid/content/Context;)V", "")]
    public unsafe NativeAdLoader(Context context) : base((nint)0, JniHandleOwnership.DoNotTransfer)
    {
        // A non-zero handle means the Java object already exists before this body runs, so
        // creating a second one is skipped.
        if (Handle != IntPtr.Zero)
            return;

        try
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((Java.Lang.Object)context).Handle);
            // Passing GetType() instead of the fixed class means a managed subclass gets its own
            // matching Java type constructed.
            var __peerReference = _members.InstanceMethods.StartCreateInstance("(Landroid/content/Context;)V", GetType(), __args);
            // The handle is attached before FinishCreateInstance runs the Java constructor, so
            // this wrapper is already bound to the new Java object while that constructor runs.
            SetHandle(__peerReference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("(Landroid/content/Context;)V", this, __args);
        }
        finally
        {
            GC.KeepAlive(context);
        }
    }

    [Register("cancelLoading", "()V", "")]
    public unsafe void CancelLoading()
    {
        const string __id = "cancelLoading.()V";
        // Because the call is nonvirtual, it always runs the NativeAdLoader implementation of
        // cancelLoading, even on a Java subclass that overrides it.
        _members.InstanceMethods.InvokeNonvirtualVoidMethod(__id, this, null);
    }

    [Register("loadAd", "(Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration;)V", "")]
    public unsafe void LoadAd(NativeAdRequestConfiguration? nativeAdRequestConfiguration)
    {
        const string __id = "loadAd.(Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration;)V";
        try
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            // A null configuration is passed to Java as a null reference.
            __args[0] = new JniArgumentValue((nativeAdRequestConfiguration == null) ? IntPtr.Zero : ((global::Java.Lang.Object)nativeAdRequestConfiguration).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod(__id, this, __args);
        }
        finally
        {
            GC.KeepAlive(nativeAdRequestConfiguration);
        }
    }

    [Register("setNativeAdLoadListener", "(Lcom/yandex/mobile/ads/nativeads/NativeAdLoadListener;)V", "")]
    public unsafe void SetNativeAdLoadListener(INativeAdLoadListener? listener)
    {
        const string __id = "setNativeAdLoadListener.(Lcom/yandex/mobile/ads/nativeads/NativeAdLoadListener;)V";
        try
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            // Passing null clears the Java listener; the event remove accessors do this once their
            // last handler is gone.
            __args[0] = new JniArgumentValue((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object)listener).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod(__id, this, __args);
        }
        finally
        {
            GC.KeepAlive(listener);
        }
    }

    public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad
    {
        add
        {
            // Reuses the implementor held in the weak reference if it is still alive; otherwise it
            // creates one and registers it with SetNativeAdLoadListener. The handler is then added
            // to it.
            EventHelper.AddEventHandler<INativeAdLoadListener, INativeAdLoadListenerImplementor>(
                ref weak_implementor_SetNativeAdLoadListener,
                __CreateINativeAdLoadListenerImplementor,
                SetNativeAdLoadListener,
                __h => __h.OnAdFailedToLoadHandler += value);
        }
        remove
        {
            // Removes the handler, and once __IsEmpty reports no handlers left on the implementor,
            // clears the Java listener by passing null.
            EventHelper.RemoveEventHandler<INativeAdLoadListener, INativeAdLoadListenerImplementor>(
                ref weak_implementor_SetNativeAdLoadListener,
                INativeAdLoadListenerImplementor.__IsEmpty,
                __v => SetNativeAdLoadListener(null),
                __h => __h.OnAdFailedToLoadHandler -= value);
        }
    }

    public event EventHandler<AdLoadedEventArgs> AdLoaded
    {
        add
        {
            EventHelper.AddEventHandler<INativeAdLoadListener, INativeAdLoadListenerImplementor>(
                ref weak_implementor_SetNativeAdLoadListener,
                __CreateINativeAdLoadListenerImplementor,
                SetNativeAdLoadListener,
                __h => __h.OnAdLoadedHandler += value);
        }
        remove
        {
            EventHelper.RemoveEventHandler<INativeAdLoadListener, INativeAdLoadListenerImplementor>(
                ref weak_implementor_SetNativeAdLoadListener,
                INativeAdLoadListenerImplementor.__IsEmpty,
                __v => SetNativeAdLoadListener(null),
                __h => __h.OnAdLoadedHandler -= value);
        }
    }

    /// <summary>
    /// Factory for the shared implementor when it has to be created; the new implementor receives
    /// this loader.
    /// </summary>
    INativeAdLoadListenerImplementor __CreateINativeAdLoadListenerImplementor()
    {
        return new INativeAdLoadListenerImplementor(this);
    }
}
