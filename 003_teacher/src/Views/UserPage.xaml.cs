/*
 * Code-behind for an account and purchase page that exposes bindable flags and price strings to
 * its XAML, with the page itself as the binding context. The constructor sets the flags and
 * OnAppearing refreshes them. Three static event handlers keep them current: session, config and
 * price. They are subscribed on construction and on appearing, and removed on disappearing and
 * finalization. Price events become up to three label strings plus a starter-pack text and
 * counter. Purchase buttons use either a web payment page or a store purchase that offers the web
 * page after five seconds, then re-read Prefs.IsFullVersion() into activated.
 */
using teacher.module.Models;
using teacher.module.Services;
using teacher;
using teacher.module.Views;
using teacher.Services;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserPage : BaseContentPage, INotifyPropertyChanged
    {
        /// <summary>
        /// Trimmed entry text, written only by the TextChanged handlers below.
        /// </summary>
        private string emailFromReg;
        private string nickFromReg;
        /// <summary>
        /// Each bindable property raises OnPropertyChanged in its setter so the XAML bindings
        /// refresh when the value is assigned.
        /// </summary>
        public bool showMailOptions { get { return _showMailOptions; } set { _showMailOptions = value; OnPropertyChanged(nameof(showMailOptions)); } }
        private bool _showMailOptions;
        public bool activated { get { return _activated; } set { _activated = value; OnPropertyChanged("activated"); } }
        private bool _activated;
        public bool hasDiscont { get { return _hasDiscont; } set { _hasDiscont = value; OnPropertyChanged(nameof(hasDiscont)); } }
        private bool _hasDiscont;
        public bool useFastBuy { get { return _useFastBuy; } set { _useFastBuy = value; OnPropertyChanged(nameof(useFastBuy)); } }
        private bool _useFastBuy;
        public bool isPlayMarket { get { return _isPlayMarket; } set { _isPlayMarket = value; OnPropertyChanged(nameof(isPlayMarket)); } }
        private bool _isPlayMarket;
        public bool backVisible { get { return _backVisible; } set { _backVisible = value; OnPropertyChanged(nameof(backVisible)); } }
        private bool _backVisible;
        public string starterPackString { get { return _starterPackString; } set { _starterPackString = value; OnPropertyChanged(nameof(starterPackString)); } }
        private string _starterPackString;
        public string starterPackCounter { get { return _starterPackCounter; } set { _starterPackCounter = value; OnPropertyChanged(nameof(starterPackCounter)); } }
        private string _starterPackCounter;
        public string priceString { get { return _priceString; } set { _priceString = value; OnPropertyChanged(nameof(priceString)); } }
        private string _priceString;
        public string priceString2 { get { return _priceString2; } set { _priceString2 = value; OnPropertyChanged(nameof(priceString2)); } }
        private string _priceString2;
        public string priceString3 { get { return _priceString3; } set { _priceString3 = value; OnPropertyChanged(nameof(priceString3)); } }
        private string _priceString3;
        public bool hasGooglePlayBuyButton { get { return _hasGooglePlayBuyButton; } set { _hasGooglePlayBuyButton = value; OnPropertyChanged(nameof(hasGooglePlayBuyButton)); } }
        private bool _hasGooglePlayBuyButton;
        public UserPage()
        {
            InitializeComponent();
            backVisible = false;
            activated = Prefs.IsFullVersion();
            showMailOptions = false;
            // True only on Android when the current config carries a non-empty discount string.
            hasDiscont = isAndroid && !string.IsNullOrEmpty(AppConfig.current.discontString);
            isPlayMarket = isAndroid && !ProjectSettings.isRuStore;
            // The region name is lowercased before comparing, so a region of "RU" gives "ru" and
            // hides the button even on a store build.
            hasGooglePlayBuyButton = isPlayMarket && System.Globalization.RegionInfo.CurrentRegion.Name.ToLower() != "ru";
            // Init is started without awaiting, so the constructor goes on while it runs.
            var _ = Init();
            // Placeholder shown until the first onPriceChanged call replaces it.
            priceString = "Загружаю цены...";
            priceString2 = null;
            priceString3 = null;
            // Always true off Android; on Android it follows the config flag. OnAppearing and
            // onChangedConfig use the same rule.
            useFastBuy = !isAndroid || AppConfig.current.useFastBuy;
            loadingIndicator.IsVisible = true;
            // Setting the page as its own binding context lets the XAML bind directly to the
            // properties above.
            BindingContext = this;
            // Removing before adding keeps a single subscription, since removing a delegate that
            // is not attached has no effect.
            Prefs.onSessionChanged -= onSessionChanged;
            Prefs.onSessionChanged += onSessionChanged;

            AppConfig.onChanged -= onChangedConfig;
            AppConfig.onChanged += onChangedConfig;

            PriceManager.onPriceChanged -= onPriceChanged;
            PriceManager.onPriceChanged += onPriceChanged;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The back button is shown only when the page sits on a non-empty modal stack.
            backVisible = Navigation.ModalStack.Count > 0;
            // Re-subscribes because OnDisappearing detached these handlers.
            Prefs.onSessionChanged -= onSessionChanged;
            Prefs.onSessionChanged += onSessionChanged;
            AppConfig.onChanged -= onChangedConfig;
            AppConfig.onChanged += onChangedConfig;
            PriceManager.onPriceChanged -= onPriceChanged;
            PriceManager.onPriceChanged += onPriceChanged;
            // Re-reads activation and the fast-buy flag, since either may have changed while the
            // page was hidden.
            activated = Prefs.IsFullVersion();
            useFastBuy = !isAndroid || AppConfig.current.useFastBuy;
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            Prefs.onSessionChanged -= onSessionChanged;
            AppConfig.onChanged -= onChangedConfig;
            PriceManager.onPriceChanged -= onPriceChanged;
        }
        void onChangedConfig(AppConfig config)
        {
            // Uses the config passed in by the event rather than AppConfig.current.
            useFastBuy = !isAndroid || config.useFastBuy;
        }
        /// <summary>
        /// The starter-pack text and counter are copied through unchanged. If str is non-empty and
        /// the discount differs from the base price, the labels show the base and discounted
        /// prices. Otherwise only the base price is shown. On Android " USD" is appended. For
        /// example, base "5", discount "3" and a non-empty str give "5 USD" and "3 USD". A null
        /// price or an empty basePrice leaves the price labels as they were.
        /// </summary>
        void onPriceChanged(AppPrice price, string str, string ending)
        {
            loadingIndicator.IsVisible = false;
            starterPackCounter = ending;
            starterPackString = str;
            try
            {
                if (price != null && !string.IsNullOrEmpty(price.basePrice))
                {
                    if (Device.RuntimePlatform == Device.Android)
                    {
                        if (!string.IsNullOrEmpty(str) && price.discontPrice != price.basePrice)
                        {
                            // With a null discount price the labels keep their previous values.
                            if (price.discontPrice != null)
                            {
                                priceString = "Скидка по условиям 79% по РФ";
                                priceString2 = price.basePrice + " USD";
                                priceString3 = price.discontPrice + " USD";
                            }
                        }
                        else
                        {
                            priceString = "Цена по XSolla (РФ)";
                            // The base-price-only layout marks the Android price with an asterisk
                            // and clears the third label.
                            priceString2 = price.basePrice + " USD*";
                            priceString3 = null;
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(str) && price.discontPrice != price.basePrice)
                        {
                            if (price.discontPrice != null)
                            {
                                priceString = "Скидка по условиям 79% по РФ";
                                priceString2 = price.basePrice;
                                priceString3 = price.discontPrice;
                            }
                        }
                        else
                        {
                            priceString = "Цена по XSolla (РФ)";
                            priceString2 = price.basePrice;
                            priceString3 = null;
                        }
                    }
                }
            }
            catch
            {
                // Any exception while building the strings clears all three price labels.
                priceString = null;
                priceString2 = null;
                priceString3 = null;
            }
            // The indicator is hidden on both the success and the exception path.
            loadingIndicator.IsVisible = false;
        }
        /// <summary>
        /// The finalizer detaches the same three static handlers as OnDisappearing.
        /// </summary>
        ~UserPage()
        {
            Prefs.onSessionChanged -= onSessionChanged;
            AppConfig.onChanged -= onChangedConfig;
            PriceManager.onPriceChanged -= onPriceChanged;
        }
        void onSessionChanged(string _)
        {
            // The session id is ignored; only the full-version flag is re-read.
            activated = Prefs.IsFullVersion();
        }
        void openDiscord(object o, EventArgs e)
        {
            ClientExtensions.OpenURL("https://discord.gg/invite-example");
        }
        /// <summary>
        /// Does nothing if the full version is already active. Otherwise it opens the web buy page
        /// for this device id and checks each loaded URL. When the URL contains the payment success
        /// path, it waits ten seconds, then re-reads activation.
        /// </summary>
        async void showActivateView(object o, EventArgs e)
        {
            if (Prefs.IsFullVersion()) return;
            teacher.module.Views.WebQuestPage.Show($"{RestService.apiPath}buy/?return=close&user={Prefs.deviceid}", hasAutoClose: true,
            onload: async (url) =>
            {
                if (url.Contains("https://payment-submit.xsolla.com/event/success/"))
                {
                    await Task.Delay(10000);
                    activated = Prefs.IsFullVersion();
                }
            }
            );
        }
        async Task showMessageAsync(string msg)
        {
            await UserDialogs.Instance.AlertAsync(msg);
        }
        void showAlertPlayerError()
        {
            // Refreshes activation before the alert, which is not awaited.
            activated = Prefs.IsFullVersion();
            UserDialogs.Instance.AlertAsync("У вас уже куплена полная версия игры в аккаунте Play Market");
        }
        async void fastBuy(object s, EventArgs e)
        {
            // Only error code 302 is handled here: after a five-second wait an alert is shown.
            // Other codes get no reaction from this page.
            await PurchaseManager.startPurchaseAsync(Prefs.deviceid, handlePurchaseError: async (code) =>
            {
                if (code == 302)
                {
                    await Task.Delay(5000);
                    await UserDialogs.Instance.AlertAsync("У вас уже куплена полная версия игры");
                }
            });
        }
        void showHelpFromView(object o, System.EventArgs e)
        {
            ClientExtensions.OpenContactsUs();
        }
        void UserNameEdit_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Stores the trimmed text on every keystroke.
            nickFromReg = e.NewTextValue.Trim();
        }
        void Email_TextChanged(object sender, TextChangedEventArgs e)
        {
            emailFromReg = e.NewTextValue.Trim();
        }
        void ImageButton_Clicked(object sender, System.EventArgs e)
        {
            // Closes the page when it is shown modally; otherwise opens the menu root's flyout.
            if (Navigation.ModalStack.Count > 0) Navigation.PopModalAsync();
            else MenuPage.rootPage.IsPresented = true;
        }
        async void newGame(object o, System.EventArgs e)
        {
            // Store builds first show a confirmation whose OK starts the store purchase; other
            // builds start an in-app update instead.
            if (isPlayMarket)
            {
                MessagePage.Show("Внимание", "Новая игра будет запущена в аккаунте Google", onOK: startPurchaseOnPlayTest);
            }
            else
            {
                await Services.InAppUpdateService.StartInAppUpdateAsync();
            }
        }

        private void openPurchaseWithPlayMarket(object o, EventArgs e)
        {
            startPurchaseOnPlayTest();
        }
        async void startPurchaseOnPlayTest()
        {
            // The indicator is shown, then there is a 200 ms pause before the purchase call
            // starts.
            loadingIndicator.IsVisible = true;
            await Task.Delay(200);
            // After the purchase, the callback polls activation every two seconds and stops once
            // it is true or after 50 tries, about 100 seconds.
            var task1 = PurchaseManager.startGooglePurchaseAsync(Prefs.deviceid, async () =>
            {
                activated = Prefs.IsFullVersion();
                var counter = 0;
                while (!activated && counter < 50)
                {
                    await Task.Delay(2000);
                    activated = Prefs.IsFullVersion();
                    counter += 1;
                }
            });
            // Races the purchase task against a five-second delay. If the delay wins, the user is
            // offered the web payment page, while task1 keeps running in the background.
            var result = await Task.WhenAny(task1, Task.Delay(5000));
            if (result == task1)
            {
                loadingIndicator.IsVisible = false;
            }
            else
            {
                loadingIndicator.IsVisible = false;
                var comvon = await UserDialogs.Instance.ConfirmAsync($"Создание транзакции займет слишком много времени.\nРекомендуем воспользоваться покупкой через X-Solla, чтобы оплатить картой пользователя РФ", "Перейти на X-Solla (РФ)?", "Перейти на X-Solla (РФ)", "Нет");
                if (comvon)
                {
                    // Same web payment flow and success check as showActivateView.
                    teacher.module.Views.WebQuestPage.Show($"{RestService.apiPath}buy/?return=close&user={Prefs.deviceid}", hasAutoClose: true,
                    onload: async (url) =>
                    {
                        if (url.Contains("https://payment-submit.xsolla.com/event/success/"))
                        {
                            await Task.Delay(10000);
                            activated = Prefs.IsFullVersion();
                        }
                    }
                    );
                }
            }
            // Hides the indicator whichever branch was taken.
            loadingIndicator.IsVisible = false;
        }
        private void Button_Clicked(object sender, EventArgs e)
        {
            ClientExtensions.OpenURL("https://terms.example/confidential_%20ios_android.html");
        }

        private void Button_Clicked_1(object sender, EventArgs e)
        {
            // Closes the page if ClientExtensions reports it on the modal stack; otherwise opens
            // the flyout of the application's MainPage.
            if (ClientExtensions.inModalStack(this)) Navigation.PopModalAsync();
            else (Application.Current.MainPage as MainPage).IsPresented = true;
        }

        private void Button_Clicked_2(object sender, EventArgs e)
        {
            // Informational only: showNo is false and no callback is passed, so no restore action
            // starts from here.
            MessagePage.Show("Внимание", "Восстановление покупки создаст новый аккаунт с идентификатором, указанным на экране справа", showNo: false, dp: 340);
        }

        private void Button_Clicked_3(object sender, EventArgs e)
        {
            ClientExtensions.OpenURL("https://terms.example/Offer.html");
        }
    }
}
