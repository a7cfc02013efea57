/*
 * Runs an in-app purchase on Android. It validates an email, asks the server to create an order,
 * shows the payment page in an embedded web view, then polls the server until a license comes back
 * and activates it. All steps share one persisted Order whose status moves from OrderCreated
 * (HandleCheck) to SentToPay (HandleNavigated) to Paid (StartWaitingForPayment). HandleBack sets
 * it back to Initial. HandleBuy loads the page and spins until HandleNavigated sets
 * requestFinished after reading the page body. The polling loop runs while checking is true, and
 * Close clears both flags. Every alert goes through MainPage.DisplayAlertStatic.
 */
using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.services;

using System.Globalization;
using System.Text.RegularExpressions;

using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls.Xaml;
using SkiaSharp;

using Newtonsoft.Json;

namespace Teacher.module.views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AndroidFastBuy : BasePopup
{
    /// <summary>
    /// Optional code given to the constructor. SendMakeOrderRequest appends it to the promo text,
    /// or sends it alone when the promo is empty.
    /// </summary>
    private string m_scode;
    /// <summary>
    /// Result of the last order request, kept as a property with change notification because
    /// BindingContext is this popup.
    /// </summary>
    private OrderDetails m_details;
    public OrderDetails details
    {
        get => m_details;
        set { m_details = value; OnPropertyChanged(nameof(details)); }
    }

    /// <summary>
    /// True while StartWaitingForPayment's loop runs. Setting it false ends the loop after its
    /// current pass, and the guard at the loop's start keeps a second loop from starting.
    /// </summary>
    private bool m_checking;
    public bool checking
    {
        get => m_checking;
        set { m_checking = value; OnPropertyChanged(nameof(checking)); }
    }

    /// <summary>
    /// Plain auto-property with no notification, so code that replaces or edits the order raises
    /// OnPropertyChanged(nameof(order)) itself.
    /// </summary>
    public Order order { get; set; }

    private bool m_hasDiscont;
    public bool hasDiscont
    {
        get => m_hasDiscont;
        set { m_hasDiscont = value; OnPropertyChanged(nameof(hasDiscont)); }
    }

    private string m_discontButtonText;
    public string discontButtonText
    {
        get => m_discontButtonText;
        set { m_discontButtonText = value; OnPropertyChanged(nameof(discontButtonText)); }
    }

    /// <summary>
    /// False only while HandleBuy is waiting for the payment page. HandleNavigated sets it true
    /// once it has judged the loaded page, and HandleBuy ignores taps while it is false.
    /// </summary>
    private bool requestFinished = true;

    /// <summary>
    /// Restores any saved order, then decides whether a pending payment must resume polling.
    /// </summary>
    public AndroidFastBuy(string scode)
	{
		InitializeComponent();
        BackgroundColor = UIExtensions.GetColor("QuestionWindowBackground");
        // The discount button shows only on Android and only when the config holds discount text;
        // the value is computed once here.
        hasDiscont = isAndroid && !string.IsNullOrEmpty(AppConfig.current.discontString);
        discontButtonText = AppConfig.current.discontBanner ?? "Получить промокод";
        popup.IsVisible = false;
        backButton.IsVisible = false;
        
        // A fresh Order is the fallback when nothing is stored under "order".
        order = Prefs.Load<Order>("order", new Order());
        try
        {
            // Zero ticks means the order was never stamped, so it gets the current time; this
            // stamp is not saved here. Otherwise an order older than six hours is dropped, e.g.
            // saved at 09:00 and reopened at 15:30 gives 6.5 h, so a new Order replaces it.
            if (order.dateSaved == 0)
                order.dateSaved = DateTime.Now.Ticks;
            else
            {
                var t = DateTime.Now-new DateTime(order.dateSaved);
                if (t.TotalHours > 6)
                    order = new Order();
            }
        }
        catch
        {
            // new DateTime throws on ticks outside its range, so a corrupt stamp also yields a
            // fresh order.
            order = new Order();
        }
        // Fields are prefilled only when a saved email exists; the promo is restored along with
        // it.
        if (!string.IsNullOrEmpty(order.email))
        {
            email.Text = order.email;
            promo.Text = order.promo;
        }

        // An empty or null scode leaves m_scode null, so no code is added to the request.
        if(!string.IsNullOrEmpty(scode))
        {
            m_scode = scode;
        }

        // Set after the fields above so the first binding pass reads their final values.
        BindingContext = this;

        // Resumes polling for a payment started in an earlier session; the loop itself exits if
        // the popup is not visible.
        if (order.status == OrderStatus.SentToPay)
            StartWaitingForPayment();

        OnPropertyChanged(nameof(order));
    }

