/*
 * Runs a payment flow in a popup: it requests an order from ApiManager.BuyPremium and loads the
 * returned URL into an embedded web view. On construction it records the current premium state
 * from Prefs. It then starts an unawaited task that posts the request and sets the web view
 * source. Navigation handlers keep the web view hidden until the order page itself has loaded,
 * hand non-http schemes to the system launcher, and close the popup when a URL containing
 * "/account" is requested. While shown, the popup listens to Prefs.onPremiumChanged and compares
 * against the recorded state to detect a finished purchase. Every exit path goes through
 * HandleCloseClicked, which closes the popup at most once.
 */
using System.Net.Http;
using System.Text;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.ApplicationModel;
using Newtonsoft.Json;
using Teacher.module.extensions;
using Teacher.module.services;
using Teacher.module.viewModels;

namespace Teacher.module.views;

public partial class AndroidPremiumBuy : BasePopup
{
    /// <summary>
    /// Request body serialized to compact JSON in StartLoop; the property names a, b and c become
    /// the JSON keys as they stand.
    /// </summary>
    private class MakePremiumOrderRequestData
    {
        public required string a { get; set; }
        public required string b { get; set; }
        /// <summary>
        /// Set to 1 when Prefs.IsFullVersionOrPremium() is true and 0 otherwise.
        /// </summary>
        public required int c { get; set; }
    }

    /// <summary>
    /// Server reply, where result 1 means url holds the order page to load and any other value is
    /// handled as a failure.
    /// </summary>
    private class MakePremiumOrderResponseData
    {
        public int result { get; set; }
        public string url { get; set; }
    }
    
    private class CreationResult
    {
        /// <summary> success | error </summary>
        public string status { get; set; }

        /// <summary> only for "NEW" mode </summary>
        public string email { get; set; }

        /// <summary> only for "NEW" mode </summary>
        public string token { get; set; }
    }

    /// <summary>
    /// Public flag set true when navigation moves to a URL not containing the order URL or when a
    /// confirmed purchase is closed, and reset to false when a page fails to load or times out.
    /// </summary>
    public bool payUrlWasOpened = false;
    
    /// <summary>
    /// Guard that makes HandleCloseClicked call Close at most once, since error alerts, navigation
    /// handlers and the premium event can all try to close the same popup.
    /// </summary>
    private bool m_finished = false;
    
    // ------------------------------------------------

    private bool m_showCloseButton = true;
    
    /// <summary>
    /// Bindable property whose setter raises a change notification; it is only assigned true in the
    /// constructor.
    /// </summary>
    public bool showCloseButton
    {
        get
        {
            return m_showCloseButton;
        }
        set
        {
            m_showCloseButton = value;
            OnPropertyChanged("showCloseButton");
        }
    }
    
    // ------------------------------------------------

    private bool m_webVisible = false;
    
    /// <summary>
    /// Bindable flag for the web view; it stays false until a page containing the order URL
    /// finishes loading, so intermediate pages are not shown.
    /// </summary>
    public bool webVisible
    {
        get
        {
            return m_webVisible;
        }
        set
        {
            m_webVisible = value;
            OnPropertyChanged("webVisible");
        }
    }
    
    // ------------------------------------------------
    
    private string m_payUrl;
    
    // ------------------------------------------------
    
    bool m_savedPremiumStatus = false;
    /// <summary>
    /// Together with m_savedPremiumStatus, a snapshot taken once in the constructor and never
    /// refreshed, so every premium-change event is compared against the state from when the popup
    /// opened.
    /// </summary>
    DateTime m_savedPremiumDateExpires = DateTime.MinValue;
    
    // ------------------------------------------------
    
    public AndroidPremiumBuy()
    {
        InitializeComponent();

        BackgroundColor = UIExtensions.GetColor("QuestionWindowBackground");

        showCloseButton = true;
        
        webVisible = false;

        // The popup binds to itself, so the XAML sees showCloseButton and webVisible through their
        // change notifications.
        BindingContext = this;

        m_savedPremiumStatus = Prefs.IsPremiumActive();
        m_savedPremiumDateExpires = Prefs.GetAuthPremiumExpires();

        // non-awaited
        StartLoop();
    }

