using Android.Runtime;
using Com.Yandex.Mobile.Ads.Common;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='ClosableNativeAdEventListener']"
	[Register ("com/yandex/mobile/ads/nativeads/ClosableNativeAdEventListener", "", "Com.Yandex.Mobile.Ads.Nativeads.IClosableNativeAdEventListenerInvoker")]
	public partial interface IClosableNativeAdEventListener : INativeAdEventListener
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='ClosableNativeAdEventListener']/method[@name='closeNativeAd' and count(parameter)=0]"
		[Register ("closeNativeAd", "()V", "GetCloseNativeAdHandler:Com.Yandex.Mobile.Ads.Nativeads.IClosableNativeAdEventListenerInvoker, MauiYandexAds")]
		void CloseNativeAd ();
	}
}