    /// <summary>
    /// Creates the server order: it checks connectivity, normalizes and validates the email, then
    /// sends the request behind a wait popup. On success it copies the returned prices, session and
    /// id into the order and saves it as OrderCreated. Once the order is OrderCreated, further taps
    /// do nothing.
    /// </summary>
    private async void HandleCheck(object sender, EventArgs e)
    {
        await CallFilter.Call(this, 1.0f, async () =>
        {
            await Dispatcher.DispatchAsync(async () =>
            {
                // check internet connection
                if (Microsoft.Maui.Networking.Connectivity.NetworkAccess != Microsoft.Maui.Networking.NetworkAccess.Internet)
                {
                    await DisplayAlert("Ошибка", "Пожалуйста, проверьте подключение к Интернет.", "OK");
                    return;
                }

                if (order.status != OrderStatus.OrderCreated)
                {
                    // send order request
                    if (email.Text != null)
                    {
                        // The email is lower-cased and trimmed before validation, so the saved and
                        // sent address are the normalized form.
                        email.Text = email.Text.ToLower().Trim();
                    }
                    if (!ValidateEmail(email.Text))
                    {
                        await DisplayAlert("Ошибка", "Введите действующий email. На него будет отправлена информация о заказе.\n\nМы НИКОГДА не рассылаем рекламу! E-mail используется исключительно для предоставления вам услуг (доставки кода, техподдержки и т.д.)", "OK");
                        return;
                    }
                    checkButton.IsEnabled = false;
                    var popup = new PleaseWaitPopup(localization.Locales.generic_please_wait);
                    popup.Show();
                    // The one-second pause keeps the wait popup on screen before the request
                    // starts.
                    await Task.Delay(1000);
                    details = await SendMakeOrderRequest();
                    checkButton.IsEnabled = true;
                    if (popup != null)
                        _ = popup.Close();
                    if (details.success)
                    {
                        order.email = email.Text;
                        order.promo = promo.Text;
                        // Prices get a ruble sign appended. When both come back equal, e.g. "990"
                        // and "990", initialPrice is cleared so only one price is kept.
                        order.initialPrice = details.initialPrice + "₽";
                        order.price = details.price + "₽";
                        order.session = details.session;
                        order.id = details.id;
                        order.status = OrderStatus.OrderCreated;
                        if (order.initialPrice == order.price)
                        {
                            order.initialPrice = null;
                        }
                        // The order is saved before notification, so a restart sees OrderCreated
                        // with its id and session.
                        order.Save();
                        OnPropertyChanged(nameof(order));
                    }
                    else
                    {
                        // The two-button alert returns true for the first button, which opens the
                        // site purchase page.
                        if (await DisplayAlert("Ошибка", details.errorMsg ?? "Не удалось совершить покупку. Пожалуйста, повторите попытку или оплатите на сайте.", "Оплатить на сайте", localization.Locales.generic_cancel))
                        {
                            ClientExtensions.OpenURL(ApiManager.BuyFromSite);
                        }
                    }
                }
            });
        });
    }

    /// <summary>Конвертация xn-- @ xn-- в кириллик.</summary>
    public static string DecodeDomainToUnicode(string email)
    {
        var atIndex = email.LastIndexOf('@');
        if (atIndex < 0)
            return email; // нет @_тело, без конвертиции

        var local = email.Substring(0, atIndex + 1);
        var domain = email.Substring(atIndex + 1);

        try
        {
            var idn = new System.Globalization.IdnMapping();
            var unicodeDomain = idn.GetUnicode(domain);
            return local + unicodeDomain;
        }
        catch (System.ArgumentException)
        {
            return email;
        }
    }

