using System.Runtime.CompilerServices;
using Android;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Banner
{
    /// <summary>
    /// <para>Listener for events of a closable banner ad.</para>
    /// </summary>
    /// <java-name>
    /// com/yandex/mobile/ads/banner/ClosableBannerAdEventListener
    /// </java-name>
    [global::Android.Runtime.Register ("com/yandex/mobile/ads/banner/ClosableBannerAdEventListener", "", "Com.Yandex.Mobile.Ads.Banner.IClosableBannerAdEventListenerInvoker")]
    public interface IClosableBannerAdEventListener : global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListener
    {
        /// <summary>
        /// <para>Notifies the receiver class that an ad is ready to be closed.</para>
        /// </summary>
        /// <java-name>
        /// closeBannerAd
        /// </java-name>
        [global::Android.Runtime.Register ("closeBannerAd", "()V", "GetCloseBannerAdHandler:Com.Yandex.Mobile.Ads.Banner.IClosableBannerAdEventListenerInvoker, MauiYandexAds")]
        void CloseBannerAd ();
    }
}
