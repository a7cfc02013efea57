/*
 * Backs a popup where the user can restore access in three ways: activate a typed serial code,
 * rerun store purchase restoration, or redeem an invite code. Visibility flags are set once in the
 * constructor from AppConfig and Prefs, and the popup is its own binding context. While it is
 * visible, premium and login events keep premiumActive current. Each action goes through
 * CallFilter.Call, then runs on the dispatcher behind a PleaseWaitPopup and reports its result
 * with MainPage.DisplayAlertStatic.
 */
using System;
using System.Threading.Tasks;
using Teacher.module.services;
using Teacher.module.models;
using Teacher.module.extensions;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Graphics;
using localization;

namespace Teacher.module.views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RestorePurchase : BasePopup
{
    /// <summary>
    /// Trimmed text of the serial and invite entries, updated on every keystroke and read when the
    /// matching button is pressed.
    /// </summary>
    string m_serial;
    string m_invite;

    bool m_showActivationCodeRestoring;
    /// <summary>
    /// Each bindable property raises OnPropertyChanged in its setter, so assigning it after
    /// construction updates the bound view.
    /// </summary>
    public bool showActivationCodeRestoring { get { return m_showActivationCodeRestoring; } set { m_showActivationCodeRestoring = value; OnPropertyChanged(); } }
    bool m_showAccountPanel;
    public bool showAccountPanel { get { return m_showAccountPanel; } set { m_showAccountPanel = value; OnPropertyChanged(); } }
    bool m_showInviteCodes;
    public bool showInviteCodes { get { return m_showInviteCodes; } set { m_showInviteCodes = value; OnPropertyChanged(); } }

    bool m_fullVersionActive;
    public bool fullVersionActive { get { return m_fullVersionActive; } set { m_fullVersionActive = value; OnPropertyChanged();  } }

    bool m_premiumActive;
    public bool premiumActive { get { return m_premiumActive; } set { m_premiumActive = value; OnPropertyChanged(); } }

    string m_premiumStatus;
    public string premiumStatus { get { return m_premiumStatus; } set { m_premiumStatus = value; OnPropertyChanged(); } }

    bool m_savedFullVersionOrPremium;

