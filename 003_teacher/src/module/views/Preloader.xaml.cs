/*
 * Splash page that loads the data store, shows its progress, then hands the first window to the
 * main page. The constructor sets the page as its own binding context and dispatches SwitchPage,
 * so loading starts after construction. SwitchPage runs LoadAll, which reports progress and
 * caption text through a callback, and starts navigation handlers. It then waits until a window
 * and its handler context exist, swaps in MainPage.mainPage, and starts theme, activation and
 * account services.
 */
using localization;
using Microsoft.Maui.Controls.Shapes;
using Teacher.module.viewModels;
using Teacher.module.services;
using CommunityToolkit.Maui.Views;
using SkiaSharp;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
using System.Threading.Tasks;

namespace Teacher.module.views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PreloaderPage : BaseContentPage
{
	double m_progress;

	/// <summary>
	/// The setter raises change notification so bindings see each progress value reported by
	/// LoadAll.
	/// </summary>
	public double progress
    {
        set
        {
			m_progress = value;
			OnPropertyChanged();
        }
        get => m_progress;
    }
		

    public PreloaderPage()
	{
		InitializeComponent();

		appName.MaxLines = 1;

		appName.Text = AppInfo.Name.ToUpper();

		BindingContext = this;
		Dispatcher.Dispatch(SwitchPage);
	}

	async void SwitchPage()
	{
		await DependencyService.Get<MockDataStore>().LoadAll((p, s) =>
		{
			progress = p;
			caption.Text = s;
		});

		progressBar.IsVisible = false;
		caption.Text = Locales.preloader_start;

		await Task.Yield();

		MainPage.StartNavigationHandlersLoop();

		// The event runs only when this is not the first start, premium expiry is past, and a
		// handler is set.
		if (!Prefs.IsFirstStart() && Prefs.GetAuthPremiumExpires() < DateTime.Now && ApiManager.PreloaderEvent is not null)
		{
			await ApiManager.PreloaderEvent();
		}

		await Task.Delay(100);

        // Polls every 100 ms so Page is assigned only once a window exists and its handler has a
        // MauiContext.
        while (Application.Current.Windows.Count == 0)
        {
			await Task.Delay(100);
        }

        while (Application.Current.Windows[0].Handler?.MauiContext == null)
        {
			await Task.Delay(100);
        }

        Application.Current.Windows[0].Page = MainPage.mainPage;
        await Task.Yield();

		// These start only after the main page has been assigned.
		Prefs.SubscribeToColorThemeChanged();

		LManager.StartActivationCheckLoop();

		AccountService.Initialize();
	}
}