    /// <summary>
    /// Treats a premium change as a completed purchase in two cases: premium was inactive and is
    /// now active, or it was already active and the expiry moved more than one day later. For
    /// example, an expiry 30 days past the snapshot passes, while a 12-hour difference does not.
    /// Choosing the second button leaves the popup open, and because the snapshot is unchanged, a
    /// later event can prompt again.
    /// </summary>
    async void HandlePremiumChanged(object sender, EventArgs e)
    {
        if (m_savedPremiumStatus == false &&
            Prefs.IsPremiumActive() == true)
        {
            bool
                ans = await MainPage.DisplayAlertStatic("Успех!",
                    "Покупка завершена успешно! " +
                    "Закрыть окно?",
                    "ОК",
                    "Остаться");

            if (ans == true)
            {
                webVisible = false;
                    
                payUrlWasOpened = true;
                
                HandleCloseClicked(null, null);
            }
            else
            {
            }
        }
        else if (m_savedPremiumStatus == true)
        {
            if ((Prefs.GetAuthPremiumExpires() - m_savedPremiumDateExpires).TotalDays > 1)
            {
                bool
                    ans = await MainPage.DisplayAlertStatic("Успех!",
                        "Покупка завершена успешно! " +
                        "Закрыть окно?",
                        "ОК",
                        "Остаться");

                if (ans == true)
                {
                    webVisible = false;
                    
                    payUrlWasOpened = true;

                    HandleCloseClicked(null, null);
                }
                else
                {
                }
            }
        }
    }
    
    protected override void OnAppearing()
    {
        base.OnAppearing();
        
        // Subscribed only while the popup is shown, and removed in OnDisappearing, so the static
        // event holds no handler for a closed popup.
        Prefs.onPremiumChanged += HandlePremiumChanged;
    }

    protected override void OnDisappearing()
    {
        Prefs.onPremiumChanged -= HandlePremiumChanged;
        
        base.OnDisappearing();

        // After the popup disappears, a merge-mode progress sync is queued on the dispatcher after
        // a 200 ms pause.
        Dispatcher.Dispatch(async () =>
        {
            await Task.Delay(200);
                
            await AccountService.SyncProgress(AccountService.SyncMode.Merge,false);
        });
    }
    
