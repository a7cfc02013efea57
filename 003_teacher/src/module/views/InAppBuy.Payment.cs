using System;
using teacher.ViewModels;
using teacher.module.Services;
using teacher.module.Models;
using System.Net;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using teacher.Services;
using Xamarin.Essentials;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Acr.UserDialogs;
using teacher.module.Services.Exceptions;

namespace teacher.module.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InAppBuy : BaseContentPage
    {
        public class OrderDetails
        {
            public int id;
            public string session;
            public string initialPrice;
            public string price;
            public bool success;
            public string errorMsg;
        }

        Order order;
        OrderDetails details;
        bool isConfirmed = false;

        private class OrderResponse
        {
            public int id;
            public string price;
            public string initialPrice;
            public string token;
        }

        /// <summary>
        /// The page is loaded again while the order is unconfirmed and either just created or sent
        /// to pay with the spinner hidden. A cancel in OnNavigated leaves it in that second state.
        /// </summary>
        private async void DisplayPayLink()
        {
            while (isConfirmed == false && (order.status == OrderStatus.OrderCreated ||
                (order.status == OrderStatus.SentToPay && spinnerFrame.IsVisible == false)))
            {
                UserDialogs.Instance.ShowLoading("Загружается страница с оплатой...");
                isConfirmed = false;
                WebBrowser.Source = new UrlWebViewSource()
                {
                    Url = string.Format(ApiManager.PayForOrderURL, order.id, order.session)
                };
                
                // This polls every 500 ms. The loading dialog stays up until a navigation handler
                // sets isConfirmed or the status becomes Paid.
                while (isConfirmed == false && order.status != OrderStatus.Paid)
                {
                    await Task.Delay(500);
                }
                UserDialogs.Instance.HideLoading();

                if (order.status == OrderStatus.SentToPay)
                {
                    ToNextStep();
                }
            }
        }

        protected async override void OnBtnPrimaryClick(object sender, EventArgs args)
        {
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                await DisplayAlert(Strings.Error, Strings.NoInternet, Strings.Ok);
                return;
            }

            // A new order is requested only when none has been created yet. An already created
            // order goes straight to the pay page.
            if (order.status != OrderStatus.OrderCreated)
            {
                // The IsNullOrEmpty check must come first so that Trim never runs on null.
                if (string.IsNullOrEmpty(email.Text) || string.IsNullOrEmpty(email.Text.Trim()))
                {
                    await DisplayAlert("Ошибка", "Email не может быть пустым", "OK");
                    return;
                }

                // The button stays disabled until the request returns, so a second tap cannot
                // start another order.
                Device.BeginInvokeOnMainThread(() =>
                {
                    btnPrimary.IsEnabled = false;
                    UserDialogs.Instance.ShowLoading(Strings.Loading);
                });

                details = await GetOrderDetails();
                Device.BeginInvokeOnMainThread(() =>
                {
                    btnPrimary.IsEnabled = true;
                    UserDialogs.Instance.HideLoading();
                });

                if (details.success)
                {
                    order.email = email.Text;
                    order.promo = promo.Text;

                    order.initialPrice = details.initialPrice;
                    order.price = details.price;
                    order.session = details.session;
                    order.id = details.id;
                    order.status = OrderStatus.OrderCreated;
                    // The saved order keeps initialPrice only when it differs from the final
                    // price.
                    if (order.initialPrice == order.price)
                    {
                        order.initialPrice = null;
                    }
                    // The order is saved only on success. On failure the method returns before
                    // DisplayPayLink, and the status is unchanged.
                    order.Save();
                }
                else
                {
                    if (await DisplayAlert(Strings.Error, details.errorMsg, Strings.SupportTitle, Strings.Cancel))
                    {
                        ClientExtensions.OpenURL(ApiManager.keyURL);
                    }

                    return;
                }
            }

            DisplayPayLink();
        }

        async void OnNavigated(object sender, WebNavigatedEventArgs args)
        {
            // This matches only the spellings "cancel" and "Cancel" in the URL.
            if (args.Result == WebNavigationResult.Success && order.status == OrderStatus.SentToPay)
            {
                if (args.Url.Contains("cancel") || args.Url.Contains("Cancel"))
                {
                    spinnerFrame.IsVisible = false;
                    return;
                }
            }

            // Once confirmed, later page loads are ignored.
            if (isConfirmed == true)
            {
                return;
            }

            if (args.Result == WebNavigationResult.Success)
            {
                // This is the inner text of the first div. It is null when the page has no div.
                string descObject = await WebBrowser.EvaluateJavaScriptAsync("document.querySelector('div').innerText");
                if (descObject == null)
                {
                    if (await UserDialogs.Instance.ConfirmAsync("Ошибка", "Android: PAY-1557", Strings.SupportTitle, Strings.Cancel))
                    {
                        ClientExtensions.OpenURL(ApiManager.keyURL);
                    }
                    return;
                }
                // Any text of 32 or more characters counts as confirmation without being parsed.
                // Shorter text has newlines and spaces removed, so "{ \"result\": 0 }" becomes
                // {"result":0}.
                if (descObject.Length >= 32)
                {
                    isConfirmed = true;
                    spinnerFrame.IsVisible = true;
                    order.status = OrderStatus.SentToPay;
                    ToNextStep();
                    return;
                }

                descObject = descObject.Replace("\n", "");
                descObject = descObject.Replace(" ", "");

                // The status becomes SentToPay with the spinner hidden, which is the state
                // DisplayPayLink reloads from.
                if (descObject.Contains("\"result\":0"))
                {
                    await DisplayAlert("Ошибка", "Мы вернули вас на шаг назад. Ваша карта не прошла проверку. Пожалуйста, воспользуйтесь другой картой или используйте Google Pay.", "OK");
                    isConfirmed = true;
                    spinnerFrame.IsVisible = false;
                    order.status = OrderStatus.SentToPay;
                    return;
                }

                if (await UserDialogs.Instance.ConfirmAsync("Ошибка", descObject, Strings.SupportTitle, Strings.Cancel))
                {
                    ClientExtensions.OpenURL(ApiManager.keyURL);
                }
            }
        }

        void OnNavigatingOld(object sender, WebNavigatingEventArgs args)
        {
            if (isConfirmed == true)
            {
                return;
            }

            // The sender must be a WebViewSource. Its URL has to equal keyURL or cancelURL
            // exactly.
            if (((WebViewSource)sender).GetValue(UrlWebViewSource.UrlProperty).Equals(ApiManager.keyURL))
            {
                isConfirmed = true;
                spinnerFrame.IsVisible = true;
                order.status = OrderStatus.SentToPay;
                ToNextStep();
            }
            else if (((WebViewSource)sender).GetValue(UrlWebViewSource.UrlProperty).Equals(ApiManager.cancelURL))
            {
                isConfirmed = true;
                spinnerFrame.IsVisible = false;
                order.status = OrderStatus.ResetOrder;
            }
        }
    }
}
