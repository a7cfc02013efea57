/*
 * Receives rewarded-ad events from the Yandex SDK after AndroidRewardedAdLoadListener attaches it.
 * It forwards clicks, rewards, dismissals and shows to optional Action fields on the main thread.
 * onLoaded and onFailedToLoad are raised by that load listener instead. Failed-to-show and
 * impression callbacks do nothing.
 */
using Android.Runtime;
using Teacher;
using Com.Yandex.Mobile.Ads.Common;
using Com.Yandex.Mobile.Ads.Rewarded;
using Teacher.module.services;


namespace Teacher.Droid.android_module.ads
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class AndroidRewardedAdEventListener : Java.Lang.Object, IRewardedAdEventListener
    {
        /// <summary>
        /// Checked by the load listener before showing; ShowVideoAds clears it on timeout, on
        /// dismissal and at the end of its flow.
        /// </summary>
        public bool canShow = true;
        
        public Action? onClicked = null;
        public Action? onRewarded = null;
        public Action? onDismissed = null;
        public Action? onLoaded = null;
        public Action? onFailedToLoad = null;
        public Action? onAdShown = null;

        public void OnAdClicked()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                onClicked?.Invoke();
            });
        }

        public void OnAdDismissed()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                onDismissed?.Invoke();
            });
        }

        public void OnRewarded(IReward p0)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                onRewarded?.Invoke();
            });
        }

        public void OnAdShown()
        {
            // The analytics event is reported on the SDK's calling thread, before the handler is
            // posted.
            ApiManager.ReportEvent?.Invoke("video_ad_shown");

            MainThread.BeginInvokeOnMainThread(() =>
            {
                onAdShown?.Invoke();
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
