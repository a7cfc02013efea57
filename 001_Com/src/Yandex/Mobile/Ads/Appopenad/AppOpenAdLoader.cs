/*
 * Wraps the Java AppOpenAdLoader class as a managed peer, so .NET code can create a loader, start
 * or cancel a load and receive its results. The public constructor builds the Java object through
 * JNI from a Context, and each method forwards to the Java method of the same name through the
 * shared static _members table. The AdLoaded and AdFailedToLoad events share one listener
 * implementor, held only through weak_implementor_SetAdLoadListener. Adding a handler creates that
 * implementor when none is alive and registers it through SetAdLoadListener. Removing the last
 * handler of both events registers null instead.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Appopenad {
	/// <summary>
	/// <para>Loads app open ad asynchronously <c>This class shouldn't be extended. It's not designed for this</c></para>
	/// </summary>
	/// <remarks>
	///   <para>Loads app open ad asynchronously <c>This class shouldn't be extended. It's not designed for this</c></para>
	/// </remarks>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/appopenad/AppOpenAdLoader", DoNotGenerateAcw=true)]
	public sealed class AppOpenAdLoader : global::Java.Lang.Object {
		/// <summary>
		/// JNI class handle for the Java AppOpenAdLoader, read from the shared member table rather
		/// than looked up on each call.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Trimming is not enabled for this target, and partial binding projects are not annotated.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "AOT is not enabled for this target, and partial binding projects are not annotated.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Every instance returns the same static table, so method IDs resolved by name and
			// signature are shared across all loaders.
			get {
				return _members;
			}
		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Trimming is not enabled for this target, and partial binding projects are not annotated.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "AOT is not enabled for this target, and partial binding projects are not annotated.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Java class and managed type this peer binds, reported to the Java.Lang.Object base
			// class for use when it dispatches calls.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Trimming is not enabled for this target, and partial binding projects are not annotated.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "AOT is not enabled for this target, and partial binding projects are not annotated.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer tells the base class whether it now
		/// owns the reference or only borrows it.
		/// </summary>
		internal AppOpenAdLoader (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Keyed on the JNI class name; the name-and-signature strings used below are resolved
		/// against this class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/appopenad/AppOpenAdLoader", typeof (AppOpenAdLoader));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.appopenad']/class[@name='AppOpenAdLoader']/constructor[@name='AppOpenAdLoader' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Trimming is not enabled for this target, and partial binding projects are not annotated.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "AOT is not enabled for this target, and partial binding projects are not annotated.")]
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe AppOpenAdLoader (global::Android.Content.Context? context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is non-zero only when this peer is already bound to a Java object; returning
			// here avoids creating a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// One argument slot on the stack; a null context is passed as IntPtr.Zero, which
				// Java sees as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context is null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// StartCreateInstance allocates the Java object and SetHandle takes over its local
				// reference. FinishCreateInstance then runs the Java constructor with the same
				// arguments. The handle must be set between the two, so the constructor runs on
				// the object this peer already refers to.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps context reachable until the JNI call has finished using its raw handle, so
				// the collector cannot free it mid-call.
				GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.appopenad']/class[@name='AppOpenAdLoader']/method[@name='cancelLoading' and count(parameter)=0]"
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Trimming is not enabled for this target, and partial binding projects are not annotated.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "AOT is not enabled for this target, and partial binding projects are not annotated.")]
		[global::Android.Runtime.Register ("cancelLoading", "()V", "")]
		public unsafe void CancelLoading ()
		{
			// No arguments, so a null argument pointer is passed; the call is non-virtual because
			// the class is sealed.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("cancelLoading.()V", this, null);
		}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.appopenad']/class[@name='AppOpenAdLoader']/method[@name='loadAd' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.common.AdRequestConfiguration']]"
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Trimming is not enabled for this target, and partial binding projects are not annotated.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "AOT is not enabled for this target, and partial binding projects are not annotated.")]
	[global::Android.Runtime.Register ("loadAd", "(Lcom/yandex/mobile/ads/common/AdRequestConfiguration;)V", "")]
	public unsafe void LoadAd (global::Com.Yandex.Mobile.Ads.Common.AdRequestConfiguration? adRequestConfiguration)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The configuration must be a Java.Lang.Object to supply a handle; null becomes a Java
			// null.
			__args [0] = new JniArgumentValue ((adRequestConfiguration == null) ? IntPtr.Zero : ((global::Java.Lang.Object) adRequestConfiguration).Handle);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("loadAd.(Lcom/yandex/mobile/ads/common/AdRequestConfiguration;)V", this, __args);
		} finally {
			// Keeps the configuration alive while Java is still reading its handle.
			GC.KeepAlive (adRequestConfiguration);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.appopenad']/class[@name='AppOpenAdLoader']/method[@name='setAdLoadListener' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.appopenad.AppOpenAdLoadListener']]"
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Trimming is not enabled for this target, and partial binding projects are not annotated.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "AOT is not enabled for this target, and partial binding projects are not annotated.")]
	[global::Android.Runtime.Register ("setAdLoadListener", "(Lcom/yandex/mobile/ads/appopenad/AppOpenAdLoadListener;)V", "")]
	public unsafe void SetAdLoadListener (global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdLoadListener? appOpenAdLoadListener)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The listener is cast to Java.Lang.Object, so an implementation that does not derive
			// from it throws InvalidCastException here. A null listener reaches Java as null.
			__args [0] = new JniArgumentValue ((appOpenAdLoadListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appOpenAdLoadListener).Handle);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setAdLoadListener.(Lcom/yandex/mobile/ads/appopenad/AppOpenAdLoadListener;)V", this, __args);
		} finally {
			GC.KeepAlive (appOpenAdLoadListener);
		}
	}

		/// <summary>
		/// Weak reference to the one implementor shared by both events below; if it has been
		/// collected, the next add creates a fresh one.
		/// </summary>
		global::System.WeakReference? weak_implementor_SetAdLoadListener;

		// This event is triggered when the ad object failed to load
		public event global::System.EventHandler<global::Com.Yandex.Mobile.Ads.Appopenad.AdFailedToLoadEventArgs> AdFailedToLoad {
			add {
				// Reuses the live implementor if there is one. Otherwise it builds one with
				// __CreateIAppOpenAdLoadListenerImplementor and hands it to SetAdLoadListener. The
				// new handler is then attached to the implementor's failed-to-load delegate.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdLoadListener, global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdLoadListenerImplementor>(
						ref weak_implementor_SetAdLoadListener,
						__CreateIAppOpenAdLoadListenerImplementor,
						SetAdLoadListener,
						(h) => h.OnAdFailedToLoadHandler += value);
			}
			remove {
				// Detaches the handler. When __IsEmpty reports that no handler of either event
				// remains, the listener is cleared by calling SetAdLoadListener(null).
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdLoadListener, global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdLoadListenerImplementor>(
						ref weak_implementor_SetAdLoadListener,
						global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdLoadListenerImplementor.__IsEmpty,
						__v => SetAdLoadListener (null),
						(h) => h.OnAdFailedToLoadHandler -= value);
			}
		}

		// This event is triggered when the ad object has loaded
		public event global::System.EventHandler<global::Com.Yandex.Mobile.Ads.Appopenad.AdLoadedEventArgs> AdLoaded {
			add {
				// Same path as AdFailedToLoad, so subscribing to both events still registers a
				// single Java listener.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdLoadListener, global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdLoadListenerImplementor>(
						ref weak_implementor_SetAdLoadListener,
						__CreateIAppOpenAdLoadListenerImplementor,
						SetAdLoadListener,
						(h) => h.OnAdLoadedHandler += value);
			}
			remove {
				// Clears the Java listener only after handlers for both events are gone, because
				// __IsEmpty checks the shared implementor.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdLoadListener, global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdLoadListenerImplementor>(
						ref weak_implementor_SetAdLoadListener,
						global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdLoadListenerImplementor.__IsEmpty,
						__v => SetAdLoadListener (null),
						(h) => h.OnAdLoadedHandler -= value);
			}
		}

		private IAppOpenAdLoadListenerImplementor __CreateIAppOpenAdLoadListenerImplementor ()
		{
			// Passes this loader as the sender for every event the implementor raises.
			return new global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdLoadListenerImplementor (this);
		}

	}
}