    private bool ValidateEmail(string email)
    {
        if (string.IsNullOrEmpty(email))
            return false;

        var trimmed = email.Trim();

        if (string.IsNullOrEmpty(trimmed))
            return false;

        trimmed = DecodeDomainToUnicode(trimmed);

        if (trimmed.StartsWith('.'))
            return false;

        if (trimmed.EndsWith('.'))
            return false;

        if (trimmed.Contains("..") || trimmed.Contains(".-") || trimmed.Contains("-."))
            return false;

        var pattern = @"^[A-Za-z0-9._+-]+@[A-Za-z0-9.-]+\.[A-Za-z0-9-]{2,}$";

        var result = Regex.IsMatch(trimmed, pattern);

        return result;
    }

    /// <summary>
    /// Never throws to its caller. Every failure path returns an OrderDetails with success false
    /// and a user-facing errorMsg, and the success path fills id, session and the two price
    /// strings.
    /// </summary>
    private async Task<OrderDetails> SendMakeOrderRequest()
    {
        var errorResult = new OrderDetails
        {
            success = false
        };

        try
        {
            // Promo and scode are joined with a colon, e.g. promo "SALE" and scode "X1" give
            // "SALE:X1". With no promo the scode alone is sent, and with neither the no-promo URL
            // is used.
            var tempPromo = promo.Text?.Trim();
            if (!string.IsNullOrEmpty(m_scode))
            {
                if (!string.IsNullOrEmpty(tempPromo))
                {
                    tempPromo += ":" + m_scode;
                }
                else
                {
                    tempPromo = m_scode;
                }
            }
            var request = await ClientExtensions.WebRequest(
                string.IsNullOrEmpty(tempPromo) ? string.Format(ApiManager.PostOrderURL, "Пользователь", email.Text.Trim().Replace('.', '^')) :
                string.Format(ApiManager.PostOrderWithPromoURL, "Пользователь", email.Text.Trim().Replace('.', '^'), tempPromo.Trim()), HttpMethod.Get, null, 15, false);

            if (request.success && !string.IsNullOrEmpty(request.result))
            {
                // The server answers errors with short keywords, so the body is checked against
                // checkError's list before it is parsed as JSON.
                if (checkError(request.result, out string errMsg))
                {
                    errorResult.errorMsg = errMsg;
                    return errorResult;
                }

                // The id of -1 marks "no usable order", so both a JSON null and a reply carrying
                // id -1 produce error code 2-1.
                var response = new OrderResponse { id = -1 };
                try
                {
                    response = Newtonsoft.Json.JsonConvert.DeserializeObject<OrderResponse>(request.result);
                }
                catch
                {
                    errorResult.errorMsg = "Ой, случилась ошибка!\nКод ошибки: 2\n\nПожалуйста, повторите попытку чуть позже или оплатите через наш сайт. Также будем благодарны, если вы сообщите нам о случившимся на " + AppConfig.manifest.email + ". Спасибо!";
                    return errorResult;
                }
                if (response == null || response.id == -1)
                {
                    errorResult.errorMsg = "Ой, случилась ошибка!\nКод ошибки: 2-1\n\nПожалуйста, повторите попытку чуть позже или оплатите через наш сайт. Также будем благодарны, если вы сообщите нам о случившимся на " + AppConfig.manifest.email + ". Спасибо!";
                    return errorResult;
                }

                errorResult.id = response.id;
                errorResult.session = response.token;
                // A cloned current culture with '.' as currency decimal separator is used with
                // NumberStyles.Any. If that parse fails, a second try replaces commas with dots.
                // The parsed float is formatted back with the current culture, e.g. "990.50"
                // becomes 990.5.
                var ci = (CultureInfo)CultureInfo.CurrentCulture.Clone();
                ci.NumberFormat.CurrencyDecimalSeparator = ".";
                if(float.TryParse(response.price, NumberStyles.Any, ci, out var price))
                {
                    errorResult.price = $"{price}";
                }
                else
                {
                    if(response.price != null && float.TryParse(response.price.Replace(",", "."), NumberStyles.Any, ci, out var price2))
                    {
                        errorResult.price = $"{price2}";
                    }
                    else
                    {
                        errorResult.price = null;
                    }
                }
                // If initialPrice does not parse, the fallback parses response.price instead.
                // initialPrice then equals price, and HandleCheck clears it.
                if (float.TryParse(response.initialPrice, NumberStyles.Any, ci, out var initialPrice))
                {
                    errorResult.initialPrice = $"{initialPrice}";
                }
                else
                {
                    if (response.price != null && float.TryParse(response.price.Replace(",", "."), NumberStyles.Any, ci, out var initialPrice2))
                    {
                        errorResult.initialPrice = $"{initialPrice2}";
                    }
                    else
                    {
                        errorResult.initialPrice = null;
                    }
                }
                errorResult.success = true;
                return errorResult;
            }
            // Reached when the request failed or returned an empty body. A 503 status gets the
            // maintenance message, and anything else gets the connectivity message.
            if (request.statusCode == System.Net.HttpStatusCode.ServiceUnavailable)
            {
                errorResult.errorMsg = "Ой! На сервере ведутся технические работы. Пожалуйста, повторите попытку через несколько минут.\nЕсли проблема сохраняется, вы можете оплатить через наш сайт или написать о случившимся нам на почту " + AppConfig.manifest.email;
            }
            else
            {
                errorResult.errorMsg = "Проверьте подключение к Интернет или повторите попытку чуть позже.\nЕсли проблема остается, вы можете оплатить через наш сайт или написать нам о случившимся на почту " + AppConfig.manifest.email;
            }
            return errorResult;
        }
        catch (HttpRequestException ex)
        {
            ApiManager.ReportError?.Invoke("BUY_ERROR", ex);
            errorResult.errorMsg = "Ой, случилась ошибка!\nКод ошибки: 4\n\nПожалуйста, проверьте подключение к Интернет и повторите попытку, или оплатите через наш сайт. Также будем благодарны, если вы сообщите нам о случившимся на " + AppConfig.manifest.email + ". Спасибо!";
            return errorResult;
        }
        catch (Exception ex)
        {
            ApiManager.ReportError?.Invoke("BUY_ERROR", ex);
            errorResult.errorMsg = "Ой, случилась ошибка!\nКод ошибки: 5\n\nПожалуйста, повторите попытку чуть позже или оплатите через наш сайт. Также будем благодарны, если вы сообщите нам о случившимся на " + AppConfig.manifest.email + ". Спасибо!";
            return errorResult;
        }
    }

