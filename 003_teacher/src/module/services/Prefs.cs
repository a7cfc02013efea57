/*
 * Keeps the app's settings, learning progress, last position, prices and account state in the
 * platform Preferences store through one static class, and raises static events when some of these
 * values change. Progress, last position, bookmarks and marathons are stored under keys ending in
 * a suffix derived from the current database's dbPrefsKey, so each database keeps its own data.
 * The per-cfg getters and the sync setters let sync code read and write any database by its key.
 * Local edits set change flags and per-question changed marks, which sit with the sync state,
 * while the sync setters write without setting them. Prices come from the sync site on Android and
 * from the store through IapManager on other platforms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.views;
using Teacher.module.extensions;
using localization;
using System.Globalization;

namespace Teacher.module.services
{
	/// <summary>
	/// Besides the events, only firstStart, lastCategoryPreservedId, savedMainFontSizeChanged and
	/// premiumPriceCache live in memory; every property reads or writes Preferences on each access,
	/// so a getter always returns the latest stored value.
	/// </summary>
	public static class Prefs
	{
		// Events that carried a value pass it as the sender.
		public static event EventHandler onDatabaseChanged;
		public static event EventHandler onLearningInMenuChanged;
		public static event EventHandler onShowLandingHintsChanged;
		public static event EventHandler onSessionChanged;
		public static event EventHandler onLiteratureFontSizeChanged;
		public static event EventHandler onMainFontSizeChanged;
		public static event EventHandler onSecondaryFontSizeChanged;
		public static event EventHandler onLastQuestionIdChanged;
		public static event EventHandler onBookmarksChanged;
		public static event EventHandler onColorThemeChanged;
		public static event EventHandler onPremiumChanged;
		public static event EventHandler onShowOnlyAnswerChanded;

		public static bool showLandingHints
		{
			// Defaults to true until something is stored, so hints show on a fresh install.
			get => Preferences.Get(nameof(showLandingHints), true);
			set
			{
				// Compares with the stored value so the event fires only on a real change.
				if (showLandingHints != value)
				{
					Preferences.Set(nameof(showLandingHints), value);
					onShowLandingHintsChanged?.Invoke(null, EventArgs.Empty);
				}
			}
		}
		public static int timeSpentInSec
		{
			// GetTimeSpentInSec adds this stored total to the per-day seconds of DailyStats.
			get => Preferences.Get(nameof(timeSpentInSec), 0);
			set => Preferences.Set(nameof(timeSpentInSec), value);
		}
		public static int tapsSpent
		{
			// AddAnswerTapToStats raises this by one per answer; deprecatedTapsSpent subtracts the
			// per-day answer counts from it.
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
				// Values above interval_count are not stored, so the count stops at interval_count
				// and adsInterval then stays at interval_min.
				if (adsShowCount != value && value <= AppConfig.current.interval_count)
				{
					Preferences.Set(nameof(adsShowCount), value);
				}
			}
		}
		/// <summary>
		/// The offline notice shown when the free version has to load ads.
		/// </summary>
		public static string localization_free_version_needs_internet => Locales.generic_free_version_needs_internet;

		/// <summary>
		/// Called when an ad is closed: it was shown, but whether it was watched is not known.
		/// </summary>
		public static void AdsShownNotGuaranteed()
		{
			ApiManager.ReportEvent?.Invoke("ads_shown_not_guaranteed");
		}

		public static float adsInterval
		{
			get
			{
				try
				{
					// Shrinks the interval linearly from interval toward interval_min as
					// adsShowCount grows. Example with interval 60, interval_min 20,
					// interval_count 4 and adsShowCount 2: 60 - 40 * 2 / 4 = 40. With
					// interval_count 0 or less the value is 0, which the clamp lifts to
					// interval_min.
					return (float)Math.Clamp(AppConfig.current.interval_count > 0 ? (AppConfig.current.interval - (AppConfig.current.interval - AppConfig.current.interval_min) * (float)adsShowCount / AppConfig.current.interval_count) : 0, AppConfig.current.interval_min, AppConfig.current.interval);
				}
				catch
				{
					// Any exception, such as Math.Clamp's ArgumentException when interval_min
					// exceeds interval, gives interval_min.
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
			// The default is 11 on iOS and 10 on other platforms, used until a size is stored.
			get => Preferences.Get(nameof(literatureFontSize), DeviceInfo.Platform == DevicePlatform.iOS ? 11 : 10);
			set
			{
				if (literatureFontSize != value)
				{
					Preferences.Set(nameof(literatureFontSize), value);
					onLiteratureFontSizeChanged?.Invoke(value, EventArgs.Empty);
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
					onMainFontSizeChanged?.Invoke(value, EventArgs.Empty);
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
					onSecondaryFontSizeChanged?.Invoke(value, EventArgs.Empty);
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
			// Stored per database; empty string when nothing is stored.
			get => Preferences.Get(nameof(lastQuestionId) + GetDbSuffix(), string.Empty);
			set
			{
				if (lastQuestionId != value)
				{
					// A null or empty value removes the key, so the getter then returns an empty
					// string.
					if (string.IsNullOrEmpty(value))
					{
						Preferences.Remove(nameof(lastQuestionId) + GetDbSuffix());
					}
					else
					{
						Preferences.Set(nameof(lastQuestionId) + GetDbSuffix(), value);
						// When lastCategoryPreservedId equals an empty BitSet, as it does after
						// each launch, it is first seeded from the stored lastCategoryId;
						// lastCategoryId is then set back to the preserved value, so storing a
						// question restores the category kept in memory.
						if (lastCategoryPreservedId == new BitSet())
						{
							lastCategoryPreservedId = lastCategoryId;
						}
						lastCategoryId = lastCategoryPreservedId;
					}
					// Clearing the question also marks the last position as changed.
					lastQuestionHaveChanges = true;
				}
				// Raised on every set, even when the value equals the stored one, with the value
				// as sender.
				onLastQuestionIdChanged?.Invoke(value, EventArgs.Empty);
			}
		}
		public static BitSet lastCategoryId
		{
			// An empty BitSet means no category.
			get => Load(nameof(lastCategoryId) + GetDbSuffix(), new BitSet());
			set
			{
				// Relies on BitSet's equality; a change is stored as JSON through Save and marks
				// the last position as changed.
				if (lastCategoryId != value)
				{
					Save(value, nameof(lastCategoryId) + GetDbSuffix());
					lastQuestionHaveChanges = true;
				}
			}
		}
		public static long lastMarathonId
		{
			// -1 when no marathon is stored for the current database.
			get => Preferences.Get(nameof(lastMarathonId) + GetDbSuffix(), -1L);
			set
			{
				if (lastMarathonId != value)
				{
					Preferences.Set(nameof(lastMarathonId) + GetDbSuffix(), value);
					lastQuestionHaveChanges = true;
				}
			}
		}
		public static int questionBlockSize
		{
			// The free version always gets defaultBlockSize; a stored size takes effect only while
			// IsFullVersion is true.
			get => IsFullVersion() ? Preferences.Get(nameof(questionBlockSize), ProjectSettings.defaultBlockSize) : ProjectSettings.defaultBlockSize;
			set
			{
				// The comparison goes through the getter, so in the free version storing
				// defaultBlockSize is skipped because the getter already returns it.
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
					// The theme is applied before the event, so handlers see the new UserAppTheme.
					Preferences.Set(nameof(colorTheme), value);
					ApplyColorTheme();
					onColorThemeChanged?.Invoke(null, EventArgs.Empty);
				}
			}
		}
		public static void ApplyColorTheme()
		{
			// 0 follows the system, 1 forces light, 2 forces dark; any other value leaves
			// UserAppTheme as it was.
			switch (colorTheme)
			{
				case 0:
					Application.Current.UserAppTheme = AppTheme.Unspecified;
					break;
				case 1:
					Application.Current.UserAppTheme = AppTheme.Light;
					break;
				case 2:
					Application.Current.UserAppTheme = AppTheme.Dark;
					break;
			}
		}

		/// <summary>
		/// While the app follows the system theme (colorTheme 0), a system theme change is passed
		/// on as onColorThemeChanged.
		/// </summary>
		public static void SubscribeToColorThemeChanged()
		{
			// Removing before adding keeps a single handler however many times this is called.
			Application.Current.RequestedThemeChanged -= HandleRequestedThemeChanged;
			Application.Current.RequestedThemeChanged += HandleRequestedThemeChanged;
		}
		private static void HandleRequestedThemeChanged(object sender, AppThemeChangedEventArgs e)
		{
			// With an explicit light or dark theme a system change does not alter the app, so no
			// event is raised.
			if (colorTheme == 0)
				onColorThemeChanged?.Invoke(null, EventArgs.Empty);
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
		/// Kept in memory only and empty on each launch, so lastQuestionId re-seeds it.
		/// </summary>
		public static BitSet lastCategoryPreservedId = new BitSet();

		public static async Task<AppPrice> GetAppPrice(string promo = null, bool force = false)
		{
			if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                try
                {
					var now = DateTime.Now;
					// With nothing stored, the last update defaults to three days ago, which is
					// past the six-hour limit, so the first call always fetches.
					DateTime lastUpdateTime = new DateTime(Preferences.Get(nameof(lastUpdateTime), (DateTime.Now - new TimeSpan(3,0,0,0)).Ticks));
					// Fetches at most once per six hours unless force is set; otherwise the cached
					// price is used.
					if ((now - lastUpdateTime).TotalHours >= 6 || force)
                    {
                        // A promo code selects the promo price endpoint, formatted with the code.
                        var uri = ClientExtensions.Redirect(promo == null ? ApiManager.GetPriceSingle : string.Format(ApiManager.GetPriceWithPromo, promo));
                        using (var requestMessage = new HttpRequestMessage(HttpMethod.Get, uri))
                        {
                            var response = await new HttpClient().SendAsync(requestMessage);
                            var res = await response.Content.ReadAsStringAsync();
                            if (response.IsSuccessStatusCode)
                            {
								// The body is a JSON string literal holding "price" or
								// "price:discount:mode".
								string resultString = JsonConvert.DeserializeObject<string>(res.Trim());
								var results = resultString.Split(':');
								// The text "nil" means no price and returns null without touching
								// the cache.
								if (resultString == "nil" || results.Length == 0)
                                {
									return null;
                                }

								// Only a positive price updates the cache and lastUpdateTime; a
								// bad or non-success response leaves the timestamp, so the next
								// call fetches again.
								if (float.TryParse(results[0], NumberStyles.Any, CultureInfo.InvariantCulture,  out var newprice) && newprice > 0)
                                {
									Preferences.Set("defaultPrice", newprice);
									Preferences.Set(nameof(lastUpdateTime), now.Ticks);
									// Discount and mode are stored only when all three parts are
									// present and the discount parses; otherwise the previously
									// stored discount stays.
									if (results.Length == 3 && float.TryParse(results[1], NumberStyles.Any, CultureInfo.InvariantCulture,  out var newdisc))
									{
										Preferences.Set("defaultDiscont",newdisc);
										Preferences.Set("crossDiscont",results[2]);
									}
								}
							}
						}
					}
					// Built from the stored values whether or not a fetch happened on this call;
					// no stored price gives null.
					if (Preferences.ContainsKey("defaultPrice"))
					{
						var appPrice = new AppPrice();

						// A copy of the current culture is used with '.' forced as the decimal
						// separator, leaving the shared culture unchanged.
						var ci = (CultureInfo)CultureInfo.CurrentCulture.Clone();
						ci.NumberFormat.NumberDecimalSeparator = ".";

						var defPrice = Preferences.Get("defaultPrice", 0f);
						if (defPrice > 0)
                        {
							// "0.##" keeps at most two decimals and drops trailing zeros: 9.5
							// prints as "9.5" and 10 as "10".
							appPrice.basePrice = defPrice.ToString("0.##", ci);
							appPrice.pureBasePrice = defPrice;
						}
						var disc = Preferences.Get("defaultDiscont", 0f);
						var crossDisc = Preferences.Get("crossDiscont", "no");
						if (disc > 0)
						{
							// Mode "all" subtracts the discount as an amount: price 10 and
							// discount 3 give "7". Mode "percent" takes a percentage: 10 * (100 -
							// 3) / 100 gives "9.7". Any other mode leaves discontPrice unset.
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
                // Reached after any exception, including a failed request, even when a price is
                // stored, and when no price was ever stored.
                return null;
            }
            else
            {
				// Prices on platforms other than Android come from the store through IapManager,
				// with no caching here. No store price gives null.
				var paidPrice = await IapManager.GetSKUPrice(ProjectSettings.SKU_NoAds);
				// basePrice is the store's localized text, while pureBasePrice holds the numeric
				// price.
				return paidPrice == null ? null : new AppPrice() { basePrice = paidPrice.storeLocalizedPrice, pureBasePrice = (float)paidPrice.price };
			}
		}
		public static Task<AppPrice> GetFullVersionPrice(string promo = null, bool force = false)
		{
			// Same result as GetAppPrice, with the same caching.
			return GetAppPrice(promo, force);
		}

		/// <summary>
		/// Holds at most two entries, one for owners and one for everyone else.
		/// </summary>
		private static readonly Dictionary<bool, AppPrice> premiumPriceCache = new Dictionary<bool, AppPrice>();
		/// <summary>
		/// The premium price for owners (isFullVersionOrPremium) or for everyone else, kept for the
		/// run until ResetPremiumPriceCache or force. Android asks the sync site, other platforms
		/// the store. Null when there is no price.
		/// </summary>
		public static async Task<AppPrice> GetPremiumPrice(bool isFullVersionOrPremium, bool force = false)
		{
			// force skips the cache and always asks again.
			if (!force && premiumPriceCache.TryGetValue(isFullVersionOrPremium, out var cached))
				return cached;
			AppPrice price = null;
			try
			{
				if (DeviceInfo.Platform == DevicePlatform.Android)
				{
					// The body is a JSON string literal, "price" or "price:discount:mode" as for
					// GetAppPrice; only the price is read.
					var res = await new HttpClient().GetStringAsync(ClientExtensions.Redirect(string.Format(ApiManager.GetPremiumPrice, isFullVersionOrPremium ? 1 : 0)));
					// Only the part before the first ':' is read; a null or unparsable body, or a
					// price of 0 or less, leaves price null.
					if (float.TryParse(JsonConvert.DeserializeObject<string>(res.Trim())?.Split(':')[0], NumberStyles.Any, CultureInfo.InvariantCulture, out var p) && p > 0)
						price = new AppPrice() { basePrice = p.ToString("0.##", CultureInfo.InvariantCulture), pureBasePrice = p };
				}
				else
				{
					var storePrice = await IapManager.GetSKUPrice(ProjectSettings.SKU_Premium);
					if (storePrice != null)
						price = new AppPrice() { basePrice = storePrice.storeLocalizedPrice, pureBasePrice = (float)storePrice.price };
				}
			}
			catch
			{
			}
			// Only a found price is cached, so a null result is asked for again on the next call.
			if (price != null)
				premiumPriceCache[isFullVersionOrPremium] = price;
			return price;
		}
		public static void ResetPremiumPriceCache()
		{
			premiumPriceCache.Clear();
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
				// Stores and raises the event on every set, even when the value is unchanged.
				Preferences.Set(nameof(showLearningInMenu), value);
				onLearningInMenuChanged?.Invoke(null, EventArgs.Empty);
			}
		}
		public static bool scrollByVolumeButtons
        {
			get => Preferences.Get(nameof(scrollByVolumeButtons), true);
			set => Preferences.Set(nameof(scrollByVolumeButtons), value);
		}

		public static bool IsRateUsEnabled()
		{
			// Stored under its own method name; DisableRateUs writes false there, and
			// NeedToShowRateUs reads the same key.
			return Preferences.Get(nameof(IsRateUsEnabled), true);
		}

		// A one-word mask prints as its number, so the keys stay those of the int masks.
		public static void SetCategorySelected(BitSet mask, bool val)
		{
			// The key joins the method name, the bookmarks suffix of the current database and the
			// mask text, so selections are kept per database.
			Preferences.Set(nameof(SetCategorySelected) + GetDbSuffixBookmarks() + mask.ToString(), val);
		}

		public static bool GetCategorySelected(BitSet mask, bool defVal = true)
		{
			// An unstored category counts as selected by default.
			return Preferences.Get(nameof(SetCategorySelected) + GetDbSuffixBookmarks() + mask.ToString(), defVal);
		}

		public static void SetExamCategorySelected(BitSet mask, bool val)
		{
			Preferences.Set(nameof(SetExamCategorySelected) + GetDbSuffixBookmarks() + mask.ToString(), val);
		}

		public static bool GetExamCategorySelected(BitSet mask, bool defVal)
		{
			return Preferences.Get(nameof(SetExamCategorySelected) + GetDbSuffixBookmarks() + mask.ToString(), defVal);
		}

		public static void Save<T>(T data, string prefsKey) where T : class
		{
			// Stores any class as JSON text; Load reads it back.
			Preferences.Set(prefsKey, JsonConvert.SerializeObject(data));
		}

		public static T Load<T>(string prefsKey, T defaultValue) where T : class
		{
			T data;
			// A missing key or text that fails to deserialize gives defaultValue.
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
		
		public static bool NeedToShowRateUs()
		{
			long nowTicks = DateTime.Now.Ticks;
			// The first call stores the current time, so the first prompt waits a full
			// rateUsInterval from then.
			if (!Preferences.ContainsKey(nameof(NeedToShowRateUs)))
            {
				Preferences.Set(nameof(NeedToShowRateUs), nowTicks);
            }
			// Only the full version, or a config with freeRateUs, can ever get true.
			if (AppConfig.current.freeRateUs || IsFullVersion())
            {
				var lastTicks = Preferences.Get(nameof(NeedToShowRateUs), nowTicks);
				// Example with rateUsInterval 7: eight days after the stored time the wait has
				// passed, the timer restarts, and the stored enable flag decides the result.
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

		/// <summary>
		/// Caches the first answer for the run, because the call below overwrites the stored
		/// marker.
		/// </summary>
		private static bool? firstStart = null;
		public static bool IsFirstStart()
		{
			// 0 means no earlier call has ever stored the marker.
			var cnt = Preferences.Get(nameof(IsFirstStart), 0);
			if (!firstStart.HasValue)
            {
				firstStart = cnt == 0;
			}
			Preferences.Set(nameof(IsFirstStart), 1);
			Preferences.Set(nameof(IsFirstStart) + "lastStart", DateTime.Now.Ticks);
			// Every call in the run where the first call saw 0 returns true; later runs return
			// false. Each call also records the start time.
			return firstStart ?? (cnt == 0);
		}

		public static void ResetStarterPack()
		{
			// Removing before each call makes the getter store a new value; the start date is done
			// first because its getter also calls GetNextStarterPackDate.
			Preferences.Remove(nameof(GetStarterPackStartDate));
			GetStarterPackStartDate();

			Preferences.Remove(nameof(GetNextStarterPackDate));
			GetNextStarterPackDate();
		}

		public static DateTime GetStarterPackStartDate()
		{
			// Stored as tick text; with nothing stored, the current time becomes the start date
			// and is written back below.
			var date = long.Parse(Preferences.Get(nameof(GetStarterPackStartDate), DateTime.Now.Ticks.ToString()));
			Preferences.Set(nameof(GetStarterPackStartDate), date.ToString());
			// Makes sure a next date exists whenever the start date is read.
			GetNextStarterPackDate();
			return new DateTime(date);
		}
		public static DateTime GetNextStarterPackDate()
		{
			// Random.Next excludes its upper bound, hence the +1: with min 3 and max 7 the next
			// date is 3 to 7 days from now. It is stored so later calls return the same date.
			var nextDate = long.Parse(Preferences.Get(nameof(GetNextStarterPackDate), (DateTime.Now + new TimeSpan(new Random().Next(AppConfig.current.discontNextDaysMin, AppConfig.current.discontNextDaysMax + 1), 0,0,0)).Ticks.ToString()));
			Preferences.Set(nameof(GetNextStarterPackDate), nextDate.ToString());
			return new DateTime(nextDate);
		}
		
		public static DateTime GetStarterPackExpirationDate()
		{
			var startDate = GetStarterPackStartDate();
			// Ends at 23:59:59 on the start date.
			var expiration = new DateTime(startDate.Year, startDate.Month, startDate.Day, 23, 59, 59);
			// Fewer than two hours left adds two hours once: a start today read at 22:30 gives
			// 01:59:59 the next day. A start date several days old still gives a past time.
			if ((expiration - DateTime.Now).TotalHours < 2)
				expiration += new TimeSpan(2, 0, 0);
			return expiration;
		}

		public static bool NeedToShowDbChangeInfo()
		{
			// Defaults to 1 and is set to 0 on every call, so only the first call ever returns
			// true.
			var cnt = Preferences.Get(nameof(NeedToShowDbChangeInfo), 1);
			Preferences.Set(nameof(NeedToShowDbChangeInfo), 0);
			return cnt == 1;
		}
		public static bool GetAndSetPatchNotes(string version)
        {
			// True on the first call for each version string, false after that.
			var cnt = Preferences.Get(nameof(GetAndSetPatchNotes) + version, 0);
			Preferences.Set(nameof(GetAndSetPatchNotes) + version, 1);
			return cnt == 0;
		}

		public static bool HasPreviousVersionsInstalled()
        {
			// A stored patch-notes marker for any listed version counts as an earlier install.
			foreach (var appVers in ProjectSettings.IOS_LastPaidVersions)
            {
				if (Preferences.ContainsKey(nameof(GetAndSetPatchNotes) + appVers))
					return true;
			}
			return false;
		}

		public static int GetItemDone(QuestionItem item)
		{
			// Per question and per database; 0 when nothing is stored.
			return Preferences.Get(nameof(GetItemDone) + item.id + GetDbSuffix(), 0);
		}

		public static bool randomizeAnswers
        {
			// Stored as 1 or 0; the current config can turn it off with the disableRandomAnswers
			// tag whatever is stored.
			get => Preferences.Get(nameof(randomizeAnswers), 1) == 1 && !DependencyService.Get<MockDataStore>().config.cfg.HasTag("disableRandomAnswers");
			set => Preferences.Set(nameof(randomizeAnswers), value ? 1 : 0);
		}

        public static void AddBookmark(string id, string pos, string name, string text)
        {
			// Loads, appends and stores the whole list, so duplicates are kept.
			var bookmarks = Load(nameof(Bookmarks) + GetDbSuffixBookmarks(), new Bookmarks());
			bookmarks.list.Add(new Bookmark() { name = name, text = text, pageId = id, position = pos });
			SetBookmarks(bookmarks);
		}
		public static void SetBookmarks(Bookmarks bookmarks)
        {
			Save(bookmarks, nameof(Bookmarks) + GetDbSuffixBookmarks());
			// Every local bookmark write marks bookmarks for sync and raises the event.
			bookmarksHaveChanges = true;
			onBookmarksChanged?.Invoke(null, EventArgs.Empty);
		}

		/// <summary>
		/// A null cfg means the current database.
		/// </summary>
		public static Bookmarks GetBookmarks(MockDataStore.ConfigurationItem cfg = null)
        {
			// GetDbPostFix resolves a null cfg to the current database, so both paths build the
			// same key.
			return Load(nameof(Bookmarks) + GetDbSuffixBookmarks(GetDbPostFix(cfg)), new Bookmarks());
		}

		public static void SetMarathonList(MarathonList m)
        {
			// Marks marathons for sync; Sync_SetMarathonList writes without marking.
			Save(m, nameof(MarathonList) + GetDbSuffixBookmarks());
			marathonsHaveChanges = true;
		}
		public static MarathonList GetMarathonList(MockDataStore.ConfigurationItem cfg = null)
        {
			return Load(nameof(MarathonList) + GetDbSuffixBookmarks(GetDbPostFix(cfg)), new MarathonList());
		}

		public static void SetItemDone(QuestionItem item, int count)
		{
			// Each item setter also marks the question as changed for sync.
			Preferences.Set(nameof(GetItemDone) + item.id + GetDbSuffix(), count);
			SetItemChanged(item);
		}
		public static int GetItemErrors(QuestionItem item)
		{
			return Preferences.Get(nameof(GetItemErrors) + item.id + GetDbSuffix(), 0);
		}
		public static void SetItemErrors(QuestionItem item, int errors)
		{
			Preferences.Set(nameof(GetItemErrors) + item.id + GetDbSuffix(), errors);
			SetItemChanged(item);
		}
		public static int GetItemTries(QuestionItem item)
		{
			// The tries key is the errors key name followed by the tries name;
			// GetPrefsKey_ItemTries builds the same key.
			return Preferences.Get(nameof(GetItemErrors) + nameof(GetItemTries) + item.id + GetDbSuffix(), 0);
		}
		public static void SetItemTries(QuestionItem item, int tries)
		{
			Preferences.Set(nameof(GetItemErrors) + nameof(GetItemTries) + item.id + GetDbSuffix(), tries);
			SetItemChanged(item);
		}

		public static int GetCacheVersion()
		{
			// Falls back to ProjectSettings.defaultDatabaseVersion until a version is stored.
			return Preferences.Get(nameof(GetCacheVersion), ProjectSettings.defaultDatabaseVersion);
		}
		public static void SetCacheVersion(int vers)
		{
			Preferences.Set(nameof(GetCacheVersion), vers);
		}
		
		public static void RemoveItem(QuestionItem item)
		{
			// Removes errors, tries and done counts but not the favorite flag, and marks the
			// question as changed.
			var suffix = item.id + GetDbSuffix();
			Preferences.Remove(nameof(GetItemErrors) + suffix);
			Preferences.Remove(nameof(GetItemErrors) + nameof(GetItemTries) + suffix);
			Preferences.Remove(nameof(GetItemDone) + suffix);
			SetItemChanged(item);
		}

		public static void ClearErrorsItem(QuestionItem item)
		{
			var suffix = item.id + GetDbSuffix();
			Preferences.Remove(nameof(GetItemErrors) + suffix);
			SetItemChanged(item);
		}
		public static void SetDocumentRead(PageItem page, bool val = true)
		{
			// Pages without an id are never stored, and GetDocumentRead returns false for them;
			// read state is not kept per database.
			if (!string.IsNullOrEmpty(page.id))
				Preferences.Set(nameof(GetDocumentRead) + page.id, val);
		}

		public static bool GetDocumentRead(PageItem page)
		{
			return !string.IsNullOrEmpty(page.id) && Preferences.Get(nameof(GetDocumentRead) + page.id, false);
		}

		public static async Task ClearAll(bool showProgress = true)
		{
			var progressBar = showProgress ? new PleaseWaitPopup(Locales.generic_please_wait) : null;
			// Show is not awaited, so the work below starts while the popup opens.
			_ = progressBar?.Show();
			try
			{
				// The short delay gives the popup time to appear before the loop.
				await Task.Delay(200);
				var items = (await DependencyService.Get<MockDataStore>().GetItemsAsync()).ToList();
				var cnt = items.Count();
				var index = 0;
				foreach (var item in items)
				{
					RemoveItem(item);
					// Every 100 items the progress text is updated and the loop yields briefly so
					// the UI can redraw.
					if (index % 100 == 0)
					{
						if (progressBar != null)
							progressBar.text = $"{Locales.generic_please_wait} {(int)((float)index / cnt * 100)}%";
						await Task.Delay(10);
					}
					index++;
				}
				// Reset through the property setters, so the change flags and the question event
				// fire as for a local edit.
				lastQuestionId = null;
				lastCategoryId = new BitSet();
				lastMarathonId = 0;
			}
			finally
			{
				// The popup closes even when loading or clearing throws.
				if (progressBar != null)
					await progressBar.Close();
			}
		}

		public static async Task ClearFavorites()
		{
			// Unlike ClearAll, the popup is always shown.
			var progressBar = new PleaseWaitPopup(Locales.generic_please_wait);
			_ = progressBar.Show();
			try
			{
				await Task.Delay(200);
				var items = (await DependencyService.Get<MockDataStore>().GetItemsAsync()).ToList();
				var cnt = items.Count();
				var index = 0;
				foreach (var item in items)
				{
					// Storing false removes the key, so each question is also marked as changed.
					SetItemFavorite(item, false);
					if (index % 100 == 0)
					{
						progressBar.text = $"{Locales.generic_please_wait} {(int)((float)index / cnt * 100)}%";
						await Task.Delay(10);
					}
					index++;
				}
			}
			finally
			{
				await progressBar.Close();
			}
		}

		public static async Task ClearErrors()
		{
			var progressBar = new PleaseWaitPopup(Locales.generic_please_wait);
			_ = progressBar.Show();
			try
			{
				await Task.Delay(200);
				var items = (await DependencyService.Get<MockDataStore>().GetItemsAsync()).ToList();
				var cnt = items.Count();
				var index = 0;
				foreach (var item in items)
				{
					// Clears only the error count, leaving tries and done counts.
					ClearErrorsItem(item);
					if (index % 100 == 0)
					{
						progressBar.text = $"{Locales.generic_please_wait} {(int)((float)index / cnt * 100)}%";
						await Task.Delay(10);
					}
					index++;
				}
			}
			finally
			{
				await progressBar.Close();
			}
		}

		public static bool GetItemFavorite(QuestionItem item)
		{
			// Missing keys read as false, which is how unfavorited questions are stored.
			return Preferences.Get("fav_" + item.id + GetDbSuffix(), false);
		}
		public static void SetItemFavorite(QuestionItem item, bool val)
		{
			// false removes the key instead of storing false.
			if (!val)
				Preferences.Remove("fav_" + item.id + GetDbSuffix());
			else
				Preferences.Set("fav_" + item.id + GetDbSuffix(), val);
			SetItemChanged(item);
		}

		public static bool GetTerms()
		{
			// Stored as 1 or 0 under the setter's name.
			return Preferences.Get(nameof(SetTerms), 0) == 1;
		}
		public static void SetTerms(bool read)
		{
			Preferences.Set(nameof(SetTerms), read ? 1 : 0);
		}

		public static string GetL()
		{
			// null until a code is stored.
			return Preferences.Get(nameof(GetL), null);
		}
		
		public static void SetL(string code)
		{
			// The postback runs only for a non-empty code that differs from the stored one; its
			// exceptions are swallowed.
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
			// Always stored, including null or empty.
			Preferences.Set(nameof(GetL), code);
		}
		public static string GetSession()
		{
			return Preferences.Get(nameof(GetSession), null);
		}

		public static void SetSession(string session)
		{
			Preferences.Set(nameof(GetSession), session);
			// The new session is the event's sender.
			onSessionChanged?.Invoke(session, EventArgs.Empty);
		}

		public static bool IsFullVersion()
		{
			// Any non-empty session counts as the full version.
			return !string.IsNullOrEmpty(GetSession());
		}

		public static string GetDbName()
		{
			return Preferences.Get(nameof(GetDbName), string.Empty);
		}

		public static void SetDbName(string s)
		{
			Preferences.Set(nameof(GetDbName), s);
			// Bookmark keys depend on the database, so the bookmarks event is raised too.
			onDatabaseChanged?.Invoke(null, EventArgs.Empty);
			onBookmarksChanged?.Invoke(null, EventArgs.Empty);
		}

		/// <summary>
		/// dbPrefsKey is a database's GetDbPostFix; null means the current database.
		/// </summary>
		private static string GetDbSuffix(string dbPrefsKey = null)
		{
			// Without a key the current database's key is used.
			dbPrefsKey ??= GetDbPostFix(null);
			if (!string.IsNullOrEmpty(dbPrefsKey))
				return dbPrefsKey.Replace("_more", null).Replace("_index", null).Replace("_full", null).Replace("_audio", null).Replace("_samples_", null);
			return string.Empty;
		}
		private static string GetDbSuffixBookmarks(string dbPrefsKey = null)
		{
			dbPrefsKey ??= GetDbPostFix(null);
			// Two listed keys give an empty suffix here, so their bookmarks and marathons share
			// the unsuffixed keys.
			if (!string.IsNullOrEmpty(dbPrefsKey) && dbPrefsKey != "ualegra_audio" && dbPrefsKey != "ukrainian_driving_exam_audio")
				return dbPrefsKey.Replace("_more", null).Replace("_index", null).Replace("_full", null).Replace("_audio", null).Replace("_samples_", null);
			return string.Empty;
		}

		public static bool showOnlyAnswers
		{
			// Kept per database with the last position, and synced with it.
			get => GetOnlyAnswers(null);
			set
			{
				// A change is stored per database, marks the last position as changed and raises
				// the event.
				if (showOnlyAnswers != value)
				{
					Preferences.Set(nameof(showOnlyAnswers) + GetDbSuffix(), value);
					lastQuestionHaveChanges = true;
					onShowOnlyAnswerChanded?.Invoke(null, EventArgs.Empty);
				}
			}
		}
		public static bool similarHintShown
		{
			get => Preferences.Get(nameof(similarHintShown), false);
			set => Preferences.Set(nameof(similarHintShown), value);
		}
		public static bool govSourceHintShown
		{
			get => Preferences.Get(nameof(govSourceHintShown), false);
			set => Preferences.Set(nameof(govSourceHintShown), value);
		}
		/// <summary>
		/// Block size of a marathon when questionBlockSize is -1 (no blocks).
		/// </summary>
		public const int marathonFixedBlockSize = 100;
		/// <summary>
		/// Set by the settings page when it stores the font sizes; kept for the run only.
		/// </summary>
		public static bool savedMainFontSizeChanged;

		public static void SetCachePatchNotes(string patchNotes)
		{
			// Stores the text under the setter's name.
			Preferences.Set(nameof(SetCachePatchNotes), patchNotes);
		}

		/// <summary>
		/// Restarts the rateUsInterval wait of NeedToShowRateUs.
		/// </summary>
		public static void OnRateUsDialogShown()
		{
			// Restarts the wait without touching the enable flag.
			Preferences.Set(nameof(NeedToShowRateUs), DateTime.Now.Ticks);
		}

		/// <summary>
		/// True while the current database has bookmarks to list.
		/// </summary>
		public static bool ShowBookmarks()
		{
			// Loads and deserializes the bookmarks on each call.
			return GetBookmarks().list.Count > 0;
		}
		public static string GetLocalizedPageTitle(PageItem page)
		{
			return page.shortName;
		}

		// Question lists of the current database.
		public static async Task<List<QuestionItem>> GetErrors()
		{
			// Loads every item and reads Preferences per item on each call.
			return (await DependencyService.Get<MockDataStore>().GetItemsAsync()).Where(x => GetItemErrors(x) > 0).ToList();
		}
		public static async Task<List<QuestionItem>> GetFavorites()
		{
			return (await DependencyService.Get<MockDataStore>().GetItemsAsync()).Where(x => GetItemFavorite(x)).ToList();
		}
		/// <summary>
		/// The questions not answered yet.
		/// </summary>
		public static async Task<List<QuestionItem>> GetQueue()
		{
			// A question counts as unanswered while its stored tries are 0.
			return (await DependencyService.Get<MockDataStore>().GetItemsAsync()).Where(x => GetItemTries(x) == 0).ToList();
		}

		/// <summary>
		/// Answer and time counters for one day.
		/// </summary>
		public class DailyStats
		{
			public int doneCount;
			public int errorCount;
			public int secondsSpent;
		}
		/// <summary>
		/// Keyed by the day's date (midnight).
		/// </summary>
		public static Dictionary<DateTime, DailyStats> GetDailyStats()
		{
			// The whole history is one JSON entry; each write loads and rewrites all of it.
			return Load(nameof(DailyStats), new Dictionary<DateTime, DailyStats>());
		}
		/// <summary>
		/// Counts one given answer, right (isAccept) or wrong, for today and in tapsSpent.
		/// </summary>
		public static void AddAnswerTapToStats(bool isAccept)
		{
			var stats = GetDailyStats();
			// DateTime.Today is local midnight, so answers and time are grouped by local day.
			if (!stats.TryGetValue(DateTime.Today, out var today))
				stats[DateTime.Today] = today = new DailyStats();
			if (isAccept)
				today.doneCount++;
			else
				today.errorCount++;
			Save(stats, nameof(DailyStats));
			// The total count goes up too, so deprecatedTapsSpent stays unchanged.
			tapsSpent++;
		}
		/// <summary>
		/// Adds time spent learning to today's stats.
		/// </summary>
		public static void AddTimeToStats(int seconds)
		{
			var stats = GetDailyStats();
			if (!stats.TryGetValue(DateTime.Today, out var today))
				stats[DateTime.Today] = today = new DailyStats();
			// Adds only to the per-day stats, not to timeSpentInSec.
			today.secondsSpent += seconds;
			Save(stats, nameof(DailyStats));
		}
		/// <summary>
		/// The totals that the daily stats do not hold: the stored time, and the answers counted
		/// in tapsSpent but not in any day.
		/// </summary>
		public static int deprecatedTimeSpentInSec => timeSpentInSec;
		/// <summary>
		/// Taps counted outside any day: 120 taps with 100 answers across the days give 20, and the
		/// result never drops below 0.
		/// </summary>
		public static int deprecatedTapsSpent => Math.Max(0, tapsSpent - GetDailyStats().Values.Sum(x => x.doneCount + x.errorCount));
		public static int GetTimeSpentInSec()
		{
			// Total time is the stored total plus every day's seconds.
			return deprecatedTimeSpentInSec + GetDailyStats().Values.Sum(x => x.secondsSpent);
		}
		public static int examFinished
		{
			get => Preferences.Get(nameof(examFinished), 0);
			set => Preferences.Set(nameof(examFinished), value);
		}
		public static int examPassed
		{
			get => Preferences.Get(nameof(examPassed), 0);
			set => Preferences.Set(nameof(examPassed), value);
		}

		// Account of the sync site (AccountService).
		public static string GetAuthEmail()
		{
			return Preferences.Get(nameof(GetAuthEmail), string.Empty);
		}
		public static string GetAuthToken()
		{
			return Preferences.Get(nameof(GetAuthToken), string.Empty);
		}
		public static string GetAuthName()
		{
			// Without stored account data the fixed default name is returned.
			return Preferences.Get(nameof(GetAuthName), "Гость");
		}
		public static string GetSchool()
		{
			return Preferences.Get(nameof(GetSchool), string.Empty);
		}
		public static void SetSchool(string school)
		{
			Preferences.Set(nameof(GetSchool), school);
		}
		/// <summary>
		/// Premium goes last, so onPremiumChanged fires after the other account values are stored.
		/// </summary>
		public static void SetAuthData(string email, string token, string name, string premiumExpires, string school)
		{
			Preferences.Set(nameof(GetAuthEmail), email);
			Preferences.Set(nameof(GetAuthToken), token);
			Preferences.Set(nameof(GetAuthName), name);
			SetSchool(school);
			SetAuthPremiumExpires(premiumExpires);
		}
		/// <summary>
		/// No premium reads as new DateTime().
		/// </summary>
		public static DateTime GetAuthPremiumExpires()
		{
			// No stored value gives tick 0, which IsPremiumActive treats as expired.
			return new DateTime(Preferences.Get(nameof(GetAuthPremiumExpires), 0L));
		}
		/// <summary>
		/// Takes the date as the sync site sends it; empty or unreadable means no premium.
		/// </summary>
		public static void SetAuthPremiumExpires(string premiumExpires)
		{
			// Parsed with the invariant culture; text that fails to parse stores 0, ending
			// premium.
			var ticks = DateTime.TryParse(premiumExpires, CultureInfo.InvariantCulture, DateTimeStyles.None, out var expires) ? expires.Ticks : 0L;
			// The event fires only when the stored ticks change.
			if (ticks != GetAuthPremiumExpires().Ticks)
			{
				Preferences.Set(nameof(GetAuthPremiumExpires), ticks);
				onPremiumChanged?.Invoke(null, EventArgs.Empty);
			}
		}
		public static bool IsPremiumActive()
		{
			// Compares with local time.
			return GetAuthPremiumExpires() > DateTime.Now;
		}
		public static bool IsFullVersionOrPremium()
		{
			// Either a session or unexpired premium counts.
			return IsFullVersion() || IsPremiumActive();
		}
		public static DateTime GetLoginLastDateTime()
		{
			// Tick 0 when no login was recorded.
			return new DateTime(Preferences.Get(nameof(GetLoginLastDateTime), 0L));
		}
		public static void SetLoginLastDateTime(DateTime time)
		{
			Preferences.Set(nameof(GetLoginLastDateTime), time.Ticks);
		}

		// Sync state (AccountService).
		public static int syncGeneration
		{
			get => Preferences.Get(nameof(syncGeneration), 0);
			set => Preferences.Set(nameof(syncGeneration), value);
		}
		public static int attemptsToSelectSyncModeCount
		{
			get => Preferences.Get(nameof(attemptsToSelectSyncModeCount), 0);
			set => Preferences.Set(nameof(attemptsToSelectSyncModeCount), value);
		}
		public static bool userSelectedSyncFromMeOrCloud
		{
			get => Preferences.Get(nameof(userSelectedSyncFromMeOrCloud), false);
			set => Preferences.Set(nameof(userSelectedSyncFromMeOrCloud), value);
		}
		/// <summary>
		/// Set when the last position (question, category, marathon, only-answers mode) changes here.
		/// </summary>
		public static bool lastQuestionHaveChanges
		{
			get => Preferences.Get(nameof(lastQuestionHaveChanges), false);
			set => Preferences.Set(nameof(lastQuestionHaveChanges), value);
		}
		public static bool bookmarksHaveChanges
		{
			get => Preferences.Get(nameof(bookmarksHaveChanges), false);
			set => Preferences.Set(nameof(bookmarksHaveChanges), value);
		}
		public static bool marathonsHaveChanges
		{
			get => Preferences.Get(nameof(marathonsHaveChanges), false);
			set => Preferences.Set(nameof(marathonsHaveChanges), value);
		}
		public static DateTime? GetSyncDatetime()
		{
			// null when no sync time is stored, so a stored 0 can be told apart from none.
			return Preferences.ContainsKey(nameof(GetSyncDatetime)) ? new DateTime(Preferences.Get(nameof(GetSyncDatetime), 0L)) : null;
		}
		public static void SetSyncDatetime(DateTime? time)
		{
			if (time == null)
				Preferences.Remove(nameof(GetSyncDatetime));
			else
				Preferences.Set(nameof(GetSyncDatetime), time.Value.Ticks);
		}
		public static string GetSyncDatetimeStr()
		{
			// Month names follow the current culture; a dash is shown when no sync time is stored.
			return GetSyncDatetime()?.ToString("dd MMM yyyy HH:mm") ?? "—";
		}

		/// <summary>
		/// The database's dbPrefsKey as the sync site knows it; a null cfg means the current
		/// database. The keys built from it strip it as GetDbSuffix does.
		/// </summary>
		public static string GetDbPostFix(MockDataStore.ConfigurationItem cfg)
		{
			// A config without dbPrefsKey gives an empty string, so its keys have no suffix.
			return (cfg ?? DependencyService.Get<MockDataStore>().config).cfg.dbPrefsKey ?? string.Empty;
		}
		/// <summary>
		/// Must build the same keys as GetItemDone, SetItemDone and RemoveItem; changing one format
		/// without the other splits local and synced progress.
		/// </summary>
		public static string GetPrefsKey_ItemDone(string dbPostFix, string id)
		{
			return nameof(GetItemDone) + id + GetDbSuffix(dbPostFix);
		}
		public static string GetPrefsKey_ItemErrors(string dbPostFix, string id)
		{
			return nameof(GetItemErrors) + id + GetDbSuffix(dbPostFix);
		}
		public static string GetPrefsKey_ItemTries(string dbPostFix, string id)
		{
			return nameof(GetItemErrors) + nameof(GetItemTries) + id + GetDbSuffix(dbPostFix);
		}
		public static string GetPrefsKey_ItemFavorite(string dbPostFix, string id)
		{
			return "fav_" + id + GetDbSuffix(dbPostFix);
		}
		/// <summary>
		/// Marks a question whose progress changed here; sync sends the marked questions and then
		/// removes their marks.
		/// </summary>
		public static string GetPrefsKey_ItemChanged(string dbPostFix, string id)
		{
			// Stored as true by each local item setter; GetItemChanged reads it.
			return nameof(GetItemChanged) + id + GetDbSuffix(dbPostFix);
		}
		public static string GetPrefsKey_ItemChanged(MockDataStore.ConfigurationItem cfg, string id)
		{
			return GetPrefsKey_ItemChanged(GetDbPostFix(cfg), id);
		}
		public static bool GetItemChanged(string id)
		{
			return GetItemChanged(null, id);
		}
		public static bool GetItemChanged(MockDataStore.ConfigurationItem cfg, string id)
		{
			return Preferences.Get(GetPrefsKey_ItemChanged(cfg, id), false);
		}
		private static void SetItemChanged(QuestionItem item)
		{
			// Always marks the question in the current database.
			Preferences.Set(GetPrefsKey_ItemChanged(GetDbPostFix(null), item.id), true);
		}
		public static int GetItemDone(MockDataStore.ConfigurationItem cfg, QuestionItem item)
		{
			return Preferences.Get(GetPrefsKey_ItemDone(GetDbPostFix(cfg), item.id), 0);
		}
		public static int GetItemErrors(MockDataStore.ConfigurationItem cfg, QuestionItem item)
		{
			return Preferences.Get(GetPrefsKey_ItemErrors(GetDbPostFix(cfg), item.id), 0);
		}
		public static int GetItemTries(MockDataStore.ConfigurationItem cfg, QuestionItem item)
		{
			return Preferences.Get(GetPrefsKey_ItemTries(GetDbPostFix(cfg), item.id), 0);
		}
		public static bool GetItemFavorite(MockDataStore.ConfigurationItem cfg, QuestionItem item)
		{
			return Preferences.Get(GetPrefsKey_ItemFavorite(GetDbPostFix(cfg), item.id), false);
		}
		public static BitSet GetLastCategoryId(MockDataStore.ConfigurationItem cfg)
		{
			// Reads another database's last position by the same keys the properties use.
			return Load(nameof(lastCategoryId) + GetDbSuffix(GetDbPostFix(cfg)), new BitSet());
		}
		public static long GetLastMarathonId(MockDataStore.ConfigurationItem cfg)
		{
			return Preferences.Get(nameof(lastMarathonId) + GetDbSuffix(GetDbPostFix(cfg)), -1L);
		}
		public static string GetLastQuestionId(MockDataStore.ConfigurationItem cfg)
		{
			return Preferences.Get(nameof(lastQuestionId) + GetDbSuffix(GetDbPostFix(cfg)), string.Empty);
		}
		public static bool GetOnlyAnswers(MockDataStore.ConfigurationItem cfg)
		{
			return Preferences.Get(nameof(showOnlyAnswers) + GetDbSuffix(GetDbPostFix(cfg)), false);
		}

		// What sync received, stored without marking it as a change to send back.
		public static void SetLastCategoryId(string dbPostFix, BitSet id)
		{
			// These sync setters set no change flags and raise no events, unlike the matching
			// properties.
			Save(id, nameof(lastCategoryId) + GetDbSuffix(dbPostFix));
		}
		public static void SetLastMarathonId(string dbPostFix, long? id)
		{
			// null stores -1, the getter's value for no marathon.
			Preferences.Set(nameof(lastMarathonId) + GetDbSuffix(dbPostFix), id ?? -1L);
		}
		public static void SetLastQuestionId(string dbPostFix, string id)
		{
			// Empty or null removes the key, as the lastQuestionId setter does.
			if (string.IsNullOrEmpty(id))
				Preferences.Remove(nameof(lastQuestionId) + GetDbSuffix(dbPostFix));
			else
				Preferences.Set(nameof(lastQuestionId) + GetDbSuffix(dbPostFix), id);
		}
		public static void SetOnlyAnswers(string dbPostFix, bool val)
		{
			Preferences.Set(nameof(showOnlyAnswers) + GetDbSuffix(dbPostFix), val);
		}
		public static void Sync_SetBookmarks(string dbPostFix, Bookmarks bookmarks)
		{
			Save(bookmarks, nameof(Bookmarks) + GetDbSuffixBookmarks(dbPostFix));
		}
		public static void Sync_SetMarathonList(string dbPostFix, MarathonList m)
		{
			Save(m, nameof(MarathonList) + GetDbSuffixBookmarks(dbPostFix));
		}
		/// <summary>
		/// Runs before sync writes the questions the site sent: removes the progress and the change
		/// marks of every question of every synced database that keep does not hold, so an empty
		/// keep clears them all.
		/// </summary>
		public static void ClearQuestionsForAllDatabases(Dictionary<string, AccountService.SyncResponseData> keep)
		{
			// Keys are gathered first and removed in one batch below.
			var keys = new List<string>();
			foreach (var cfg in DependencyService.Get<MockDataStore>().configList)
			{
				var db = GetDbPostFix(cfg);
				// Configs without a database key are skipped, so unsuffixed keys are never cleared
				// here.
				if (string.IsNullOrEmpty(db))
					continue;
				// keep must not be null. A database absent from keep, or sent without questions,
				// loses the progress of all its questions.
				keep.TryGetValue(db, out var kept);
				// Five keys go per question not kept: errors, tries, done, favorite and changed
				// mark.
				foreach (var item in cfg.items)
					if (kept?.questions == null || !kept.questions.ContainsKey(item.id))
						keys.AddRange(new[] { GetPrefsKey_ItemErrors(db, item.id), GetPrefsKey_ItemTries(db, item.id), GetPrefsKey_ItemDone(db, item.id), GetPrefsKey_ItemFavorite(db, item.id), GetPrefsKey_ItemChanged(db, item.id) });
			}
			// A registered batch remover handles all keys at once; otherwise each key is removed
			// one by one.
			if (ApiManager.PreferencesBatchRemove != null)
				ApiManager.PreferencesBatchRemove(keys, null);
			else
				keys.ForEach(Preferences.Remove);
		}
	}
}
