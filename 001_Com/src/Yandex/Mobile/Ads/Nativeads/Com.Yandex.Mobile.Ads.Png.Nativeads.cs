/*
 * Declares the C# faces of the Java native-ad callbacks and results, so managed code can receive
 * load outcomes and read or bind loaded ads. Each interface's Register attribute ties it to a Java
 * type and names an invoker class. Each member's Register attribute gives the Java method name,
 * its JNI signature and a connector handler in the MauiYandexAds assembly, which the Android
 * runtime uses to route calls across the boundary. The three listener interfaces each get one
 * success callback and one failure callback that takes an AdRequestError. The single-ad listener's
 * success callback receives one INativeAd, the bulk listener's receives an IList of them, and the
 * slider listener's receives an ISliderAd. An ISliderAd in turn exposes its native ads and can be
 * bound to views through a NativeAdViewBinder.
 */
using System;

namespace Com.Yandex.Mobile.Ads.Nativeads {

	/// <summary>
	/// <para>An ad load listener of native ads.</para>
	/// </summary>
	/// <java-name>
	/// com/yandex/mobile/ads/nativeads/NativeAdLoadListener
	/// </java-name>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/NativeAdLoadListener", "", "Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListenerInvoker")]
	public partial interface INativeAdLoadListener : global::Android.Runtime.IJavaObject ,  IDisposable, global::Java.Interop.IJavaPeerable {

		/// <java-name>
		/// onAdFailedToLoad
		/// </java-name>
		[global::Android.Runtime.Register ("onAdFailedToLoad", "(Lcom/yandex/mobile/ads/common/AdRequestError;)V", "GetOnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_Handler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListenerInvoker, MauiYandexAds")]
		void OnAdFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError error);

		/// <java-name>
		/// onAdLoaded
		/// </java-name>
		[global::Android.Runtime.Register ("onAdLoaded", "(Lcom/yandex/mobile/ads/nativeads/NativeAd;)V", "GetOnAdLoaded_Lcom_yandex_mobile_ads_nativeads_NativeAd_Handler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListenerInvoker, MauiYandexAds")]
		void OnAdLoaded (global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd nativeAd);

	}

	/// <summary>
	/// <para>Represents a native ad media.</para>
	/// </summary>
	/// <java-name>
	/// com/yandex/mobile/ads/nativeads/NativeAdMedia
	/// </java-name>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/NativeAdMedia", "", "Com.Yandex.Mobile.Ads.Nativeads.INativeAdMediaInvoker")]
	public partial interface INativeAdMedia : global::Android.Runtime.IJavaObject ,  IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// Read-only property backed by the Java getAspectRatio method, whose "()F" signature means
		/// it takes no arguments and returns a Java float, surfaced here as a C# float.
		/// </summary>
		float AspectRatio {
			/// <java-name>
			/// getAspectRatio
			/// </java-name>
			[global::Android.Runtime.Register ("getAspectRatio", "()F", "GetGetAspectRatioHandler:Com.Yandex.Mobile.Ads.Nativeads.INativeAdMediaInvoker, MauiYandexAds")] get;
		}
	}

	/// <summary>
	/// <para>An ad bulk load listener for native ads.</para>
	/// </summary>
	/// <java-name>
	/// com/yandex/mobile/ads/nativeads/NativeBulkAdLoadListener
	/// </java-name>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/NativeBulkAdLoadListener", "", "Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListenerInvoker")]
	public partial interface INativeBulkAdLoadListener : global::Android.Runtime.IJavaObject ,  IDisposable, global::Java.Interop.IJavaPeerable {

		/// <java-name>
		/// onAdsFailedToLoad
		/// </java-name>
		[global::Android.Runtime.Register ("onAdsFailedToLoad", "(Lcom/yandex/mobile/ads/common/AdRequestError;)V", "GetOnAdsFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_Handler:Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListenerInvoker, MauiYandexAds")]
		void OnAdsFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError error);

		/// <java-name>
		/// onAdsLoaded
		/// </java-name>
		[global::Android.Runtime.Register ("onAdsLoaded", "(Ljava/util/List;)V", "GetOnAdsLoaded_Ljava_util_List_Handler:Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListenerInvoker, MauiYandexAds")]
		void OnAdsLoaded (global::System.Collections.Generic.IList<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> nativeAds);

	}

	/// <summary>
	/// <para>Represents a slides with native ads assets.</para>
	/// </summary>
	/// <java-name>
	/// com/yandex/mobile/ads/nativeads/SliderAd
	/// </java-name>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/SliderAd", "", "Com.Yandex.Mobile.Ads.Nativeads.ISliderAdInvoker")]
	public partial interface ISliderAd : global::Android.Runtime.IJavaObject ,  IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// Read-only property backed by the Java getNativeAds method, whose "()Ljava/util/List;"
		/// signature returns a java.util.List that is exposed here as an IList of INativeAd. These
		/// are the native ads held by the slider, which BindSliderAd attaches to views through a
		/// NativeAdViewBinder.
		/// </summary>
		global::System.Collections.Generic.IList<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> NativeAds {
			/// <java-name>
			/// getNativeAds
			/// </java-name>
			[global::Android.Runtime.Register ("getNativeAds", "()Ljava/util/List;", "GetGetNativeAdsHandler:Com.Yandex.Mobile.Ads.Nativeads.ISliderAdInvoker, MauiYandexAds")] get;
		}

		/// <summary>
		/// <para>Binds a set of ads to a native ads container.</para>
		/// </summary>
		/// <java-name>
		/// bindSliderAd
		/// </java-name>
		[global::Android.Runtime.Register ("bindSliderAd", "(Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder;)V", "GetBindSliderAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder_Handler:Com.Yandex.Mobile.Ads.Nativeads.ISliderAdInvoker, MauiYandexAds")]
		void BindSliderAd (global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder viewBinder);
	}

	/// <summary>
	/// <para>An ad load listener of slider ads.</para>
	/// </summary>
	/// <java-name>
	/// com/yandex/mobile/ads/nativeads/SliderAdLoadListener
	/// </java-name>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/SliderAdLoadListener", "", "Com.Yandex.Mobile.Ads.Nativeads.ISliderAdLoadListenerInvoker")]
	public partial interface ISliderAdLoadListener : global::Android.Runtime.IJavaObject ,  IDisposable, global::Java.Interop.IJavaPeerable {

		/// <java-name>
		/// onSliderAdFailedToLoad
		/// </java-name>
		[global::Android.Runtime.Register ("onSliderAdFailedToLoad", "(Lcom/yandex/mobile/ads/common/AdRequestError;)V", "GetOnSliderAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_Handler:Com.Yandex.Mobile.Ads.Nativeads.ISliderAdLoadListenerInvoker, MauiYandexAds")]
		void OnSliderAdFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError error);

		/// <java-name>
		/// onSliderAdLoaded
		/// </java-name>
		[global::Android.Runtime.Register ("onSliderAdLoaded", "(Lcom/yandex/mobile/ads/nativeads/SliderAd;)V", "GetOnSliderAdLoaded_Lcom_yandex_mobile_ads_nativeads_SliderAd_Handler:Com.Yandex.Mobile.Ads.Nativeads.ISliderAdLoadListenerInvoker, MauiYandexAds")]
		void OnSliderAdLoaded (global::Com.Yandex.Mobile.Ads.Nativeads.ISliderAd sliderAd);

	}
}
