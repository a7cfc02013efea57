using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using Newtonsoft.Json;
using teacher.module.Models;
using Plugin.InAppBilling;
using teacher.Services;
using Rg.Plugins.Popup.Services;
using Acr.UserDialogs;
using System.Globalization;

namespace teacher.module.Services
{
	public static class Prefs
	{
		public static event Action onDatabaseChanged;
		public static event Action onLearningInMenuChanged;
		public static event Action onShowLandingHintsChanged;
		public static event Action<string> onSessionChanged;
		public static event Action<int> onLiteratureFontSizeChanged;
		public static event Action<int> onMainFontSizeChanged;
		public static event Action<int> onSecondaryFontSizeChanged;
		public static event Action<string> onLastQuestionIdChanged;
		public static event Action onBookmarksChanged;
		public static event Action onColorThemeChanged;

		public static bool showLandingHints
		{
			get => Preferences.Get(nameof(showLandingHints), true);
			set
			{
				if (showLandingHints != value)
				{
					Preferences.Set(nameof(showLandingHints), value);
					onShowLandingHintsChanged?.Invoke();
				}
			}
		}
		public static int timeSpentInSec
		{
			get => Preferences.Get(nameof(timeSpentInSec), 0);
			set => Preferences.Set(nameof(timeSpentInSec), value);
		}
		public static int tapsSpent
		{
			get => Preferences.Get(nameof(tapsSpent), 0);
			set => Preferences.Set(nameof(tapsSpent), value);
		}
		public static int tapsSpentOnlyCarousel
		{
			get => Preferences.Get(nameof(tapsSpentOnlyCarousel), 0);
			set => Preferences.Set(nameof(tapsSpentOnlyCarousel), value);
		}
		public static int adsShowCount
		{
			get => Preferences.Get(nameof(adsShowCount), 0);
			set
			{
				// Stops counting once interval_count is reached, so adsInterval never goes below
				// interval_min because of a larger count.
				if (adsShowCount != value && value <= AppConfig.current.interval_count)
				{
					Preferences.Set(nameof(adsShowCount), value);
				}
			}
		}
		public static float adsInterval
		{
			get
			{
				try
				{
					// Interpolates linearly from interval down to interval_min as adsShowCount
					// rises to interval_count. Example: interval 60, interval_min 20,
					// interval_count 4, two shows gives 60 - 40 * 2 / 4 = 40. With interval_count
					// zero or below the raw value is 0, which the clamp lifts to interval_min.
					return (float)Math.Clamp(AppConfig.current.interval_count > 0 ? (AppConfig.current.interval - (AppConfig.current.interval - AppConfig.current.interval_min) * (float)adsShowCount / AppConfig.current.interval_count) : 0, AppConfig.current.interval_min, AppConfig.current.interval);
				}
				catch
				{
					return AppConfig.current.interval_min;
				}
			}
		}

		public static bool atLeastOneSuccessExamPassed
		{
			get => Preferences.Get(nameof(atLeastOneSuccessExamPassed), false);
			set => Preferences.Set(nameof(atLeastOneSuccessExamPassed), value);
		}

