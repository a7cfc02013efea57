/*
 * Passes app-open ad load results to the shared event listener: each callback is posted to the
 * main thread, which runs onLoaded or onFailedToLoad and shows the ad if canShow still holds.
 */
using Com.Yandex.Mobile.Ads.Appopenad;
using Com.Yandex.Mobile.Ads.Common;

namespace Teacher.Droid.android_module.ads;

/// <summary>
/// Shows the app-open ad as soon as it loads, unless the provider has given up.
/// </summary>
public class AndroidStartupAdLoadListener : Java.Lang.Object, IAppOpenAdLoadListener
{
    private readonly AndroidStartupAdEventListener m_listener;

    public void OnAdFailedToLoad(AdRequestError p0)
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            m_listener.onFailedToLoad?.Invoke();
        });
    }

    public void OnAdLoaded(IAppOpenAd ad)
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            m_listener.onLoaded?.Invoke();

            // Read on the main thread after onLoaded has run.
            if (m_listener.canShow)
            {
                // Attached before Show so that the shown and dismissed callbacks reach the
                // listener.
                ad.SetAdEventListener(m_listener);

                ad.Show(Platform.CurrentActivity);
            }
        });
    }

    public AndroidStartupAdLoadListener(AndroidStartupAdEventListener listener)
    {
        this.m_listener = listener;
    }
}
