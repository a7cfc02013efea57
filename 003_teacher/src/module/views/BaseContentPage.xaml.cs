using Microsoft.Maui.ApplicationModel;
using Teacher.module.services;

using Teacher.module.models;

namespace Teacher.module.views;

public partial class BaseContentPage : ContentPage
{
    public static event Action<BaseContentPage> onAppearingGlobal;
    public static event Action<BaseContentPage> onDisappearingGlobal;

    static double m_clientWidth = 0.0;
    static double m_clientHeight = 0.0;

    public static double clientWidth
    {
        get
        {
            if (DeviceDisplay.Current.MainDisplayInfo.Orientation != DisplayOrientation.Portrait)
                return Math.Max(m_clientWidth, m_clientHeight);
            else
                return Math.Min(m_clientWidth, m_clientHeight);
        }
    }

    public static double clientHeight
    {
        get
        {
            if (DeviceDisplay.Current.MainDisplayInfo.Orientation == DisplayOrientation.Portrait)
                return Math.Max(m_clientWidth, m_clientHeight);
            else
                return Math.Min(m_clientWidth, m_clientHeight);
        }
    }


    public bool correctSafeArea = false;
    public bool isDebug
    {
        get
        {
#if DEBUG
            return true;
#else
            return false;
#endif
        }
    }

    static BaseContentPage()
    {
        DeviceDisplay.MainDisplayInfoChanged += HandleMainDisplayInfoChangedStatic;
    }
    private static void HandleMainDisplayInfoChangedStatic(object? sender, DisplayInfoChangedEventArgs e)
    {
        ApiManager.ReportEventWithJson?.Invoke("display_info_changed", Newtonsoft.Json.JsonConvert.SerializeObject(e.DisplayInfo));
    }


    public BaseContentPage() : base()
    {
        HideSoftInputOnTapped = true;
        NavigationPage.SetHasBackButton(this, false);

        var behavior = new BackButtonBehavior
        {
            IsVisible = false,
            IsEnabled = false
        };
        Shell.SetBackButtonBehavior(this, behavior);

        module.extensions.UIExtensions.CheckStatusBarColor(this);
    }

    ~BaseContentPage()
    {

    }
    protected override void OnSizeAllocated(double width, double height)
    {
        if (Parent is NavigationPage)
        {
            base.OnSizeAllocated(width, height);
            return;
        }

        if (width > 0)
            m_clientWidth = width;
        if (height > 0)
            m_clientHeight = height;

        base.OnSizeAllocated(width, height);
    }

    public bool isAndroid
    {
        get
        {
            return DeviceInfo.Platform != DevicePlatform.iOS;
        }
    }

    public int imageSize
    {
        get
        {
            return (Prefs.imageSize);
        }
        set
        {
            Prefs.imageSize = value;
            OnPropertyChanged("imageSize");
        }
    }

    public int mainFontSize
    {
        get
        {
            return Prefs.mainFontSize;
        }
        set
        {
            Prefs.mainFontSize = value;
            OnPropertyChanged("mainFontSize");
            OnPropertyChanged("macroFontSize");
        }
    }

    public int secondaryFontSize
    {
        get
        {
            return Prefs.secondaryFontSize;
        }
        set
        {
            Prefs.secondaryFontSize = value;
            OnPropertyChanged("secondaryFontSize");
            OnPropertyChanged("microFontSize");
        }
    }

    public int microFontSize
    {
        get
        {
            return ((int)(0.857143f * (float)Prefs.secondaryFontSize));
        }
    }
    public int macroFontSize
    {
        get
        {
            return ((int)(1.0625f * (float)Prefs.mainFontSize));
        }
    }
    public int hugeFontSize
    {
        get
        {
            return ((int)(1.25f * (float)Prefs.mainFontSize));
        }
    }

    public bool isDark
    {
        get
        {
            return
                (Application.Current.UserAppTheme == AppTheme.Light)
                ? false
                : ((Application.Current.UserAppTheme == AppTheme.Dark)
                ? true
                : (AppInfo.RequestedTheme == AppTheme.Dark));
        }
    }

    public int literatureFontSize
    {
        get
        {
            return Prefs.literatureFontSize;
        }
        set
        {
            Prefs.literatureFontSize = value;
            OnPropertyChanged("literatureFontSize");
        }
    }

