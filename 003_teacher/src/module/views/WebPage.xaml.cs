/*
 * Shows one HTML document from a PageItem in a WebView and drives it through injected JavaScript.
 * Load adds theme and font-size CSS before the head closes and waits for the document to finish
 * loading. It then numbers every element with a data-key attribute, restores the previous scroll
 * offset and sets m_loaded, which NavigateTo and OpenBookmark wait on before they highlight and
 * scroll. Search wraps matches in mark elements, counts them and steps through them. m_dirty
 * records that search or a bookmark highlight has altered the DOM, and AddBookmark will not
 * capture a position while it is set. The static helpers act on whichever WebPage is on top of the
 * Shell navigation stack.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Maui;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microcharts;
using Microsoft.Maui.Controls.Shapes;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using Newtonsoft.Json;
using Microsoft.Maui.Platform;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.extensions;

namespace Teacher.module.views
{
	public partial class WebPage : BaseContentPage, INavigationHandler
	{
		private PageItem m_page;
		public PageItem page
		{
			get { return m_page; }
		}
		/// <summary>
		/// m_searchText holds the query last applied. When it equals the search bar text, a new
		/// search does not run and the existing marks are stepped through. m_searchIndex is the
		/// next mark to scroll to; m_searchCount is the number of marks found.
		/// </summary>
		private string m_searchText = null;
		private int m_searchIndex = 0;
		private int m_searchCount = 0;
		private bool m_searchVisible = false;
		public bool searchVisible
		{
			get
			{
				return m_searchVisible;
			}
			set
			{
				m_searchVisible = value;
				OnPropertyChanged("searchVisible");
			}
		}

		private bool m_backVisible = false;
		public bool backVisible
		{
			get
			{
				return m_backVisible;
			}
			set
			{
				m_backVisible = value;
				OnPropertyChanged("backVisible");
			}
		}

		private bool m_showGovSourceHint = false;
		public bool showGovSourceHint
		{
			get
			{
				return m_showGovSourceHint;
			}
			set
			{
				m_showGovSourceHint = value;
				OnPropertyChanged("showGovSourceHint");
			}
		}

		/// <summary>
		/// Mirrors the object built by rangeToObj in GetSelectionAndPosition and read by objToRange
		/// in OpenBookmark. It holds the data-key of the start and end containers' parent elements,
		/// the child-node index of each container within that parent, the character offsets and the
		/// selected text.
		/// </summary>
		private class TextJson
		{
			public string startKey;
			public string startTextIndex;
			public string endKey;
			public string endTextIndex;
			public string startOffset;
			public string endOffset;
			public string text;
		}

		/// <summary>
		/// Load is started without being awaited. When scrollToId is given, the back button is
		/// shown and NavigateTo polls until that load finishes.
		/// </summary>
		public WebPage(PageItem page, string scrollToId = null)
		{
			InitializeComponent();
			correctSafeArea = true;
			
			m_page = page;

			Load();
			if (!string.IsNullOrEmpty(scrollToId))
			{
				backVisible = true;
				NavigateTo(scrollToId);
			}

			BindingContext = this;

			// Runs 2.5 s later on the dispatcher. The hint shows only on first start on Android,
			// with the disclaimer setting on, the store flag off and the hint not dismissed
			// earlier.
			Dispatcher.DispatchAsync(async () =>
			{
				await Task.Delay(2500);
				showGovSourceHint = Prefs.IsFirstStart() &&
									ProjectSettings.showGovDisclaimer &&
									DeviceInfo.Platform ==  DevicePlatform.Android &&
									!ProjectSettings.isRuStore &&
									Prefs.govSourceHintShown == false;
			});

			if (page != null && page.id != null)
			{
				ApiManager.ReportEventWithJson?.Invoke("select_webpage", JsonConvert.SerializeObject(new
				{
					id = page.id,
					path = page.path
				}));
			}
		}

		public async void NavigateTo(string scrollToId)
		{
			if (!string.IsNullOrEmpty(scrollToId))
			{
				// Polls every 100 ms until Load has numbered the elements and set m_loaded.
				while(m_loaded == false)
				{
					await Task.Delay(100);
				}

				// Gives the element with this id a yellow background and centres it in the
				// viewport. If no element has that id, nothing changes.
				var jsCode = $@" 
					function test4() {{
						var arr = document.getElementById('{scrollToId}');
						if (arr != null)
						{{
							arr.style.backgroundColor='{UIExtensions.GetColor("Yellow").ToHex()}';
							arr.scrollIntoView({{behavior: 'auto', inline: 'center', block: 'center'}});
						}}
					}}

					test4();
				";
				
				// ClearJava joins the script into one line before it is evaluated.
				await web.EvaluateJavaScriptAsync(ClearJava(jsCode));
			}
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// The async checks run later through the dispatcher, so OnAppearing itself returns at
			// once.
			Dispatcher.Dispatch(OnAppearingAsync);
		}
		/// <summary>
		/// Stops overlapping appearances from showing the purchase, ad or hint prompts twice. The
		/// flag is cleared in finally, so an exception cannot leave it stuck.
		/// </summary>
		private bool m_appearingInProcess = false;
		private async void OnAppearingAsync()
		{
			if (m_appearingInProcess)
			{
				return;
			}
			m_appearingInProcess = true;

			try
			{
				// Free users are handled in one of two ways. If literature is a paid feature,
				// pages outside the regulations path are blocked. Otherwise non-free pages show an
				// interstitial ad.
				if (!Prefs.IsFullVersionOrPremium())
				{
					if (ProjectSettings.paidFeatures.Contains(PaidFeature.Literature))
					{
						var mockDataStore = DependencyService.Get<MockDataStore>();

						string regulations = mockDataStore.config.cfg.regulations;
						// Blocks only when no popup is open and the page is not alwaysFree. A null
						// regulations value blocks every such page. For example, regulations
						// "rules" with path "docs" and filename "rules_2.html" gives
						// "docs/rules_2.html", which contains "rules", so that page stays free.
						if (BasePopup.PopupStack.Count == 0 && (regulations == null || !(page.path + "/" + page.filename).Contains(regulations)) && !page.alwaysFree)
						{
							await Task.Delay(300);

							if (await DisplayAlert(localization.Locales.generic_free_version, localization.Locales.library_available_only_in_full_version, localization.Locales.generic_buy, localization.Locales.generic_cancel))
							{
								try
								{
									await new ShopPage(true).Show();
								}
								catch{}
							}

							// Checked again because the shop may have completed a purchase. If it
							// did not, the page is left: menu entry 5 when this page is the stack
							// root, a pop otherwise.
							if (!Prefs.IsFullVersionOrPremium())
							{
								if (Shell.Current.Navigation.NavigationStack.Count <= 1)
								{
									await MenuPage.rootPage.NavigateFromMenu(5, true, true);
								}
								else
								{
									await MainPage.PopAsync(true);
								}
							}
						}
					}
					else if (!page.alwaysFree)
					{
						// For pages opened normally, the rate-us prompt gets the first chance and
						// the ad shows only when it did not appear. Pages opened at a target id
						// (backVisible) go straight to the ad.
						if (!backVisible)
						{
							if (!await CheckToShowRateUs())
							{
								if (ApiManager.InterstitialAdsEvent != null)
								{
									await ApiManager.InterstitialAdsEvent();
								}
							}
						}
						else
						{
							if (ApiManager.InterstitialAdsEvent != null)
							{
								await ApiManager.InterstitialAdsEvent();
							}
						}
					}
				}
				else
				{
					// Full or premium users only get the rate-us check.
					CheckToShowRateUs();
				}
				
				// The rotate-screen hint is shown once and then recorded in preferences.
				if (!Prefs.documentsTipsShown)
				{
					MessagePage.ShowDialog(localization.Locales.library_horizontal_mode_hint_title, localization.Locales.library_horizontal_mode_hint_text, "rotate_screen.png");
					Prefs.documentsTipsShown = true;
				}
			}
			finally
			{
				m_appearingInProcess = false;
			}
		}


		/// <summary>
		/// position is the serialized TextJson of a bookmark, embedded directly into a JSON.parse
		/// literal in the script.
		/// </summary>
		public async void OpenBookmark(string position)
		{
			while (m_loaded == false)
			{
				await Task.Delay(100);
			}

			// Set before highlighting, because execCommand changes the DOM and later bookmark
			// captures must wait for a clean reload.
			m_dirty = true;

			var height = await web.EvaluateJavaScriptAsync(ClearJava("window.innerHeight"));
			// Continues only when window.innerHeight parses as a number and a position is present.
			if (float.TryParse(height, out float h) && !string.IsNullOrEmpty(position))
			{
				// objToRange finds the start and end elements by data-key, takes the text node at
				// the stored child index and applies the offsets. Keys match only when Load has
				// numbered the same document in the same order. designMode is turned on briefly so
				// that BackColor can paint the selection. The scroll places the range a quarter of
				// the viewport below the top, then the selection is cleared.
				var jsCode = $@" 
						function objToRange(rangeStr)
						{{
							var range = document.createRange();
							var start = document.body.querySelector('[data-key=""' + rangeStr.startKey + '""]');							
							range.setStart(document.body.querySelector('[data-key=""' + rangeStr.startKey + '""]').childNodes[rangeStr.startTextIndex], rangeStr.startOffset);
							range.setEnd(document.querySelector('[data-key=""' + rangeStr.endKey + '""]').childNodes[rangeStr.endTextIndex], rangeStr.endOffset);
							return range;
						}}

						function test() {{
							var r = JSON.parse('{position}');
							var sel = getSelection();
							sel.removeAllRanges();
							var range = objToRange(r);
							sel.addRange(range);

							document.designMode = 'on';
							document.execCommand('BackColor', false, '{UIExtensions.GetColor("Yellow").ToHex()}');
							document.designMode = 'off';

							window.scrollTo({{
							  top: sel.getRangeAt(0).getBoundingClientRect().top + window.scrollY - window.innerHeight * 0.25,
							  left: 0,
							  behavior: 'instant'
							}});

							sel.removeAllRanges();
						}}

						test();
					";

				await web.EvaluateJavaScriptAsync(ClearJava(jsCode));
			}
		}
		
		/// <summary>
		/// Drops the search state and reloads with the new size. Load keeps the current scroll
		/// offset.
		/// </summary>
		private void OnLiteratureFontSizeChanged(object sender, EventArgs e)
		{
			m_searchText = null;
			Load();
		}

		private bool m_loaded = false;
		private bool m_dirty = false;
		/// <summary>
		/// Captures pageYOffset only after a previous load, so a reload returns to the same spot;
		/// the first load starts at 0. Clearing m_loaded makes NavigateTo and OpenBookmark wait for
		/// this load.
		/// </summary>
		private async void Load()
		{
			var scrollPos = m_loaded ? await web.EvaluateJavaScriptAsync("window.pageYOffset") : "0";

			m_loaded = false;
			m_dirty = false;

			var source = new HtmlWebViewSource { Html = Inject(page.html, literatureFontSize) };
			web.Source = source;


			int timeout = 0;
			string ready = "none";


			// Each pass asks for readyState, waits 100 ms, then waits up to 250 ms for the answer.
			// Only unanswered passes add 350 to timeout, so three misses (350, 700, 1050 ≥ 1050)
			// end the loop. Answered passes repeat until "complete".
			while (ready != "complete")
			{
				var task = web.EvaluateJavaScriptAsync(ClearJava("document.readyState"));

				await Task.Delay(100);				

				if (task.Wait(250))
				{
					ready = task.Result;
				}
				else
				{
					timeout += 350;
					if (timeout >= (250 + 800))
					{
						break;
					}
				}
			}
			// iOS gets an extra 300 ms before the elements are numbered.
			if (DeviceInfo.Platform == DevicePlatform.iOS)
			{
				await Task.Delay(300);
			}

			// Numbers every element in document order as data-key 0, 1, 2 and so on. Saved
			// bookmarks store these keys. The scroll restores the offset captured above.
			var jsCode = $@"
				var key = 0;
				document.querySelectorAll('*').forEach(function(node) {{
					node.dataset.key = key++;
				}});

				window.scrollTo({{
					top: '{scrollPos}',
					left: 0,
					behavior: 'instant'
				}});
			";

			await web.EvaluateJavaScriptAsync(ClearJava(jsCode));
			m_loaded = true;
		}
		/// <summary>
		/// Removing the handler before adding it keeps a single subscription when the page is
		/// pushed again.
		/// </summary>
		public void OnPushed()
		{
			Prefs.onLiteratureFontSizeChanged -= OnLiteratureFontSizeChanged;
			Prefs.onLiteratureFontSizeChanged += OnLiteratureFontSizeChanged;
		}

		public void OnPopped()
		{
			Prefs.onLiteratureFontSizeChanged -= OnLiteratureFontSizeChanged;
		}

		/// <summary>
		/// Inserts a style block just before the first "&lt;/head". Without one, the HTML is
		/// returned unchanged and gets no theme colours or font size. The size is applied in pt to
		/// body, td, tr, p and span, and mark gets the same yellow used by search and bookmarks.
		/// </summary>
		private string Inject(string html, int fontSize)
		{
			int index = html.IndexOf("</head");

			if (index != -1)
			{
				string start = html.Substring(0, index);
				string end = html.Substring(index, html.Length - index);

				var injectionCode = $@" 
					<style type='text/css'>
					  body {{ -webkit-text-size-adjust: none; 
							font-family: Roboto, Sans-Serif;
							font-size:{fontSize}pt;
							background-color:{UIExtensions.GetColor("QuestionWindowColor").ToHex()};
							color:{UIExtensions.GetColor("TextMain").ToHex()};	
						}}
					  a {{ color:{UIExtensions.GetColor("BlueHighlight").ToHex()}; }}
					  mark {{ background-color:{UIExtensions.GetColor("Yellow").ToHex()}; color:{UIExtensions.GetColor("TextMain").ToHex()} }}
					  td {{ font-size:{fontSize}pt }}
					  tr {{ font-size:{fontSize}pt }}
					  p {{ font-size:{fontSize}pt }}
					  span {{ font-size:{fontSize}pt }}
					</style>" + end;

				return start + injectionCode;
			}
			
			return html;
		}

		private void HandleSearchButton(object sender, EventArgs e)
		{
			Dispatcher.Dispatch(async () =>
			{
				if (searchBar.Text != m_searchText)
				{
					m_searchIndex = 0;
					await ClearSearch();

					string jsCall = searchBar.Text;

					string text_raw = jsCall;
					// On iOS, characters outside an allowed set of letters, digits and common
					// punctuation are removed first.
					if (DeviceInfo.Platform == DevicePlatform.iOS)
					{
						Regex r1 = new Regex("[^a-zA-Z0-9а-яА-ЯёйЁЙ\"' .,\\-_*\\(\\)\\%\\#\\!\\?\\№]");
						text_raw = r1.Replace(jsCall, "");
					}

					// Every character other than Latin or Cyrillic letters, digits and spaces is
					// wrapped in a character class, so it matches literally in the JS RegExp. For
					// example, "a.b" becomes "a[\.]b".
					Regex r = new Regex("([^a-zA-Z0-9а-яА-ЯёйЁЙ ])");
					text_raw = r.Replace(text_raw, "[\\$1]");

					// Returning here also leaves m_searchText unchanged.
					if (string.IsNullOrEmpty(text_raw))
					{
						return;
					}

					m_dirty = true;

					var count = "";
					// The alternation matches, in order, a tag, comment or CDATA, the search term
					// (group 3) or an entity. Only group 3 matches are wrapped in mark, so markup
					// and entities are left intact. The last expression returns the mark count as
					// the script result.
					if (DeviceInfo.Platform == DevicePlatform.Android)
					{
						var java = $@"function search(e) {{
							if (e !== '')
							{{
								let s = document.body.innerHTML.replace(new RegExp(e, 'gium'), function(match, p1, p2, p3) {{
										return p3 ? '<mark>' + p3 + '</mark>' : match;
								}});

								document.body.innerHTML = s;
							}}
						}}

						search('(<)(script[^>]*>[^<]*(?:<(?!\\/script>)[^<]*)*<\\/script>|\\/?\\b[^<>]+>|!(?:--\\s*(?:(?:\\[if\\s*!IE\\]>\\s*-->)?[^-]*(?:-(?!->)-*[^-]*)*)--|\\[CDATA[^\\]]*(?:\\](?!\\]>)[^\\]]*)*\\]\\])>)|({text_raw})|(&[a-zA-Z]*?;)');

						document.querySelectorAll('mark').length;";

						count = await web.EvaluateJavaScriptAsync(ClearJava(java));
					}
					else
					{
						// Quotes and angle brackets are turned into entities to match how they
						// appear in innerHTML. The lookahead skips matches followed by ">" with no
						// "<" between, which keeps the search out of tag text.
						text_raw = text_raw.Replace("\"", "&quot;");
						text_raw = text_raw.Replace("'", "&apos;");
						text_raw = text_raw.Replace("<", "&lt;");
						text_raw = text_raw.Replace(">", "&gt;");

						var java = $@"function search(e) {{
									let searched = e;
									if (searched !== '')
									{{
										let text = document.body.innerHTML;
										let re = new RegExp(searched,'gium');
										let newText = text.replace(re, '<mark>$1</mark>');
										document.body.innerHTML = newText;
									}}
								}}

								search('({text_raw})(?![^<]*?>)');

								document.querySelectorAll('mark').length;";

						count = await web.EvaluateJavaScriptAsync(ClearJava(java));
					}

					// A fresh search starts at index 0, so any positive count scrolls to the first
					// mark. A zero count only refreshes the label.
					if (int.TryParse(count, out int c))
					{
						m_searchCount = c;

						if (m_searchIndex < m_searchCount)
						{
							HandleSearchNext(sender, e);
						}
						else
						{
							UpdateLabel();
						}
					}
					else
					{
						UpdateLabel();
					}
				}
				else
				{
					// The query is unchanged, so this steps to the next mark instead of searching
					// again.
					if (m_searchIndex < m_searchCount)
					{
						HandleSearchNext(sender, e);
					}
					else
					{
						UpdateLabel();
					}
				}

				m_searchText = searchBar.Text;
			});
		}
		/// <summary>
		/// Requires the menu root page to exist. On Android it is true only when the top page's
		/// WebView has focus; elsewhere it is true whenever the top page is a WebPage.
		/// </summary>
		public static bool IsControlFocused()
		{
			if (MenuPage.rootPage != null &&
				Shell.Current.Navigation != null &&
				Shell.Current.Navigation.NavigationStack != null &&
				Shell.Current.Navigation.NavigationStack.Last() != null)
			{
				if (DeviceInfo.Platform == DevicePlatform.Android)
				{
                    if (Shell.Current.Navigation.NavigationStack.Count <= 0)
                    {
                        return false;
                    }
					var web = (Shell.Current.Navigation.NavigationStack.Last() as WebPage)?.web;
					if (web != null && web.IsFocused == true)
					{
						return true;
					}
				}
				else
				{
                    if (Shell.Current.Navigation.NavigationStack.Count <= 0)
                    {
                        return false;
                    }
                    if (Shell.Current.Navigation.NavigationStack.Last() is WebPage page)
					{
						return true;
					}
				}
			}

			return false;
		}
		/// <summary>
		/// Copies the top page's selection, cut to 500 characters, with each two-character
		/// backslash-n sequence turned into a real newline.
		/// </summary>
		public static async void CopySelected()
		{
			if (Shell.Current.Navigation.NavigationStack.Count > 0 ) {
				if (Shell.Current.Navigation.NavigationStack.Last() is WebPage page)
				{
					var text = await page.GetSelection();
					if (text.Length > 500)
					{
						text = text.Substring(0, 500);
					}
                    text = text.Replace("\\n", "\n");
                    await Clipboard.SetTextAsync(text);
				}
			}
		}

		public static async void AddBookmark()
		{
            if (Shell.Current.Navigation.NavigationStack.Count <= 0)
            {
                return;
            }
            if (Shell.Current.Navigation.NavigationStack.Last() is WebPage web)
			{
				// Bookmarks are allowed for full or premium users, or when they are not a paid
				// feature.
				if (Prefs.IsFullVersionOrPremium() || !ProjectSettings.paidFeatures.Contains(PaidFeature.LiteratureSearchAndBookmarks))
				{
                    // A DOM changed by search marks or highlights would give keys and offsets that
                    // do not fit a clean load. So the user is offered a clear and reload instead.
                    if (web.m_dirty == true)
                    {
                        if (await MainPage.DisplayAlertStatic(null, localization.Locales.library_bookmarks_need_to_switch_to_reading, localization.Locales.library_bookmarks_need_to_switch_to_reading_button, localization.Locales.generic_cancel) == true)
                        {
                            await web.ClearMarksComplitely(false);
                            web.Load();
                        }
                    }
                    else
                    {
                        var x1 = await web.GetSelectionAndPosition();

						string range = x1;
						if (range == null)
						{
							MainPage.DisplayAlertStatic("Добавить закладку", localization.Locales.library_bookmarks_please_select_text_first, "OK");
						}
						else
						{
							TextJson t = null;
							try
							{
								// Undoes the quote escaping on the returned string before
								// deserializing. A parse failure shows the select-text message and
								// leaves t null.
								t = JsonConvert.DeserializeObject<TextJson>(range.Replace("\\\"", "\"").Replace("\\\\\"", "\\\""));
							}
							catch
							{
                                MainPage.DisplayAlertStatic("Добавить закладку", localization.Locales.library_bookmarks_please_select_text_first, "OK");
                            }

							// An empty startKey means the selection's parent element has no
							// data-key, for example a node created after numbering. All elements
							// are renumbered and the selection is read again.
							if (t != null && string.IsNullOrEmpty(t.startKey))
							{
								var s = await web.web.EvaluateJavaScriptAsync(web.ClearJava(@"
									var key = 0;
									document.querySelectorAll('*').forEach(function(node) {
										node.dataset.key = key++;
									});
								"));

								x1 = await web.GetSelectionAndPosition();
								range = x1;
								if (range == null)
								{
									MainPage.DisplayAlertStatic("Добавить закладку", localization.Locales.library_bookmarks_please_select_text_first, "OK");
									return;
								}
								else
								{
									try
									{
										var j = range.Replace("\\\"", "\"").Replace("\\\\\"", "\\\"");
										if (!string.IsNullOrEmpty(j))
										{
											t = JsonConvert.DeserializeObject<TextJson>(j);
										}
									}
									catch
									{
										MainPage.DisplayAlertStatic("Добавить закладку", localization.Locales.library_bookmarks_please_select_text_first, "OK");
										return;
									}
								}
							}
							if (t != null)
							{
								// The text is removed from the stored position so that range holds
								// only locating data. The text is saved separately: cut to 500
								// characters, backslash-n turned into newlines, backslash-t and
								// backslash-r removed.
								if (!string.IsNullOrEmpty(t.text))
								{
									var s = t.text;
									t.text = null;
									range = JsonConvert.SerializeObject(t);

									if (s.Length > 500)
									{
										s = s.Substring(0, 500);
									}

									s = s.Replace("\\n", "\n").Replace("\\t", null).Replace("\\r", null);  

									string newName = localization.Locales.library_bookmarks_default_name;
									// A null result means cancel. An empty result keeps the
									// default name.
									var x = await MainPage.DisplayPromptAsyncStatic(null, localization.Locales.generic_enter_name, "OK", localization.Locales.generic_cancel, newName, -1, Keyboard.Text, "");
									if (!string.IsNullOrEmpty(x))
									{
										newName = x;
									}
                                    // While a bookmark with the same text, position, page and name
                                    // exists, this shows an error and prompts again with the
                                    // current name. Cancelling exits without saving.
                                    while (x != null && Prefs.GetBookmarks(null).list.SingleOrDefault(x => x.text == s && x.position == range && x.pageId == web.page.id && x.name == newName) != null)
									{
                                        await MainPage.DisplayAlertStatic(localization.Locales.generic_error, localization.Locales.library_bookmarks_already_exists, "OK");
                                        x = await MainPage.DisplayPromptAsyncStatic(null, localization.Locales.generic_enter_name, "OK", localization.Locales.generic_cancel, null, -1, Keyboard.Text, newName);
										if (!string.IsNullOrEmpty(x))
										{
											newName = x;
										}
									}
									if (x != null)
									{
										Prefs.AddBookmark(web.page.id, range, newName, s);
										MainPage.DisplayAlertStatic(null, localization.Locales.library_bookmarks_successfully_saved, "OK");

										ApiManager.ReportEventWithJson?.Invoke("create_bookmark", JsonConvert.SerializeObject(new
										{
											id = web.page.id,
											path = web.page.path,
											name = newName,
											text = s
										}));
									}
								}
								else
								{
									MainPage.DisplayAlertStatic("Добавить закладку", localization.Locales.library_bookmarks_please_select_text_first, "OK");
								}
							}
						}
					}
				}
				else
				{
                    // Marks are cleared before the shop opens, so the page returns to its plain
                    // state.
                    if (await MainPage.DisplayAlertStatic(localization.Locales.generic_free_version, localization.Locales.library_bookmarks_only_available_in_full_version, localization.Locales.generic_buy, localization.Locales.generic_cancel))
					{
						try
						{
							await web.ClearMarksComplitely(false);
							await new ShopPage(true).Show();
						}
						catch { }
					}
				}
			}
		}

		/// <summary>
		/// Removes mark tags by string replacement over innerHTML, then clears the selection with
		/// whichever selection API the page offers.
		/// </summary>
		private async Task ClearSearch()
		{
			var jsCode = $@" 
				function clear() {{
					let text = document.body.innerHTML;
					let newText = text.replace(new RegExp('<mark>', 'g'), '').replace(new RegExp('</mark>', 'g'), '');
					document.body.innerHTML = newText;

					if (window.getSelection) 
					{{
						if (window.getSelection().empty) 
						{{  
							window.getSelection().empty();
						}} 
						else if (window.getSelection().removeAllRanges) 
						{{ 
							window.getSelection().removeAllRanges();
						}}
					}} else if (document.selection) 
					{{  
						if (document.selection.empty)
						{{
							document.selection.empty();
						}}
					}}
				}}

				clear();
			";

			await web.EvaluateJavaScriptAsync(ClearJava(jsCode));
		}	
		
		private async Task<string> GetSelection()
		{
			var jsCode = $@" 
				window.getSelection().toString();
			";
			
			var t = await web.EvaluateJavaScriptAsync(ClearJava(jsCode));

			return t;
		}

		/// <summary>
		/// Keys come from the parent node of each range container, so a container that is a text
		/// node resolves to its enclosing keyed element. startOffset is clamped to at least 0. The
		/// result is a JSON string of the TextJson shape.
		/// </summary>
		private async Task<string> GetSelectionAndPosition()
		{
			var jsCode = $@" 				
				var sed = document.getSelection();

				function rangeToObj(range) {{
				  return {{
					startKey: range.startContainer.parentNode.dataset.key,
					startTextIndex: Array.prototype.indexOf.call(range.startContainer.parentNode.childNodes, range.startContainer),
					endKey: range.endContainer.parentNode.dataset.key,
					endTextIndex: Array.prototype.indexOf.call(range.endContainer.parentNode.childNodes, range.endContainer),
					startOffset: range.startOffset > 0 ? range.startOffset : 0,
					endOffset: range.endOffset,
					text: sed.toString()
				  }}
				}}

				var range = sed.getRangeAt(0);
				JSON.stringify(rangeToObj(range), null, '');
			";

			var t = await web.EvaluateJavaScriptAsync(ClearJava(jsCode));

			return t;
		}

		/// <summary>
		/// Strips CR, LF and tabs and trims. Scripts passed here must therefore end statements with
		/// semicolons or braces, and must not use line comments.
		/// </summary>
		private string ClearJava(string java)
		{
			return java.Replace("\r", null).Replace("\n", null).Replace("\t", null).Trim();
		}
		/// <summary>
		/// Scrolls to mark m_searchIndex, shows index+1 in the label, then advances modulo the
		/// count. With 3 marks the index goes 0, 1, 2, 0 and the label shows 1/3, 2/3, 3/3. Callers
		/// run this only when index &lt; count, so the count is positive.
		/// </summary>
		private void HandleSearchNext(object sender, EventArgs e)
		{
			Dispatcher.Dispatch(async () =>
			{
				var jsCode = $@" 
					function test() {{
						var pickHighlights = document.querySelectorAll('mark');
						pickHighlights[{m_searchIndex}].scrollIntoView({{behavior: 'smooth', inline: 'center', block: 'center'}});
					}}

					test();
				";

				await web.EvaluateJavaScriptAsync(ClearJava(jsCode));

				UpdateLabel();
				m_searchIndex = (m_searchIndex + 1) % m_searchCount;
			});
		}

		private void HandleSearchCancel(object sender, EventArgs e)
		{
			Dispatcher.Dispatch(async () =>
			{
				await ClearMarksComplitely(true);
			});
		}

		/// <summary>
		/// Resets m_dirty and all search state before removing the marks. focus returns the cursor
		/// to the search bar when the user cancels the search.
		/// </summary>
		private async Task ClearMarksComplitely(bool focus)
		{
			m_dirty = false;
			searchBar.Text = null;
			m_searchText = null;
			UpdateLabel();

			await ClearSearch();

			if (focus == true)
			{
				searchBar.Focus();
			}
		}
		/// <summary>
		/// Shows the position as "(n/total)", "(0)" when nothing matched, or no count when no
		/// search text is set.
		/// </summary>
		private void UpdateLabel()
		{
			if (!string.IsNullOrEmpty(m_searchText))
			{
				if (m_searchCount == 0)
				{
					searchLabel.Text = localization.Locales.library_search_next + " (0)";
				}
				else
				{
					searchLabel.Text = localization.Locales.library_search_next + " (" + (m_searchIndex + 1).ToString() + "/" + m_searchCount.ToString() + ")";
				}
			}
			else
			{
				searchLabel.Text = localization.Locales.library_search_next;
			}
		}
		/// <summary>
		/// On the free version, search requires a purchase when it is a paid feature, and the bar
		/// stays hidden. Hiding the bar removes the marks, toggles IsEnabled off and on, and
		/// forgets the query.
		/// </summary>
		private void HandleSearchToolbar(object sender, EventArgs e)
		{
			Dispatcher.Dispatch(async () =>
			{
				if (!Prefs.IsFullVersionOrPremium() && ProjectSettings.paidFeatures.Contains(PaidFeature.LiteratureSearchAndBookmarks))
				{
                    if (await DisplayAlert(localization.Locales.generic_free_version, localization.Locales.search_restricted_on_free_version, localization.Locales.generic_buy, localization.Locales.generic_cancel))
					{
						try
						{
							await new ShopPage(true).Show();
						}
						catch { }
					}
					searchVisible = false;
					return;
				}
				searchVisible = !searchVisible;

				if (!searchVisible)
				{
					ClearSearch();
					searchBar.IsEnabled = false;
					searchBar.IsEnabled = true;
					m_searchText = null;
				}
				else
				{
					searchBar.Focus();
				}
			});
		}

		private void HandleNavigatingEvent(object sender, WebNavigatingEventArgs e)
		{
			if (e.NavigationEvent == WebNavigationEvent.Back)
			{
				e.Cancel = true;
			}
			else
			{
				if (e.Url.Contains("file:///"))
				{
					return;
				}

				if (e.Url.Contains("about:blank"))
				{
					e.Cancel = true;
					return;
				}

				if (e.NavigationEvent == WebNavigationEvent.NewPage)
				{
					
					if (DeviceInfo.Platform == DevicePlatform.Android || e.Url.StartsWith("http") || e.Url.StartsWith("mailto"))
					{
						e.Url.OpenURL();
						e.Cancel = true;
					}
				}
			}
		}

        /// <summary>
        /// Shows the full page title in an alert.
        /// </summary>
        protected override void HandleTitleClick(object sender, EventArgs e)
        {
			Dispatcher.Dispatch(() =>
			{
				DisplayAlert(localization.Locales.generic_library, Title, "OK");
			});
        }

        private void HandleBackButton(object sender, EventArgs e)
		{
			Dispatcher.Dispatch(() =>
			{
				MainPage.PopAsync(true);
			});
		}

		private void HandleAddToBookmark(object sender, EventArgs e)
		{
			Dispatcher.Dispatch(() =>
			{
				AddBookmark();
			});
		}

		/// <summary>
		/// Dismissal is saved in preferences so the hint stays hidden on later visits.
		/// </summary>
		private void HandleCloseHint(object sender, EventArgs e)
		{
			showGovSourceHint = false;
			Prefs.govSourceHintShown = true;
		}
		
		/// <summary>
		/// Opens the external source site in the browser and dismisses the hint for good.
		/// </summary>
		private void HandleGovSourceClick(object sender, EventArgs e)
		{
			"http://publication.pravo.gov.ru".OpenURL();
			showGovSourceHint = false;
			Prefs.govSourceHintShown = true;
		}
	}
}
