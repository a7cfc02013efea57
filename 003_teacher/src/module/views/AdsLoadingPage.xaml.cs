/*
 * Shows a popup with a seconds countdown that binds to the page's own countdown property. The
 * starting count set at construction is shown at once, then counts down once per second after the
 * page appears.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Teacher.module.views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdsLoadingPage : BasePopup
    {
        /// <summary>
        /// Remaining seconds; zero or less shows empty text.
        /// </summary>
        private int countdownValue;
        private string _countdown;

        public string countdown
        {
            get => _countdown;
            set
            {
                _countdown = value;
                // Raises change notification so the binding refreshes, since BindingContext is the
                // page itself.
                OnPropertyChanged(nameof(countdown));
            }
        }

        public AdsLoadingPage() : this(0)
        {
        }

        public AdsLoadingPage(int count)
        {
            InitializeComponent();
            countdownValue = count;
            updateCountdownText();
            BindingContext = this;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            startCountdown();
        }

        private void updateCountdownText()
        {
            if (countdownValue > 0)
            {
                countdown = countdownValue.ToString();
            }
            else
            {
                countdown = "";
            }
        }

        private async void startCountdown()
        {
            // With count 3 the text reads "3", "2", "1", each a second apart.
            while (countdownValue > 0)
            {
                updateCountdownText();
                countdownValue--;
                await Task.Delay(1000);
            }
            // The counter is now zero, so this clears the text.
            updateCountdownText();
        }
    }
}
