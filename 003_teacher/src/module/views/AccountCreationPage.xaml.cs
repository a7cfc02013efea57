/*
 * Shows a popup with a web view that loads the sync site's registerLight page and watches its
 * navigation. The navigating handler blocks back navigation and some external hosts, sends
 * terms-of-use links to the browser, and closes the popup when navigation leaves the registration
 * or captcha pages. When the registerLightResult page finishes loading, the navigated handler
 * reads its body as JSON, signs in with the returned email and token, merges progress, and reports
 * failures by alert before closing. The webVisible flag is set by the first successful load and
 * decides whether a connection hint appears after five seconds.
 */
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Dispatching;
using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.services;
using Newtonsoft.Json;

namespace Teacher.module.views;

public partial class AccountCreationPage : BasePopup {
    private bool m_showCloseButton;
    public bool showCloseButton {
        get => m_showCloseButton;
        set {
            m_showCloseButton = value;
            OnPropertyChanged(nameof(showCloseButton));
        }
    }

    private bool m_webVisible;
    public bool webVisible {
        get => m_webVisible;
        set {
            m_webVisible = value;
            OnPropertyChanged(nameof(webVisible));
        }
    }

    private string m_connectionIssue;
    public string connectionIssue {
        get => m_connectionIssue;
        set {
            m_connectionIssue = value;
            OnPropertyChanged(nameof(connectionIssue));
        }
    }

    /// <summary>
    /// Set once closing starts, so a second close request is ignored and WebNavigated skips any
    /// later loads.
    /// </summary>
    private bool m_closed;


    public AccountCreationPage() {
        InitializeComponent();
        showCloseButton = true;
        BackgroundColor = UIExtensions.GetColor("QuestionWindowBackground");
        // The XAML bindings read the three properties above from this page, and each setter raises
        // OnPropertyChanged to refresh them.
        BindingContext = this;
        var user = ProjectSettings.syncSiteUrl + "/registerLight";
        web.Source = user;
        // Not awaited, so the constructor returns at once while the five-second check runs in the
        // background.
        PostLoad();
    }

    private async void PostLoad() {
        await Task.Delay(5000);
        // If no page has loaded successfully within five seconds, a message asking the user to
        // check the connection is shown, with the manifest's contact email.
        if (!webVisible) {
            connectionIssue = "Пожалуйста, проверьте подключение к Интернет и повторите попытку.\n\nЕсли проблема сохраняется, пожалуйста, напишите нам на " + AppConfig.manifest.email;
        }
    }
    
    private void HandleCloseClicked(object sender, EventArgs e) {
        if (m_closed) return;
        CallFilter.Call(this, 1, () => {
            m_closed = true;
            Close();  
        });
    }
    
    
    private void HandleNavigatingEvent(object sender, WebNavigatingEventArgs e) {
        if (e.NavigationEvent == WebNavigationEvent.Back) {
            e.Cancel = true;
            return;
        }
        // Local file URLs are always allowed, because this check runs before the host filter.
        if (e.Url.Contains("file:///")) return;
        // For example, a yandex URL containing captcha passes, while a google URL without it is
        // cancelled.
        if (e.Url.Contains("about:blank") || (!e.Url.Contains("captcha") && (e.Url.Contains("google") || e.Url.Contains("yandex")))) {
            e.Cancel = true;
            return;
        }
        if (e.NavigationEvent == WebNavigationEvent.NewPage) {
            // On Android every new page goes through these checks; on other platforms only http
            // and mailto URLs do.
            if ((DeviceInfo.Platform==DevicePlatform.Android || e.Url.StartsWith("http") || e.Url.StartsWith("mailto"))) {
                if (e.Url.Contains("terms-of-use")) {
                    Dispatcher.DispatchAsync(() => OpenTermsOfUse(e.Url));
                    e.Cancel = true;
                    return;
                }
                if (e.Url.Contains("registerLightResult")) {
                    // The result page is hidden but not cancelled, so it still loads and
                    // WebNavigated can read its JSON.
                    webVisible = false;
                    return;
                }
            }
        }

        // Because registerLightResult contains registerLight, the result page never triggers this
        // early close.
        if (!e.Url.Contains("registerLight") && !e.Url.Contains("captcha")) {
            HandleCloseClicked(sender, null);
        }
    }
    
    
    /// <summary>
    /// Newtonsoft fills these fields from the JSON keys status, email and token.
    /// </summary>
    class CreationResult {
        public string status;
        public string email;
        public string token;
    }
    