		public static int literatureFontSize
		{
			get => Preferences.Get(nameof(literatureFontSize), Device.RuntimePlatform == Device.iOS ? 11 : 10);
			set
			{
				if (literatureFontSize != value)
				{
					Preferences.Set(nameof(literatureFontSize), value);
					onLiteratureFontSizeChanged?.Invoke(value);
				}
			}
		}
		public static int mainFontSize
		{
			get => Preferences.Get(nameof(mainFontSize), 16);
			set
			{
				if (mainFontSize != value)
				{
					Preferences.Set(nameof(mainFontSize), value);
					onMainFontSizeChanged?.Invoke(value);
				}
			}
		}
		public static int secondaryFontSize
		{
			get => Preferences.Get(nameof(secondaryFontSize), 14);
			set
			{
				if (secondaryFontSize != value)
				{
					Preferences.Set(nameof(secondaryFontSize), value);
					onSecondaryFontSizeChanged?.Invoke(value);
				}
			}
		}
		public static int imageSize
		{
			get => Preferences.Get(nameof(imageSize), 200);
			set
			{
				if (imageSize != value)
				{
					Preferences.Set(nameof(imageSize), value);
				}
			}
		}
		public static string lastQuestionId
		{
			// The key carries the database suffix, so each question database keeps its own
			// position.
			get => Preferences.Get(nameof(lastQuestionId) + GetDbSuffix(), string.Empty);
			set
			{
				if (lastQuestionId != value)
				{
					if (string.IsNullOrEmpty(value))
					{
						Preferences.Remove(nameof(lastQuestionId) + GetDbSuffix());
					}
					else
					{
						Preferences.Set(nameof(lastQuestionId) + GetDbSuffix(), value);
						// lastCategoryPreservedId is seeded once from the current lastCategoryId
						// and then written back on every non-empty set. This pins the category to
						// the one seen on the first non-empty set in this process.
						if (lastCategoryPreservedId == 0)
						{
							lastCategoryPreservedId = lastCategoryId;
						}
						lastCategoryId = lastCategoryPreservedId;
					}
				}
				// Fires even when the value is unchanged, so listeners are notified on every
				// assignment.
				onLastQuestionIdChanged?.Invoke(value);
			}
		}
		public static int lastCategoryId
		{
			get => Preferences.Get(nameof(lastCategoryId) + GetDbSuffix(), -1);
			set
			{
				if (lastCategoryId != value)
				{
					Preferences.Set(nameof(lastCategoryId) + GetDbSuffix(), value);
				}
			}
		}
		public static long lastMarathonId
		{
			get => Preferences.Get(nameof(lastMarathonId) + GetDbSuffix(), -1L);
			set
			{
				if (lastMarathonId != value)
				{
					Preferences.Set(nameof(lastMarathonId) + GetDbSuffix(), value);
				}
			}
		}
		public static int questionBlockSize
		{
			// Without a session the default block size is always returned and any stored size is
			// ignored. Setting a size still stores it for later.
			get => IsFullVersion() ? Preferences.Get(nameof(questionBlockSize), ProjectSettings.defaultBlockSize) : ProjectSettings.defaultBlockSize;
			set
			{
				if (questionBlockSize != value)
				{
					Preferences.Set(nameof(questionBlockSize), value);
				}
			}
		}
		public static int colorTheme
		{
			get => Preferences.Get(nameof(colorTheme), 0);
			set
			{
				if (colorTheme != value)
				{
					Preferences.Set(nameof(colorTheme), value);
					ApplyColorTheme();
					onColorThemeChanged?.Invoke();
				}
			}
		}
		public static void ApplyColorTheme()
		{
			// Values other than 0, 1 or 2 leave the current UserAppTheme unchanged.
			switch (colorTheme)
			{
				case 0:
					Application.Current.UserAppTheme = OSAppTheme.Unspecified;
					break;
				case 1:
					Application.Current.UserAppTheme = OSAppTheme.Light;
					break;
				case 2:
					Application.Current.UserAppTheme = OSAppTheme.Dark;
					break;
			}
		}
		public static bool filterHintShown
		{
			get => Preferences.Get(nameof(filterHintShown), false);
			set => Preferences.Set(nameof(filterHintShown), value);
		}
		public static bool documentsTipsShown
		{
			get => Preferences.Get(nameof(documentsTipsShown), false);
			set => Preferences.Set(nameof(documentsTipsShown), value);
		}
		public static bool carouselTipsShown
		{
			get => Preferences.Get(nameof(carouselTipsShown), false);
			set => Preferences.Set(nameof(carouselTipsShown), value);
		}
		public static bool marathonHintShown
		{
			get => Preferences.Get(nameof(marathonHintShown), false);
			set => Preferences.Set(nameof(marathonHintShown), value);
		}
		public static bool questionBlocksTipsShown
		{
			get => Preferences.Get(nameof(questionBlocksTipsShown), false);
			set => Preferences.Set(nameof(questionBlocksTipsShown), value);
		}

		/// <summary>
		/// Kept in memory only and reset to 0 on each launch, so lastQuestionId re-seeds it.
		/// </summary>
		public static int lastCategoryPreservedId = 0;

