/*
 * Drives part of a purchase page: the current order's status decides how the web view's navigation
 * events are handled, and an HTTP GET creates an order from the entered phone number and promo
 * code. WebView_Navigating reads and may reset the shared order.status and checking fields. It
 * also hides LoadingIndicator and can hand the URL to the system launcher or close the page
 * through BtnClose_Clicked. WebView_Navigated shows an alert whose text comes from
 * AppConfig.current. GetOrderAsync returns failures to its caller instead of throwing them,
 * through OrderDetails.success and errorMsg, and on success fills id, session and formatted
 * prices.
 */
using System;
using Newtonsoft.Json;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using teacher.Components;
using Unicode;
using teacher.Interfaces;
using System.Globalization;
using System.Linq;
using teacher.module.Components;
using Plugin.InAppBilling;
using Xamarin.Essentials;
using teacher.Services;
using System.Net.Http;
using Acr.UserDialogs;
using System.Threading.Tasks;
using teacher.module.Requests;
using teacher.module.Models;
using teacher.module.Services;
using System.Timers;
using teacher.RichTextFormat;
using teacher.RichTextFormat.Elements;

namespace teacher.module.Views
{
    public partial class InAppBuy : BaseContentPage
    {
        /// <summary>
        /// Runs before each web view navigation. A SentToPay prefix match returns first, then the
        /// Paid close check can return, and only URLs that pass both reach the loading-indicator
        /// check at the end.
        /// </summary>
        private async void WebView_Navigating(object sender, WebNavigatingEventArgs args)
        {
            // Only while the order is SentToPay and the URL starts with one of three prefixes is
            // the URL handed outside the app; the indicator is hidden first so it does not stay up
            // behind the alert.
            if (order.status == OrderStatus.SentToPay &&
                (args.Url.StartsWith(StringDecryptor.Get(-1227578188 >> 6 ^ -19197752)) ||
                args.Url.StartsWith(StringDecryptor.Get(-2144714844 ^ -2144698936)) ||
                args.Url.StartsWith(StringDecryptor.Get(-2048323396 ^ -1192019056 ^ 1025141164))))
            {
                LoadingIndicator.IsVisible = false;
                try
                {
                    await DisplayAlert(StringDecryptor.Get(unchecked(-1539109102 + -1595497609) ^ 1160376347), StringDecryptor.Get(-1425690911 ^ -1425675185), StringDecryptor.Get(938165522 ^ -443459269 ^ -763749373));
                    // The URL goes to the system launcher only after the user dismisses the alert
                    // above.
                    global::Xamarin.Essentials.Launcher.OpenAsync(new Uri(args.Url));
                }
                catch
                {
                    // On an exception the order is rolled back to OrderCreated and checking is
                    // cleared before the error alert is shown.
                    LoadingIndicator.IsVisible = false;
                    order.status = OrderStatus.OrderCreated;
                    checking = false;
                    await DisplayAlert(StringDecryptor.Get(-1439477296 >> 1 ^ -719721672), StringDecryptor.Get(-2048323396 ^ -1192019056 ^ 1025140980), StringDecryptor.Get(-251382495 ^ -251382517));
                }
                // Returning here skips the indicator check at the end for this URL, whether or not
                // the catch branch ran.
                return;
            }
            else if (order.status == OrderStatus.Paid)
            {
                // Once paid, a URL containing either marker string closes the page through the
                // close-button handler, with the navigation args passed on as its event args.
                if (args.Url.Contains(StringDecryptor.Get(1332876161 ^ 1332882743)) ||
                    args.Url.Contains(StringDecryptor.Get(691863255 ^ 691847193)))
                {
                    BtnClose_Clicked(sender, args);
                    return;
                }
            }
            if (order.status == OrderStatus.SentToPay || order.status == OrderStatus.Paid)
            {
                // In either payment state, a URL containing one of two marker strings hides the
                // indicator; any other URL leaves it as it is.
                if (args.Url.Contains(StringDecryptor.Get(1218608113 << 6 ^ 681493238)) ||
                    args.Url.Contains(StringDecryptor.Get(1346766746 >> 4 ^ 84172471)))
                {
                    LoadingIndicator.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Runs after each completed navigation. When discount text is configured, it is shown,
        /// with a second button only if discontUrl is set; the URL opens only when the user picks
        /// the discontButton choice. Without discount text, a fixed alert is shown instead.
        /// </summary>
        private async void WebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            if (!string.IsNullOrEmpty(AppConfig.current.discontString))
            {
                if (!string.IsNullOrEmpty(AppConfig.current.discontUrl))
                {
                    if (await DisplayAlert(StringDecryptor.Get(-1791770889 ^ -1791755655), AppConfig.current.discontString, AppConfig.current.discontButton, StringDecryptor.Get(938165522 ^ -443459269 ^ -763751587)))
                    {
                        AppConfig.current.discontUrl.OpenURL();
                    }
                }
                else
                {
                    await DisplayAlert(StringDecryptor.Get(-1667665737 ^ -1667681223), AppConfig.current.discontString, AppConfig.current.discontButton);
                }
            }
            else
            {
                await DisplayAlert(StringDecryptor.Get(1182226955 ^ 1182211733), StringDecryptor.Get(1218608113 << 6 ^ 681490674), StringDecryptor.Get(420100083 >> 6 ^ 6564085));
            }
        }

        /// <summary>
        /// Every failure path returns the same object with success still false and errorMsg set, so
        /// callers check success instead of catching exceptions.
        /// </summary>
        private async Task<OrderDetails> GetOrderAsync()
        {
            OrderDetails orderDetails = new OrderDetails() { success = false };
            try
            {
                var str = entryDiscontNum.Text;
                // Null text stays null, and the IsNullOrEmpty checks below treat it the same as an
                // empty string.
                if (str != null) str = str.Trim();

                // The stored discode is combined with any typed code. When both are present they
                // are joined by a separator string; when only discode is present it is used alone.
                // For example, blank input with discode set gives str equal to discode.
                if (!string.IsNullOrEmpty(discode))
                {

                    if (!string.IsNullOrEmpty(str))
                    {
                        str = str + StringDecryptor.Get(-921225185 ^ -921207549) + discode;
                    }
                    else
                    {
                        str = discode;
                    }
                }
                // A non-empty code selects the promo URL template with three arguments; otherwise
                // the plain template gets two. Dots in the phone number become '^' before
                // formatting. A null entryPhone.Text throws here, and that exception ends up in
                // the outer catch.
                using (var request = new HttpRequestMessage(HttpMethod.Get, !string.IsNullOrEmpty(str) ?
                    String.Format(ApiManager.PostOrderWithPromoURL, StringDecryptor.Get(691863255 ^ 691846133), entryPhone.Text.Trim().Replace('.', '^'), str.Trim()) :
                    String.Format(ApiManager.PostOrderURL, StringDecryptor.Get(1218608113 << 6 ^ 681490786), entryPhone.Text.Trim().Replace('.', '^'))))
                {
                    var httpClient = new HttpClient();
                    var response = await httpClient.SendAsync(request);
                    var responseValue = await response.Content.ReadAsStringAsync();
                    if (response.IsSuccessStatusCode)
                    {
                        string message;
                        // A success status code can still carry an error body; the message from
                        // IsErrorJson is passed on as errorMsg.
                        if (IsErrorJson(responseValue, out message))
                        {
                            orderDetails.errorMsg = message;
                            return orderDetails;
                        }
                        OrderResponse resMessage = new OrderResponse() { id = -1 };
                        try
                        {
                            resMessage = JsonConvert.DeserializeObject<OrderResponse>(responseValue);
                        }
                        catch
                        {
                            orderDetails.errorMsg = StringDecryptor.Get(1182226955 ^ 1182211893);
                            return orderDetails;
                        }
                        if (resMessage.id == -1)
                        {
                            orderDetails.errorMsg = StringDecryptor.Get(-1250709454 ^ -830665364 ^ 2064579460);
                            return orderDetails;
                        }
                        orderDetails.id = resMessage.id;
                        orderDetails.session = resMessage.token;

                        // The culture is cloned so its decimal separator can be changed without
                        // altering the app's current culture.
                        var newCulture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
                        newCulture.NumberFormat.CurrencyDecimalSeparator = StringDecryptor.Get(-1239086658 >> 4 ^ -77431417);
                        float f;
                        // If the price does not parse as is, it is retried once with one substring
                        // replaced; if that also fails, price is left null.
                        if (float.TryParse(resMessage.price, NumberStyles.Any, newCulture, out f))
                        {
                            orderDetails.price = string.Format(StringDecryptor.Get(646804056 ^ 646789666), f);
                        }
                        else
                        {
                            float f2;
                            if (float.TryParse(resMessage.price.Replace(StringDecryptor.Get(-542973849 ^ -542988055), StringDecryptor.Get(-2144714844 ^ -2144726344)),
                                NumberStyles.Any, newCulture, out f2))
                            {
                                orderDetails.price = string.Format(StringDecryptor.Get(-1227578188 >> 6 ^ -19195160), f2);
                            }
                            else
                            {
                                orderDetails.price = null;
                            }
                        }

                        // initialPrice goes through the same parse, retry and null fallback,
                        // formatted with its own pattern.
                        float f1;
                        if (float.TryParse(resMessage.initialPrice, NumberStyles.Any, newCulture, out f1))
                        {
                            orderDetails.initialPrice = string.Format(StringDecryptor.Get(-47058491 ^ -47072833), f1);
                        }
                        else
                        {
                            float f2;
                            if (float.TryParse(resMessage.price.Replace(StringDecryptor.Get(2027989970 ^ 2028004188), StringDecryptor.Get(1218608113 << 6 ^ 681496924)),
                                NumberStyles.Any, newCulture, out f2))
                            {
                                orderDetails.initialPrice = string.Format(StringDecryptor.Get(-267362650 ^ -267381028), f2);
                            }
                            else
                            {
                                orderDetails.initialPrice = null;
                            }
                        }

                        orderDetails.success = true;
                        return orderDetails;


                    }
                    else
                    {

                        // A non-success status code returns a fixed message, and the content
                        // already read is not inspected.
                        orderDetails.errorMsg = StringDecryptor.Get(2144400503 ^ 1411192534 ^ 734898741);
                        return orderDetails;

                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, whether from the network, a null field or formatting, goes to the
                // optional ReportError hook when it is set, and is then turned into a fixed error
                // message.
                if (ApiManager.ReportError != null)
                    ApiManager.ReportError(StringDecryptor.Get(52338948 ^ 52357904), ex);
                orderDetails.errorMsg = StringDecryptor.Get(976838083 ^ 976820201);
                return orderDetails;
            }
        }


    }
}
