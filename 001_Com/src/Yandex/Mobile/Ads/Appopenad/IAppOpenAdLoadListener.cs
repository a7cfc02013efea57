using System.Runtime.CompilerServices;
using Android;
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Common;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Appopenad
{
    /// <summary>
    /// <para>Listener for app open ad loading events.</para>
    /// </summary>
    /// <java-name>
    /// com/yandex/mobile/ads/appopenad/AppOpenAdLoadListener
    /// </java-name>
    [global::Android.Runtime.Register ("com/yandex/mobile/ads/appopenad/AppOpenAdLoadListener", "", "Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdLoadListenerInvoker")]
    public interface IAppOpenAdLoadListener : global::Android.Runtime.IJavaObject
    {
        /// <summary>
        /// <para>Notifies the receiver class that an ad failed to load.</para>
        /// </summary>
        /// <java-name>
        /// onAdFailedToLoad
        /// </java-name>
        [global::Android.Runtime.Register ("onAdFailedToLoad", "(Lcom/yandex/mobile/ads/common/AdRequestError;)V", "GetOnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_Handler:Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdLoadListenerInvoker, MauiYandexAds")]
        void OnAdFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError error);

        /// <summary>
        /// <para>Notifies the receiver class that an ad loaded successfully.</para>
        /// </summary>
        /// <java-name>
        /// onAdLoaded
        /// </java-name>
        [global::Android.Runtime.Register ("onAdLoaded", "(Lcom/yandex/mobile/ads/appopenad/AppOpenAd;)V", "GetOnAdLoaded_Lcom_yandex_mobile_ads_appopenad_AppOpenAd_Handler:Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdLoadListenerInvoker, MauiYandexAds")]
        void OnAdLoaded (global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAd appOpenAd);
    }
}
