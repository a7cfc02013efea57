/*
 * Handles the search toggle and search submission for a page that renders HTML in a WebView.
 * Search_Clicked either gates search behind the paid version or toggles the search bar.
 * Entry_Completed reads the query from page script, reloads the HTML, polls until the page's find
 * script answers "found", then runs search(). searchVisible, searchPosition, webViewLoaded and
 * scrollRestored are shared with the rest of the partial class.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using teacher.module.Services;
using teacher.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using teacher.module.Models;
using Acr.UserDialogs;

namespace teacher.module.Views
{
    public partial class WebPage : BaseContentPage
    {
        async void Search_Clicked(object o, EventArgs e)
        {
            // The gate applies only when the app is not the full version and this feature is
            // listed as paid.
            if (!Prefs.IsFullVersion() && ProjectSettings.paidFeatures.Contains(PaidFeature.LiteratureSearchAndBookmarks))
            {
                // Only confirming navigates to UserPage; a navigation failure is ignored.
                if (await UserDialogs.Instance.ConfirmAsync("Search is available in paid version", "Attention", "OK", "Cancel", null))
                {
                    try
                    {
                        await Navigation.PushModalAsync(new NavigationPage(new UserPage()));
                    }
                    catch
                    {
                    }
                }
                // The search bar stays hidden whether the user confirms or cancels.
                searchVisible = false;
            }
            else
            {
                searchVisible = !searchVisible;
                if (!searchVisible)
                {
                    HideSearch();
                    entry.IsEnabled = false;
                    entry.IsEnabled = true;
                    // Clears the remembered position so the next search starts anew.
                    searchPosition = null;
                }else
                {
                    entry.Focus();
                }
            }
        }

        async void Entry_Completed(object sender, EventArgs e)
        {
            // Marks the view as not ready during the reload; it is set back to true only after
            // search() runs.
            webViewLoaded = false;
            scrollRestored = false;

            if (!Prefs.documentsTipsShown)
            {
                Prefs.documentsTipsShown = true;
                await MessagePage.Show("Tip", "Found fragments are highlighted in the text", "OK", true, 450);
            }

            // The query must be read now, because replacing Source below reloads the document.
            var text = await webView.EvaluateJavaScriptAsync("getSearchText()");

            //Set HTML
            var source = new HtmlWebViewSource
            {
                Html = BuildHtml(page.html, literatureFontSize)
            };

            webView.Source = source;

            int i = 0;
            var pos = "not found";
            // Each attempt is followed by a 100 ms wait. The loop gives up after 12 attempts, when
            // i passes 10, even without "found".
            while (pos != "found")
            {
                pos = await webView.EvaluateJavaScriptAsync(PrepareScript("find"));
                await System.Threading.Tasks.Task.Delay(100);
                if (i++ > 10)
                    break;
            }

            if (Device.RuntimePlatform == "iOS")
                await System.Threading.Tasks.Task.Delay(300);

            // Null becomes empty. Backslashes are escaped before quotes so the text fits a
            // single-quoted JS literal, e.g. it's becomes it\'s.
            var searchText = (text ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
            await webView.EvaluateJavaScriptAsync(PrepareScript("start=false; search('" + searchText + "')"));

            webViewLoaded = true;
        }
    }
}
