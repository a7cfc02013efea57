/*
 * Shows Yandex ads to free-version users: a rewarded video, an interstitial, and an app-open ad at
 * startup. Each show method runs on the main thread. It raises an AdsLoadingPage and waits briefly
 * for Initialize to set the shared ready flag. It then creates a loader and a listener and
 * subscribes closures that flip local flags. Finally it starts the load and polls those flags
 * every 100 ms, first until the ad loads or times out, then until it ends. The static timestamps
 * and adsCounter are shared across methods, so one kind of ad affects the pacing of another.
 */
using Com.Yandex.Mobile.Ads.Appopenad;
using Com.Yandex.Mobile.Ads.Common;
using Teacher.Droid.android_module.ads;
using Com.Yandex.Mobile.Ads.Interstitial;
using Com.Yandex.Mobile.Ads.Rewarded;
using Teacher;
using Teacher.module.services;
using Teacher.module.views;

namespace Teacher.Droid.android_module.ads;

/// <summary>
/// The timestamps and counter are plain static fields, so they return to their defaults,
/// DateTime.MinValue and zero, whenever the process restarts.
/// </summary>
public static class AndroidAdsProvider
{
    //Settings
    private static bool m_adsInitialized = false;
    /// <summary>
    /// Time of the last interstitial or startup attempt, shared by ShowAds and ShowStartupAds.
    /// While it still holds DateTime.MinValue the elapsed time is enormous, so the interval gate
    /// lets the first ad through.
    /// </summary>
    private static DateTime m_lastAdsShown;
    /// <summary>
    /// Set only at the end of ShowVideoAds when adsWatched is true, and read by CanShowVideoAds.
    /// </summary>
    private static DateTime m_lastVideoAdsShown;

    /// <summary>
    /// Incremented once per load attempt by all three show methods. ShowAds takes it modulo 3, so
    /// startup and video attempts shift when the periodic full-version page appears.
    /// </summary>
    private static int adsCounter = 0;
    
    /// <summary>
    /// Answers only whether the video cooldown of AppConfig.current.vidint minutes has passed;
    /// premium status and connectivity are not checked here.
    /// </summary>
    public static bool CanShowVideoAds()
    {
        var duration = (DateTime.Now - m_lastVideoAdsShown).TotalMinutes;
        // True when the elapsed time is not positive, when the cooldown is disabled with vidint <=
        // 0, or when enough minutes have passed. Example: vidint 5 with the last video 3 minutes
        // ago gives false; 6 minutes ago gives true.
        return (duration <= 0 || AppConfig.current.vidint <= 0 || (AppConfig.current.vidint > 0 && duration >= AppConfig.current.vidint));
    }
    
