/*
 * Receives interstitial display events from the Yandex SDK after the load listener attaches it to
 * a loaded ad. It forwards them to optional Action fields, each posted to the main thread.
 * onLoaded and onFailedToLoad live here too but are raised by AndroidInterstitialAdLoadListener,
 * so one object carries every callback for an ad. Clicks and impressions are ignored.
 */
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Common;
using Com.Yandex.Mobile.Ads.Interstitial;
using Teacher;
using Teacher.module.services;

namespace Teacher.Droid.android_module.ads
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class AndroidInterstitialAdEventListener : Java.Lang.Object, IInterstitialAdEventListener
    {
        /// <summary>
        /// Read by the load listener before showing; ShowAds clears it on timeout and after the ad
        /// closes.
        /// </summary>
        public bool canShow = true;
        
        public Action? onShown;
        public Action? onFailedToShow;
        public Action? onDismissed;
        public Action? onLoaded;
        public Action? onFailedToLoad;

        public void OnAdClicked()
        {
        }

        public void OnAdDismissed()
        {
            // ReSharper disable once AsyncVoidLambda
            MainThread.BeginInvokeOnMainThread(() =>
            {
                onDismissed?.Invoke();
            });
        }

        public void OnAdShown()
        {
            // ReSharper disable once AsyncVoidLambda
            MainThread.BeginInvokeOnMainThread(() =>
            {
                onShown?.Invoke();
                
                ApiManager.ReportEvent?.Invoke("interstitial_ad_shown");
            });
        }

        public void OnAdFailedToShow(IAdError p0)
        {
            // ReSharper disable once AsyncVoidLambda
            MainThread.BeginInvokeOnMainThread(() =>
            {
                onFailedToShow?.Invoke();
                
            });
        }

        public void OnAdImpression(IImpressionData p0)
        {
        }
    }
}
