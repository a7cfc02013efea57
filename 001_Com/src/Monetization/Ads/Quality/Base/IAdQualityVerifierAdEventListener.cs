/*
 * Binds a Java listener that receives four ad events for quality verification: a click, a close,
 * an upcoming display and an invalidation. Each method has the "()V" signature, so only the call
 * itself crosses the bridge, with no data. The runtime dispatches that call to a managed
 * implementation through the handler getter named in each Register attribute.
 */
using System.Runtime.CompilerServices;
using Android;
using Android.Runtime;
using Java.Interop;

namespace Com.Monetization.Ads.Quality.Base
{
    /// <summary>
    /// The Invoker named last wraps a Java object implementing this listener when that object is
    /// passed into managed code.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute ("com/monetization/ads/quality/base/AdQualityVerifierAdEventListener", "", "Com.Monetization.Ads.Quality.Base.IAdQualityVerifierAdEventListenerInvoker")]
    public interface IAdQualityVerifierAdEventListener : global::Android.Runtime.IJavaObject
    {
        [global::Android.Runtime.RegisterAttribute ("onAdClicked", "()V", "GetOnAdClickedHandler:Com.Monetization.Ads.Quality.Base.IAdQualityVerifierAdEventListenerInvoker, MauiYandexAds")]
        void OnAdClicked ();

        [global::Android.Runtime.RegisterAttribute ("onAdClosed", "()V", "GetOnAdClosedHandler:Com.Monetization.Ads.Quality.Base.IAdQualityVerifierAdEventListenerInvoker, MauiYandexAds")]
        void OnAdClosed ();

        [global::Android.Runtime.RegisterAttribute ("onAdWillDisplay", "()V", "GetOnAdWillDisplayHandler:Com.Monetization.Ads.Quality.Base.IAdQualityVerifierAdEventListenerInvoker, MauiYandexAds")]
        void OnAdWillDisplay ();

        [global::Android.Runtime.RegisterAttribute ("onInvalidated", "()V", "GetOnInvalidatedHandler:Com.Monetization.Ads.Quality.Base.IAdQualityVerifierAdEventListenerInvoker, MauiYandexAds")]
        void OnInvalidated ();
    }
}