		public static async Task<AppPrice> GetAppPrice(string promo = null, bool force = false)
		{
			if (Device.RuntimePlatform == Device.Android)
            {
                try
                {
					var now = DateTime.Now;
					// With no stored timestamp the default is three days ago, so the first call
					// always passes the six-hour check and fetches.
					DateTime lastUpdateTime = new DateTime(Preferences.Get(nameof(lastUpdateTime), (DateTime.Now - new TimeSpan(3,0,0,0)).Ticks));
					// Reaches the server at most once per six hours unless force is set. Otherwise
					// the cached price below is used.
					if ((now - lastUpdateTime).TotalHours >= 6 || force)
                    {
                        string uri = promo == null ? ApiManager.GetPriceSingle : string.Format(ApiManager.GetPriceDouble, promo);
                        using (var requestMessage = new HttpRequestMessage(HttpMethod.Get, uri))
                        {
                            var response = await new HttpClient().SendAsync(requestMessage);
                            var res = await response.Content.ReadAsStringAsync();
                            if (response.IsSuccessStatusCode)
                            {
								// The body is a JSON string literal holding "price", or
								// "price:discount:mode" with colons as separators. The literal
								// "nil" means no price and returns null.
								string resultString = JsonConvert.DeserializeObject<string>(res.Trim());
								var results = resultString.Split(':');
								if (resultString == "nil" || results.Length == 0)
                                {
									return null;
                                }

								// Parsed with the invariant culture so the decimal point works
								// under any device locale. A price of zero or below leaves the
								// cache and its timestamp unchanged, so the next call retries.
								if (float.TryParse(results[0], NumberStyles.Any, CultureInfo.InvariantCulture,  out var newprice) && newprice > 0)
                                {
									Preferences.Set("defaultPrice", newprice);
									Preferences.Set(nameof(lastUpdateTime), now.Ticks);
									// Discount and mode are stored only when all three parts are
									// present. Otherwise a discount stored earlier stays in place.
									if (results.Length == 3 && float.TryParse(results[1], NumberStyles.Any, CultureInfo.InvariantCulture,  out var newdisc))
									{
										Preferences.Set("defaultDiscont",newdisc);
										Preferences.Set("crossDiscont",results[2]);
									}
								}
							}
						}
					}
					if (Preferences.ContainsKey("defaultPrice"))
					{
						var appPrice = new AppPrice();

						// The current culture is cloned before the decimal separator is forced to
						// ".", because CurrentCulture itself may be read-only. Other culture
						// settings are kept.
						var ci = (CultureInfo)CultureInfo.CurrentCulture.Clone();
						ci.NumberFormat.NumberDecimalSeparator = ".";

						var defPrice = Preferences.Get("defaultPrice", 0f);
						if (defPrice > 0)
                        {
							appPrice.basePrice = defPrice.ToString("0.##", ci);
							appPrice.pureBasePrice = defPrice;
						}
						var disc = Preferences.Get("defaultDiscont", 0f);
						var crossDisc = Preferences.Get("crossDiscont", "no");
						// Example with price 100 and discount 20: mode "all" gives 80 (a fixed
						// amount off), mode "percent" gives 100 * 80 / 100 = 80. Any other mode
						// leaves discontPrice unset.
						if (disc > 0)
						{
							if (crossDisc == "all")
							{
								appPrice.discontPrice = (defPrice - disc).ToString("0.##", ci);
							}
							else if (crossDisc == "percent")
							{
								appPrice.discontPrice = (defPrice * (100 - disc) / 100).ToString("0.##", ci);
							}
						}
						return appPrice;
					}
				}
				catch
                {
                }
                // Reached on any exception, and also when no price has ever been cached.
                return null;
            }
            else
            {
				// Prices on platforms other than Android come from the store through IAPManager,
				// with no caching here.
				var paidPrice = await IAPManager.GetPaidVersionPrice();
				return new AppPrice() { basePrice = paidPrice.localizedPrice, pureBasePrice = (float)paidPrice.purePrice };
			}
		}

		public static bool autoSelectRightAnswer
		{
			get => Preferences.Get(nameof(autoSelectRightAnswer), true);
			set => Preferences.Set(nameof(autoSelectRightAnswer), value);
		}
		public static bool autoScrollToCommentOrAnswer
		{
			get => Preferences.Get(nameof(autoScrollToCommentOrAnswer), true);
			set => Preferences.Set(nameof(autoScrollToCommentOrAnswer), value);
		}
		public static bool autoFindNext
        {
			get => Preferences.Get(nameof(autoFindNext), true);
			set => Preferences.Set(nameof(autoFindNext), value);
		}
		public static bool showLearningInMenu
		{
			get => Preferences.Get(nameof(showLearningInMenu), true);
			set
			{
				Preferences.Set(nameof(showLearningInMenu), value);
				onLearningInMenuChanged?.Invoke();
			}
		}
		public static bool scrollByVolumeButtons
        {
			get => Preferences.Get(nameof(scrollByVolumeButtons), true);
			set => Preferences.Set(nameof(scrollByVolumeButtons), value);
		}

