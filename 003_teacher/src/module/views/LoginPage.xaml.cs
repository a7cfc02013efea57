/*
 * Login popup that collects an email and password, authenticates through AccountService and closes
 * with yesNoResult telling the caller whether the user ended up logged in. Four paths can close
 * it: the Yes button, the No button, returning from account creation while logged in, and the
 * static login-changed event subscribed in the constructor. They share the finished flag, which
 * each close path sets before closing so that the other paths do nothing afterward. On a
 * successful password login, progress is merged with the server before the popup closes.
 */
using static Teacher.module.models.CallFilter;
using Teacher.module.models;
using static Teacher.module.services.AccountService;
using System.Security.Cryptography;
using System.Text.Json;
using Teacher.module.viewModels;
using System.Net.Mail;
using Teacher.module.extensions;
using Teacher.module.services;
using Application = Microsoft.Maui.Controls.Application;
using CommunityToolkit.Maui.Views;
using localization;

namespace Teacher.module.views;

public partial class LoginPage : BasePopup
{
	#region public

	/// <summary>
	/// Set by whichever path closes the popup; the button handlers return early when it is set, and
	/// the login-changed handler skips its close.
	/// </summary>
	public bool finished;
	/// <summary>
	/// Result for the caller: true when the popup finished with a logged-in account, false when
	/// closed through the No button.
	/// </summary>
	public bool yesNoResult;
	public bool showPremiumDisclaimer { get; set; }

	#endregion

	#region constructor

	/// <summary>
	/// fromBuyPremium only sets showPremiumDisclaimer; binding to the page itself lets the XAML
	/// read that property.
	/// </summary>
	public LoginPage(bool fromBuyPremium = false)
	{
		InitializeComponent();
		BackgroundColor = UIExtensions.GetColor("QuestionWindowBackground");
		showPremiumDisclaimer = fromBuyPremium;
		BindingContext = this;
        onLoggedInChanged += HandleLoggedInChanged;
    }
    ~LoginPage()
    {
        onLoggedInChanged -= HandleLoggedInChanged;
    }

    #endregion

    #region event handlers

    /// <summary>
    /// Reacts to login changes raised elsewhere, ignoring sender and arguments; after a one-second
    /// wait on the dispatcher it reads AccountService.isLoggedIn and closes with true only if the
    /// popup is still open, not finished and logged in by then.
    /// </summary>
    void HandleLoggedInChanged(object sender, BoolEventArgs e)
    {
        Dispatcher.Dispatch(async () =>
        {
            await Task.Delay(1000);
            if (!finished && isLoggedIn && IsClosed == false)
            {
                yesNoResult = true;
                finished = true;
                Close();
            }
        });
    }
    void HandleNoButton(object sender, EventArgs e)
    {
        if (finished) return;
        CallFilter.Call(this, 1f, () =>
        {
            Dispatcher.Dispatch(() =>
            {
                yesNoResult = false;
                finished = true;
                Close();
            });
        });
    }
    async void HandleYesButton(object sender, EventArgs e)
    {
        if (finished) return;
        await CallFilter.Call(this, 1f, async () =>
        {
            await Dispatcher.DispatchAsync(async () =>
            {
                // Empty fields stop here, before the wait popup is created, and finished stays
                // false so the user can correct them.
                if (string.IsNullOrEmpty(emailEntry.Text) || string.IsNullOrEmpty(passwordEntry.Text))
                {
                    MessagePage.ShowDialog("Вход", "Необходимо ввести email и пароль, чтобы войти.", null);
                    return;
                }

                PleaseWaitPopup waitPopup = new PleaseWaitPopup(Locales.generic_please_wait);
                waitPopup.Show();
                await Task.Delay(1000);

                try
                {
                    // Only Ok ends the popup; the other handled codes show an alert and leave
                    // finished false for another try, and any code not listed shows nothing.
                    ResultCodes result = await AccountService.TryAuth(emailEntry.Text, passwordEntry.Text, AuthMode.Password);
                    if (result == ResultCodes.Ok)
                    {
                        yesNoResult = true;
                        // finished is set before the message and the sync so that the delayed
                        // login-changed handler and repeated taps do nothing meanwhile.
                        finished = true;
                        await MessagePage.ShowDialog(
                            "Успех!",
                            "Вы вошли в аккаунт.",
                            null);
                        // After the success message, the counter is reset and the login time
                        // recorded, then progress is merged; the page closes only once that sync
                        // completes.
                        Prefs.attemptsToSelectSyncModeCount = 0;
                        Prefs.SetLoginLastDateTime(DateTime.Now);
                        await AccountService.SyncProgress(AccountService.SyncMode.Merge);
                        waitPopup.Close();
                        // Nulling the reference keeps the finally block from closing the wait
                        // popup a second time; on every other path finally is what closes it.
                        waitPopup = null;
                        Close();
                    }
                    else if (result == ResultCodes.InvalidCredentials)
                    {
                        await MainPage.DisplayAlertStatic(
                            "Ошибка",
                            "Неверные email или пароль. Пожалуйста, проверьте введенные данные и повторите попытку, либо восстановите пароль на сайте " + ProjectSettings.getSitePunyDecoded + ", либо напишите нам на " + AppConfig.manifest.email,
                            "ОК");
                    }
                    else if (result == ResultCodes.InvalidProtocol || result == ResultCodes.WrongDatetime)
                    {
                        await MainPage.DisplayAlertStatic(
                            "Ой!",
                            "Не удалось подключиться к серверу. Пожалуйста, проверьте подключение к Интернет или повторите попытку позже.\n\nЕсли проблема повторяется, пожалуйста, напишите нам на " + AppConfig.manifest.email,
                            "ОК");
                    }
                    else if (result == ResultCodes.NoInternet)
                    {
                        await MainPage.DisplayAlertStatic(
                            "Нет сети",
                            "Не удалось подключиться к серверу. Пожалуйста, проверьте подключение к Интернет и попробуйте снова.",
                            "ОК");
                    }
                }
                finally
                {
                    waitPopup?.Close();
                }
            });
        });
    }
    /// <summary>
    /// Opens the site's reset page; unlike the other buttons it does not check finished.
    /// </summary>
    void HandleRestoreAccountPassword(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () =>
        {
            (ProjectSettings.syncSiteUrl + "/reset").OpenURL();
        });
    }
    async void HandleCreateNewAccount(object sender, EventArgs e)
    {
        if (finished) return;
        await CallFilter.Call(this, 1f, async () =>
        {
            // Any exception from showing the creation page falls back to opening the light
            // registration page on the site.
            try
            {
                // Waits for the account creation page to close, then closes this popup with true
                // if an account is now logged in.
                await new AccountCreationPage().Show();
                if (AccountService.isLoggedIn) {
                    Dispatcher.Dispatch(() =>
                    {
                        yesNoResult = true;
                        finished = true;
                        Close();
                    });
                }
            }
            catch
            {
                (ProjectSettings.syncSiteUrl + "/registerLight").OpenURL();
            }
        });
    }

    #endregion
}
