/*
 * Shows a popup whose body is an HTML string rendered in a web view, either as a plain message or
 * as a yes/no question. The static ShowDialog overloads build the popup on the first window's
 * dispatcher and await Show; the yes/no overload then reads yesNoResult, which the button handlers
 * set just before closing. Inject wraps or extends the HTML with a head block carrying the font
 * size and theme colours, and the navigation handler keeps links from replacing that content
 * inside the popup.
 */
using System.Runtime.CompilerServices;
using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.viewModels;

namespace Teacher.module.views;

public partial class MessageWebPage: BasePopup
{
	public MessageWebPage(string title, string text)
	{
		InitializeComponent();
		
		caption = title;
		// The caption is two points larger than the base font size, e.g. a mainFontSize of 14
		// gives 16.
		captionFontSize = mainFontSize + 2;
		message.Source = new HtmlWebViewSource()
		{
			Html = Inject(text, Prefs.literatureFontSize)
		};
		// Bindings in the XAML read caption, captionFontSize and showYesNo from the popup itself.
		BindingContext = this;
		// Both flags are reset so that a popup closed without a button press reports false.
		finished = false;
		yesNoResult = false;
		FixAndroidPopup(text);
	}

	[Obsolete("Костыль для фикса пропадающего контента WebView на Android. Если долго не будет испрвлен, лучше заменить Popup на обычный PushModalAsync")]
	private async void FixAndroidPopup(string text)
	{
		// Reassigns the same injected HTML three times, 500 ms apart, so the content is loaded
		// again about 1.5 seconds after construction.
		for (var i = 3; i > 0; i--)
		{
			await Task.Delay(500);
			message.Source = new HtmlWebViewSource()
			{
				Html = Inject(text, Prefs.literatureFontSize)
			};
		}
		await Task.Yield();
	}

	private string Inject(string html, int fontSize)
	{
		//если внутри нет вебнастроек, создать
		var i = html.IndexOf("</head");
		// Text with no closing head tag is wrapped in a minimal document, so "<p>Hi</p>" becomes a
		// full page and the search then finds the tag right after the title.
		if (i == -1)
		{
			html =
				"<!DOCTYPE html><html><head><title> </title></head><body>" + html + "</body></html>";
			i = html.IndexOf("</head");
		}

		var newHtml1 = html.Substring(0, i);
		var newHtml2 = html.Substring(i, html.Length - i);
		// The meta and style block goes just before "</head", so it sits inside the head whether
		// or not the caller supplied one; the colours come from named app resources converted to
		// hex.
		string newHtml = $"{newHtml1} " +
			@$"
					<meta charset='UTF-8'>
					<meta name='viewport' content='width=device-width, initial-scale=1, maximum-scale=1'>
					<style type='text/css'>
						body {{  
								font-family: Roboto, Sans-Serif;
								text-align:left; 
								font-size:{fontSize}pt;
								background-color:{UIExtensions.GetColor("QuestionWindowColor").ToHex()};
								width:100%;
								height:100%;
								color:{UIExtensions.GetColor("TextMain").ToHex()};			
								margin:0;
							}}
					  a {{ color:{UIExtensions.GetColor("BlueHighlight").ToHex()}; }}
					  mark {{ background-color:{UIExtensions.GetColor("Yellow").ToHex()}; color:{UIExtensions.GetColor("TextMain").ToHex()} }}
					  td {{ font-size:{fontSize}pt }}
					  tr {{ font-size:{fontSize}pt }}
					  p {{ font-size:{fontSize}pt }}
					  span {{ font-size:{fontSize}pt }}
					</style>" +
					newHtml2;
		return newHtml;

	}

	public bool showYesNo { get { return m_showYesNo; }
		set { m_showYesNo = value; OnPropertyChanged(nameof(showYesNo)); }
	}
	private bool m_showYesNo;
	public string caption
	{
		get { return m_caption; }
		set { m_caption = value; OnPropertyChanged(nameof(caption)); }
	}
	private string m_caption;

	public int captionFontSize
	{
		get { return m_captionFontSize; }
		set { m_captionFontSize = value; OnPropertyChanged(nameof(captionFontSize)); }
	}
	private int m_captionFontSize;

	public static async Task ShowDialog(string title, string text)
	{
		// With no page on the first window, nothing is shown and the yes/no overload returns
		// false.
		if (Application.Current?.Windows[0].Page == null) return;
		await Application.Current.Windows[0].Page.Dispatcher.DispatchAsync(async () =>
		{
			var textWebPage = new MessageWebPage(title, text)
			{
				showYesNo = false
			};
			await textWebPage.Show();
		});
	}

	public bool yesNoResult;
	public bool finished;

	public static async Task<bool> ShowDialog(string title, string text, string yes, string no)
	{
		if (Application.Current?.Windows[0].Page == null) return false;
		return await Application.Current.Windows[0].Page.Dispatcher.DispatchAsync(async () =>
		 {
			 var textWebPage = new MessageWebPage(title, text);
			 textWebPage.showYesNo = true;
			 textWebPage.YesButton.Text = yes;
			 textWebPage.NoButton.Text = no;
			 await textWebPage.Show();
			 // Read only after Show completes, so it holds the value set by whichever button
			 // closed the popup.
			 return textWebPage.yesNoResult;

		 });
	}

	private void HandleNavigatingEvent(object sender, WebNavigatingEventArgs e)
	{
		//запрет перехода назад
		if (e.NavigationEvent == WebNavigationEvent.Back)
		{
			e.Cancel = true;
			return;
		}

		// Local file URLs load inside the view unchanged.
		if (e.Url.Contains("file:///"))
			return;
		//блокировка рекламы
		if (e.Url.Contains("about:blank"))
		{
			e.Cancel = true;
			return;
		}
		// A new page opens in the external handler and is cancelled in the view: on Android for
		// any URL, elsewhere only for http, https or mailto links.
		if (e.NavigationEvent == WebNavigationEvent.NewPage)
		{
			//если это система, использующая внешние браузеры: вызывать и открывать браузер
			//если это http, то также вызывать, но переводить браузер на требуемый сайт
			//если открыто in-app , то все ok
			if (DeviceInfo.Platform == DevicePlatform.Android ||
				e.Url.StartsWith("http") ||
				e.Url.StartsWith("mailto"))
			{
				e.Url.OpenURL();
				e.Cancel = true;
			}
		}

	}

	private void HandleNoButton(object sender, EventArgs e)
	{
		CallFilter.Call(this, 1,
			() =>
			{
				Dispatcher.Dispatch(() =>
				{
					// The finished check makes the first press win, so a later press cannot
					// overwrite the result or call Close again.
					if (finished) return;
					yesNoResult = false;
					finished = true;
					Close();
				});
			});
	}
	private void HandleYesButton(object sender, EventArgs e)
	{
		CallFilter.Call(this, 1,
			() =>
			{
				Dispatcher.Dispatch(() =>
				{
					if (finished) return;
					yesNoResult = true;
					finished = true;
					Close();
				});
			});
	}
}