		public static bool IsRateUsEnabled()
		{
			return Preferences.Get(nameof(IsRateUsEnabled), true);
		}

		public static void SetCategorySelected(QuestionTypeMask mask, bool val)
		{
			Preferences.Set(nameof(SetCategorySelected) + GetDbSuffixBookmarks() + ((int)mask).ToString(), val);
		}

		public static bool GetCategorySelected(QuestionTypeMask mask, bool defVal)
		{
			return Preferences.Get(nameof(SetCategorySelected) + GetDbSuffixBookmarks() + ((int)mask).ToString(), defVal);
		}

		public static void SetExamCategorySelected(QuestionTypeMask mask, bool val)
		{
			Preferences.Set(nameof(SetExamCategorySelected) + GetDbSuffixBookmarks() + ((int)mask).ToString(), val);
		}

		public static bool GetExamCategorySelected(QuestionTypeMask mask, bool defVal)
		{
			return Preferences.Get(nameof(SetExamCategorySelected) + GetDbSuffixBookmarks() + ((int)mask).ToString(), defVal);
		}

		/// <summary>
		/// Stores the object as JSON text under prefsKey, replacing any earlier value.
		/// </summary>
		public static void Save<T>(T data, string prefsKey) where T : class
		{
			Preferences.Set(prefsKey, JsonConvert.SerializeObject(data));
		}

		/// <summary>
		/// Returns defaultValue when the key is missing or its JSON cannot be parsed. A stored JSON
		/// "null" deserializes to null and is returned as is.
		/// </summary>
		public static T Load<T>(string prefsKey, T defaultValue) where T : class
		{
			T data;
			if (Preferences.ContainsKey(prefsKey))
			{
				try
				{
					data = JsonConvert.DeserializeObject<T>(Preferences.Get(prefsKey, string.Empty));
				}
				catch
				{
					data = defaultValue;
				}
			}
			else
			{
				return defaultValue;
			}
			return data;
		}
		
		/// <summary>
		/// The first call only records the current time, so the prompt first shows after
		/// rateUsInterval days. Each time it is due the timestamp is reset, even when the prompt is
		/// disabled.
		/// </summary>
		public static bool NeedToShowRateUs()
		{
			long nowTicks = DateTime.Now.Ticks;
			if (!Preferences.ContainsKey(nameof(NeedToShowRateUs)))
            {
				Preferences.Set(nameof(NeedToShowRateUs), nowTicks);
            }
			if (AppConfig.current.freeRateUs || IsFullVersion())
            {
				var lastTicks = Preferences.Get(nameof(NeedToShowRateUs), nowTicks);
				if ((DateTime.Now - new DateTime(lastTicks)).TotalDays >= AppConfig.current.rateUsInterval)
				{
					Preferences.Set(nameof(NeedToShowRateUs), nowTicks);
					return Preferences.Get(nameof(IsRateUsEnabled), true);
				}
			}
			return false;
		}

		public static void DisableRateUs()
		{
			Preferences.Set(nameof(IsRateUsEnabled), false);
		}
		public static bool useExamErrors
		{
			get => Preferences.Get(nameof(useExamErrors), true);
			set => Preferences.Set(nameof(useExamErrors), value);
		}
		public static bool showRightAnswerInExamErrors
		{
			get => Preferences.Get(nameof(showRightAnswerInExamErrors), true);
			set => Preferences.Set(nameof(showRightAnswerInExamErrors), value);
		}
		public static bool useFullCategories
		{
			get => Preferences.Get(nameof(useFullCategories), false);
			set => Preferences.Set(nameof(useFullCategories), value);
		}

		private static bool? firstStart = null;
		/// <summary>
		/// The first value is cached for the process, so repeated calls in one run give the same
		/// answer even though the flag is written to 1 every time.
		/// </summary>
		public static bool IsFirstStart()
		{
			var cnt = Preferences.Get(nameof(IsFirstStart), 0);
			if (!firstStart.HasValue)
            {
				firstStart = cnt == 0;
			}
			Preferences.Set(nameof(IsFirstStart), 1);
			Preferences.Set(nameof(IsFirstStart) + "lastStart", DateTime.Now.Ticks);
			return firstStart ?? (cnt == 0);
		}

