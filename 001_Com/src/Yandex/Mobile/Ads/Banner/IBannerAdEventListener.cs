using System.Runtime.CompilerServices;
using Android;
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Common;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Banner
{
    /// <summary>
    /// <para>Listener for banner ad events.</para>
    /// </summary>
    /// <java-name>
    /// com/yandex/mobile/ads/banner/BannerAdEventListener
    /// </java-name>
    [global::Android.Runtime.Register ("com/yandex/mobile/ads/banner/BannerAdEventListener", "", "Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerInvoker")]
    public interface IBannerAdEventListener : global::Android.Runtime.IJavaObject
    {
        /// <summary>
        /// <para>Notifies the receiver class about a user click on an ad.</para>
        /// </summary>
        /// <java-name>
        /// onAdClicked
        /// </java-name>
        [global::Android.Runtime.Register ("onAdClicked", "()V", "GetOnAdClickedHandler:Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerInvoker, MauiYandexAds")]
        void OnAdClicked ();

        /// <summary>
        /// <para>Notifies the receiver class that an ad failed to load.</para>
        /// </summary>
        /// <java-name>
        /// onAdFailedToLoad
        /// </java-name>
        [global::Android.Runtime.Register ("onAdFailedToLoad", "(Lcom/yandex/mobile/ads/common/AdRequestError;)V", "GetOnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_Handler:Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerInvoker, MauiYandexAds")]
        void OnAdFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError error);

        /// <summary>
        /// <para>Notifies the receiver class that an ad loaded successfully.</para>
        /// </summary>
        /// <java-name>
        /// onAdLoaded
        /// </java-name>
        [global::Android.Runtime.Register ("onAdLoaded", "()V", "GetOnAdLoadedHandler:Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerInvoker, MauiYandexAds")]
        void OnAdLoaded ();

        /// <summary>
        /// <para>Notifies the receiver class about an impression of an ad.</para>
        /// </summary>
        /// <java-name>
        /// onImpression
        /// </java-name>
        [global::Android.Runtime.Register ("onImpression", "(Lcom/yandex/mobile/ads/common/ImpressionData;)V", "GetOnImpression_Lcom_yandex_mobile_ads_common_ImpressionData_Handler:Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerInvoker, MauiYandexAds")]
        void OnImpression (global::Com.Yandex.Mobile.Ads.Common.IImpressionData impressionData);

        /// <summary>
        /// <para>Notifies the receiver class that the user left the application by clicking on an ad.</para>
        /// </summary>
        /// <java-name>
        /// onLeftApplication
        /// </java-name>
        [global::Android.Runtime.Register ("onLeftApplication", "()V", "GetOnLeftApplicationHandler:Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerInvoker, MauiYandexAds")]
        void OnLeftApplication ();

        /// <summary>
        /// <para>Notifies the receiver class that the user returned to the application after an ad interaction.</para>
        /// </summary>
        /// <java-name>
        /// onReturnedToApplication
        /// </java-name>
        [global::Android.Runtime.Register ("onReturnedToApplication", "()V", "GetOnReturnedToApplicationHandler:Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerInvoker, MauiYandexAds")]
        void OnReturnedToApplication ();
    }
}
