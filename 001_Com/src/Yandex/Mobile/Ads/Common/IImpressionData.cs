using System;
using System.Runtime.CompilerServices;
using Android;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Common
{
    /// <summary>
    /// <para>Data about an ad impression.</para>
    /// </summary>
    /// <java-name>
    /// com/yandex/mobile/ads/common/ImpressionData
    /// </java-name>
    [global::Android.Runtime.Register ("com/yandex/mobile/ads/common/ImpressionData", "", "Com.Yandex.Mobile.Ads.Common.IImpressionDataInvoker")]
    public interface IImpressionData : global::Android.Runtime.IJavaObject
    {
        /// <summary>
        /// <para>Returns the raw impression data.</para>
        /// </summary>
        /// <returns>The raw impression data.</returns>
        /// <java-name>
        /// getRawData
        /// </java-name>
        string RawData { [global::Android.Runtime.Register ("getRawData", "()Ljava/lang/String;", "GetGetRawDataHandler:Com.Yandex.Mobile.Ads.Common.IImpressionDataInvoker, MauiYandexAds")]get; }
    }
}
