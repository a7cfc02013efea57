using System;
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Common;
using Com.Yandex.Mobile.Ads.Nativeads;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Interstitial
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.interstitial']/interface[@name='InterstitialAdEventListener']"
	[Register ("com/yandex/mobile/ads/interstitial/InterstitialAdEventListener", "", "Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdEventListenerInvoker")]
	public partial interface IInterstitialAdEventListener : IJavaObject, IDisposable, IJavaPeerable
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.interstitial']/interface[@name='InterstitialAdEventListener']/method[@name='onAdClicked' and count(parameter)=0]"
		[Register ("onAdClicked", "()V", "GetOnAdClickedHandler:Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdEventListenerInvoker, MauiYandexAds")]
		void OnAdClicked ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.interstitial']/interface[@name='InterstitialAdEventListener']/method[@name='onAdDismissed' and count(parameter)=0]"
		[Register ("onAdDismissed", "()V", "GetOnAdDismissedHandler:Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdEventListenerInvoker, MauiYandexAds")]
		void OnAdDismissed ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.interstitial']/interface[@name='InterstitialAdEventListener']/method[@name='onAdFailedToShow' and count(parameter)=1 and parameter[1][@type='AdError']]"
		[Register ("onAdFailedToShow", "(Lcom/yandex/mobile/ads/common/AdError;)V", "GetOnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError_Handler:Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdEventListenerInvoker, MauiYandexAds")]
		void OnAdFailedToShow (global::Com.Yandex.Mobile.Ads.Common.IAdError? adError);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.interstitial']/interface[@name='InterstitialAdEventListener']/method[@name='onAdImpression' and count(parameter)=1 and parameter[1][@type='ImpressionData']]"
		[Register ("onAdImpression", "(Lcom/yandex/mobile/ads/common/ImpressionData;)V", "GetOnAdImpression_Lcom_yandex_mobile_ads_common_ImpressionData_Handler:Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdEventListenerInvoker, MauiYandexAds")]
		void OnAdImpression (global::Com.Yandex.Mobile.Ads.Common.IImpressionData? impressionData);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.interstitial']/interface[@name='InterstitialAdEventListener']/method[@name='onAdShown' and count(parameter)=0]"
		[Register ("onAdShown", "()V", "GetOnAdShownHandler:Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdEventListenerInvoker, MauiYandexAds")]
		void OnAdShown ();
	}
}