		/// <summary>
		/// Removing each key before calling its getter makes the getter store a fresh value.
		/// GetStarterPackStartDate also creates the next date, so the second remove-and-get pair
		/// gives it a new random value.
		/// </summary>
		public static void ResetStarterPack()
		{
			Preferences.Remove(nameof(GetStarterPackStartDate));
			GetStarterPackStartDate();

			Preferences.Remove(nameof(GetNextStarterPackDate));
			GetNextStarterPackDate();
		}

		public static DateTime GetStarterPackStartDate()
		{
			// Stored as a string of ticks. A missing key stores the current time, and later calls
			// return that saved value.
			var date = long.Parse(Preferences.Get(nameof(GetStarterPackStartDate), DateTime.Now.Ticks.ToString()));
			Preferences.Set(nameof(GetStarterPackStartDate), date.ToString());
			GetNextStarterPackDate();
			return new DateTime(date);
		}
		public static DateTime GetNextStarterPackDate()
		{
			// Random.Next excludes its upper bound, so +1 makes discontNextDaysMax a possible
			// number of days.
			var nextDate = long.Parse(Preferences.Get(nameof(GetNextStarterPackDate), (DateTime.Now + new TimeSpan(new Random().Next(AppConfig.current.discontNextDaysMin, AppConfig.current.discontNextDaysMax + 1), 0,0,0)).Ticks.ToString()));
			Preferences.Set(nameof(GetNextStarterPackDate), nextDate.ToString());
			return new DateTime(nextDate);
		}
		
		public static DateTime GetStarterPackExpirationDate()
		{
			var startDate = GetStarterPackStartDate();
			// The offer ends at 23:59:59 on its start day. If fewer than two hours remain, the end
			// moves two hours later, for example 22:30 gives 01:59:59 the next day.
			var expiration = new DateTime(startDate.Year, startDate.Month, startDate.Day, 23, 59, 59);
			if ((expiration - DateTime.Now).TotalHours < 2)
				expiration += new TimeSpan(2, 0, 0);
			return expiration;
		}

		/// <summary>
		/// Returns true only on the first call ever, because a missing key reads as 1 and the call
		/// then writes 0.
		/// </summary>
		public static bool NeedToShowDbChangeInfo()
		{
			var cnt = Preferences.Get(nameof(NeedToShowDbChangeInfo), 1);
			Preferences.Set(nameof(NeedToShowDbChangeInfo), 0);
			return cnt == 1;
		}
		/// <summary>
		/// Returns true once for each version string, and marks that version as seen.
		/// </summary>
		public static bool GetAndSetPatchNotes(string version)
        {
			var cnt = Preferences.Get(nameof(GetAndSetPatchNotes) + version, 0);
			Preferences.Set(nameof(GetAndSetPatchNotes) + version, 1);
			return cnt == 0;
		}

		/// <summary>
		/// Any stored patch-notes key for a listed version means that version ran on this device.
		/// </summary>
		public static bool HasPreviousVersionsInstalled()
        {
			foreach (var appVers in ProjectSettings.IOS_LastPaidVersions)
            {
				if (Preferences.ContainsKey(nameof(GetAndSetPatchNotes) + appVers))
					return true;
			}
			return false;
		}

		public static int GetItemDone(QuestionItem item)
		{
			return Preferences.Get(nameof(GetItemDone) + item.id + GetDbSuffix(), 0);
		}

		public static bool randomizeAnswers
        {
			get => Preferences.Get(nameof(randomizeAnswers), 1) == 1 && !DependencyService.Get<MockDataStore>().config.cfg.HasTag("disableRandomAnswers");
			set => Preferences.Set(nameof(randomizeAnswers), value ? 1 : 0);
		}

        public static void AddBookmark(string id, string pos, string name, string text)
        {
			var bookmarks = Load(nameof(Bookmarks) + GetDbSuffixBookmarks(), new Bookmarks());
			bookmarks.list.Add(new Bookmark() { name = name, text = text, pageId = id, position = pos });
			SetBookmarks(bookmarks);
		}
		public static void SetBookmarks(Bookmarks bookmarks)
        {
			Save(bookmarks, nameof(Bookmarks) + GetDbSuffixBookmarks());
			onBookmarksChanged?.Invoke();
		}

