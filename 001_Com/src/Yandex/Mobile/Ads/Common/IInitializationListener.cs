using System.Runtime.CompilerServices;
using Android;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Common
{
    /// <summary>
    /// <para>Initialization event listener. Implement this listener if you want to handle when the SDK has finished initializing.</para>
    /// </summary>
    /// <java-name>
    /// com/yandex/mobile/ads/common/InitializationListener
    /// </java-name>
    [global::Android.Runtime.Register ("com/yandex/mobile/ads/common/InitializationListener", "", "Com.Yandex.Mobile.Ads.Common.IInitializationListenerInvoker")]
    public interface IInitializationListener : global::Android.Runtime.IJavaObject
    {
        /// <summary>
        /// <para>Notifies the receiver class that the SDK initialization is complete.</para>
        /// </summary>
        /// <java-name>
        /// onInitializationCompleted
        /// </java-name>
        [global::Android.Runtime.Register ("onInitializationCompleted", "()V", "GetOnInitializationCompletedHandler:Com.Yandex.Mobile.Ads.Common.IInitializationListenerInvoker, MauiYandexAds")]
        void OnInitializationCompleted ();
    }
}
