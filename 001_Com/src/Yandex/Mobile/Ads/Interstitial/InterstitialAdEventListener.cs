/*
 * Wraps a Java object that implements the interstitial ad event listener interface so C# can call
 * it, and holds the static entry points through which Java calls reach a managed implementation.
 * Calls from C# go through the public On* methods. Each puts any argument's JNI handle into a
 * one-slot argument array and invokes the abstract Java method, named by its name and signature,
 * on the wrapped object. Calls from Java arrive at the static n_ methods, which find the managed
 * objects for the incoming handles and call the matching interface method. All of these paths
 * share the single static _members table, which binds this type to the Java interface.
 */
using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.Yandex.Mobile.Ads.Common;
using Com.Yandex.Mobile.Ads.Interstitial;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Interstitial
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.interstitial']/interface[@name='InterstitialAdEventListener']"
	[global::Android.Runtime.Register("com/yandex/mobile/ads/interstitial/InterstitialAdEventListener", DoNotGenerateAcw=true)]
	internal class IInterstitialAdEventListenerInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdEventListener {
		
		/// <summary>
		/// Handle of the Java interface class, read from the shared _members table; it is the same
		/// value ThresholdClass returns.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object machinery this type's member table, so class and method
		/// lookups made by the base class resolve against the listener interface.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The Java class handle and the managed type reported here tell the base class which
		/// binding level this wrapper represents.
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
		/// Wraps an existing Java reference; transfer decides whether this wrapper takes over,
		/// copies or leaves the incoming JNI reference, and no Java constructor runs.
		/// </summary>
		public IInterstitialAdEventListenerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed onAdClicked callback; it is built on the first
		/// request and returned again on every later one.
		/// </summary>
		static Delegate cb_onAdClicked_OnAdClicked_V;
#pragma warning disable 0169
		/// <summary>
		/// Lazily wraps n_OnAdClicked with JNINativeWrapper.CreateDelegate; the _JniMarshal_PP_V
		/// cast fixes the native shape to two pointers (environment, this) and a void return.
		/// </summary>
		static Delegate GetOnAdClickedHandler ()
		{
			if (cb_onAdClicked_OnAdClicked_V == null)
				cb_onAdClicked_OnAdClicked_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnAdClicked);
			return cb_onAdClicked_OnAdClicked_V;
		}

		/// <summary>
		/// Entry point for calls from Java. jnienv is the JNI environment and native__this the Java
		/// listener. DoNotTransfer leaves the caller in charge of that reference, and the recovered
		/// managed object receives the call.
		/// </summary>
		static void n_OnAdClicked (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdEventListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnAdClicked ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Path from C# to Java with no arguments, so a null argument array is passed. The string
		/// joins the Java method name to its JNI signature, where ()V means no parameters and a
		/// void return.
		/// </summary>
		public unsafe void OnAdClicked ()
		{
			_members.InstanceMethods.InvokeAbstractVoidMethod ("onAdClicked.()V", this, null);
		}

		/// <summary>
		/// Cached delegate for onAdDismissed, created on first request in the same way as the
		/// onAdClicked one.
		/// </summary>
		static Delegate cb_onAdDismissed_OnAdDismissed_V;
#pragma warning disable 0169
		static Delegate GetOnAdDismissedHandler ()
		{
			if (cb_onAdDismissed_OnAdDismissed_V == null)
				cb_onAdDismissed_OnAdDismissed_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnAdDismissed);
			return cb_onAdDismissed_OnAdDismissed_V;
		}

		/// <summary>
		/// Same shape as n_OnAdClicked, forwarding onAdDismissed to the managed listener.
		/// </summary>
		static void n_OnAdDismissed (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdEventListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnAdDismissed ();
		}
#pragma warning restore 0169

		public unsafe void OnAdDismissed ()
		{
			_members.InstanceMethods.InvokeAbstractVoidMethod ("onAdDismissed.()V", this, null);
		}

		/// <summary>
		/// Cached delegate for onAdFailedToShow. The PPL_V shape adds one object reference to the
		/// environment and this pointers.
		/// </summary>
		static Delegate cb_onAdFailedToShow_OnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError__V;
