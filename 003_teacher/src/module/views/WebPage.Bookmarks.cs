/*
 * Backs a page that shows a literature item's HTML in a WebView and drives it through JavaScript
 * calls for scrolling, highlighting, copying and bookmarks. The constructor stores the PageItem,
 * builds the HTML and binds the page to itself so the searchVisible and backVisible properties
 * reach the XAML. The static helpers find the WebPage on top of the root page's Detail navigation
 * stack and act on it. NavigateTo and OpenBookmark poll until startWebLoaded is true before they
 * call scripts. AddBookmark stores a JSON position and a text excerpt through Prefs.
 */
using Acr.UserDialogs;
using FFImageLoading.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using teacher.module.Adapters;
using teacher.module.Extensions;
using teacher.module.Models;
using teacher.module.Services;
using teacher.Services;
using teacher.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

namespace teacher.module.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebPage : BaseContentPage
    {
        /// <summary>
        /// Zero-based position of the current search hit; with total it forms the "index+1/total"
        /// label in UpdateSearchResults.
        /// </summary>
        int index = 0;
        int total = 0;
        bool isSearchVisible = false;
        bool isBackVisible = false;
        /// <summary>
        /// Gate for every script call that waits on the page: NavigateTo and OpenBookmark poll this
        /// flag every 100 ms.
        /// </summary>
        bool startWebLoaded = false;
        /// <summary>
        /// Set by OpenBookmark; while it is true, AddBookmark refuses to add a bookmark.
        /// </summary>
        bool scrolling = false;

        /// <summary>
        /// Text of the active search; when null or empty, UpdateSearchResults shows a blank label.
        /// </summary>
        string prevText = null;

        public PageItem page { get; private set; }

        /// <summary>
        /// Raises a change notification so XAML bindings update, which works because BindingContext
        /// is this page.
        /// </summary>
        public bool searchVisible { 
            get => isSearchVisible; 
            set {
                isSearchVisible = value;
                OnPropertyChanged("searchVisible");
            }
        }

        public bool backVisible { 
            get => isBackVisible; 
            set {
                isBackVisible = value;
                OnPropertyChanged("backVisible");
            }
        }

        /// <summary>
        /// An optional scrollToId shows the back control and starts a fire-and-forget scroll to
        /// that element once the page has loaded.
        /// </summary>
        public WebPage(PageItem page, string scrollToId = null)
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasNavigationBar(this, false);

            this.page = page;
            SetHTML();
            
            this.BindingContext = this;

            // Subscribed here as well as in OnAppearing; OnAppearing removes the handler before
            // adding it, so it does not end up attached twice.
            Prefs.onLiteratureFontSizeChanged += Prefs_onLiteratureFontSizeChanged; ;
            
            if (!string.IsNullOrEmpty(scrollToId)) {
                backVisible = true;
                NavigateTo(scrollToId);
            }
        }

        /// <summary>
        /// Async void, so callers such as the constructor do not wait for it; it loops with no time
        /// limit until startWebLoaded is set.
        /// </summary>
        public async void NavigateTo(string scrollToId) {
            if (!string.IsNullOrEmpty(scrollToId)) {
                while (!startWebLoaded) {
                    await Task.Delay(100);
                }
                // Builds a call such as scrollToId("x12", "#FFFF00"), passing the id and the hex
                // form of the Yellow color.
                var js = "scrollToId(\"" + scrollToId + "\", \"" + HexColorExtensions.ToHex(UIExtensions.GetColor("Yellow")) + "\")";
                // CleanJS removes backslashes and bell characters and trims the script before it
                // runs.
                await webView.EvaluateJavaScriptAsync(CleanJS(js));
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Remove-then-add keeps exactly one subscription even if the page appears many times.
            Prefs.onLiteratureFontSizeChanged -= Prefs_onLiteratureFontSizeChanged;
            Prefs.onLiteratureFontSizeChanged += Prefs_onLiteratureFontSizeChanged;
            OnPageAppearing();
        }

        protected override void OnDisappearing()
        {
            Prefs.onLiteratureFontSizeChanged -= Prefs_onLiteratureFontSizeChanged;
            base.OnDisappearing();
        }

        /// <summary>
        /// Position is inserted into the script as raw text, and the scroll runs only when
        /// getScrollingElement() returns something that parses as a float.
        /// </summary>
        public async void OpenBookmark(string position) {
            while (!startWebLoaded) {
                await Task.Delay(100);
            }
            // Set before the scroll so AddBookmark, which checks this flag, will not run
            // meanwhile.
            scrolling = true;
            var result = await webView.EvaluateJavaScriptAsync(CleanJS("getScrollingElement()"));
            float y;
            if (float.TryParse(result, out y) && !string.IsNullOrEmpty(position)) {
                var js = "scrollToPosition(" + position + ", \"" + HexColorExtensions.ToHex(UIExtensions.GetColor("Yellow")) + "\")";
                await webView.EvaluateJavaScriptAsync(CleanJS(js));
            }
        }

        /// <summary>
        /// The finalizer also unsubscribes, in case OnDisappearing never ran.
        /// </summary>
        ~WebPage() {
            Prefs.onLiteratureFontSizeChanged -= Prefs_onLiteratureFontSizeChanged;
        }

        /// <summary>
        /// Clears the search text so the result label reads as having no active search, then
        /// rebuilds the HTML.
        /// </summary>
        void Prefs_onLiteratureFontSizeChanged(int obj)
        {
            prevText = null;
            SetHTML();
        }

        /// <summary>
        /// Inserts generated span markup just before the first "&lt;/body" in the text; if that tag
        /// is absent, the text comes back unchanged.
        /// </summary>
        string MarkTextWithWordId(string text, int wordId) {
            var body = "</body";
            var index = text.IndexOf(body);

            if (index != -1) {
                var firstPart = text.Substring(0, index);
                var secondPart = text.Substring(index, text.Length - index);
                return firstPart + "<span id=\"dict" + wordId + "\">[" 
                    + " style=\"background-color: " + HexColorExtensions.ToHex(UIExtensions.GetColor("Transparent"))
                    + " </span>])" + " [" 
                    + " style=\"background-color: " + HexColorExtensions.ToHex(UIExtensions.GetColor("Transparent"))
                    + " </span>])" + "[" 
                    + " style=\"background-color: " + HexColorExtensions.ToHex(UIExtensions.GetColor("Transparent"))
                    + " </span>])" + "[" 
                    + " style=\"background-color: " + HexColorExtensions.ToHex(UIExtensions.GetColor("Transparent"))
                    + " </span>])" + "[" 
                    + " style=\"background-color: " + HexColorExtensions.ToHex(UIExtensions.GetColor("Transparent"))
                    + " </span>]" + "[<span id=\"start" + wordId + "\">]" + "</span><span id=\"end" + wordId + "\">" 
                    + "[<span id=\"start" + wordId + "\">]" + "</span><span id=\"end" + wordId + "\">" 
                    + secondPart;
            }
            
            return text;
        }

        /// <summary>
        /// On Android this is true only when the top page is a WebPage whose webView has focus; on
        /// other platforms the top page merely has to be a WebPage.
        /// </summary>
        public static bool IsControlFocused() {
            if (Device.RuntimePlatform == Device.Android) {
                if (MenuPage.rootPage.Detail != null && MenuPage.rootPage.Detail.Navigation.NavigationStack.Count > 0) {
                    var webPage = MenuPage.rootPage.Detail.Navigation.NavigationStack.Last() as WebPage;
                    return webPage != null && webPage.webView != null && webPage.webView.IsFocused;
                }
                return false;
            }
            
            if (MenuPage.rootPage.Detail != null && MenuPage.rootPage.Detail.Navigation.NavigationStack.Count > 0) {
                return MenuPage.rootPage.Detail.Navigation.NavigationStack.Last() is WebPage;
            }

            return false;
        }

        /// <summary>
        /// Copies at most the first 500 characters of the selection, with double quotes removed, to
        /// the clipboard.
        /// </summary>
        public static async void CopySelected() {
            if (MenuPage.rootPage.Detail.Navigation.NavigationStack.Count > 0) {
                var webPage = MenuPage.rootPage.Detail.Navigation.NavigationStack.Last() as WebPage;
                if (webPage != null) {
                    var copiedText = await webPage.GetSelectedText();
                    if (copiedText.Length > 500) {
                        copiedText = copiedText.Substring(0, 500);
                    }
                    copiedText = copiedText.Replace("\"", "");
                    await Xamarin.Essentials.Clipboard.SetTextAsync(copiedText);
                }
            }
        }

        /// <summary>
        /// Flow: paid-feature gate, scrolling gate, read the current text position as JSON, prompt
        /// for a unique name, then save through Prefs.
        /// </summary>
        public static async void AddBookmark() {
            if (MenuPage.rootPage.Detail.Navigation.NavigationStack.Count > 0) {
                var navigationPage = MenuPage.rootPage.Detail.Navigation.NavigationStack.Last();
                var webPage = navigationPage as WebPage;
                if (webPage != null) {
                    // Without the full version, and when this feature is listed as paid, the user
                    // may go to UserPage instead; either way no bookmark is added.
                    if (!Prefs.IsFullVersion() && ProjectSettings.paidFeatures.Contains(PaidFeature.LiteratureSearchAndBookmarks)) {
                        if (await UserDialogs.Instance.ConfirmAsync("research-paid-feature", "missing-subscription-prompt-title", "missing-subscription-prompt-cancelbutton", "missing-subscription-prompt-okbutton")) {
                            try {
                                await webPage.CloseSearchControl(false);
                                await MenuPage.rootPage.Detail.Navigation.PushModalAsync(new NavigationPage(new UserPage()));
                            } catch {
                            }
                        }
                        return;
                    }

                    // A scroll started by OpenBookmark blocks adding; confirming closes search and
                    // reloads the HTML.
                    if (webPage.scrolling) {
                        if (await UserDialogs.Instance.ConfirmAsync("wait-for-scrolling", null, "go-back", "stay-here")) {
                            await webPage.CloseSearchControl(false);
                            webPage.SetHTML();
                        }
                        return;
                    }

                    var js = await webPage.GetJSToFindCurrentText();
                    if (js == null) {
                        UserDialogs.Instance.Alert("add-bookmark-error");
                        return;
                    }

                    TextJson result = null;
                    try {
                        // The JSON's doubled-backslash n sequences become real newlines before it
                        // is parsed into TextJson; a parse failure shows an error.
                        result = JsonConvert.DeserializeObject<TextJson>(js.Replace("\\\\n", "\n").Replace("\\\\r", "\\\""));
                    } catch {
                        UserDialogs.Instance.Alert("add-bookmark-error");
                        return;
                    }

                    // An empty startKey means no position was found, so bookmark() runs in the
                    // page and the position is read and parsed once more.
                    if (string.IsNullOrEmpty(result.startKey)) {
                        await webPage.webView.EvaluateJavaScriptAsync(webPage.CleanJS("bookmark();"));
                        js = await webPage.GetJSToFindCurrentText();
                        if (js == null) {
                            UserDialogs.Instance.Alert("add-bookmark-error");
                            return;
                        }
                        try {
                            result = JsonConvert.DeserializeObject<TextJson>(js.Replace("\\\\n", "\n").Replace("\\\\r", "\\\""));
                        } catch {
                            UserDialogs.Instance.Alert("add-bookmark-error");
                            return;
                        }
                    }

                    if (string.IsNullOrEmpty(result.text)) {
                        UserDialogs.Instance.Alert("add-bookmark-error");
                        return;
                    }

                    var text = result.text;
                    // The text is removed before serializing, so the stored position JSON holds
                    // only location data and the excerpt is kept separately.
                    result.text = null;
                    js = JsonConvert.SerializeObject(result, Formatting.None);
                    if (text.Length > 500) {
                        text = text.Substring(0, 500);
                    }
                    // Double quotes become apostrophes and backslashes are dropped, so the
                    // 500-character excerpt carries none of either.
                    text = text.Replace("\"", "'").Replace("\\", "").Replace("\"", "");
                    var name = "add-bookmark-default-name";
                    
                    var promptResult = await UserDialogs.Instance.PromptAsync("add-bookmark-title", null, "add-bookmark-okbutton", "cancel", name, InputType.Name);
                    // A cancelled prompt or an empty entry keeps the default name; only Ok with a
                    // value replaces it.
                    if (promptResult != null && promptResult.Ok && !string.IsNullOrEmpty(promptResult.Value)) {
                        name = promptResult.Value;
                    }

                    // Asks again while the name matches an existing bookmark; Cancel ends the loop
                    // and nothing is saved.
                    while (promptResult != null && promptResult.Ok) {
                        var bookmark = Prefs.GetBookmarks().list.SingleOrDefault(e => e.name == name);
                        if (bookmark != null) {
                            await UserDialogs.Instance.AlertAsync("add-bookmark-name-taken");

                            promptResult = await UserDialogs.Instance.PromptAsync("add-bookmark-title", null, "add-bookmark-okbutton", "cancel", name, InputType.Name);
                            if (promptResult != null && promptResult.Ok && !string.IsNullOrEmpty(promptResult.Value)) {
                                name = promptResult.Value;
                            }
                            continue;
                        }
                        break;
                    }
                    
                    if (promptResult != null && promptResult.Ok) {
                        Prefs.AddBookmark(webPage.page.id, js, name, text);
                        UserDialogs.Instance.Alert("add-bookmark-success");
                        ApiManager.ReportEvent?.Invoke("AddBookmark-Add");
                    }
                }
            }
        }

        /// <summary>
        /// Removing every backslash also removes escape sequences inside the script strings.
        /// </summary>
        string CleanJS(string js) {
            return js.Replace("\a", "").Replace("\\", "").Trim();
        }

        /// <summary>
        /// With search text and total 5, index 2 shows "3/5"; total 0 shows the no-results key.
        /// </summary>
        void UpdateSearchResults() {
            if (!string.IsNullOrEmpty(prevText)) {
                if (total == 0) {
                    searchResultLabel.Text = "no-search-results";
                    return;
                }
                searchResultLabel.Text = string.Format("{0}/{1}", index + 1, total);
                return;
            }
            searchResultLabel.Text = "";
        }

        void OnMenuButtonClicked(object sender, System.EventArgs e)
        {
            MenuPage.rootPage.NavigateFromMenu(9);
        }

        void OnWebNavigating(object sender, WebNavigatingEventArgs e)
        {
            // Only new-page navigations are intercepted; on Android every such URL opens outside
            // the app, elsewhere only URLs starting with "http" (https included), and the WebView
            // navigation is cancelled.
            if (e.NavigationEvent == WebNavigationEvent.NewPage) {
                if (Device.RuntimePlatform == Device.Android || e.Url.StartsWith("http")) {
                    e.Url.OpenURL();
                    e.Cancel = true;
                }
            }
        }

        void OnTitleTapped(object sender, System.EventArgs e)
        {
            DisplayAlert("page-title", Title, "ok");
        }

        void WebViewBack(object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }
    }
}
