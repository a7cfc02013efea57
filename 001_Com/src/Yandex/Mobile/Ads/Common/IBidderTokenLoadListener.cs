using System;
using System.Runtime.CompilerServices;
using Android;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Common
{
    /// <summary>
    /// <para>Listener for events related to a bidding token loading.</para>
    /// </summary>
    /// <java-name>
    /// com/yandex/mobile/ads/common/BidderTokenLoadListener
    /// </java-name>
    [global::Android.Runtime.Register ("com/yandex/mobile/ads/common/BidderTokenLoadListener", "", "Com.Yandex.Mobile.Ads.Common.IBidderTokenLoadListenerInvoker")]
    public interface IBidderTokenLoadListener : global::Android.Runtime.IJavaObject
    {
        /// <summary>
        /// <para>Notifies the receiver class that the bidding token failed to load.</para>
        /// </summary>
        /// <java-name>
        /// onBidderTokenFailedToLoad
        /// </java-name>
        [global::Android.Runtime.Register ("onBidderTokenFailedToLoad", "(Ljava/lang/String;)V", "GetOnBidderTokenFailedToLoad_Ljava_lang_String_Handler:Com.Yandex.Mobile.Ads.Common.IBidderTokenLoadListenerInvoker, MauiYandexAds")]
        void OnBidderTokenFailedToLoad (string? failureReason);

        /// <summary>
        /// <para>Notifies the receiver class that the bidding token loaded successfully.</para>
        /// </summary>
        /// <java-name>
        /// onBidderTokenLoaded
        /// </java-name>
        [global::Android.Runtime.Register ("onBidderTokenLoaded", "(Ljava/lang/String;)V", "GetOnBidderTokenLoaded_Ljava_lang_String_Handler:Com.Yandex.Mobile.Ads.Common.IBidderTokenLoadListenerInvoker, MauiYandexAds")]
        void OnBidderTokenLoaded (string? bidderToken);
    }
}