    /// <summary>
    /// Returns whether the caller may grant the reward. Every path that returns normally yields
    /// true: premium, an uninitialized SDK, a load failure, a timeout and a caught exception all
    /// count as watched, and the non-premium fallbacks first show the full-version page.
    /// </summary>
    public static async Task<bool> ShowVideoAds()
    {
        // The polling and page display run on the main thread, which is also where the listeners
        // post their callbacks, so the local flags are read and written from that one thread.
        return await MainThread.InvokeOnMainThreadAsync(async () =>
        {
            if (Prefs.IsFullVersionOrPremium())
                return true;

            //Check internet connection
            while (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                // The alert repeats until internet access is back; the caller stays awaited while
                // offline.
                await MainPage.DisplayAlertStatic(null, Prefs.localization_free_version_needs_internet, "OK");
            }

            var adsWatched = false;
            var finished = false;
            var loaded = false;
            
            // The finally block closes this popup on every exit path and then pauses 200 ms.
            var popup = new AdsLoadingPage();
            try
            {
                popup.Show();
                
                //Try to wait 3 seconds in case if initialisation just started...
                for (int t = 0; t < 3; t++)
                {
                    // Delays only while the flag is false, so at most three seconds pass, and none
                    // when Initialize has already run.
                    if (!m_adsInitialized)
                        await Task.Delay(1000);
                }

                if (!m_adsInitialized)
                {
                    //If initialisation failed - skip ads instead of making app unfunctional 
                    await ShowBuyFullVersion(5);
                    // Counted as watched so the caller still grants the reward.
                    adsWatched = true;
                    finished = true;
                }
                else
                {
                    //Добавил задержку перед выводом рекламы
                    await Task.Delay(1000);

                    // Counted before the load starts, whatever the outcome.
                    adsCounter++;

                    AdRequestConfiguration adRequestConfiguration = null;
                    // With an empty id the configuration stays null and LoadAd receives null.
                    if (!string.IsNullOrEmpty(ProjectSettings.ANDROID_yandexAdsVideoId))
                    {
                        adRequestConfiguration = new AdRequestConfiguration.Builder(ProjectSettings.ANDROID_yandexAdsVideoId).Build();
                    }

                    AndroidRewardedAdEventListener listener1 = new AndroidRewardedAdEventListener();
                    RewardedAdLoader rewardedAdLoader = new RewardedAdLoader(Platform.CurrentActivity);
                    // The load listener gets the same event listener. It raises onLoaded and,
                    // while canShow is still true, attaches the listener to the ad and shows it.
                    rewardedAdLoader.SetAdLoadListener(new AndroidRewardedAdLoadListener(listener1));
                    
                    listener1.onLoaded += () =>
                    {
                        // canShow is false once the wait below has timed out, so a late load is
                        // not recorded.
                        if (listener1.canShow)
                            loaded = true;
                    };
                    listener1.onFailedToLoad += () =>
                    {
                        // A failure arriving after the timeout is ignored; an earlier one ends the
                        // flow and grants the reward.
                        if (!listener1.canShow)
                            return;
                        finished = true;
                        adsWatched = true;
                    };
                    listener1.onDismissed += () =>
                    {
                        try
                        {
                            listener1.canShow = false;
                            // Setting finished is what releases the second wait loop after the
                            // user closes the video.
                            finished = true;
                        }
                        catch (Exception ex)
                        {
                            Android.Util.Log.Error("ads", ex.ToString());
                        }
                    };
                    listener1.onRewarded += () =>
                    {
                        // On a normal play only this handler sets adsWatched; a dismissal without
                        // it leads to the full-version page below.
                        adsWatched = true;
                    };
                    // A second subscriber on the same event, so each dismissal runs both handlers.
                    listener1.onDismissed += () => { Prefs.AdsShownNotGuaranteed(); };
                    rewardedAdLoader.LoadAd(adRequestConfiguration);

                    var timer = 0;
                    // Polls every 100 ms for up to 10,000 ms, which is 100 checks. On timeout
                    // canShow is cleared so a load arriving later is not shown, and finished is
                    // set so the next loop exits at once.
                    while (!loaded)
                    {
                        if (timer >= (10 * 1000))
                        {
                            finished = true;
                            listener1.canShow = false;
                            break;
                        }

                        await Task.Delay(100);
                        timer += 100;
                    }

                    // Waits without a limit until dismissal, an early load failure or the timeout
                    // above sets finished.
                    while (!finished)
                    {
                        await Task.Delay(100);
                    }

                    listener1.canShow = false;
                    // Example: the user closes the video before the reward event, so adsWatched is
                    // false. The full-version page is shown with 5, and the result is still true.
                    if (!adsWatched)
                    {
                        await ShowBuyFullVersion(5);
                        adsWatched = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // ReportError may be unassigned, in which case the null-conditional call does
                // nothing.
                Teacher.module.services.ApiManager.ReportError?.Invoke("ADS_ERROR", ex);

                await ShowBuyFullVersion(5);
                adsWatched = true;
            }
            finally
            {
                if (popup != null)
                {
                    await popup.Close();
                    await Task.Delay(200);
                }
            }

            // Starts the CanShowVideoAds cooldown from the moment the flow ended.
            if (adsWatched)
                m_lastVideoAdsShown = DateTime.Now;

            return adsWatched;
        });
    }

    /// <summary>
    /// Awaits an AfterAdsPage built with timer. Callers pass 5 after an ad that did not play and 3
    /// for the periodic page.
    /// </summary>
    private static async Task ShowBuyFullVersion(int timer)
    {
        await new AfterAdsPage(timer).Show();
    }

    /// <summary>
    /// waitTimer is both the AdsLoadingPage argument and the number of seconds to wait for the
    /// interstitial to be shown.
    /// </summary>
    public static async Task ShowAds(int waitTimer = 10)
    {
        await MainThread.InvokeOnMainThreadAsync(async () =>
        {
            if (Prefs.IsFullVersionOrPremium())
                return;

            //Check internet connection
            while (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                await MainPage.DisplayAlertStatic(null, Prefs.localization_free_version_needs_internet, "OK");
            }
            
            var curr = DateTime.Now;
            var duration = (curr - m_lastAdsShown).TotalMinutes;
            // Skips when an interval is set and the last attempt was more than 0 but fewer than
            // adsInterval minutes ago. Example: with adsInterval 3, an attempt 2 minutes ago
            // returns here, while one 4 minutes ago continues.
            if (Prefs.adsInterval > 0f && duration > 0 && duration < Prefs.adsInterval)
                return;

            // The timestamp and adsShowCount change before anything loads, so an attempt that
            // fails or times out still starts the interval.
            m_lastAdsShown = curr;

            Prefs.adsShowCount++;

            bool closed = false;
            bool shown = false;
            AndroidInterstitialAdEventListener listener = null;
            var popup = new AdsLoadingPage(waitTimer);
            try
            {
                popup.Show();
                    
                //Try to wait 3 seconds in case if initialisation just started...
                for (int t = 0; t < 3; t++)
                {
                    if (!m_adsInitialized)
                        await Task.Delay(1000);
                }

                if (!m_adsInitialized)
                {
                    Android.Util.Log.Error("ads", "Ads - not initialized, showing buy full vers window");

                    //If initialisation failed - skip ads instead of making app unfunctional 
                    await ShowBuyFullVersion(5);
                    // Returning here still runs the finally block that closes the popup.
                    return;
                }

                //Добавил задержку перед выводом рекламы
                await Task.Delay(1000);

                adsCounter++;

                AdRequestConfiguration adRequestConfiguration = null;
                if (!string.IsNullOrEmpty(ProjectSettings.ANDROID_yandexAdsInterstitialId))
                {
                    adRequestConfiguration = new AdRequestConfiguration.Builder(ProjectSettings.ANDROID_yandexAdsInterstitialId).Build();
                }

                listener = new AndroidInterstitialAdEventListener();
                InterstitialAdLoader interstitialAdLoader = new InterstitialAdLoader(Platform.CurrentActivity);
                interstitialAdLoader.SetAdLoadListener(new AndroidInterstitialAdLoadListener(listener));

                listener.onLoaded += () => { Android.Util.Log.Info("ads", "Ads - onLoaded"); };
                listener.onFailedToLoad += () =>
                {
                    Android.Util.Log.Error("ads", "Ads - onFailedToLoad");
                    // Sets closed but not shown, so the first wait loop below still runs until its
                    // timeout.
                    closed = true;
                };
                listener.onShown += () =>
                {
                    Android.Util.Log.Info("ads", "Ads - onShown");
                    shown = true;
                };
                listener.onDismissed += () =>
                {
                    closed = true;
                    Prefs.AdsShownNotGuaranteed();
                };
                interstitialAdLoader.LoadAd(adRequestConfiguration);

                var timer = 0;
                // This waits for the shown event rather than for load. With waitTimer 10 it makes
                // at most 100 checks.
                while (!shown)
                {
                    if (timer >= (waitTimer * 1000))
                    {
                        Android.Util.Log.Error("ads", "Ads - Force finish. Loading timeout!");
                        // Clearing canShow keeps the load listener from showing an ad that loads
                        // after this point.
                        listener.canShow = false;
                        closed = true;
                        break;
                    }

                    await Task.Delay(100);
                    timer += 100;
                }

                // After a real show, this waits without a limit for onDismissed.
                while (!closed)
                {
                    await Task.Delay(100);
                }

                listener.canShow = false;
                // The full-version page follows every ad that was not shown, with timer 5. It also
                // follows a shown ad when adsCounter is a multiple of 3, with timer 3. Example:
                // counter 6 after a shown ad gives the page with 3; counter 7 gives nothing.
                if (!shown || adsCounter % 3 == 0)
                {
                    await ShowBuyFullVersion(!shown ? 5 : 3);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the flow are logged here instead of reaching the caller, and no
                // full-version page follows them.
                Android.Util.Log.Error("ADS_ERROR", ex.ToString());
                if (listener != null)
                    listener.canShow = false;
                shown = true;
                closed = true;
            }
            finally
            {
                if (popup != null)
                {
                    await popup.Close();
                    await Task.Delay(200);
                }
            }
        });
    }

    /// <summary>
    /// Uses the same premium, connectivity and interval checks as ShowAds and shares m_lastAdsShown
    /// with it, so a startup ad delays the next interstitial and vice versa. No path here opens the
    /// full-version page.
    /// </summary>
    public static async Task ShowStartupAds(int waitTimer = 10)
    {
        await MainThread.InvokeOnMainThreadAsync(async () =>
        {
            if (Prefs.IsFullVersionOrPremium())
                return;

            //Check internet connection
            while (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                await MainPage.DisplayAlertStatic(null, Prefs.localization_free_version_needs_internet, "OK");
            }
            
            var curr = DateTime.Now;
            var duration = (curr - m_lastAdsShown).TotalMinutes;
            if (Prefs.adsInterval > 0f && duration > 0 && duration < Prefs.adsInterval)
                return;

            m_lastAdsShown = curr;

            Prefs.adsShowCount++;

            bool finished = false;
            bool loaded = false;
            AndroidStartupAdEventListener eventListener = null;
            var popup = new AdsLoadingPage(waitTimer);
            try
            {
                popup.Show();

                //Try to wait 3 seconds in case if initialisation just started...
                for (int t = 0; t < 3; t++)
                {
                    if (!m_adsInitialized)
                        await Task.Delay(1000);
                }

                if (!m_adsInitialized)
                {
                    Android.Util.Log.Error("ads", "Ads - not initialized, skipping startup ads...");
                    return;
                }

                //Добавил задержку перед выводом рекламы
                await Task.Delay(1000);
                adsCounter++;

                AdRequestConfiguration adRequestConfiguration = null;
                if (!string.IsNullOrEmpty(ProjectSettings.ANDROID_yandexAdsStartupId))
                {
                    adRequestConfiguration = new AdRequestConfiguration.Builder(ProjectSettings.ANDROID_yandexAdsStartupId).Build();
                }

                eventListener = new AndroidStartupAdEventListener();
                AppOpenAdLoader appOpenAdLoader = new AppOpenAdLoader(Platform.CurrentActivity);
                AndroidStartupAdLoadListener adLoadListener = new AndroidStartupAdLoadListener(eventListener);
                appOpenAdLoader.SetAdLoadListener(adLoadListener);

                eventListener.onLoaded += () =>
                {
                    Android.Util.Log.Info("ads", "Ads - onLoaded");
                    // This flow waits for load, not for the shown event. After the timeout canShow
                    // is false, so a late load is not counted.
                    if (eventListener.canShow)
                        loaded = true;
                };
                eventListener.onFailedToLoad += () =>
                {
                    Android.Util.Log.Error("ads", "Ads - onFailedToLoad");
                    finished = true;
                };
                eventListener.onShown += () => { Android.Util.Log.Info("ads", "Ads - onShown"); };
                eventListener.onDismissed += () =>
                {
                    Prefs.AdsShownNotGuaranteed();
                    finished = true;
                };
                appOpenAdLoader.LoadAd(adRequestConfiguration);

                var timer = 0;
                while (!loaded)
                {
                    if (timer >= (waitTimer * 1000))
                    {
                        Android.Util.Log.Error("ads", "Ads - Force finish. Timeout!");
                        // finished is set so the following loop exits immediately.
                        finished = true;
                        eventListener.canShow = false;
                        break;
                    }

                    await Task.Delay(100);
                    timer += 100;
                }

                // Ends on dismissal or load failure; once the ad has loaded there is no time
                // limit.
                while (!finished)
                {
                    await Task.Delay(100);
                }

                eventListener.canShow = false;
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error("ads", ex.ToString());
                if (eventListener != null)
                    eventListener.canShow = false;

                loaded = false;
                finished = true;
            }
            finally
            {
                if (popup != null)
                {
                    await popup.Close();
                    await Task.Delay(200);
                }
            }
        });
    }
    
    /// <summary>
    /// Marks the SDK as ready for the waiting show methods. On the first start it also stamps
    /// m_lastAdsShown, so with adsInterval &gt; 0 the first interstitial or startup ad waits that
    /// many minutes.
    /// </summary>
    public static void Initialize()
    {
        if (Prefs.IsFirstStart())
            m_lastAdsShown = DateTime.Now;

        m_adsInitialized = true;
    }
}
