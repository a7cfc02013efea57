/*
 * Shows a popup with a welcome message and a list of links read from the app configuration, with
 * the page as its own binding context. Show pushes a new instance onto the popup stack, the close
 * button pops the top popup, and tapping the terms or a link opens a URL.
 */
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using teacher.Services;

namespace teacher.module.Views
{
    [Xamarin.Forms.Xaml.XamlFilePath("module\\Views\\WelcomePage.xaml")]
    public partial class WelcomePage : PopupPage
	{
		public System.Collections.ObjectModel.ObservableCollection<ChatLink> items { get; set; }
		public string welcomeChatText { get; set; }

		public WelcomePage()
		{
			InitializeComponent();
			items = new System.Collections.ObjectModel.ObservableCollection<ChatLink>();

			// Uses the fixed greeting when the configured text is null or empty.
			welcomeChatText = !string.IsNullOrEmpty(AppConfig.current.welcomeChatText) ? AppConfig.current.welcomeChatText : "Welcome to your IBANS";

			items.Clear();
			// Copies each configured menu link into a ChatLink, keeping the configured order.
			AppConfig.current.menuLinks.ForEach(link => {
				items.Add(new ChatLink { name = link.name, url = link.link });
			});

			OnPropertyChanged("items");
			BindingContext = this;
		}

		public static async Task Show()
		{
			var page = new WelcomePage();
			await PopupNavigation.Instance.PushAsync(page);
		}

		private async void OnCloseButtonTapped(object sender, EventArgs e)
		{
			await PopupNavigation.Instance.PopAsync();
		}

		public void TermsClickHandler(object sender, EventArgs e)
		{
			ClientExtensions.OpenURL("file:///android_asset/terms.html");
		}

		private void OnMenuClick(object sender, EventArgs e)
		{
			// Reads the tapped link from the StackLayout's binding context; a context that is not
			// a ChatLink returns early.
			ChatLink menu = (sender as StackLayout).BindingContext as ChatLink;
			if (menu == null)
			{
				return;
			}

			// The Uri constructor throws if the url is not a valid absolute URI.
			Xamarin.Essentials.Launcher.OpenAsync(new Uri(menu.url));
		}
	}
}