    /// <summary>
    /// Returns true with a message for each known error keyword and for any other reply shorter
    /// than 32 characters. A longer unrecognized reply is treated as valid data with a null
    /// message. "no_licenses" sets a message but returns false, and both coupon keywords share one
    /// message.
    /// </summary>
    private bool checkError(string contentString, out string errMsg)
    {
        switch (contentString)
        {
            case "error":
                errMsg = "Неизвестная ошибка";
                return true;
            case "wrong_app":
                errMsg = "Неизвестная ошибка: 1";
                return true;
            case "wrong_name":
                errMsg = "Имя пользователя может содержать только буквы и пробелы";
                return true;
            case "empty_email":
                errMsg = "Адрес email не может быть пустым. К нему будет привязан ваш Код активации!";
                return true;
            case "wrong_email":
                errMsg = "Пожалуйста, укажите действующий email адрес. К нему будет привязан ваш Код активации!";
                return true;
            case "wrong_product":
                errMsg = "Неизвестная ошибка: 2";
                return true;
            case "wrong_id":
                errMsg = "Неизвестная ошибка: 3";
                return true;
            case "wrong_order":
                errMsg = "Неизвестная ошибка: 4";
                return true;
            case "empty_session":
                errMsg = "Неизвестная ошибка: 5";
                return true;
            case "no_licenses":
                errMsg = "Неизвестная ошибка: 6";
                return false;
            case "wait_for_payment":
                errMsg = "Неизвестная ошибка: 7";
                return true;
            case "already_paid":
                errMsg = "Заказ уже оплачен.\n\nЕсли платная версия не активировалась автоматически, пожалуйста, введите код активации вручную на странице Меню > Купить/Ввести код. Код был отправлен на указанный вами email (не забудьте проверить папку Спам!). Если у вас возникнут сложности, пожалуйста, напишите нам на " + AppConfig.manifest.email;
                return true;
            case "wrong_coupon2":
            case "wrong_coupon":
                errMsg = "Указанный промокод не существует, срок его действия закончился или он несовместим с действующими акциями.\n\nОбратите внимание, что это поле для ввода промокода, а не кода активации! Код активации вводится на экране Восстановить покупки.";
                return true;
            default:
                // The 32-character threshold separates short error words from real payloads;
                // HandleNavigated applies the same length to the payment page body.
                if (contentString.Length < 32)
                {
                    errMsg = "Неизвестная ошибка: 101";
                    return true;
                }
                errMsg = null;
                return false;
        }
    }

