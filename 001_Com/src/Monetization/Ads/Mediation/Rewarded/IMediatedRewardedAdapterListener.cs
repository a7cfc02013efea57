/*
 * Declares the managed side of a Java callback interface through which a mediated rewarded ad
 * adapter reports load success or failure, showing, impressions, clicks, leaving the app, reward
 * and dismissal. Each member's Register attribute ties it to a Java method name, a JNI signature
 * and a handler getter on the Invoker type in the MauiYandexAds assembly, which the Android
 * runtime uses to route Java calls to a managed implementation. Implementers must also satisfy
 * IJavaObject, so they need a Java peer, usually by deriving from Java.Lang.Object.
 */
using System.Runtime.CompilerServices;
using Android;
using Android.Runtime;
using Com.Monetization.Ads.Mediation.Base;
using Java.Interop;

namespace Com.Monetization.Ads.Mediation.Rewarded
{
    /// <summary>
    /// The first string is the Java type in slash form, the empty second string is the signature
    /// slot that types leave blank, and the third names the Invoker that wraps a Java object
    /// implementing this interface when it reaches managed code.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute ("com/monetization/ads/mediation/rewarded/MediatedRewardedAdapterListener", "", "Com.Monetization.Ads.Mediation.Rewarded.IMediatedRewardedAdapterListenerInvoker")]
    public interface IMediatedRewardedAdapterListener : global::Android.Runtime.IJavaObject
    {
        [global::Android.Runtime.RegisterAttribute ("onAdImpression", "()V", "GetOnAdImpressionHandler:Com.Monetization.Ads.Mediation.Rewarded.IMediatedRewardedAdapterListenerInvoker, MauiYandexAds")]
        void OnAdImpression ();

        /// <summary>
        /// The signature means one parameter of the Java MediatedReward class and a void return,
        /// and the handler name encodes that parameter type.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("onRewarded", "(Lcom/monetization/ads/mediation/rewarded/MediatedReward;)V", "GetOnRewarded_Lcom_monetization_ads_mediation_rewarded_MediatedReward_Handler:Com.Monetization.Ads.Mediation.Rewarded.IMediatedRewardedAdapterListenerInvoker, MauiYandexAds")]
        void OnRewarded (Com.Monetization.Ads.Mediation.Rewarded.MediatedReward rewardItem);

        [global::Android.Runtime.RegisterAttribute ("onRewardedAdClicked", "()V", "GetOnRewardedAdClickedHandler:Com.Monetization.Ads.Mediation.Rewarded.IMediatedRewardedAdapterListenerInvoker, MauiYandexAds")]
        void OnRewardedAdClicked ();

        [global::Android.Runtime.RegisterAttribute ("onRewardedAdDismissed", "()V", "GetOnRewardedAdDismissedHandler:Com.Monetization.Ads.Mediation.Rewarded.IMediatedRewardedAdapterListenerInvoker, MauiYandexAds")]
        void OnRewardedAdDismissed ();

        /// <summary>
        /// The error type comes from the Base mediation namespace imported above.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("onRewardedAdFailedToLoad", "(Lcom/monetization/ads/mediation/base/MediatedAdRequestError;)V", "GetOnRewardedAdFailedToLoad_Lcom_monetization_ads_mediation_base_MediatedAdRequestError_Handler:Com.Monetization.Ads.Mediation.Rewarded.IMediatedRewardedAdapterListenerInvoker, MauiYandexAds")]
        void OnRewardedAdFailedToLoad (Com.Monetization.Ads.Mediation.Base.MediatedAdRequestError error);

        [global::Android.Runtime.RegisterAttribute ("onRewardedAdLeftApplication", "()V", "GetOnRewardedAdLeftApplicationHandler:Com.Monetization.Ads.Mediation.Rewarded.IMediatedRewardedAdapterListenerInvoker, MauiYandexAds")]
        void OnRewardedAdLeftApplication ();

        [global::Android.Runtime.RegisterAttribute ("onRewardedAdLoaded", "()V", "GetOnRewardedAdLoadedHandler:Com.Monetization.Ads.Mediation.Rewarded.IMediatedRewardedAdapterListenerInvoker, MauiYandexAds")]
        void OnRewardedAdLoaded ();

        [global::Android.Runtime.RegisterAttribute ("onRewardedAdShown", "()V", "GetOnRewardedAdShownHandler:Com.Monetization.Ads.Mediation.Rewarded.IMediatedRewardedAdapterListenerInvoker, MauiYandexAds")]
        void OnRewardedAdShown ();
    }
}
