/*
 * Click handlers on the user page that unlock the full version, either through a typed license key
 * or through an in-app purchase. Each successful path stores a license string with Prefs.SetL and
 * a session value with Prefs.SetSession, then refreshes the page. The key path refreshes with
 * ReloadMenuAndLicense; the purchase paths re-read Prefs.IsFullVersion into activated. Purchase
 * and activation work runs under a loading overlay that is hidden when the work ends.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using teacher.module.Services;
using teacher.module.Views;
using teacher.Services;
using Xamarin.Essentials;

namespace teacher.Views
{
    public partial class UserPage : BaseContentPage
    {
        private async void TempActivationClick(object sender, EventArgs e)
        {
            // The button stays disabled until the request finishes, so a second tap cannot start a
            // parallel activation.
            yKBHku8hKo.IsEnabled = false;
            UserDialogs.Instance.ShowLoading("Проверка ключа");
            // This repeats the alert until the device reports internet access, so the handler
            // cannot go past this point while offline.
            while (Connectivity.NetworkAccess != NetworkAccess.Internet)
                await DisplayAlert("Внимание", "Требуется соединение с интернетом", "OK");


            // A null result means the key was rejected; any other value is kept as the session.
            string sessionId = await LManager.RequestActivationX(LicenseKey);
            if (sessionId == null)
                await DisplayAlert("Не удалось активировать", "Проверьте корректность введённого ключа.", "OK");
            else
            {
                // The key and session are saved before the reload so that ReloadMenuAndLicense
                // reads the new values.
                Prefs.SetL(LicenseKey);
                Prefs.SetSession(sessionId);
                ReloadMenuAndLicense();
            }

            // The button is re-enabled after both success and failure.
            yKBHku8hKo.IsEnabled = true;
            UserDialogs.Instance.HideLoading();
        }

        async void DiscordClick(object sender, EventArgs e)
        {
            await DisplayAlert(null, "Обратите внимание. Это сервер Онлайн Техосмотра. На данный момент, релиз Говори Онлайн, запланирован на 1 Сентября 2021г.", "OK");
            ClientExtensions.OpenURL(ApiManager.keyURL);
        }

        async void LicenseClick(object sender, EventArgs e)
        {
            UserDialogs.Instance.ShowLoading("Обработка");
            try
            {
                // An earlier paid purchase is restored without charging again; only if none is
                // found does a new purchase start.
                if (await IAPManager.CheckIfPaidVersionPurchased())
                {
                    await UserDialogs.Instance.AlertAsync("У вас есть платная версия, поэтому вы принудительно переведены в нижнюю группу", null, "OK");

                    Prefs.SetL("L4s5ασap67GC23bxwjLXCN/ξTAlx9lZ5DEQA3NqX67slxN4fVJna5kjJBaF7GUu");
                    Prefs.SetSession("112");
                    activated = Prefs.IsFullVersion();
                }
                else
                {
                    var result = await IAPManager.MakePurchase(ProjectSettings.SKU_NoAds);
                    if (result.success == false)
                    {
                        // The overlay is hidden before the failure message so the message is not
                        // covered; the finally block hides it again.
                        UserDialogs.Instance.HideLoading();
                        await ShowMessage(result.message);
                    }
                    else
                    {
                        Prefs.SetL("L4s5ασap67GC33STCOHp53hD62TzLz9+E2PyaE6sgE95JCYBxUTrMAATW6VZbWi");
                        Prefs.SetSession("3");
                        activated = Prefs.IsFullVersion();
                    }
                }
            }
            finally
            {
                UserDialogs.Instance.HideLoading();
            }
        }

        async void BuyClick(object sender, EventArgs eventArgs)
        {
            // Android opens a separate purchase screen. Other platforms buy the no-ads product
            // directly here.
            if (isAndroid)
            {
                // The scode is passed only when both starterPackString and scode are non-empty;
                // otherwise the screen gets null.
                await Navigation.PushModalAsync(new InAppBuy(!string.IsNullOrEmpty(starterPackString) && !string.IsNullOrEmpty(AppConfig.current.scode) ? AppConfig.current.scode : null));
            }
            else
            {
                UserDialogs.Instance.ShowLoading("Обработка");
                try
                {
                    var result = await IAPManager.MakePurchase(ProjectSettings.SKU_NoAds);
                    if (result.success == false)
                    {
                        UserDialogs.Instance.HideLoading();
                        await ShowMessage(result.message);
                    }
                    else
                    {
                        Prefs.SetL("L4s5ασap67GC25oMeaS6HCU9VOhpyk/ocHLsEH2appvurmksl0axVLbRTkDBUNch");
                        Prefs.SetSession("2");
                        activated = Prefs.IsFullVersion();
                    }
                }
                finally
                {
                    UserDialogs.Instance.HideLoading();
                }
            }
        }

        private async void TableClick(object sender, EventArgs eventArgs)
        {
            // With a discount URL, the alert has a confirm and a cancel button, and the link opens
            // only on confirm. Without one, a single-button notice is shown.
            if (!string.IsNullOrEmpty(AppConfig.current.discontUrl))
            {
                if (await DisplayAlert("Скидка", AppConfig.current.discontString, AppConfig.current.discontButton, "Отмена"))
                    ClientExtensions.OpenURL(AppConfig.current.discontUrl);
            }
            else
            {
                await DisplayAlert("Скидка", AppConfig.current.discontString, AppConfig.current.discontButton);
            }
        }

        async void LiteratureClick(object sender, EventArgs e)
        {
            UserDialogs.Instance.ShowLoading("Обработка");
            // This handler only checks for a past purchase; unlike LicenseClick, it never starts a
            // new one.
            if (await IAPManager.CheckIfPaidVersionPurchased())
            {
                Prefs.SetL("L4s5ασap67GC23bxwjLXCN/ξTAlx9lZ5DEQA3NqX67slxN4fVJna5kjJBaF7GUu");
                Prefs.SetSession("112");
                activated = Prefs.IsFullVersion();
            }
            UserDialogs.Instance.HideLoading();
        }

        private async Task ShowMessage(string msg)
        {
            // The alert is shown with a null title and null button text.
            await UserDialogs.Instance.AlertAsync(msg, null, null);
        }
    }
}