    #region isPlayMarket
    bool m_isPlayMarket = false;
    public bool isPlayMarket
    {
        get
        {
            return (m_isPlayMarket);
        }
        set
        {
            m_isPlayMarket = value;
            OnPropertyChanged("isPlayMarket");
        }
    }
    #endregion

    #region isLoggedIn
    bool m_isLoggedIn = false;
    public bool isLoggedIn
    {
        get
        {
            return (m_isLoggedIn);
        }
        set
        {
            m_isLoggedIn = value;
            OnPropertyChanged("isLoggedIn");
        }
    }
    #endregion

    #region inRussia
    bool? m_inRussia = null;
    public bool inRussia
    {
        get
        {
            if (m_inRussia == null)
                return (false);

            return (m_inRussia.Value);
        }
        set
        {
            m_inRussia = value;
            OnPropertyChanged("inRussia");
        }
    }
    #endregion

    protected override void OnAppearing()
    {
        base.OnAppearing();

        isLoggedIn = AccountService.isLoggedIn;

        Prefs.onMainFontSizeChanged += HandleMainFontSizeChanged;
        Prefs.onSecondaryFontSizeChanged += HandleSecondaryFontSizeChanged;
        AccountService.onLoggedInChanged += HandleLoggedInChanged;
        // A change made while the page was hidden reaches it now.
        HandleMainFontSizeChanged(null, EventArgs.Empty);
        HandleSecondaryFontSizeChanged(null, EventArgs.Empty);

        Dispatcher.Dispatch(() =>
        {
            module.extensions.UIExtensions.CheckStatusBarColor(this);
            ApiManager.ReportEvent?.Invoke("appeared " + this.GetType().Name);

            isPlayMarket = (isAndroid && !ProjectSettings.isRuStore);

            if (m_inRussia == null)
                inRussia = (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ru");
            inRussia = inRussia;
        });
        try
        {
            onAppearingGlobal?.Invoke(this);
        }
        catch (Exception ee)
        {
            ApiManager.ReportError?.Invoke("OnAppearingGlobal EXCEPTION", ee);
        }
    }
    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        Prefs.onMainFontSizeChanged -= HandleMainFontSizeChanged;
        Prefs.onSecondaryFontSizeChanged -= HandleSecondaryFontSizeChanged;
        AccountService.onLoggedInChanged -= HandleLoggedInChanged;

        try
        {
            onDisappearingGlobal?.Invoke(this);
        }
        catch (Exception ee)
        {
            ApiManager.ReportError?.Invoke("onDisappearingGlobal EXCEPTION", ee);
        }
    }

    private void HandleLoggedInChanged(object? sender, AccountService.BoolEventArgs e)
    {
        isLoggedIn = e.boolValue;
    }

    protected bool SetProperty<T>(ref T backingStore, T value, [System.Runtime.CompilerServices.CallerMemberName] string? propertyName = "", Action? onChanged = null)
    {
        if (EqualityComparer<T>.Default.Equals(backingStore, value))
            return false;

        backingStore = value;

        try
        {
            onChanged?.Invoke();
        }
        catch { }

        try
        {
            OnPropertyChanged(propertyName);
        }
        catch { }

        return true;
    }

    private void HandleSecondaryFontSizeChanged(object? sender, EventArgs e)
    {
        secondaryFontSize = Prefs.secondaryFontSize;
        OnPropertyChanged("microFontSize");
    }

    private void HandleMainFontSizeChanged(object? sender, EventArgs e)
    {
        mainFontSize = Prefs.mainFontSize;
        OnPropertyChanged("macroFontSize");
        OnPropertyChanged("hugeFontSize");
    }