		public static Bookmarks GetBookmarks()
        {
			return Load(nameof(Bookmarks) + GetDbSuffixBookmarks(), new Bookmarks());
		}

		public static void SetMarathonList(MarathonList m)
        {
			Save(m, nameof(MarathonList) + GetDbSuffixBookmarks());
		}
		public static MarathonList GetMarathonList()
        {
			return Load(nameof(MarathonList) + GetDbSuffixBookmarks(), new MarathonList());
		}

		public static void SetItemDone(QuestionItem item, int count)
		{
			Preferences.Set(nameof(GetItemDone) + item.id + GetDbSuffix(), count);
		}
		public static int GetItemErrors(QuestionItem item)
		{
			return Preferences.Get(nameof(GetItemErrors) + item.id + GetDbSuffix(), 0);
		}
		public static void SetItemErrors(QuestionItem item, int errors)
		{
			Preferences.Set(nameof(GetItemErrors) + item.id + GetDbSuffix(), errors);
		}
		public static int GetItemTries(QuestionItem item)
		{
			// The tries key is the errors name plus the tries name, so it cannot collide with the
			// plain errors key for the same id.
			return Preferences.Get(nameof(GetItemErrors) + nameof(GetItemTries) + item.id + GetDbSuffix(), 0);
		}
		public static void SetItemTries(QuestionItem item, int tries)
		{
			Preferences.Set(nameof(GetItemErrors) + nameof(GetItemTries) + item.id + GetDbSuffix(), tries);
		}

		public static int GetCacheVersion()
		{
			return Preferences.Get(nameof(GetCacheVersion), ProjectSettings.defaultDatabaseVersion);
		}
		public static void SetCacheVersion(int vers)
		{
			Preferences.Set(nameof(GetCacheVersion), vers);
		}
		
		/// <summary>
		/// Removes errors, tries and done counts for the item. Favourites and document-read flags
		/// are kept.
		/// </summary>
		public static void RemoveItem(QuestionItem item)
		{
			var suffix = item.id + GetDbSuffix();
			Preferences.Remove(nameof(GetItemErrors) + suffix);
			Preferences.Remove(nameof(GetItemErrors) + nameof(GetItemTries) + suffix);
			Preferences.Remove(nameof(GetItemDone) + suffix);
		}

		public static void ClearErrorsItem(QuestionItem item)
		{
			var suffix = item.id + GetDbSuffix();
			Preferences.Remove(nameof(GetItemErrors) + suffix);
		}
		public static void SetDocumentRead(PageItem page, bool val = true)
		{
			if (!string.IsNullOrEmpty(page.id))
				Preferences.Set(nameof(GetDocumentRead) + page.id, val);
		}

		public static bool GetDocumentRead(PageItem page)
		{
			return !string.IsNullOrEmpty(page.id) && Preferences.Get(nameof(GetDocumentRead) + page.id, false);
		}

		public static async Task ClearAll()
		{
			using (var progressBar = UserDialogs.Instance.Loading(Localize.current.ClearCashed, null, null, true, MaskType.Clear))
			{
				progressBar.Show();
				await Task.Delay(200);
				var items = (await DependencyService.Get<MockDataStore>().GetItemsAsync()).ToList();
				var cnt = items.Count();
				var index = 0;
				foreach (var item in items)
				{
					RemoveItem(item);
					// Updates progress once per 100 items and yields for 10 ms so the dialog can
					// redraw. At 250 items the last update shows 80%.
					if (index % 100 == 0)
					{
						progressBar.PercentComplete = (int)((float)index / cnt * 100);
						progressBar.Title = string.Format(Localize.current.AppSearching, progressBar.PercentComplete);
						await Task.Delay(10);
					}
					index++;
				}
				// Setting lastQuestionId to null removes its key instead of storing an empty
				// value.
				lastQuestionId = null;
				lastCategoryId = 0;
				lastMarathonId = 0;
				progressBar.Hide();
			}
		}

