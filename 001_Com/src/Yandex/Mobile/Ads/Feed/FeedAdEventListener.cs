/*
 * Holds two Java callback bindings for feed ads: one for events on a shown ad, namely clicks and
 * impressions, and one for the outcome of a load. Each method's Register attribute gives its Java
 * name, its JNI signature and a handler getter on the matching Invoker type in the MauiYandexAds
 * assembly, and Java calls reach a managed implementation through that getter. A load ends either
 * in a success call with no arguments or in a failure call carrying an AdRequestError, while an
 * impression carries an IImpressionData from the Common namespace.
 */
using System.Runtime.CompilerServices;
using Android;
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Common;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Feed
{
    /// <java-name>
    /// com/yandex/mobile/ads/feed/FeedAdEventListener
    /// </java-name>
    [global::Android.Runtime.Register ("com/yandex/mobile/ads/feed/FeedAdEventListener", "", "Com.Yandex.Mobile.Ads.Feed.IFeedAdEventListenerInvoker")]
    public interface IFeedAdEventListener : global::Android.Runtime.IJavaObject
    {
        /// <summary>
        /// The "()V" signature means no arguments and no return value, so a click carries no
        /// details.
        /// </summary>
        [global::Android.Runtime.Register ("onAdClicked", "()V", "GetOnAdClickedHandler:Com.Yandex.Mobile.Ads.Feed.IFeedAdEventListenerInvoker, MauiYandexAds")]
        void OnAdClicked ();

        /// <summary>
        /// The impression arrives as the IImpressionData interface, whose RawData getter returns
        /// the raw impression data as a string.
        /// </summary>
        [global::Android.Runtime.Register ("onImpression", "(Lcom/yandex/mobile/ads/common/ImpressionData;)V", "GetOnImpression_Lcom_yandex_mobile_ads_common_ImpressionData_Handler:Com.Yandex.Mobile.Ads.Feed.IFeedAdEventListenerInvoker, MauiYandexAds")]
        void OnImpression (global::Com.Yandex.Mobile.Ads.Common.IImpressionData impressionData);
    }

    /// <summary>
    /// <para>Listener for feed ad loading events.</para>
    /// </summary>
    /// <java-name>
    /// com/yandex/mobile/ads/feed/FeedAdLoadListener
    /// </java-name>
    [global::Android.Runtime.Register ("com/yandex/mobile/ads/feed/FeedAdLoadListener", "", "Com.Yandex.Mobile.Ads.Feed.IFeedAdLoadListenerInvoker")]
    public interface IFeedAdLoadListener : global::Android.Runtime.IJavaObject
    {
        /// <summary>
        /// <para>Notifies the receiver class that an ad failed to load.</para>
        /// </summary>
        /// <java-name>
        /// onAdFailedToLoad
        /// </java-name>
        [global::Android.Runtime.Register ("onAdFailedToLoad", "(Lcom/yandex/mobile/ads/common/AdRequestError;)V", "GetOnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_Handler:Com.Yandex.Mobile.Ads.Feed.IFeedAdLoadListenerInvoker, MauiYandexAds")]
        void OnAdFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError error);

        /// <summary>
        /// <para>Notifies the receiver class that an ad loaded successfully.</para>
        /// </summary>
        /// <java-name>
        /// onAdLoaded
        /// </java-name>
        [global::Android.Runtime.Register ("onAdLoaded", "()V", "GetOnAdLoadedHandler:Com.Yandex.Mobile.Ads.Feed.IFeedAdLoadListenerInvoker, MauiYandexAds")]
        void OnAdLoaded ();
    }
}
