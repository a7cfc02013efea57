/*
 * Holds the app's remotely tunable settings as one shared AppConfig instance and refreshes it from
 * JSON fetched over HTTP. The static constructor restores the last saved copy, or a fresh default.
 * DownloadAppConfig then fetches through Get at most once every three hours, replaces current,
 * saves it with the fetch time and raises onChanged. Whatever the download's outcome, it ends by
 * calling LManager.CheckL.
 */
namespace teacher
{
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using module.Services;
using Newtonsoft.Json;
using Services;
using Xamarin.Essentials;

public class MenuLink
{
	public string name;
	public string link;
}

public class AppConfig
{
	public string scode;

	public string starterPackString;
	public string starterPackDesc;

	// Скидка
	public string discontString;
	public string discontButton;
	public string discontUrl;
	public int discontNextDaysMin = 2;
	public int discontNextDaysMax = 5;

	// Настройки рекламы
	public int interval = 12;
	public int interval_min = 8;
	public int interval_count = 30;
	public int vidint = 3;
	public int licint = 3;

	// Оценка приложения
	public string rateUsCaption = "Нравится?";
	public string rateUsQuestionOne = "Ставьте оценки вашему приложению, так мы сможем сделать его лучше!";
	public string rateUsQuestionTwo = "Спасибо за высокую оценку! Пожалуйста, оцените нас также на Google Market!";
	public string rateUsButtonYes = "Да, конечно!";
	public string rateUsButtonNo = "Нет, спасибо";
	public bool showRateUs = false;
	public bool freeRateUs = false;
	public int rateUsInterval = 3;

	public string disabled;
	public string message;

	public bool useFastBuy = false;

	public List<MenuLink> menuLinks = new List<MenuLink>();

	public static AppConfig current;
	public static event Action<AppConfig> onChanged;
	static HttpClient client;

	static AppConfig()
	{
		current = Prefs.Load<AppConfig>("appconfig", new AppConfig());
	}

	public static async Task<string> Get(string url)
	{
		if (client == null)
		{
			client = new HttpClient();
		}
		using (var requestMessage = new HttpRequestMessage(HttpMethod.Get, url))
		{
			System.Net.Http.HttpResponseMessage response;

			response = await client.SendAsync(requestMessage);

			var responseContent = await response.Content.ReadAsStringAsync();

			if (response.IsSuccessStatusCode)
			{
				return responseContent;
			}
			else
			{
				// A failed status surfaces as an exception whose message is the response body.
				throw new Exception(responseContent);
			}
		}
	}

	public static async void DownloadAppConfig()
	{
		try
		{
			var now = DateTime.Now;
			// With no saved time the default is three days back, so the first run always passes
			// the three-hour check.
			var ticks = Preferences.Get("last_appconfig_update",
				(DateTime.Now - new TimeSpan(3, 0, 0, 0)).Ticks);
			var lastupdate = new DateTime(ticks);
			// For example, a last fetch at 09:00 and now 11:30 gives 2.5 hours, so nothing is
			// fetched.
			if ((now - lastupdate).TotalHours >= 3)
			{
				// Fields absent from the JSON keep their initializer defaults, because
				// Newtonsoft.Json fills a newly constructed AppConfig.
				var newconfig = JsonConvert.DeserializeObject(
					await Get(MockDataStore.appConfigURL),
					typeof(AppConfig)) as AppConfig;
				if (newconfig != null)
				{
					current = newconfig;
					Prefs.Save(current, "appconfig");
					// The time is stored only on success, so a failed download or a null result is
					// retried on the next call.
					Preferences.Set("last_appconfig_update", now.Ticks);
					onChanged?.Invoke(current);
				}
			}
		}
		catch
		{
		}

		await LManager.CheckL(true);
	}
}
}
