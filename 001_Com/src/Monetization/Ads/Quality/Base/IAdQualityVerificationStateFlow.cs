/*
 * Exposes a read-only VerificationMode property on a Java ad-quality state object, bound to Java
 * getVerificationMode, which takes no arguments and returns an AdQualityVerificationMode from the
 * model namespace imported above.
 */
using System.Runtime.CompilerServices;
using Android;
using Android.Runtime;
using Com.Monetization.Ads.Quality.Base.Model;
using Java.Interop;

namespace Com.Monetization.Ads.Quality.Base
{
    [global::Android.Runtime.RegisterAttribute ("com/monetization/ads/quality/base/AdQualityVerificationStateFlow", "", "Com.Monetization.Ads.Quality.Base.IAdQualityVerificationStateFlowInvoker")]
    public interface IAdQualityVerificationStateFlow : global::Android.Runtime.IJavaObject
    {
        AdQualityVerificationMode VerificationMode { [global::Android.Runtime.RegisterAttribute ("getVerificationMode", "()Lcom/monetization/ads/quality/base/model/AdQualityVerificationMode;", "GetGetVerificationModeHandler:Com.Monetization.Ads.Quality.Base.IAdQualityVerificationStateFlowInvoker, MauiYandexAds")]get; }
    }
}
