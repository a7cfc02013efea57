/*
 * Splash page that shows the app name, runs the data store load, and feeds its callback into the
 * bound progress value and detail label. It then hides the bar, may run a paid-version check and a
 * preloader event, and finally swaps in the main page.
 */
using System;
using System.Threading.Tasks;
using teacher.module.Services;
using teacher.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Application = Xamarin.Forms.Application;

namespace teacher.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreloaderPage : ContentPage
    {
        double basicHeight;
        double _progress;

        /// <summary>
        /// OnPropertyChanged with no argument reports the caller's name, "progress", to bindings.
        /// </summary>
        public double progress
        {
            get => _progress;
            set
            {
                _progress = value;
                OnPropertyChanged();
            }
        }

        public PreloaderPage()
        {
            InitializeComponent();

            basicHeight = labelLoading.Height;

            labelLoading.MaxLines = 1;
            labelLoading.Text = AppInfo.Name.ToUpper();

            BindingContext = this;

            // Not awaited, so the constructor returns at GoStart's first await while loading
            // continues.
            GoStart();
        }

        async void GoStart()
        {
            await DependencyService.Get<MockDataStore>().LoadAll((c, e) =>
            {
                progress = c;
                labelDetail.Text = e;
            });

            progressBar.IsVisible = false;
            labelDetail.Text = "okds";
            await Task.Yield();

            // The check runs only when a checker is registered and full version is not already
            // recorded; a true result stores the app name and version.
            if (ApiManager.CheckPaidVersion != null && !Prefs.IsFullVersion())
            {
                await Task.Delay(1000);
                if (await ApiManager.CheckPaidVersion(true))
                {
                    Prefs.SetL(AppInfo.Name);
                    Prefs.SetSession(AppInfo.VersionString);
                }
            }

            // Skipped on the very first start.
            if (!Prefs.IsFirstStart() && ApiManager.PreloaderEvent != null)
            {
                await ApiManager.PreloaderEvent();
            }

            Application.Current.MainPage = MainPage.mainPage;
        }
    }
}
