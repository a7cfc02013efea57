using Com.Yandex.Mobile.Ads.Appopenad;
using Com.Yandex.Mobile.Ads.Common;

namespace Teacher.Droid.android_module.ads
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class AndroidStartupAdEventListener : Java.Lang.Object, IAppOpenAdEventListener
    {
        /// <summary>
        /// Cleared by the provider on timeout or completion. The load listener checks it before
        /// showing, so a late-loading app-open ad is dropped.
        /// </summary>
        public bool canShow = true;

        public Action? onShown;
        public Action? onDismissed;
        public Action? onLoaded;
        public Action? onFailedToLoad;

        public void OnAdClicked()
        {
        }

        public void OnAdDismissed()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                onDismissed?.Invoke();
            });
        }

        public void OnAdShown()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                onShown?.Invoke();
            });
        }

        public void OnAdFailedToShow(IAdError p0)
        {
        }

        public void OnAdImpression(IImpressionData p0)
        {
        }
    }
}
