using System.Runtime.CompilerServices;
using Android;
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Common;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Appopenad
{
    /// <summary>
    /// <para>Listener for app open ad events.</para>
    /// </summary>
    /// <java-name>
    /// com/yandex/mobile/ads/appopenad/AppOpenAdEventListener
    /// </java-name>
    [global::Android.Runtime.Register ("com/yandex/mobile/ads/appopenad/AppOpenAdEventListener", "", "Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdEventListenerInvoker")]
    public interface IAppOpenAdEventListener : global::Android.Runtime.IJavaObject
    {
        /// <summary>
        /// <para>Notifies the receiver class about a user click on an ad.</para>
        /// </summary>
        /// <java-name>
        /// onAdClicked
        /// </java-name>
        [global::Android.Runtime.Register ("onAdClicked", "()V", "GetOnAdClickedHandler:Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdEventListenerInvoker, MauiYandexAds")]
        void OnAdClicked ();

        /// <summary>
        /// <para>Notifies the receiver class that an ad has been dismissed.</para>
        /// </summary>
        /// <java-name>
        /// onAdDismissed
        /// </java-name>
        [global::Android.Runtime.Register ("onAdDismissed", "()V", "GetOnAdDismissedHandler:Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdEventListenerInvoker, MauiYandexAds")]
        void OnAdDismissed ();

        /// <summary>
        /// <para>Notifies the receiver class that an ad failed to show.</para>
        /// </summary>
        /// <java-name>
        /// onAdFailedToShow
        /// </java-name>
        [global::Android.Runtime.Register ("onAdFailedToShow", "(Lcom/yandex/mobile/ads/common/AdError;)V", "GetOnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError_Handler:Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdEventListenerInvoker, MauiYandexAds")]
        void OnAdFailedToShow (global::Com.Yandex.Mobile.Ads.Common.IAdError adError);

        /// <summary>
        /// <para>Notifies the receiver class about an impression of an ad.</para>
        /// </summary>
        /// <java-name>
        /// onAdImpression
        /// </java-name>
        [global::Android.Runtime.Register ("onAdImpression", "(Lcom/yandex/mobile/ads/common/ImpressionData;)V", "GetOnAdImpression_Lcom_yandex_mobile_ads_common_ImpressionData_Handler:Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdEventListenerInvoker, MauiYandexAds")]
        void OnAdImpression (global::Com.Yandex.Mobile.Ads.Common.IImpressionData impressionData);

        /// <summary>
        /// <para>Notifies the receiver class that an ad has been shown.</para>
        /// </summary>
        /// <java-name>
        /// onAdShown
        /// </java-name>
        [global::Android.Runtime.Register ("onAdShown", "()V", "GetOnAdShownHandler:Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdEventListenerInvoker, MauiYandexAds")]
        void OnAdShown ();
    }
}
