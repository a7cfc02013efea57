/*
 * Wraps a Java object that implements the interstitial ad load listener interface and holds the
 * static callbacks through which Java reaches a managed implementation. Calls from C# to
 * OnAdFailedToLoad or OnAdLoaded put the argument's JNI handle, or zero for null, into a one-slot
 * array. They then invoke the abstract Java method by name and signature and keep the argument
 * alive until the call returns. Calls from Java enter at the n_ methods, which map both incoming
 * handles to managed objects without taking ownership and then call the managed listener. All
 * members share the static _members table for the Java interface.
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
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.interstitial']/interface[@name='InterstitialAdLoadListener']"
	[global::Android.Runtime.Register("com/yandex/mobile/ads/interstitial/InterstitialAdLoadListener", DoNotGenerateAcw=true)]
	internal class IInterstitialAdLoadListenerInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdLoadListener {
		
		/// <summary>
		/// Handle of the Java interface class, taken from _members; ThresholdClass returns the same
		/// value.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base class this type's member table, so its JNI lookups target the load
		/// listener interface.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class handle and managed type reported to the base class as this binding's level.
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
		/// Wraps an existing Java listener reference; transfer sets how the incoming JNI reference
		/// is owned.
		/// </summary>
		public IInterstitialAdLoadListenerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Cached delegate for onAdFailedToLoad, built on first request. The PPL_V shape means
		/// environment pointer, this pointer, one object reference and a void return.
		/// </summary>
		static Delegate cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V;
#pragma warning disable 0169
		static Delegate GetOnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_Handler ()
		{
			if (cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V == null)
				cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_);
			return cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V;
		}

		/// <summary>
		/// native_error maps to the concrete AdRequestError class rather than an interface, and a
		/// zero handle becomes null before the managed listener sees it.
		/// </summary>
		static void n_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_error)
		{
			global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdLoadListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdLoadListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Yandex.Mobile.Ads.Common.AdRequestError error = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdRequestError> (native_error, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnAdFailedToLoad (error);
		}
#pragma warning restore 0169

		/// <summary>
		/// A null error is sent to Java as IntPtr.Zero, that is, as a Java null.
		/// </summary>
		public unsafe void OnAdFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError error)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((error == null) ? IntPtr.Zero : ((global::Java.Lang.Object) error).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("onAdFailedToLoad.(Lcom/yandex/mobile/ads/common/AdRequestError;)V", this, __args);
			} finally {
				// Keeps the error wrapper alive until Java returns, so its handle stays valid for
				// the whole call.
				GC.KeepAlive (error);
			}
		}

		/// <summary>
		/// Cached delegate for onAdLoaded, created lazily in the same way as the failure callback.
		/// </summary>
		static Delegate cb_onAdLoaded_OnAdLoaded_Lcom_yandex_mobile_ads_interstitial_InterstitialAd__V;
#pragma warning disable 0169
		static Delegate GetOnAdLoaded_Lcom_yandex_mobile_ads_interstitial_InterstitialAd_Handler ()
		{
			if (cb_onAdLoaded_OnAdLoaded_Lcom_yandex_mobile_ads_interstitial_InterstitialAd__V == null)
				cb_onAdLoaded_OnAdLoaded_Lcom_yandex_mobile_ads_interstitial_InterstitialAd__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdLoaded_Lcom_yandex_mobile_ads_interstitial_InterstitialAd_);
			return cb_onAdLoaded_OnAdLoaded_Lcom_yandex_mobile_ads_interstitial_InterstitialAd__V;
		}

		/// <summary>
		/// native_interstitialAd becomes an IInterstitialAd wrapper. With DoNotTransfer the Java
		/// reference stays owned by the caller.
		/// </summary>
		static void n_OnAdLoaded_Lcom_yandex_mobile_ads_interstitial_InterstitialAd_ (IntPtr jnienv, IntPtr native__this, IntPtr native_interstitialAd)
		{
			global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdLoadListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdLoadListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAd interstitialAd = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAd> (native_interstitialAd, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnAdLoaded (interstitialAd);
		}
#pragma warning restore 0169

		/// <summary>
		/// The ad is cast to Java.Lang.Object to reach its handle, so an IInterstitialAd that is
		/// not one would make this cast throw.
		/// </summary>
		public unsafe void OnAdLoaded (global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAd interstitialAd)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((interstitialAd == null) ? IntPtr.Zero : ((global::Java.Lang.Object) interstitialAd).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("onAdLoaded.(Lcom/yandex/mobile/ads/interstitial/InterstitialAd;)V", this, __args);
			} finally {
				GC.KeepAlive (interstitialAd);
			}
		}

		/// <summary>
		/// Static table binding the Java interface name to this invoker; every member above reads
		/// it.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/yandex/mobile/ads/interstitial/InterstitialAdLoadListener", typeof (IInterstitialAdLoadListenerInvoker));
	}

}