#pragma warning disable 0169
		static Delegate GetOnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError_Handler ()
		{
			if (cb_onAdFailedToShow_OnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError__V == null)
				cb_onAdFailedToShow_OnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError_);
			return cb_onAdFailedToShow_OnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError__V;
		}

		/// <summary>
		/// native_adError is turned into an IAdError wrapper without taking ownership, and a zero
		/// handle yields null before the managed listener runs.
		/// </summary>
		static void n_OnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_adError)
		{
			global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdEventListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Yandex.Mobile.Ads.Common.IAdError adError = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.IAdError> (native_adError, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnAdFailedToShow (adError);
		}
#pragma warning restore 0169

		/// <summary>
		/// Packs one argument: a null adError becomes IntPtr.Zero, which Java receives as a null
		/// reference.
		/// </summary>
		public unsafe void OnAdFailedToShow (global::Com.Yandex.Mobile.Ads.Common.IAdError adError)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((adError == null) ? IntPtr.Zero : ((global::Java.Lang.Object) adError).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("onAdFailedToShow.(Lcom/yandex/mobile/ads/common/AdError;)V", this, __args);
			} finally {
				// Keeps the adError wrapper reachable until the JNI call returns, so its handle is
				// not released while Java may still use it.
				GC.KeepAlive (adError);
			}
		}

		static Delegate cb_onAdImpression_OnAdImpression_Lcom_yandex_mobile_ads_common_ImpressionData__V;
#pragma warning disable 0169
		static Delegate GetOnAdImpression_Lcom_yandex_mobile_ads_common_ImpressionData_Handler ()
		{
			if (cb_onAdImpression_OnAdImpression_Lcom_yandex_mobile_ads_common_ImpressionData__V == null)
				cb_onAdImpression_OnAdImpression_Lcom_yandex_mobile_ads_common_ImpressionData__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdImpression_Lcom_yandex_mobile_ads_common_ImpressionData_);
			return cb_onAdImpression_OnAdImpression_Lcom_yandex_mobile_ads_common_ImpressionData__V;
		}

		/// <summary>
		/// Maps native_impressionData to an IImpressionData wrapper the same way as the ad error
		/// above, then forwards the call.
		/// </summary>
		static void n_OnAdImpression_Lcom_yandex_mobile_ads_common_ImpressionData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_impressionData)
		{
			global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdEventListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Yandex.Mobile.Ads.Common.IImpressionData impressionData = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.IImpressionData> (native_impressionData, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnAdImpression (impressionData);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same packing as OnAdFailedToShow, with the impression data as the single argument.
		/// </summary>
		public unsafe void OnAdImpression (global::Com.Yandex.Mobile.Ads.Common.IImpressionData impressionData)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((impressionData == null) ? IntPtr.Zero : ((global::Java.Lang.Object) impressionData).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("onAdImpression.(Lcom/yandex/mobile/ads/common/ImpressionData;)V", this, __args);
			} finally {
				GC.KeepAlive (impressionData);
			}
		}

		/// <summary>
		/// Cached delegate for onAdShown, a no-argument callback like onAdClicked.
		/// </summary>
		static Delegate cb_onAdShown_OnAdShown_V;
#pragma warning disable 0169
		static Delegate GetOnAdShownHandler ()
		{
			if (cb_onAdShown_OnAdShown_V == null)
				cb_onAdShown_OnAdShown_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnAdShown);
			return cb_onAdShown_OnAdShown_V;
		}

		static void n_OnAdShown (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdEventListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnAdShown ();
		}
#pragma warning restore 0169

		public unsafe void OnAdShown ()
		{
			_members.InstanceMethods.InvokeAbstractVoidMethod ("onAdShown.()V", this, null);
		}

		/// <summary>
		/// Static table binding the Java interface name to this invoker type; every property and
		/// call above reads it. As a static readonly field it is set during type initialisation,
		/// before any of those members run.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/yandex/mobile/ads/interstitial/InterstitialAdEventListener", typeof (IInterstitialAdEventListenerInvoker));
	}

}
