/*
 * Gates leaving the page on the user's version and paid features, and runs in-page text search by
 * evaluating JavaScript in the web view. Search state lives in fields shared by the methods below.
 * Search_Completed sets findCount and resets findIndex, FindNext moves through the matches, and
 * UpdateSliderCorrectlyAsync clears everything for a fresh query.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using teacher.module.Models;
using teacher.module.Services;
using teacher.module.Services.DB;
using teacher.Views;
using teacher.Resources;
using teacher.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.module.Views
{
    public partial class WebPage : BaseContentPage
	{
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
		/// Full versions get the rate prompt. With the Literature feature, users on a non-free page
		/// are asked to log in. Otherwise non-free pages show a rate prompt or an interstitial ad.
		/// </summary>
		async void back()
		{
			if (Prefs.IsFullVersion())
			{
				CheckToShowRateUs();
			}
			else if (ProjectSettings.paidFeatures.Contains(PaidFeature.Literature))
            {
				string excludesFolder = DependencyService.Get<MockDataStore>().config.cfg.regulations;

				// The prompt appears only when no modal is open, the test file's path lacks the
				// configured regulations folder and the page is not always free.
				if (Navigation.ModalStack.Count == 0 && !Path.Combine(page.path, "Tests", page.filename).Contains(excludesFolder) && !page.alwaysFree)
                {
					await Task.Delay(300);

					// Пригласим авторизоваться, чтоб учесть оплату
					bool answer = await DisplayAlert(Language.WARNING, Language.isAuthorised, Language.yes, Language.no);
					if (answer)
					{
						try
						{
							await Navigation.PushModalAsync(new NavigationPage(new UserPage()));
						}
						catch
						{
						}
					}
					// Polls every 250 ms until all modals close, so the version check below runs
					// after the user leaves UserPage.
					while (Navigation.ModalStack.Count > 0)
					{
						await Task.Delay(250);
					}
					// Still not full: go back if a page is below this one, else switch the root to
					// menu item 5.
					if (!Prefs.IsFullVersion())
					{
						if (Navigation.NavigationStack.Count > 1)
						{
							await Navigation.PopAsync();
						}
                        else
                        {
							await MenuPage.rootPage.NavigateFromMenu(5);
						}
					}
				}
			}
			else if (!page.alwaysFree)
            {
				if (backVisible == false)
				{
					// When backVisible is false, the ad shows only if the rate prompt did not.
					bool show = await CheckToShowRateUs();
					if (!show && ApiManager.InterstitialAdsEvent != null)
						await ApiManager.InterstitialAdsEvent?.Invoke();
				}
                else
                {
                    if (ApiManager.InterstitialAdsEvent != null)
                        await ApiManager.InterstitialAdsEvent?.Invoke();
                }
			}
		}

		async Task UpdateSliderCorrectlyAsync(bool focus)
        {
			// Clearing lastValue makes the next Search_Completed treat any text as a new query.
			isSizeChanged = false;
			searchBar.Text = null;
			lastValue = null;
			UpdateFindLabel();
			await UpdateBookmarksAsync();
			if (focus)
            {
				searchBar.Focus();
			}
		}
		public async Task<string> GetPagingCount()
        {
			string dataResult;
			const string js = "document.querySelector('.pageCount').textContent;";
			dataResult = await web.EvaluateJavaScriptAsync(WrapScript(js));
			return dataResult;
		}

		async Task GetPageCoordinates()
        {
			string js = "document.querySelector('input').value;";
			await web.EvaluateJavaScriptAsync(WrapScript(js));
		}

		async Task<string> GetFindCount()
        {
			string js = "document.querySelector('.textLayer').querySelectorAll('span').length;";
			string dataResult = await web.EvaluateJavaScriptAsync(WrapScript(js));
			return dataResult;
		}

		async void Search_Completed(object sender, EventArgs e)
		{
			// Repeating the same text steps to the next match without recounting.
			if (searchBar.Text != lastValue)
			{
				findIndex = 0;
				await UpdateBookmarksAsync();
				string search = new Regex("").Replace(searchBar.Text, "");
				search = search.Replace("", "").Replace("", "").Replace("", "").Replace("", "");
				if (string.IsNullOrEmpty(search))
				{
					// This early return skips the lastValue update at the end.
					return;
				}
				isSizeChanged = true;
				string js = "" + search + "";
				string dataResult = await web.EvaluateJavaScriptAsync(WrapScript(js));
				// If the result is not numeric, findCount keeps its old value and only the label
				// refreshes.
				if (int.TryParse(dataResult, out int count))
				{
					findCount = count;
					if (findIndex < findCount)
					{
						FindNext(sender, e);
					}
					else
					{
						UpdateFindLabel();
					}
				}
				else
				{
					UpdateFindLabel();
				}
			}
			else if (findIndex < findCount)
			{
				FindNext(sender, e);
			}
			else
			{
				UpdateFindLabel();
			}
			lastValue = searchBar.Text;
		}

		async void ResetSearch()
		{
			await UpdateSliderCorrectlyAsync(true);
		}

		async void FindNext(object sender, EventArgs e)
		{
			string js = "" + findIndex.ToString() + "";
			await web.EvaluateJavaScriptAsync(WrapScript(js));
			UpdateFindLabel();
			// Called only while findIndex < findCount, so findCount is at least 1. With three
			// matches, findIndex goes 0, 1, 2, 0.
			findIndex = (findIndex + 1) % findCount;
		}
	}
}
