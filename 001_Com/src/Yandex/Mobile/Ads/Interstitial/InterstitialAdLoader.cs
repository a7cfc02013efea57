/*
 * Exposes the Java interstitial ad loader to C#. The constructor creates the Java object for a
 * Context, LoadAd and CancelLoading forward directly to the Java methods, and SetAdLoadListener
 * passes a listener to Java. The AdLoaded and AdFailedToLoad events are built on
 * SetAdLoadListener. Both share one implementor, created on the first subscription and held only
 * through a weak reference, and it is detached once neither event has a handler. Every call
 * resolves through the static _members table bound to the Java class.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Yandex.Mobile.Ads.Common;
using Com.Yandex.Mobile.Ads.Interstitial;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Interstitial
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.interstitial']/class[@name='InterstitialAdLoader']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/interstitial/InterstitialAdLoader", DoNotGenerateAcw=true)]
	public sealed class InterstitialAdLoader : global::Java.Lang.Object {

		/// <summary>
		/// Handle of the Java loader class from _members, visible to other types in the assembly.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Supplies this type's member table to the base class, so its JNI lookups target the
		/// loader class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Java class handle and managed type reported to the base class for this binding level.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a loader reference that already exists in Java; no Java constructor runs.
		/// </summary>
		internal InterstitialAdLoader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.interstitial']/class[@name='InterstitialAdLoader']/constructor[@name='InterstitialAdLoader' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe InterstitialAdLoader (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java peer already exists, so a second Java object is not
			// created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is passed to Java as IntPtr.Zero, a Java null reference.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", ((object) this).GetType (), __args);
				// The handle is set between the start and finish steps, so FinishCreateInstance
				// runs against the newly created peer.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps the context wrapper alive until the Java constructor has returned.
				GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.interstitial']/class[@name='InterstitialAdLoader']/method[@name='cancelLoading' and count(parameter)=0]"
		[Register ("cancelLoading", "()V", "")]
		public unsafe void CancelLoading ()
		{
			// Dispatch is nonvirtual, which fits a sealed class: no managed subclass can override
			// the Java method.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("cancelLoading.()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.interstitial']/class[@name='InterstitialAdLoader']/method[@name='loadAd' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.common.AdRequestConfiguration']]"
		[Register ("loadAd", "(Lcom/yandex/mobile/ads/common/AdRequestConfiguration;)V", "")]
		public unsafe void LoadAd (global::Com.Yandex.Mobile.Ads.Common.AdRequestConfiguration adRequestConfiguration)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// AdRequestConfiguration is a class type, so its Handle is read without a cast;
				// null becomes a Java null.
				__args [0] = new JniArgumentValue ((adRequestConfiguration == null) ? IntPtr.Zero : adRequestConfiguration.Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("loadAd.(Lcom/yandex/mobile/ads/common/AdRequestConfiguration;)V", this, __args);
			} finally {
				GC.KeepAlive (adRequestConfiguration);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.interstitial']/class[@name='InterstitialAdLoader']/method[@name='setAdLoadListener' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.interstitial.InterstitialAdLoadListener']]"
		[Register ("setAdLoadListener", "(Lcom/yandex/mobile/ads/interstitial/InterstitialAdLoadListener;)V", "")]
		public unsafe void SetAdLoadListener (global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdLoadListener loadListener)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The listener is cast to Java.Lang.Object to reach its handle, so an
				// implementation that is not one makes the cast throw. The remove accessors below
				// pass null here to detach the implementor.
				__args [0] = new JniArgumentValue ((loadListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) loadListener).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setAdLoadListener.(Lcom/yandex/mobile/ads/interstitial/InterstitialAdLoadListener;)V", this, __args);
			} finally {
				// Keeps the listener wrapper reachable until the Java call has returned.
				GC.KeepAlive (loadListener);
			}
		}

		/* event AdFailedToLoad */
		public event global::System.EventHandler<global::Com.Yandex.Mobile.Ads.Interstitial.AdFailedToLoadEventArgs> AdFailedToLoad {
			// EventHelper reuses the implementor held in weak_implementor_SetAdLoadListener if it
			// is still alive. Otherwise it builds one with
			// __CreateIInterstitialAdLoadListenerImplementor, registers it through
			// SetAdLoadListener and records it. Then it adds value to OnAdFailedToLoadHandler.
			add { global::Java.Interop.EventHelper.AddEventHandler<global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdLoadListener, global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdLoadListenerImplementor>(ref weak_implementor_SetAdLoadListener, __CreateIInterstitialAdLoadListenerImplementor, SetAdLoadListener, __h => __h.OnAdFailedToLoadHandler += value); }
			// Removes value, then calls SetAdLoadListener(null) once __IsEmpty shows no handler on
			// either event. Example: with one AdLoaded and one AdFailedToLoad subscriber, removing
			// the AdLoaded one keeps the listener, and removing the second one detaches it.
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdLoadListener, global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdLoadListenerImplementor>(ref weak_implementor_SetAdLoadListener, global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdLoadListenerImplementor.__IsEmpty, __v => SetAdLoadListener (null), __h => __h.OnAdFailedToLoadHandler -= value); }
		}

		/* event AdLoaded */
		public event global::System.EventHandler<global::Com.Yandex.Mobile.Ads.Interstitial.AdLoadedEventArgs> AdLoaded {
			// Uses the same implementor and weak reference as AdFailedToLoad, so subscribing to
			// both events calls SetAdLoadListener only once while the implementor stays alive.
			add { global::Java.Interop.EventHelper.AddEventHandler<global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdLoadListener, global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdLoadListenerImplementor>(ref weak_implementor_SetAdLoadListener, __CreateIInterstitialAdLoadListenerImplementor, SetAdLoadListener, __h => __h.OnAdLoadedHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdLoadListener, global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdLoadListenerImplementor>(ref weak_implementor_SetAdLoadListener, global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdLoadListenerImplementor.__IsEmpty, __v => SetAdLoadListener (null), __h => __h.OnAdLoadedHandler -= value); }
		}

		/// <summary>
		/// A weak reference, so this field alone does not keep the implementor alive, while the
		/// implementor keeps a strong reference to this loader as its sender.
		/// </summary>
		System.WeakReference weak_implementor_SetAdLoadListener;

		/// <summary>
		/// Factory handed to EventHelper; it passes this loader as the sender that every raised
		/// load event reports.
		/// </summary>
		IInterstitialAdLoadListenerImplementor __CreateIInterstitialAdLoadListenerImplementor ()
		{
			return new IInterstitialAdLoadListenerImplementor (this);
		}

		/// <summary>
		/// Static table binding the Java loader class name to this type; every constructor, method
		/// and property above reads it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/interstitial/InterstitialAdLoader", typeof (InterstitialAdLoader));
	}
}
