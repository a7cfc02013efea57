/*
 * A base page that exposes image and font sizes stored in Prefs as bindable properties: setters
 * write to Prefs and raise change notifications, and getters read Prefs on every call. While the
 * page is visible it listens to the Prefs font-size events so bound views follow changes made
 * elsewhere. It re-raises appearing and disappearing as events and offers a SetProperty helper. It
 * also has two async prompts: a two-step rate-us dialog, and a gate that offers free users a video
 * ad or the user page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using teacher.module.Services;
using static teacher.Views.CardsPage;
using teacher.Views;

namespace teacher.module.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseContentPage : ContentPage
    {
        public BaseContentPage()
        {
            InitializeComponent();
        }

        public bool isAndroid
        {
            get
            {
                // True on every platform other than iOS, not only on Android.
                return Device.RuntimePlatform != Device.iOS;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Subscribers to onAppearing run before the Prefs font handlers are attached.
            onAppearing?.Invoke();

            // These handlers are added here and removed in OnDisappearing, so the page reacts to
            // font changes only while it is shown.
            Prefs.onMainFontSizeChanged += Prefs_onMainFontSizeChanged;
            Prefs.onSecondaryFontSizeChanged += Prefs_onSecondaryFontSizeChanged;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            onDisappearing?.Invoke();

            Prefs.onMainFontSizeChanged -= Prefs_onMainFontSizeChanged;
            Prefs.onSecondaryFontSizeChanged -= Prefs_onSecondaryFontSizeChanged;
        }

        public int imageSize
        {
            set
            {
                // The value lives in Prefs, so every page that reads this property sees the same
                // number.
                Prefs.imageSize = value;
                OnPropertyChanged("imageSize");
            }
            get
            {
                return Prefs.imageSize;
            }
        }
        public int mainFontSize
        {
            set
            {
                Prefs.mainFontSize = value;
                OnPropertyChanged("mainFontSize");
            }
            get
            {
                return Prefs.mainFontSize;
            }
        }
        public int secondaryFontSize
        {
            set
            {
                Prefs.secondaryFontSize = value;
                OnPropertyChanged("secondaryFontSize");
            }
            get
            {
                return Prefs.secondaryFontSize;
            }
        }
        public int literatureFontSize
        {
            set
            {
                Prefs.literatureFontSize = value;
                OnPropertyChanged("literatureFontSize");
            }
            get
            {
                return Prefs.literatureFontSize;
            }
        }

        public event Action onAppearing;
        public event Action onDisappearing;

        /// <summary>
        /// Returns false without notifying when the values are equal by the default comparer.
        /// Otherwise it stores the value, runs onChanged and then raises the change, and returns
        /// true. Exceptions from either step are swallowed, so a failing callback still lets the
        /// notification go out.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName]string propertyName = "", Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;

            try
            {
                onChanged?.Invoke();
            }
            catch (Exception ex)
            {
            }

            try
            {
                OnPropertyChanged(propertyName);
            }
            catch (Exception ex)
            {
            }

            return true;
        }



        private void Prefs_onSecondaryFontSizeChanged(int obj)
        {
            // Going through the property setter writes the value back to Prefs and raises the
            // change for bindings.
            secondaryFontSize = obj;
        }

        private void Prefs_onMainFontSizeChanged(int obj)
        {
            mainFontSize = obj;
        }

        /// <summary>
        /// Returns true whenever Prefs says the prompt is due, whatever the user answers, and false
        /// only when it is not due. Answering no to the first question disables future prompts.
        /// Confirming the second question also disables them and opens rating. Cancelling the
        /// second leaves the prompt enabled for a later time.
        /// </summary>
        protected async Task<bool> CheckToShowRateUs()
        {
            if (Prefs.NeedToShowRateUs())
            {
                ApiManager.ReportEvent?.Invoke("showRateUsQuestionOne");
                if (await MessagePage.Show("RateUs", AppConfig.current.rateUsQuestionOne, AppConfig.current.rateUsButtonYes, AppConfig.current.rateUsButtonNo, -1, true))
                {
                    ApiManager.ReportEvent?.Invoke("showRateUsQuestionTwo");
                    // The second question is shown after a short pause that lets the first
                    // message page go away first.
                    await Task.Delay(200);
                    if (await MessagePage.Show("RateUs", AppConfig.current.rateUsQuestionTwo, "", AppConfig.current.rateUsButtonCancel, -1, true))
                    {
                        Prefs.DisableRateUs();
                        MenuPage.OpenRateUs();
                        ApiManager.ReportEvent?.Invoke("rateUsOpened");
                    }
                }
                else
                {
                    Prefs.DisableRateUs();
                    await MessagePage.Show("RateUsThank", AppConfig.current.rateUsThankYou, null, false, 340);
                }

                return true;
            }
            return false;
        }

        protected async Task<bool> AskForAds(bool returnOnFail)
        {
            // Full-version users, or a missing ad handler, pass at once with no prompt.
            if (Prefs.IsFullVersion() || ApiManager.VideoAdsEvent == null)
                return true;
            // A null check delegate does not block; only an explicit false skips the ad offer.
            if (ApiManager.CanShowVideoAds != null && !ApiManager.CanShowVideoAds())
                return true;

            if (await DisplayAlert("TimesEnds", "WantToAddTimes", "Yes", "No"))
            {
                if (!await ApiManager.VideoAdsEvent())
                {
                    await DisplayAlert("NotAvailable", "NotAvailableTryLater", "ok");
                    if (returnOnFail)
                    {
                        // If this page is the only one on the stack there is nothing to pop, so
                        // the code navigates to menu entry 5 and shows the menu instead.
                        if (Navigation.NavigationStack.Count <= 1)
                        {
                            await MenuPage.rootPage.NavigateFromMenu(5);
                            MenuPage.rootPage.IsPresented = true;
                        }
                        else
                            await Navigation.PopAsync();
                    }
                    return false;
                }
            }
            else
            {
                if (await DisplayAlert("FreeVersion", "FreeVersionMessage", "ok", "cancel"))
                {
                    try
                    {
                        await Navigation.PushModalAsync(new NavigationPage(new UserPage()));
                    }
                    catch (Exception ex)
                    {
                    }

                    // Polls every 250 ms until the modal stack is empty, so the full-version check
                    // below runs only after the user has left the user page.
                    while (Navigation.ModalStack.Count > 0)
                        await Task.Delay(250);
                }

                // Being still on the free version here, whether the offer was declined or the user
                // page did not change that, fails the gate.
                if (!Prefs.IsFullVersion())
                {
                    if (returnOnFail)
                    {
                        if (Navigation.NavigationStack.Count <= 1)
                            await MenuPage.rootPage.NavigateFromMenu(5);
                        else
                            await Navigation.PopAsync();
                    }

                    return false;
                }
            }

            // Reached after a successful ad or after the user page switched the app to the full
            // version.
            return true;
        }
    }
}