    public RestorePurchase()
	{
		InitializeComponent();

        BackgroundColor = UIExtensions.GetColor("QuestionWindowBackground");
        showAccountPanel = AppConfig.current.sync.enabled || Prefs.IsPremiumActive();
        showInviteCodes = AppConfig.current.sync.enabled && AppConfig.current.sync.invitesEnabled;
        // The platform decides which config flag applies: on Android with
        // canUseActivationCodeAndroid true this is true whatever the iOS flag says, and on iOS
        // only canUseActivationCodeIos counts.
        showActivationCodeRestoring = (isAndroid && AppConfig.current.canUseActivationCodeAndroid) || (!isAndroid && AppConfig.current.canUseActivationCodeIos);
        fullVersionActive = Prefs.IsFullVersion();
        premiumActive = Prefs.IsPremiumActive();
        m_savedFullVersionOrPremium = Prefs.IsFullVersionOrPremium();

        // The popup binds to itself, so the XAML reads the properties declared above.
        BindingContext = this;
	}

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // The refresh is queued on the dispatcher instead of run inline, and it goes through
        // HandleLoggedInChanged so the first update takes the same path as later login events.
        Dispatcher.Dispatch(() => { fullVersionActive = Prefs.IsFullVersion(); HandleLoggedInChanged(this, new AccountService.BoolEventArgs(AccountService.isLoggedIn)); });
        // These subscriptions are paired with the removals in OnDisappearing, so the handlers only
        // run while the popup is shown and are not added twice if it appears again.
        AccountService.onLoggedInChanged += HandleLoggedInChanged;
        Prefs.onPremiumChanged += HandlePremiumChanged;
    }

    void HandlePremiumChanged(object sender, EventArgs e)
    {
        // Re-reads the flag from Prefs rather than trusting the event, so both premium and login
        // events lead to the same refresh.
        premiumActive = Prefs.IsPremiumActive();
        GoBackIfNeeded();
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        AccountService.onLoggedInChanged -= HandleLoggedInChanged;
        Prefs.onPremiumChanged -= HandlePremiumChanged;
    }

    void HandleLoggedInChanged(object sender, AccountService.BoolEventArgs e)
    {
        // The login state in the event args is not used; a login change only triggers a fresh
        // premium check.
        HandlePremiumChanged(null, EventArgs.Empty);
    }

    void RestoreKeyClickHandler(object sender, EventArgs e)
    {
        (ApiManager.siteURL + "/restore").OpenURL();
    }

    void HandleBack(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () => Dispatcher.Dispatch(() => Close()));
    }

    void SerialTextChanged(object sender, TextChangedEventArgs e)
    {
        m_serial = e.NewTextValue.Trim();
    }

    void InviteTextChanged(object sender, TextChangedEventArgs e)
    {
        m_invite = e.NewTextValue.Trim();
    }

    void HandleActivateClick(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () =>
        {
            // An empty serial ends the action silently, before any UI changes.
            if (string.IsNullOrEmpty(m_serial)) return;
            Dispatcher.Dispatch(async () =>
            {
                // Both activate buttons stay disabled until the outer finally, which also runs on
                // the early returns for no internet or a rejected code.
                btnActivate.IsEnabled = false;
                btnActivate2.IsEnabled = false;
                try
                {
                    var popup = new PleaseWaitPopup(Locales.generic_please_wait);
                    try
                    {
                        popup.Show();
                        await Task.Delay(1000);
                        // Only full Internet access passes; any other NetworkAccess value shows
                        // the check-connection alert and stops.
                        if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                        {
                            await MainPage.DisplayAlertStatic(Locales.generic_error, Locales.generic_please_check_internet_and_try_again, "OK");
                            return;
                        }

                        var response = await LManager.RequestActivationX(m_serial);
                        // A null response is reported as a wrong code, and nothing is written to
                        // Prefs.
                        if (response == null)
                        {
                            await MainPage.DisplayAlertStatic(Locales.generic_error, Locales.generic_activation_failed_wrong_code, "OK");
                            return;
                        }
                        // The serial and the returned session are stored before fullVersionActive
                        // is read again, so the flag reflects the new activation.
                        Prefs.SetL(m_serial);
                        Prefs.SetSession(response);
                        fullVersionActive = Prefs.IsFullVersion();
                        await MainPage.DisplayAlertStatic(Locales.generic_activation_success_title, Locales.generic_activation_success, "OK");
                        GoBackIfNeeded();
                    }
                    catch (Exception) { }
                    finally
                    {
                        popup?.Close();
                    }
                }
                finally
                {
                    btnActivate.IsEnabled = true;
                    btnActivate2.IsEnabled = true;
                }
            });
        });
    }

    async void GoBackIfNeeded()
    {
        await Task.Yield();
    }

    void HandleRestorePurchases(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () =>
        {
            Dispatcher.Dispatch(async () =>
            {
                var popup = new PleaseWaitPopup(Locales.generic_please_wait);
                popup.Show();
                await Task.Delay(1000);
                try
                {
                    // Both states are captured before the restore so that a success alert is shown
                    // only when a flag goes from false to true.
                    var has_prev_version = Prefs.IsFullVersion();
                    var has_premium = Prefs.IsPremiumActive();
                    await IapManager.RestorePurchases();
                    // For example, if the full version was already active before the restore, no
                    // alert appears even if the restore succeeds.
                    if (!has_prev_version && Prefs.IsFullVersion())
                    {
                        await MainPage.DisplayAlertStatic(Locales.generic_activation_success_title, "Полная версия успешно восстановлена!", "OK");
                    }
                    // Without a login the flow stops here after a notice; the finally still closes
                    // the wait popup.
                    if (!isLoggedIn)
                    {
                        await MainPage.DisplayAlertStatic("Важно", "Для поиска и завершения покупок Премиум доступа необходимо сначала войти в аккаунт!", "OK");
                        return;
                    }
                    popup.text = "Поиск незавершенных покупок...";
                    var prem = Prefs.IsPremiumActive();
                    // prem != has_premium with prem true means premium was off before the restore
                    // and is on now.
                    if (prem && prem != has_premium)
                    {
                        await MainPage.DisplayAlertStatic(Locales.generic_activation_success_title, "Премиум доступ успешно восстановлен!", "OK");
                    }
                }
                catch (Exception ex)
                {
                    // Failures are passed to ApiManager.ReportError when a handler is set; no
                    // alert is shown.
                    ApiManager.ReportError?.Invoke("RESTORE_ERROR", ex);
                }
                finally
                {
                    popup?.Close();
                }
            });
        });
    }

    void HandleUseInviteCode(object sender, EventArgs e)
    {
        // Unlike activation, an empty invite is rejected before CallFilter.Call runs.
        if (string.IsNullOrEmpty(m_invite)) return;
        CallFilter.Call(this, 1f, () =>
        {
            Dispatcher.Dispatch(async () =>
            {
                if (!AccountService.isLoggedIn)
                {
                    // Declining the prompt cancels the flow; after the login page closes, the
                    // login state is checked again, and if it is still false the invite is not
                    // sent.
                    if (!await MainPage.DisplayAlertStatic("Необходимо войти", "Для использования Кода приглашения необходимо войти в существующий аккаунт или создать новый.", "Войти", "Отмена")) return;
                    await new LoginPage(false).Show();
                    await Task.Yield();
                    if (!AccountService.isLoggedIn) return;
                }

                var popup = new PleaseWaitPopup(Locales.generic_please_wait);
                popup.Show();
                await Task.Delay(1000);
                try
                {
                    btnUseInvite.IsEnabled = false;
                    try
                    {
                        // Each of the three result branches shows its own alert; only Ok clears
                        // and unfocuses the entry, so after a failure the code can be edited and
                        // retried.
                        var result = await AccountService.UseInvite(m_invite);
                        if (result == AccountService.ResultCodes.Ok)
                        {
                            await MainPage.DisplayAlertStatic("Готово", "Код приглашения успешно использован!", "ОК");
                            inviteEntry.Unfocus();
                            inviteEntry.Text = string.Empty;
                        }
                        else if (result == AccountService.ResultCodes.InUseOnOtherAccount)
                        {
                            await MainPage.DisplayAlertStatic("Ошибка", "Не удалось использовать код приглашения, т.к. он уже был использован ранее!", "ОК");
                        }
                        else
                        {
                            await MainPage.DisplayAlertStatic("Ошибка", "Не удалось использовать код приглашения.\n\nПожалуйста, проверьте подключение к Интернет, а также правильность введенного кода приглашения, затем повторите попытку.", "ОК");
                        }
                    }
                    finally
                    {
                        // The button is re-enabled even if UseInvite throws, and the outer catch
                        // then swallows the exception.
                        btnUseInvite.IsEnabled = true;
                    }
                }
                catch (Exception) { }
                finally
                {
                    popup?.Close();
                }
            });
        });
    }
}
