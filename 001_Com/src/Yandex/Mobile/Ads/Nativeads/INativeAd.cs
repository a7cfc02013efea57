using System;
using Android.Graphics;
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Common;
using Com.Yandex.Mobile.Ads.Nativeads;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAd']"
	[Register ("com/yandex/mobile/ads/nativeads/NativeAd", "", "Com.Yandex.Mobile.Ads.Nativeads.INativeAdInvoker")]
	public partial interface INativeAd : IJavaObject, IDisposable, IJavaPeerable
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAd']/method[@name='getAdAssets' and count(parameter)=0]"
		[Register ("getAdAssets", "()Lcom/yandex/mobile/ads/nativeads/NativeAdAssets;", "GetGetAdAssetsHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdInvoker, MauiYandexAds")]
		global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdAssets? AdAssets { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAd']/method[@name='getAdAttributes' and count(parameter)=0]"
		[Register ("getAdAttributes", "()Lcom/yandex/mobile/ads/common/AdAttributes;", "GetGetAdAttributesHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdInvoker, MauiYandexAds")]
		global::Com.Yandex.Mobile.Ads.Common.IAdAttributes? AdAttributes { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAd']/method[@name='getAdType' and count(parameter)=0]"
		[Register ("getAdType", "()Lcom/yandex/mobile/ads/nativeads/NativeAdType;", "GetGetAdTypeHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdInvoker, MauiYandexAds")]
		global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdType? AdType { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAd']/method[@name='getInfo' and count(parameter)=0]"
		[Register ("getInfo", "()Ljava/lang/String;", "GetGetInfoHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdInvoker, MauiYandexAds")]
		string? Info { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAd']/method[@name='addImageLoadingListener' and count(parameter)=1 and parameter[1][@type='NativeAdImageLoadingListener']]"
		[Register ("addImageLoadingListener", "(Lcom/yandex/mobile/ads/nativeads/NativeAdImageLoadingListener;)V", "GetAddImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_Handler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdInvoker, MauiYandexAds")]
		void AddImageLoadingListener (global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListener? listener);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAd']/method[@name='bindNativeAd' and count(parameter)=1 and parameter[1][@type='NativeAdViewBinder']]"
		[Register ("bindNativeAd", "(Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder;)V", "GetBindNativeAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder_Handler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdInvoker, MauiYandexAds")]
		void BindNativeAd (global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder? viewBinder);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAd']/method[@name='loadImages' and count(parameter)=0]"
		[Register ("loadImages", "()V", "GetLoadImagesHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdInvoker, MauiYandexAds")]
		void LoadImages ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAd']/method[@name='removeImageLoadingListener' and count(parameter)=1 and parameter[1][@type='NativeAdImageLoadingListener']]"
		[Register ("removeImageLoadingListener", "(Lcom/yandex/mobile/ads/nativeads/NativeAdImageLoadingListener;)V", "GetRemoveImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_Handler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdInvoker, MauiYandexAds")]
		void RemoveImageLoadingListener (global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListener? listener);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAd']/method[@name='setNativeAdEventListener' and count(parameter)=1 and parameter[1][@type='NativeAdEventListener']]"
		[Register ("setNativeAdEventListener", "(Lcom/yandex/mobile/ads/nativeads/NativeAdEventListener;)V", "GetSetNativeAdEventListener_Lcom_yandex_mobile_ads_nativeads_NativeAdEventListener_Handler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdInvoker, MauiYandexAds")]
		void SetNativeAdEventListener (global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListener? eventListener);
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdAssets']"
	[Register ("com/yandex/mobile/ads/nativeads/NativeAdAssets", "", "Com.Yandex.Mobile.Ads.Nativeads.INativeAdAssetsInvoker")]
	public partial interface INativeAdAssets : IJavaObject, IDisposable, IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdAssets']/method[@name='getAge' and count(parameter)=0]"
		[Register ("getAge", "()Ljava/lang/String;", "GetGetAgeHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdAssetsInvoker, MauiYandexAds")]
		string? Age { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdAssets']/method[@name='getBody' and count(parameter)=0]"
		[Register ("getBody", "()Ljava/lang/String;", "GetGetBodyHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdAssetsInvoker, MauiYandexAds")]
		string? Body { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdAssets']/method[@name='getCallToAction' and count(parameter)=0]"
		[Register ("getCallToAction", "()Ljava/lang/String;", "GetGetCallToActionHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdAssetsInvoker, MauiYandexAds")]
		string? CallToAction { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdAssets']/method[@name='getDomain' and count(parameter)=0]"
		[Register ("getDomain", "()Ljava/lang/String;", "GetGetDomainHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdAssetsInvoker, MauiYandexAds")]
		string? Domain { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdAssets']/method[@name='getFavicon' and count(parameter)=0]"
		[Register ("getFavicon", "()Lcom/yandex/mobile/ads/nativeads/NativeAdImage;", "GetGetFaviconHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdAssetsInvoker, MauiYandexAds")]
		global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImage? Favicon { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdAssets']/method[@name='getIcon' and count(parameter)=0]"
		[Register ("getIcon", "()Lcom/yandex/mobile/ads/nativeads/NativeAdImage;", "GetGetIconHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdAssetsInvoker, MauiYandexAds")]
		global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImage? Icon { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdAssets']/method[@name='getImage' and count(parameter)=0]"
		[Register ("getImage", "()Lcom/yandex/mobile/ads/nativeads/NativeAdImage;", "GetGetImageHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdAssetsInvoker, MauiYandexAds")]
		global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImage? Image { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdAssets']/method[@name='isFeedbackAvailable' and count(parameter)=0]"
		[Register ("isFeedbackAvailable", "()Z", "GetIsFeedbackAvailableHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdAssetsInvoker, MauiYandexAds")]
		bool IsFeedbackAvailable { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdAssets']/method[@name='getMedia' and count(parameter)=0]"
		[Register ("getMedia", "()Lcom/yandex/mobile/ads/nativeads/NativeAdMedia;", "GetGetMediaHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdAssetsInvoker, MauiYandexAds")]
		global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdMedia? Media { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdAssets']/method[@name='getPrice' and count(parameter)=0]"
		[Register ("getPrice", "()Ljava/lang/String;", "GetGetPriceHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdAssetsInvoker, MauiYandexAds")]
		string? Price { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdAssets']/method[@name='getRating' and count(parameter)=0]"
		[Register ("getRating", "()Ljava/lang/Float;", "GetGetRatingHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdAssetsInvoker, MauiYandexAds")]
		global::Java.Lang.Float? Rating { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdAssets']/method[@name='getReviewCount' and count(parameter)=0]"
		[Register ("getReviewCount", "()Ljava/lang/String;", "GetGetReviewCountHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdAssetsInvoker, MauiYandexAds")]
		string? ReviewCount { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdAssets']/method[@name='getSponsored' and count(parameter)=0]"
		[Register ("getSponsored", "()Ljava/lang/String;", "GetGetSponsoredHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdAssetsInvoker, MauiYandexAds")]
		string? Sponsored { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdAssets']/method[@name='getTitle' and count(parameter)=0]"
		[Register ("getTitle", "()Ljava/lang/String;", "GetGetTitleHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdAssetsInvoker, MauiYandexAds")]
		string? Title { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdAssets']/method[@name='getWarning' and count(parameter)=0]"
		[Register ("getWarning", "()Ljava/lang/String;", "GetGetWarningHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdAssetsInvoker, MauiYandexAds")]
		string? Warning { get; }
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdEventListener']"
	[Register ("com/yandex/mobile/ads/nativeads/NativeAdEventListener", "", "Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListenerInvoker")]
	public partial interface INativeAdEventListener : IJavaObject, IDisposable, IJavaPeerable
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdEventListener']/method[@name='onAdClicked' and count(parameter)=0]"
		[Register ("onAdClicked", "()V", "GetOnAdClickedHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListenerInvoker, MauiYandexAds")]
		void OnAdClicked ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdEventListener']/method[@name='onImpression' and count(parameter)=1 and parameter[1][@type='ImpressionData']]"
		[Register ("onImpression", "(Lcom/yandex/mobile/ads/common/ImpressionData;)V", "GetOnImpression_Lcom_yandex_mobile_ads_common_ImpressionData_Handler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListenerInvoker, MauiYandexAds")]
		void OnImpression (global::Com.Yandex.Mobile.Ads.Common.IImpressionData? impressionData);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdEventListener']/method[@name='onLeftApplication' and count(parameter)=0]"
		[Register ("onLeftApplication", "()V", "GetOnLeftApplicationHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListenerInvoker, MauiYandexAds")]
		void OnLeftApplication ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdEventListener']/method[@name='onReturnedToApplication' and count(parameter)=0]"
		[Register ("onReturnedToApplication", "()V", "GetOnReturnedToApplicationHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListenerInvoker, MauiYandexAds")]
		void OnReturnedToApplication ();
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdImage']"
	[Register ("com/yandex/mobile/ads/nativeads/NativeAdImage", "", "Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageInvoker")]
	public partial interface INativeAdImage : IJavaObject, IDisposable, IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdImage']/method[@name='getBitmap' and count(parameter)=0]"
		[Register ("getBitmap", "()Landroid/graphics/Bitmap;", "GetGetBitmapHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageInvoker, MauiYandexAds")]
		global::Android.Graphics.Bitmap? Bitmap { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdImage']/method[@name='getHeight' and count(parameter)=0]"
		[Register ("getHeight", "()I", "GetGetHeightHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageInvoker, MauiYandexAds")]
		int Height { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdImage']/method[@name='getWidth' and count(parameter)=0]"
		[Register ("getWidth", "()I", "GetGetWidthHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageInvoker, MauiYandexAds")]
		int Width { get; }
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdImageLoadingListener']"
	[Register ("com/yandex/mobile/ads/nativeads/NativeAdImageLoadingListener", "", "Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListenerInvoker")]
	public partial interface INativeAdImageLoadingListener : IJavaObject, IDisposable, IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdImageLoadingListener']/method[@name='onFinishLoadingImages' and count(parameter)=0]"
		[Register ("onFinishLoadingImages", "()V", "GetOnFinishLoadingImagesHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListenerInvoker, MauiYandexAds")]
		void OnFinishLoadingImages ();
	}
}