    protected async Task<bool> CheckToShowRateUs()
    {
        if (Prefs.NeedToShowRateUs())
        {
            ApiManager.ReportEvent?.Invoke("rateUs_yesNo_shown");

            var doLike = await MessagePage.ShowDialog(localization.Locales.rateus_dialog_caption,
                AppConfig.current.rateUsQuestionOne,
                AppConfig.current.rateUsButtonYes,
                AppConfig.current.rateUsButtonNo);

            if (doLike)
            {
                ApiManager.ReportEvent?.Invoke("rateUs_yesNo_liked");
                await Task.Delay(200);

                var doReview = await MessagePage.ShowDialog(localization.Locales.rateus_dialog_rating,
                    AppConfig.current.rateUsQuestionTwo,
                    localization.Locales.rateus_dialog_yes,
                    localization.Locales.rateus_dialog_no);

                if (doReview)
                {
                    await Task.Yield();
                    Prefs.DisableRateUs();
                    MenuPage.OpenRateUs();

                    ApiManager.ReportEvent?.Invoke("rateUs_yesNo_rated");
                }
            }
            else
            {
                Prefs.DisableRateUs();
                await MessageWebPage.ShowDialog(localization.Locales.rateus_dialog_oh, $@"<!DOCTYPE html><html><head></head><body><p>{localization.Locales.rateus_dialog_disabling_message}</p></body></html>");
            }
            return (true);
        }
        return (false);
    }

    protected async Task<bool> AskForAds(bool returnOnFail)
    {
        //Есть премиум? Не нужно смотреть видео
        if (Prefs.IsFullVersionOrPremium())
            return (true);

        //Видео не может быть показано? Тоже пропускаем
        if (ApiManager.VideoAdsEvent == null)
            return (true);

        //Если ролик не может быть показан, тоже пропускаем
        if (ApiManager.CanShowVideoAds != null)
            if (!ApiManager.CanShowVideoAds())
                return (true);

        //Показываем диалог
        bool needVideoShow = await DisplayAlert(localization.Locales.generic_ads_video_required_caption,
            localization.Locales.generic_ads_video_required_ask,
            localization.Locales.generic_ads_video_watch,
            localization.Locales.generic_cancel);
        if (needVideoShow)
        {
            //Пользователь хочет посмотреть видео
            if (!await ApiManager.VideoAdsEvent())
            {
                //Пользователь отменил просмотр или видео не загружается
                await DisplayAlert(localization.Locales.generic_ads_video_interrupted,
                    localization.Locales.generic_ads_video_disclaimer,
                    "OK");

                if (returnOnFail)
                {
                    if (Shell.Current.Navigation.NavigationStack.Count <= 1)
                    {
                        await MenuPage.rootPage.NavigateFromMenu(5, true, true);
                        MenuPage.rootPage.FlyoutIsPresented = true;
                    }
                    else
                        await MainPage.PopAsync(true);
                }
                return (false);
            }
        }
        else
        {
            //не хочет смотреть видео? предложим купить премиум
            if(await DisplayAlert(localization.Locales.generic_ads_video_ask_for_disable_ads_caption,
                localization.Locales.generic_ads_video_ask_for_disable_ads_message,
                localization.Locales.generic_buy,
                localization.Locales.generic_cancel))
            {
                try
                {
                    var shop = new ShopPage(true);
                    await shop.Show();
                }
                catch { }

            }
            if (!Prefs.IsFullVersionOrPremium())
            {
                //отказался от премиума
                if (returnOnFail)
                {
                    if (Shell.Current.Navigation.NavigationStack.Count <= 1)
                    {
                        await MenuPage.rootPage.NavigateFromMenu(5, true, true);
                    }
                    else
                        await MainPage.PopAsync(true);
                }
                return (false);
            }
        }

        return (true);
    }

    protected virtual void HandleTitleClick(object sender, EventArgs e)
    {
        Dispatcher.Dispatch(() =>
        {
            DisplayAlert(null, this.Title, "OK");
        });
    }

    protected void HandleSettingsToolbar(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1.0f, () =>
        {
            Dispatcher.Dispatch(() =>
            {
                MenuPage.rootPage.NavigateFromMenu(9, true, true);
            });
        });
    }

    protected virtual void HandleMenuClick(object sender, EventArgs e)
    {
        Dispatcher.Dispatch(() =>
        {
            MenuPage.rootPage.FlyoutIsPresented = true;
        });
    }

    protected virtual void HandleBackButtonClick(object sender, EventArgs e)
    {
        Dispatcher.Dispatch(() =>
        {
            MenuPage.rootPage.SendBackButtonPressed();
        });
    }
}