		public static async Task ClearFavorites()
		{
			using (var progressBar = UserDialogs.Instance.Loading(Localize.current.ClearCashed, null, null, true, MaskType.Clear))
			{
				progressBar.Show();
				await Task.Delay(200);
				var items = (await DependencyService.Get<MockDataStore>().GetItemsAsync()).ToList();
				var cnt = items.Count();
				var index = 0;
				foreach (var item in items)
				{
					SetItemFavorite(item, false);
					if (index % 100 == 0)
					{
						progressBar.PercentComplete = (int)((float)index / cnt * 100);
						progressBar.Title = string.Format(Localize.current.AppSearching, progressBar.PercentComplete);
						await Task.Delay(10);
					}
					index++;
				}
				progressBar.Hide();
			}
		}

		public static async Task ClearErrors()
		{
			using (var progressBar = UserDialogs.Instance.Loading(Localize.current.AppErrorsClear, null, null, true, MaskType.Clear))
			{
				progressBar.Show();
				await Task.Delay(200);
				var items = (await DependencyService.Get<MockDataStore>().GetItemsAsync()).ToList();
				var cnt = items.Count();
				var index = 0;
				foreach (var item in items)
				{
					ClearErrorsItem(item);
					if (index % 100 == 0)
					{
						progressBar.PercentComplete = (int)((float)index / cnt * 100);
						progressBar.Title = string.Format(Localize.current.AppSearching, progressBar.PercentComplete);
						await Task.Delay(10);
					}
					index++;
				}
				progressBar.Hide();
			}
		}

		public static bool GetItemFavorite(QuestionItem item)
		{
			return Preferences.Get("fav_" + item.id + GetDbSuffix(), false);
		}
		public static void SetItemFavorite(QuestionItem item, bool val)
		{
			// A cleared favourite removes the key instead of storing false, so the key exists only
			// for favourites.
			if (!val)
				Preferences.Remove("fav_" + item.id + GetDbSuffix());
			else
				Preferences.Set("fav_" + item.id + GetDbSuffix(), val);
		}

		public static bool GetTerms()
		{
			return Preferences.Get(nameof(SetTerms), 0) == 1;
		}
		public static void SetTerms(bool read)
		{
			Preferences.Set(nameof(SetTerms), read ? 1 : 0);
		}

		public static string GetL()
		{
			return Preferences.Get(nameof(GetL), null);
		}
		
		public static void SetL(string code)
		{
			// The postback runs only for a new non-empty code, and any exception from it is
			// ignored. The code is stored in either case, null included.
			if (!string.IsNullOrEmpty(code) && code != GetL())
			{
				try
				{
					ApiManager.ActivatedPostback?.Invoke(code);
				}
				catch
				{
				}
			}
			Preferences.Set(nameof(GetL), code);
		}
		public static string GetSession()
		{
			return Preferences.Get(nameof(GetSession), null);
		}

		public static void SetSession(string session)
		{
			Preferences.Set(nameof(GetSession), session);
			onSessionChanged?.Invoke(session);
		}

		/// <summary>
		/// Any non-empty stored session counts as the full version.
		/// </summary>
		public static bool IsFullVersion()
		{
			return !string.IsNullOrEmpty(GetSession());
		}

		public static string GetDbName()
		{
			return Preferences.Get(nameof(GetDbName), string.Empty);
		}

		public static void SetDbName(string s)
		{
			Preferences.Set(nameof(GetDbName), s);
			// Both events fire because per-database keys, bookmarks included, depend on the
			// selected database.
			onDatabaseChanged?.Invoke();
			onBookmarksChanged?.Invoke();
		}

		private static string GetDbSuffix()
		{
			// Strips the edition markers so variants of one database share progress keys. An empty
			// dbPrefsKey gives no suffix.
			var config = DependencyService.Get<MockDataStore>().config.cfg;
			if (!string.IsNullOrEmpty(config.dbPrefsKey))
				return config.dbPrefsKey.Replace("_more", null).Replace("_index", null).Replace("_full", null).Replace("_audio", null).Replace("_samples_", null);
			return string.Empty;
		}
		private static string GetDbSuffixBookmarks()
		{
			var config = DependencyService.Get<MockDataStore>().config.cfg;
			// These two audio keys use the unsuffixed bookmark and marathon keys, apart from the
			// other variants.
			if (!string.IsNullOrEmpty(config.dbPrefsKey) && config.dbPrefsKey != "ualegra_audio" && config.dbPrefsKey != "ukrainian_driving_exam_audio")
				return config.dbPrefsKey.Replace("_more", null).Replace("_index", null).Replace("_full", null).Replace("_audio", null).Replace("_samples_", null);
			return string.Empty;
		}
	}
}
