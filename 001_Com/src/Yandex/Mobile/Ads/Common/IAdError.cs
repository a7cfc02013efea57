using System;
using System.Runtime.CompilerServices;
using Android;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Common
{
    /// <summary>
    /// <para>An error reported by the SDK.</para>
    /// </summary>
    /// <java-name>
    /// com/yandex/mobile/ads/common/AdError
    /// </java-name>
    [global::Android.Runtime.Register ("com/yandex/mobile/ads/common/AdError", "", "Com.Yandex.Mobile.Ads.Common.IAdErrorInvoker")]
    public interface IAdError : global::Android.Runtime.IJavaObject
    {
        /// <summary>
        /// <para>Returns a human-readable description of this error.</para>
        /// </summary>
        /// <java-name>
        /// getDescription
        /// </java-name>
        string Description { [global::Android.Runtime.Register ("getDescription", "()Ljava/lang/String;", "GetGetDescriptionHandler:Com.Yandex.Mobile.Ads.Common.IAdErrorInvoker, MauiYandexAds")]get; }
    }
}