    /// <summary>
    /// Opens the payment page for an OrderCreated order, or for a SentToPay order whose web popup
    /// is hidden. It then waits in 500 ms steps until HandleNavigated sets requestFinished or the
    /// order becomes Paid.
    /// </summary>
    private async void HandleBuy(object sender, EventArgs e)
    {
        await CallFilter.Call(this, 1.0f, async () =>
        {
            await Dispatcher.DispatchAsync(async () =>
            {
                if (!requestFinished)
                {
                    return;
                }

                if (order.status != OrderStatus.OrderCreated)
                {
                    if (order.status != OrderStatus.SentToPay || popup.IsVisible)
                    {
                        return;
                    }
                }

                var popupLoading = new PleaseWaitPopup(localization.Locales.generic_please_wait);
                try
                {
                    popupLoading.Show();
                    // Cleared before the source is set so HandleNavigated treats the coming load
                    // as the answer to this request.
                    requestFinished = false;
                    web.Source = new UrlWebViewSource { Url = string.Format(ApiManager.PayForOrderURL, order.id, order.session) };
                    int timeSpent = 0;
                    int repeatCountLeft = 3;
                    // Every 10 s without an answer the page is reloaded. On the third timeout,
                    // about 30 s in, repeatCountLeft reaches 0, the user is offered the browser,
                    // and the loop ends.
                    while (!requestFinished && order.status != OrderStatus.Paid)
                    {
                        await Task.Delay(500);
                        timeSpent += 500;
                        if(timeSpent > 10_000)
                        {
                            web.Source = new UrlWebViewSource { Url = string.Format(ApiManager.PayForOrderURL, order.id, order.session) };
                            timeSpent = 0;
                            repeatCountLeft--;
                            if(repeatCountLeft == 0)
                            {
                                if(await DisplayAlert("Ошибка", "Не удалось открыть страницу оплаты.\n\nМожно оплатить через браузер, а затем вернуться в приложение. Открыть браузер?", "Да", "Отмена"))
                                {
                                    ClientExtensions.OpenURL(string.Format(ApiManager.PayForOrderURL, order.id, order.session));
                                    StartWaitingForPayment();
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    // The wait popup is closed even if the loop throws.
                    popupLoading?.Close();
                }

                // A successful load sets SentToPay, so polling starts here; StartWaitingForPayment
                // returns at once if a loop is already running.
                if (order.status == OrderStatus.SentToPay)
                {
                    StartWaitingForPayment();
                }
            });
        });
    }

    private void HandleNavigatingEvent(object sender, WebNavigatingEventArgs e)
    {
        if (e.NavigationEvent == WebNavigationEvent.NewPage)
        {
            e.Cancel = true;
            return;
        }
        if (e.Url.Contains("file:///"))
        {
            // похоже, часть страницы
            return;
        }

        if (e.Url.Contains("about:blank"))
        {
            e.Cancel = true;
            return;
        }

        if (order.status == OrderStatus.SentToPay)
        {
            if (e.Url.StartsWith("intent:") || (!e.Url.StartsWith("http:") && !e.Url.StartsWith("https:")))
            {
                popup.IsVisible = false;
                try
                {
                    Dispatcher.DispatchAsync(async () =>
                    {
                        await DisplayAlert("Переход", "Не забудьте вернуться в приложение после оплаты.\n\nЛибо можно активировать приложение позже с помощью кода активации из письма, которое придет вам на email (может попасть в Спам!).", "OK");
                        _ = Launcher.OpenAsync(new Uri(e.Url));
                    });
                }
                catch
                {
                    // If dispatching throws, the order drops back to OrderCreated and checking is
                    // cleared, which ends any polling loop on its next check.
                    popup.IsVisible = false;
                    order.status = OrderStatus.OrderCreated;
                    checking = false;
                    Dispatcher.DispatchAsync(() =>
                    {
                        _ = DisplayAlert("Ой", "Похоже, выбранный способ оплаты сейчас недоступен. Пожалуйста, используйте оплату картой.", "OK");
                    });
                    return;
                }
                return;
            }
        }


        if (order.status == OrderStatus.Paid)
        {
            if (e.Url.Contains("shop-host.example") || e.Url.Contains("блэкспун") || e.Url.Contains("lanronix") || e.Url.Contains("test-apps"))
            {
                HandleCloseWebView(sender, e);
                return;
            }
        }
        if (order.status == OrderStatus.SentToPay || order.status == OrderStatus.Paid)
        {
            if (e.Url.Contains("shop-host.example") || e.Url.Contains("блэкспун") || e.Url.Contains("lanronix") || e.Url.Contains("test-apps"))
            {
                popup.IsVisible = false;
            }
        }
    }

    /// <summary>
    /// Judges the page HandleBuy asked for. It reads document.body.textContent through JavaScript
    /// and then clears requestFinished's wait in every branch.
    /// </summary>
    private void HandleNavigated(object sender, WebNavigatedEventArgs e)
    {
        if (e.Url.Contains("about:blank"))
        {
            return;
        }

        // While SentToPay, a successful load of one of the listed hosts only hides the web view
        // popup.
        if (e.Result == WebNavigationResult.Success && order.status == OrderStatus.SentToPay)
        {
            if (e.Url.Contains("shop-host.example") || e.Url.Contains("блэкспун") || e.Url.Contains("lanronix") || e.Url.Contains("test-apps"))
            {
                popup.IsVisible = false;
                return;
            }
        }

        // Loads not started by HandleBuy, such as in-page steps of the payment form, stop here.
        if (requestFinished)
            return;

        if (e.Result == WebNavigationResult.Success)
        {

            Dispatcher.Dispatch(async () =>
            {
                string result = null;
                try
                {
                    result = await web.EvaluateJavaScriptAsync("document.body.textContent");
                }
                catch { }

                // A null body, from a failed script call, or a Chromium-style "net::ERR_" text is
                // treated as a network failure.
                if (result == null || result.Contains("net::ERR_"))
                {
                    requestFinished = true;
                    popup.IsVisible = false;
                    if (await DisplayAlert(localization.Locales.generic_attension, "Не удалось обработать заказ. Пожалуйста, проверьте подключение к Интернет и попробуйте снова или оформите заказ на нашем сайте.", "Оплатить на сайте", localization.Locales.generic_cancel))
                    {
                        ClientExtensions.OpenURL(ApiManager.BuyFromSite);
                    }
                }
                else
                {
                    // A body of 32+ characters is taken as the real payment page. The popup is
                    // shown, the order becomes SentToPay and polling starts.
                    if (result.Length >= 32)
                    {
                        requestFinished = true;
                        popup.IsVisible = true;
                        order.status = OrderStatus.SentToPay;
                        StartWaitingForPayment();
                    }
                    else
                    {
                        // Quotes and backslashes are stripped before matching, e.g. a body
                        // "\"already_paid\"" becomes already_paid. That case keeps SentToPay
                        // without saving the order.
                        result = result.Replace("\"", null).Replace("\\", null);
                        if (result.Contains("already_paid"))
                        {
                            await DisplayAlert("Ожидание", "Вы уже заплатили за этот заказ. Пожалуйста, дождитесь обработки платежа. Если проблема сохранится, пожалуйста, напишите нам на " + AppConfig.manifest.email, "OK");
                            requestFinished = true;
                            popup.IsVisible = false;
                            order.status = OrderStatus.SentToPay;
                        }
                        else
                        {
                            requestFinished = true;
                            popup.IsVisible = false;
                            if (await DisplayAlert(localization.Locales.generic_attension, "Не удалось обработать заказ. Проверьте подключение к Интернет и попробуйте снова или оформите заказ на нашем сайте.", "Оплатить на сайте", localization.Locales.generic_cancel))
                            {
                                ClientExtensions.OpenURL(ApiManager.BuyFromSite);
                            }
                        }
                    }
                }
            });
        }
        else
        {
            Dispatcher.Dispatch(async () =>
            {
                requestFinished = true;
                popup.IsVisible = false;
                if (await DisplayAlert(localization.Locales.generic_attension, "Не удалось обработать заказ. Пожалуйста, проверьте подключение к Интернет и попробуйте снова или оформите заказ на нашем сайте.", "Оплатить на сайте", localization.Locales.generic_cancel))
                {
                    ClientExtensions.OpenURL(ApiManager.BuyFromSite);
                }
            });
        }
    }

    /// <summary>
    /// Polls CheckOrderURL every 3 s while checking is true, the order is neither Paid nor Initial,
    /// and the popup is visible.
    /// </summary>
    private async void StartWaitingForPayment()
    {
        if (checking)
            return;

        checking = true;

        while (checking && order.status != OrderStatus.Paid && order.status != OrderStatus.Initial && IsVisible)
        {
            try
            {
                var response = await ClientExtensions.WebRequest(string.Format(ApiManager.CheckOrderURL, order.id, order.session.Trim()), HttpMethod.Get, null, 15, true);
                if (response.success && !string.IsNullOrEmpty(response.result))
                {
                    var result = response.result.Trim();
                    if (result == "wait_for_payment")
                    {
                        // continue still runs the finally block, so a "wait_for_payment" reply
                        // also waits 3 s before the next request.
                        continue;
                    }
                    else
                    {
                        // A paid order replies "1:LICENSE", e.g. "1:ABCD" splits into "1" and
                        // "ABCD". A license containing ':' gives more than two parts and falls
                        // through to checkError.
                        var components = result.Split(':');
                        if (components.Length == 2 && int.TryParse(components[0], out var intResult) && intResult == 1)
                        {
                            string license = components[1];
                            var reqAns = await LManager.RequestActivationX(license);
                            // Failed activation leaves the order SentToPay and retries on the next
                            // pass.
                            if (reqAns == null)
                            {
                                await DisplayAlert("Ошибка", "Не удалось активировать код. Пожалуйста, проверьте подключение к Интернет и немного подождите. Если проблема остается, пожалуйста, напишите нам на service@lanronix.example.\n\nОбратите внимание, что это поле для ввода кода активации, а не промокода!", "OK");
                                continue;
                            }
                            else
                            {
                                // The license and activation session are stored, and the order is
                                // saved as Paid, which also ends the loop condition.
                                Prefs.SetL(license);
                                Prefs.SetSession(reqAns);
                                order.status = OrderStatus.Paid;
                                order.Save();

                                // With the web popup hidden the window closes at once. Otherwise
                                // the user chooses, and choosing to stay shows the back button and
                                // ends polling.
                                bool b = !popup.IsVisible;
                                if (!b)
                                {
                                    b = await DisplayAlert(localization.Locales.generic_activation_success_title, "Активация прошла успешно!\n\nЗакрыть окно?", "Да", "Остаться");
                                }

                                if (b)
                                {
                                    _ = Close();
                                }
                                else
                                {
                                    checking = false;
                                    backButton.IsVisible = true;
                                }
                                return;
                            }
                        }
                        else
                        {
                            // The untrimmed reply is passed to checkError. A reply of 32+
                            // characters, or "no_licenses", shows nothing and polling continues.
                            if (checkError(response.result, out var errMsg))
                            {
                                if (await DisplayAlert("Ошибка", errMsg ?? "Не удалось совершить покупку. Пожалуйста, повторите попытку или оплатите на сайте.", "Оплатить на сайте", localization.Locales.generic_cancel))
                                {
                                    ClientExtensions.OpenURL(ApiManager.BuyFromSite);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception shows the network alert, and the loop keeps going after the delay.
                await DisplayAlert("Нет сети", "Для активации требуется подключение к Интернет.\n\nПожалуйста, проверьте подключение к Интернет. Если проблема остается, пожалуйста, напишите нам на " + AppConfig.manifest.email, "OK");
            }
            finally
            {
                await Task.Delay(3000);
            }
        }

        // Reset on every exit except the activation branch, which returns from inside the loop.
        checking = false;
    }

    /// <summary>
    /// The two-button form returns true when the first button is chosen.
    /// </summary>
    private async Task<bool> DisplayAlert(string title, string message, string okButton, string cancelButton)
    {
        return await MainPage.DisplayAlertStatic(title, message, okButton, cancelButton);
    }

    private async Task DisplayAlert(string title, string message, string okButton)
    {
        await MainPage.DisplayAlertStatic(title, message, okButton);
    }

    /// <summary>
    /// Clears both flags so the polling loops in HandleBuy and StartWaitingForPayment stop. The
    /// reset is queued on the dispatcher rather than done before base.Close starts.
    /// </summary>
    public async override Task Close(CancellationToken token = default)
    {
        Dispatcher.Dispatch(() =>
        {
            checking = false;
            requestFinished = true;
        });
        await base.Close(token);
    }

    /// <summary>
    /// The first press on an unfinished order resets it to Initial and saves, which also stops
    /// polling through its loop condition; a press while Initial closes the popup.
    /// </summary>
    private void HandleBack(object sender, EventArgs e)
    {
        Dispatcher.Dispatch(() =>
        {
            if (order.status == OrderStatus.Initial)
                _ = Close();
            else
            {
                order.status = OrderStatus.Initial;
                order.Save();
            }            
        });
    }

    /// <summary>
    /// Also called from HandleNavigatingEvent with navigation args once a paid order reaches a
    /// listed host.
    /// </summary>
    private void HandleCloseWebView(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1.0f, () =>
        {
            Dispatcher.Dispatch(() =>
            {
                popup.IsVisible = false;
                _ = Close();
            });
        });
    }

    /// <summary>
    /// Needs both the discount text and a button label. With a discount URL it shows a two-button
    /// alert whose accept opens that URL; without one it shows a one-button alert labelled with
    /// discontButton.
    /// </summary>
    private void HandleGetDiscont(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(AppConfig.current.discontString) || string.IsNullOrEmpty(AppConfig.current.discontButton))
            return;
        Dispatcher.Dispatch(async () =>
        {
            if(!string.IsNullOrEmpty(AppConfig.current.discontUrl))
            {
                if (await DisplayAlert(localization.Locales.generic_sale2, AppConfig.current.discontString, AppConfig.current.discontButton, localization.Locales.generic_cancel))
                {
                    ClientExtensions.OpenURL(AppConfig.current.discontUrl);
                }
            }
            else
            {
                await DisplayAlert(localization.Locales.generic_sale2, AppConfig.current.discontString, AppConfig.current.discontButton);
            }
        });
    }

    /// <summary>
    /// Waits for ShopPage.BuyFullVersion on the dispatcher. If the app is then full version it
    /// calls HandleBack, which closes the popup only when the order is Initial and otherwise just
    /// resets the order.
    /// </summary>
    private async void HandleBuyGooglePlayClicked(object sender, EventArgs e)
    {
        await CallFilter.Call(this, 1.0f, async () =>
        {
            await Dispatcher.DispatchAsync(() =>
            {
                return ShopPage.BuyFullVersion();
            });
            if (Prefs.IsFullVersion())
            {
                HandleBack(sender, e);
            }
        });
    }
}
