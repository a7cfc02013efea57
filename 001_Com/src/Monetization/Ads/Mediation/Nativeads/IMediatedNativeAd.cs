/*
 * Binds a Java native-ad object: one property exposes its asset bundle, and three void methods act
 * on the ad, two of them taking an IMediatedNativeAdViewProvider. Each attribute maps a member to
 * its Java method by name and JNI signature, plus a connector naming the handler getter on
 * IMediatedNativeAdInvoker in MauiYandexAds.
 */
using Android.Runtime;
using Java.Interop;


namespace Com.Monetization.Ads.Mediation.Nativeads {
	[global::Android.Runtime.Register ("com/monetization/ads/mediation/nativeads/MediatedNativeAd", "", "Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdInvoker")]
	public partial interface IMediatedNativeAd : IJavaObject {
		MediatedNativeAdAssets MediatedNativeAdAssets {
			// Only a getter is registered, so the asset bundle is read-only from C#.
			[Register ("getMediatedNativeAdAssets", "()Lcom/monetization/ads/mediation/nativeads/MediatedNativeAdAssets;", "GetGetMediatedNativeAdAssetsHandler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdInvoker, MauiYandexAds")] get;
}

		/// <summary>
		/// Bind and unbind share one JNI signature: a single MediatedNativeAdViewProvider argument
		/// and a void return.
		/// </summary>
		[Register ("bindNativeAd", "(Lcom/monetization/ads/mediation/nativeads/MediatedNativeAdViewProvider;)V", "GetBindNativeAd_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAdViewProvider_Handler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdInvoker, MauiYandexAds")]
		void BindNativeAd (IMediatedNativeAdViewProvider viewProvider);

		[Register ("destroy", "()V", "GetDestroyHandler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdInvoker, MauiYandexAds")]
		void Destroy ();

		[Register ("unbindNativeAd", "(Lcom/monetization/ads/mediation/nativeads/MediatedNativeAdViewProvider;)V", "GetUnbindNativeAd_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAdViewProvider_Handler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdInvoker, MauiYandexAds")]
		void UnbindNativeAd (IMediatedNativeAdViewProvider viewProvider);

	}
}