    /// <summary>
    /// Async void and never awaited, so exceptions after the first await cannot reach the
    /// constructor. The 100 ms pause makes the rest run after the constructor has returned.
    /// </summary>
    private async void StartLoop() // non-awaited
    {
        await Task.Delay(100);
        
        // ----------
        
        if (AccountService.isLoggedIn == false) // протуха?
        {
            // A logged-out user gets the popup closed immediately with no alert.
            HandleCloseClicked(null,null);
            
            return;
        }
        
        // ----------
        
        MakePremiumOrderRequestData req = new MakePremiumOrderRequestData()
        {
            a = AccountService.Encode(AccountService.email, "ToBase64"),
            
            b = AccountService.Encode(Prefs.GetAuthToken(), "ToBase64"),
            
            c = Prefs.IsFullVersionOrPremium() == true ? 1 : 0
        };

        // ----------

        try
        {
            // Any error from serializing, sending or parsing, including JSON that JsonConvert
            // cannot read, falls to the catch below, which reports it and shows the same alert as
            // the other failures.
            StringContent content = new StringContent(JsonConvert.SerializeObject(req, Formatting.None), Encoding.UTF8, "application/json");

            ClientExtensions.WebRequestResult
                result = await ClientExtensions.WebRequest(ApiManager.BuyPremium, HttpMethod.Post, content, 15, false);
            
            if (result.success == true)
            {
                if (string.IsNullOrEmpty(result.result) == false)
                {
                    MakePremiumOrderResponseData?
                        response = JsonConvert.DeserializeObject<MakePremiumOrderResponseData>(result.result.Trim());
                    
                    if (response == null)
                    {
                        // Each failure branch closes the popup before awaiting its alert, and
                        // choosing the first button opens syncSiteUrl with "/account" appended in
                        // the external browser.
                        HandleCloseClicked(null, null);
                        
                        bool
                            ans = await MainPage.DisplayAlertStatic(
                                "Ошибка 0x1",
                                "Не удалось загрузить страницу оплаты.\n\n" +
                                "Пожалуйста, проверьте подключение к Интернет и повторите попытку. Или оплатите заказ на нашем сайте.",
                                "На сайт",
                                "Отмена");

                        if (ans == true)
                        {
                            ClientExtensions.OpenURL(ProjectSettings.syncSiteUrl + "/account");
                        }
                        else
                        {
                        }
                        
                        return;
                    }
                    
                    if (response.result == 1) // success
                    {
                        // Kept so the navigation handlers can tell the order page apart from later
                        // pages by substring match.
                        m_payUrl = response.url; // запомним
                        
                        web.Source = new UrlWebViewSource(){ Url = response.url };
                    }
                    else // fail
                    {
                        HandleCloseClicked(null, null);
                        
                        bool
                            ans = await MainPage.DisplayAlertStatic(
                                "Ошибка 0x2",
                                "Не удалось загрузить страницу оплаты.\n\n" +
                                "Пожалуйста, проверьте подключение к Интернет и повторите попытку. Или оплатите заказ на нашем сайте.",
                                "На сайт",
                                "Отмена");

                        if (ans == true)
                        {
                            ClientExtensions.OpenURL(ProjectSettings.syncSiteUrl + "/account");
                        }
                        else
                        {
                        }
                    }
                }
                else // no result
                {
                    HandleCloseClicked(null, null);
                        
                    bool
                        ans = await MainPage.DisplayAlertStatic(
                            "Ошибка 0x3",
                            "Не удалось загрузить страницу оплаты.\n\n" +
                            "Пожалуйста, проверьте подключение к Интернет и повторите попытку. Или оплатите заказ на нашем сайте.",
                            "На сайт",
                            "Отмена");

                    if (ans == true)
                    {
                        ClientExtensions.OpenURL(ProjectSettings.syncSiteUrl + "/account");
                    }
                    else
                    {
                    }
                }
            }
            else // error
            {
                HandleCloseClicked(null, null);
                        
                bool
                    ans = await MainPage.DisplayAlertStatic(
                        "Ошибка 0x3",
                        "Не удалось загрузить страницу оплаты.\n\n" +
                        "Пожалуйста, проверьте подключение к Интернет и повторите попытку. Или оплатите заказ на нашем сайте.",
                        "На сайт",
                        "Отмена");

                if (ans == true)
                {
                    ClientExtensions.OpenURL(ProjectSettings.syncSiteUrl + "/account");
                }
                else
                {
                }
            }
        }
        catch (Exception ex)
        {
            ApiManager.ReportError?.Invoke("SYNC EXCEPTION", ex);

            HandleCloseClicked(null, null);

            bool
                ans = await MainPage.DisplayAlertStatic(
                    "Ошибка 0x4",
                    "Не удалось загрузить страницу оплаты.\n\n" +
                    "Пожалуйста, проверьте подключение к Интернет и повторите попытку. Или оплатите заказ на нашем сайте.",
                    "На сайт",
                    "Отмена");

            if (ans == true)
            {
                ClientExtensions.OpenURL(ProjectSettings.syncSiteUrl + "/account");
            }
        }
    }

    // ----------------
    
    private void HandleCloseClicked(object sender, EventArgs e)
    {
        // Repeated calls after the first are ignored.
        if (m_finished == true)
        {
            return;
        }
        
        m_finished = true;
        
        Close();
    }
    
