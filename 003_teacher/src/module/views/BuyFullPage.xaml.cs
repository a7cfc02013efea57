/*
 * Shows a modal page whose close control stays disabled for a countdown whose length the
 * constructor's argument sets, after which the user can dismiss it. The back button is swallowed
 * until the page closes itself, either through the close tap or because the full version is
 * already owned when the page appears. The buy tap stacks a user page modally on top.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.module.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BuyFullPage : ContentPage, INotifyPropertyChanged
    {
        bool isOk;
        int duration;

        public BuyFullPage(int duratioon)
        {
            InitializeComponent();

            duration = 2;

            BindingContext = this;

            duration = duratioon;

            // Not awaited: it runs until its first delay, then the constructor returns while the
            // countdown keeps going.
            StartCountdown();
        }

        protected bool SetProperty<T>(ref T backingStore, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = "", Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        void OnBlogTapped(object sender, EventArgs e)
        {
            teacher.Services.ClientExtensions.OpenURL("https://blog.sample-tutor.example/app-pro/");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (Services.Prefs.IsFullVersion())
            {
                isOk = true;
                Navigation.PopModalAsync();
            }
        }

        async void OnBuyTapped(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new NavigationPage(new teacher.Views.UserPage()));
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the press, so back is blocked until isOk is set.
            return !isOk;
        }

        void OnCloseTapped(object sender, EventArgs e)
        {
            isOk = true;
            Navigation.PopModalAsync();
        }

        async Task StartCountdown()
        {
            CloseLayout.IsEnabled = false;

            var html = CloseLabel.Text;
            var sec = duration;
            while (sec > 0)
            {
                // With a duration of 3 the label reads text (3), then (2), then (1), each for a
                // second; zero or less skips the loop and enables closing at once.
                CloseLabel.Text = string.Format("{0} ({1})", html, sec--);
                await Task.Delay(new TimeSpan(0, 0, 1));
            }

            CloseLabel.Text = html;
            CloseLayout.IsEnabled = true;
        }
    }
}
