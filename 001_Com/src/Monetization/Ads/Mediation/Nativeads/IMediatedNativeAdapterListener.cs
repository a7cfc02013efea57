/*
 * Declares the callback interface through which a Java mediation adapter reports native-ad events:
 * load success, load failure, and interaction events such as clicks, impressions, opening, closing
 * and leaving the app. Success arrives through one of two methods, each handing over an
 * IMediatedNativeAd; failure delivers a MediatedAdRequestError instead.
 */
using Android.Runtime;
using Java.Interop;


namespace Com.Monetization.Ads.Mediation.Nativeads {
	[global::Android.Runtime.Register ("com/monetization/ads/mediation/nativeads/MediatedNativeAdapterListener", "", "Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdapterListenerInvoker")]
	public partial interface IMediatedNativeAdapterListener : IJavaObject {
		/// <summary>
		/// The five ()V callbacks carry no data; the Java side only signals that the event
		/// happened.
		/// </summary>
		[Register ("onAdClicked", "()V", "GetOnAdClickedHandler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdapterListenerInvoker, MauiYandexAds")]
		void OnAdClicked ();

		[Register ("onAdClosed", "()V", "GetOnAdClosedHandler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdapterListenerInvoker, MauiYandexAds")]
		void OnAdClosed ();

		/// <summary>
		/// The error type comes from the mediation base package rather than nativeads, as its JNI
		/// signature shows.
		/// </summary>
		[Register ("onAdFailedToLoad", "(Lcom/monetization/ads/mediation/base/MediatedAdRequestError;)V", "GetOnAdFailedToLoad_Lcom_monetization_ads_mediation_base_MediatedAdRequestError_Handler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdapterListenerInvoker, MauiYandexAds")]
		void OnAdFailedToLoad (global::Com.Monetization.Ads.Mediation.Base.MediatedAdRequestError error);

		[Register ("onAdImpression", "()V", "GetOnAdImpressionHandler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdapterListenerInvoker, MauiYandexAds")]
		void OnAdImpression ();

		[Register ("onAdLeftApplication", "()V", "GetOnAdLeftApplicationHandler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdapterListenerInvoker, MauiYandexAds")]
		void OnAdLeftApplication ();

		[Register ("onAdOpened", "()V", "GetOnAdOpenedHandler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdapterListenerInvoker, MauiYandexAds")]
		void OnAdOpened ();

		/// <summary>
		/// App-install and content loads share one signature, so an implementer receives the same
		/// IMediatedNativeAd type from either and can route both to shared handling.
		/// </summary>
		[Register ("onAppInstallAdLoaded", "(Lcom/monetization/ads/mediation/nativeads/MediatedNativeAd;)V", "GetOnAppInstallAdLoaded_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAd_Handler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdapterListenerInvoker, MauiYandexAds")]
		void OnAppInstallAdLoaded (IMediatedNativeAd mediatedNativeAd);

		[Register ("onContentAdLoaded", "(Lcom/monetization/ads/mediation/nativeads/MediatedNativeAd;)V", "GetOnContentAdLoaded_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAd_Handler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdapterListenerInvoker, MauiYandexAds")]
		void OnContentAdLoaded (IMediatedNativeAd mediatedNativeAd);

	}
}
