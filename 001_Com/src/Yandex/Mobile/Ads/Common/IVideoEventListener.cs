using System.Runtime.CompilerServices;
using Android;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Common
{
    /// <summary>
    /// <para>Listener for video-related ad events.</para>
    /// </summary>
    /// <java-name>
    /// com/yandex/mobile/ads/common/VideoEventListener
    /// </java-name>
    [global::Android.Runtime.Register ("com/yandex/mobile/ads/common/VideoEventListener", "", "Com.Yandex.Mobile.Ads.Common.IVideoEventListenerInvoker")]
    public interface IVideoEventListener : global::Android.Runtime.IJavaObject
    {
        /// <summary>
        /// <para>Notifies the receiver class that a video completed.</para>
        /// </summary>
        /// <java-name>
        /// onVideoComplete
        /// </java-name>
        [global::Android.Runtime.Register ("onVideoComplete", "()V", "GetOnVideoCompleteHandler:Com.Yandex.Mobile.Ads.Common.IVideoEventListenerInvoker, MauiYandexAds")]
        void OnVideoComplete ();
    }
}
