using Android.App;
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Common;
using MauiYandexMetrica;
using Teacher.Droid.android_module.ads;

namespace Teacher;

[Application]
public class MainApplication : MauiApplication
{
    public MainApplication(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
    {
    }

    /// <summary>
    /// Android's start of the app: analytics and ads are set up and joined to the ApiManager hooks
    /// the shared code calls, then the MAUI app is built.
    /// </summary>
    protected override MauiApp CreateMauiApp()
    {
        YaMetrika.Initialize(this, ProjectSettings.ANDROID_yandexMetricaAppId, true, false);
        ApiManager.ReportEvent = YaMetrika.ReportEvent;
        ApiManager.ReportEventWithJson = YaMetrika.ReportEventWithJson;
        ApiManager.ReportError = (error, ex) => YaMetrika.ReportError(error, Java.Lang.Throwable.FromException(ex));

        MobileAds.Initialize(this, new AdsInitializationListener());
        ApiManager.PreloaderEvent = () => AndroidAdsProvider.ShowStartupAds();
        ApiManager.InterstitialAdsEvent = () => AndroidAdsProvider.ShowAds();
        ApiManager.VideoAdsEvent = AndroidAdsProvider.ShowVideoAds;
        ApiManager.CanShowVideoAds = AndroidAdsProvider.CanShowVideoAds;

        return MauiProgram.CreateMauiApp();
    }

    /// <summary>
    /// The ad provider waits for this before it loads any ad.
    /// </summary>
    private class AdsInitializationListener : Java.Lang.Object, IInitializationListener
    {
        public void OnInitializationCompleted() => AndroidAdsProvider.Initialize();
    }
}
