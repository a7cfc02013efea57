/*
 * Receives the Yandex interstitial load result and forwards it to the event listener given to the
 * constructor, posting both outcomes to the main thread.
 */
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Interstitial;
using Com.Yandex.Mobile.Ads.Common;
using Java.Lang;

namespace Teacher.Droid.android_module.ads;

public class AndroidInterstitialAdLoadListener : Java.Lang.Object, IInterstitialAdLoadListener
{
    private readonly AndroidInterstitialAdEventListener m_listener;

    public void OnAdFailedToLoad(AdRequestError p0)
    {
        // ReSharper disable once AsyncVoidLambda
        MainThread.BeginInvokeOnMainThread(() =>
        {
            m_listener.onFailedToLoad?.Invoke();
        });
    }

    public void OnAdLoaded(IInterstitialAd? ad)
    {
        // ReSharper disable once AsyncVoidLambda
        MainThread.BeginInvokeOnMainThread(() =>
        {
            // onLoaded runs before the canShow check, so a handler that clears canShow still keeps
            // the ad from being shown on the current activity.
            m_listener.onLoaded?.Invoke();

            if (m_listener.canShow)
            {
                ad.SetAdEventListener(m_listener);

                ad.Show(Platform.CurrentActivity);
            }
        });
    }

    public AndroidInterstitialAdLoadListener(AndroidInterstitialAdEventListener listener)
    {
        this.m_listener = listener;
    }
}
