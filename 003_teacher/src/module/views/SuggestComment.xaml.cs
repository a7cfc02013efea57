/*
 * Shows a popup that loads a remote web form in a WebView so the user can suggest a comment on a
 * question or report a problem. The constructor sets the bound caption, disclaimer, question text
 * and image, then loads the form. When the form page finishes loading, HandleNavigated fills its
 * fields with the app package name, database name and question id, and sets the page colour
 * scheme. Any later successful navigation to a page outside that form closes the popup.
 */
using Microsoft.Maui.Controls.Xaml;
using Teacher.module.services;

namespace Teacher.module.views;

using CommunityToolkit.Maui.Alerts;
using Microsoft.Maui.Media;
using System.Text;
using System.Web;

[XamlCompilation (XamlCompilationOptions.Compile)]
public partial class SuggestComment: BasePopup {

	string m_questionText;
	public string questionText
	{
		get
		{
			return m_questionText;
		}
		set
		{
			m_questionText = value;
			OnPropertyChanged();
		}
	}

	ImageSource m_imageSource;
	public ImageSource imageSource {
		get {
			return m_imageSource;
		}
		set {
			m_imageSource = value;
			OnPropertyChanged();
		}
	}

	string m_caption;
	public string caption
	{
		get
		{
			return m_caption;
		}
		set
		{
			m_caption = value;
			OnPropertyChanged();
		}
	}

	string m_disclaimer;
	public string disclaimer
	{
		get
		{
			return m_disclaimer;
		}
		set
		{
			m_disclaimer = value;
			OnPropertyChanged();
		}
	}

	string m_questionId = "";
	public SuggestComment(string questionId, string text, ImageSource img, bool reportProblem = false)
	{
		InitializeComponent();
		if (reportProblem) {
			caption = localization.Locales.bugreport_send_msg;
			disclaimer = ProjectSettings.bugReportDisclaimer;
		} else {
			caption = "Предложить";
			disclaimer = "Предложите свой вариант разъяснения ниже:";
		}
		m_questionId = questionId;
		questionText = text;
		imageSource = img;
		// Binding to the popup itself lets the XAML read the properties set above, which raise
		// OnPropertyChanged when changed.
		BindingContext = this;
		web.Source = ApiManager.SuggestComment;
	}

	/// <summary>
	/// Returns null or empty input unchanged. Otherwise it encodes the text as Windows-1251,
	/// converts those bytes to UTF-8 and decodes them as UTF-8.
	/// </summary>
	private string Win1251ToUTF8(string source) {
		if (string.IsNullOrEmpty(source)) {
			return source;
		}
		Encoding utf8 = Encoding.GetEncoding("UTF-8");
		Encoding win1251 = Encoding.GetEncoding("Windows-1251");
		byte[] utf8Bytes = win1251.GetBytes(source);
		byte[] win1251Bytes = Encoding.Convert(win1251, utf8, utf8Bytes);
		source = utf8.GetString (win1251Bytes);
		return source;
	}

	private void HandleNavigated(object sender, WebNavigatedEventArgs e)
	{
		// Navigations to about:blank are ignored, so they neither close the popup nor fill the
		// form.
		if (e.Url.Contains("about:blank")) {
			return;
		}
		if (e.Result == WebNavigationResult.Success) {
			// Any successful load of a URL without "//test-apps" counts as the form being
			// finished, so the popup closes.
			if (!e.Url.Contains("//test-apps")) {
				HandleClose (sender, e);
				return;
			}

			Dispatcher.Dispatch(async () => {
				var result = await web.EvaluateJavaScriptAsync("document.getElementById('app').value = '" + AppInfo.PackageName + "'");
				result = await web.EvaluateJavaScriptAsync("document.getElementById('db').value = '" + HttpUtility.JavaScriptStringEncode(Win1251ToUTF8( DependencyService.Get<MockDataStore>().config.cfg.dbInternalName)) + "'");
				result = await web.EvaluateJavaScriptAsync("document.getElementById('id').value = '" + HttpUtility.JavaScriptStringEncode(m_questionId) + "'");
				// The theme is sent as a CSS variable so the page can follow the app's dark or
				// light setting.
				string prefersColorScheme = Application.Current?.UserAppTheme == AppTheme.Dark ? "dark" : "light";
				result = await web.EvaluateJavaScriptAsync("document.documentElement.style.setProperty('--prefers-color-scheme', '" + prefersColorScheme + "');");			
			});
		}
	}

	private void HandleClose(object sender, EventArgs e)
	{
		// Close runs through the Dispatcher because HandleNavigated also calls this method.
		Dispatcher.Dispatch(() => {
			Close();

		} );	
	}

}
