using System;
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Common;
using Com.Yandex.Mobile.Ads.Nativeads;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Interstitial
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.interstitial']/interface[@name='InterstitialAdLoadListener']"
	[Register ("com/yandex/mobile/ads/interstitial/InterstitialAdLoadListener", "", "Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdLoadListenerInvoker")]
	public partial interface IInterstitialAdLoadListener : IJavaObject, IDisposable, IJavaPeerable
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.interstitial']/interface[@name='InterstitialAdLoadListener']/method[@name='onAdFailedToLoad' and count(parameter)=1 and parameter[1][@type='AdRequestError']]"
		[Register ("onAdFailedToLoad", "(Lcom/yandex/mobile/ads/common/AdRequestError;)V", "GetOnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_Handler:Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdLoadListenerInvoker, MauiYandexAds")]
		void OnAdFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError? error);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.interstitial']/interface[@name='InterstitialAdLoadListener']/method[@name='onAdLoaded' and count(parameter)=1 and parameter[1][@type='InterstitialAd']]"
		[Register ("onAdLoaded", "(Lcom/yandex/mobile/ads/interstitial/InterstitialAd;)V", "GetOnAdLoaded_Lcom_yandex_mobile_ads_interstitial_InterstitialAd_Handler:Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdLoadListenerInvoker, MauiYandexAds")]
		void OnAdLoaded (global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAd? interstitialAd);
	}
}