    private async void WebNavigated(object sender, WebNavigatedEventArgs e) {
        if (m_closed) return;
        switch (e.Result) {
            case WebNavigationResult.Cancel:
                break;

            case WebNavigationResult.Failure:
                break;

            case WebNavigationResult.Success:
                if (e.Url.Contains("registerLightResult")) {
                    try {
                        webVisible = false;
                        var jsRes = await web.EvaluateJavaScriptAsync("document.body.textContent");
                        // The text may arrive with escaped quotes, so {\"status\":\"ok\"} becomes
                        // {"status":"ok"} before parsing.
                        var parsed = jsRes.Replace("\\\"","\"");
                        var result = JsonConvert.DeserializeObject<CreationResult>(parsed);
                        // A null result, such as from an empty body, shows no alert and goes
                        // straight to closing.
                        if (result != null) {
                            if (result.status != "ok") {
                                await MainPage.DisplayAlertStatic("Ошибка. Код: 0x1", "Не удалось создать аккаунт.\n\nПожалуйста, повторите попытку немного позже. Если проблема не решится, пожалуйста, напишите нам на service@lanronix.example", "ОК");
                            } else {
                                if (!string.IsNullOrEmpty(result.email) && !string.IsNullOrEmpty(result.token)) {
                                    // Signs in in token mode with the server-issued token;
                                    // progress is merged only after this returns Ok.
                                    var authRes = await AccountService.TryAuth(result.email, result.token, AccountService.AuthMode.Token, true);
                                    if (authRes != AccountService.ResultCodes.Ok) {
                                        await MainPage.DisplayAlertStatic("Ой", "Регистрация прошла успешно, но авторизоваться не удалось.\n\nПожалуйста, проверьте подключение к Интернет и войдите снова. Если проблема не решится, пожалуйста, напишите нам на service@lanronix.example", "ОК");
                                    } else {
                                        await AccountService.SyncProgress(AccountService.SyncMode.Merge, false);
                                    }
                                } else {
                                    await MainPage.DisplayAlertStatic("Ой", "Регистрация прошла успешно, но авторизоваться не удалось.\n\nПожалуйста, проверьте подключение к Интернет и войдите снова. Если проблема не решится, пожалуйста, напишите нам на service@lanronix.example", "ОК");
                                }   
                            }
                        }
                    } catch (Exception ex) {
                        // Any exception from reading, parsing, sign-in or sync is reported and
                        // shown with code 0x2.
                        ApiManager.ReportError?.Invoke("AUTH EXCEPTION", ex);
                        await MainPage.DisplayAlertStatic("Ошибка. Код: 0x2", "Не удалось создать аккаунт.\n\nПожалуйста, повторите попытку немного позже. Если проблема не решится, пожалуйста, напишите нам на service@lanronix.example", "ОК");
                    }
                    // The popup closes after every result page, whatever the outcome above.
                    HandleCloseClicked(sender, null);
                    return;
                }
                // Any other successful load reveals the web view and stops PostLoad from showing
                // the connection hint.
                webVisible = true;
                break;

            case WebNavigationResult.Timeout:
                break;
        }
    }

    /// <summary>
    /// The alert is awaited first, so the browser opens only after the user dismisses it.
    /// </summary>
    private async void OpenTermsOfUse(string url) {
        await MainPage.DisplayAlertStatic("Пользовательское соглашение", "Вы будете перенаправлены в браузер на страницу Пользовательского соглашения", "ОК");
        url.OpenURL();
    }
}