    // ----------------
    
    private void HandleNavigatingEvent(object sender, WebNavigatingEventArgs e)
    {
        // Back navigation inside the web view is always cancelled.
        if (e.NavigationEvent == WebNavigationEvent.Back)
        {
            e.Cancel = true;
            
            return;
        }
        
        if (e.Url.Contains("file:///")) // system js script
        {
            return;
        }
        
        if (e.Url.Contains("about:blank")) // system js script
        {
            e.Cancel = true;
            
            return;
        }

        // Runs before the scheme check, so even a custom-scheme navigation that is cancelled below
        // still sets payUrlWasOpened when it differs from the order URL.
        if (m_payUrl != null)
        {
            if (e.Url.Contains(m_payUrl) == false) // if url is NOT webview.Source.Url
            {
                payUrlWasOpened = true;
            }
        }

        // ------------------------

        if (e.Url.StartsWith("intent:") ||
            (e.Url.StartsWith("http:") == false && e.Url.StartsWith("https:") == false)) // intent or fork
        {
            // Any URL that is not http or https, including intent: links, is cancelled in the web
            // view. It is opened through Launcher only after the user dismisses a reminder alert,
            // so the web view stays on its current page.
            try
            {
                e.Cancel = true;
                
                Dispatcher.DispatchAsync(async () =>
                {
                    await MainPage.DisplayAlertStatic("Переход", "Не забудьте вернуться в приложение после оплаты!", "OK");
                    
                    Launcher.OpenAsync(new Uri(e.Url));
                });
            }
            catch
            {
                MainPage.DisplayAlertStatic("Ой",
                    "Похоже, выбранный способ оплаты сейчас недоступен. Пожалуйста, выберите другой способ оплаты.",
                    "OK");
            }
            
            return; // do NOT continue Navigate
        }
        
        // The match is a substring anywhere in the URL, so any page or query containing "/account"
        // hides the web view and ends the flow.
        if (e.Url.Contains("/account")) // payment done?
        {
            webVisible = false;
                
            // delay!
            Dispatcher.Dispatch(() =>
            {
                // Closing is queued through the dispatcher rather than called directly, so it
                // happens after this navigating handler has returned.
                HandleCloseClicked(null, null);
            });
        }
        else
        {
        }
    }

    /// <summary>
    /// Marshals the result handling onto the dispatcher. WebNavigationResult.Cancel has no case, so
    /// cancelled navigations change nothing here.
    /// </summary>
    private async void WebNavigated(object sender, WebNavigatedEventArgs e)
    {
        await Dispatcher.DispatchAsync(async () =>
        {
            switch (e.Result) // Enum: Success, Failure, Cancel, Timeout
            {
                case WebNavigationResult.Success:
                {
                    if (m_payUrl != null)
                    {
                        if (e.Url.Contains(m_payUrl)) // only our valid page
                        {
                            // Only a successful load whose URL contains the stored order URL
                            // reveals the web view; a successful load of any other page leaves
                            // visibility unchanged.
                            webVisible = true;
                        }
                    }

                    break;
                }
                case WebNavigationResult.Failure:
                case WebNavigationResult.Timeout:
                {
                    // A failed or timed-out load of any page clears payUrlWasOpened, closes the
                    // popup, and offers the site's account page instead.
                    payUrlWasOpened = false;
                    
                    HandleCloseClicked(null, null);
                
                    bool
                        ans = await MainPage.DisplayAlertStatic("Ошибка",
                            "Не удалось загрузить страницу оплаты.\n\n" +
                            "Пожалуйста, проверьте подключение к Интернет и повторите попытку. Или оплатите заказ на нашем сайте.",
                            "На сайт",
                            "Отмена");

                    if (ans == true)
                    {
                        ClientExtensions.OpenURL(ProjectSettings.syncSiteUrl + "/account");
                    }
                    else
                    {
                    }
                
                    break;
                }
            }
        });
    }
}
