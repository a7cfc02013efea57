/*
 * Receives the Yandex rewarded-ad load result and passes it to the event listener it was built
 * with, posting both outcomes to the main thread.
 */
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Common;
using Com.Yandex.Mobile.Ads.Rewarded;
using Java.Lang;

namespace Teacher.Droid.android_module.ads;

public class AndroidRewardedAdLoadListener : Java.Lang.Object, IRewardedAdLoadListener
{
    private readonly AndroidRewardedAdEventListener m_listener;

    public void OnAdFailedToLoad(AdRequestError p0)
    {
        // ReSharper disable once AsyncVoidLambda
        MainThread.BeginInvokeOnMainThread(() =>
        {
            m_listener.onFailedToLoad?.Invoke();
        });
    }

    public void OnAdLoaded(IRewardedAd ad)
    {
        // ReSharper disable once AsyncVoidLambda
        MainThread.BeginInvokeOnMainThread(() =>
        {
            // onLoaded runs first, and ShowVideoAds records the load only while canShow is true.
            // The ad is attached and shown only if canShow is still true here.
            m_listener.onLoaded?.Invoke();

            if (m_listener.canShow)
            {
                ad.SetAdEventListener(m_listener);

                ad.Show(Platform.CurrentActivity);
            }
        });
    }

    public AndroidRewardedAdLoadListener(AndroidRewardedAdEventListener listener)
    {
        this.m_listener = listener;
    }
}
