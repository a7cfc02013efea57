/*
 * Gathers the app's fixed identifiers, addresses, texts and feature lists in one static class.
 * Most values are expression properties recomputed on each read, so text such as menuAppName
 * follows the current year and version. The array properties hand out a new array each time, so a
 * caller changing one does not affect others. Only isRuStore, defaultBlockSize and freeTapsCount
 * are plain mutable fields, and the static constructor gives them their starting values before
 * first use.
 */
namespace Teacher
{
using System;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;

public static class ProjectSettings
{
	public static bool isRuStore;
	public static int defaultBlockSize;
	public static int freeTapsCount;

	public static string ANDROID_yandexMetricaAppId
	{
	 get { return "YANDEX_METRICA_APP_ID";}
	}

	public static string ANDROID_yandexAdsInterstitialId
	{
	 get { return "ANDROID_YANDEX_ADS_INTERSTITIAL_ID";}
	}

	public static string ANDROID_yandexAdsVideoId
	{
	 get { return "ANDROID_YANDEX_ADS_VIDEO_ID";}
	}

	public static string ANDROID_yandexAdsStartupId
	{
	 get { return "ANDROID_YANDEX_ADS_STARTUP_ID";}
	}

	public static string IOS_yandexMetricaAppId
	{
	 get { return "YANDEX_METRICA_APP_ID";}
	}

	public static string IOS_yandexAdsInterstitialId
	{
	 get { return "IOS_YANDEX_ADS_INTERSTITIAL_ID";}
	}

	public static string IOS_yandexAdsVideoId
	{
	 get { return "IOS_YANDEX_ADS_VIDEO_ID";}
	}

	public static string[] IOS_LastPaidVersions {
		// Each read returns a new array of version strings, ordered newest first.
		get { return new[] { "2.0.2", "2.0.1", "2.0.0", "1.6.0", "1.5.0", "1.4.0", "1.3.0", "1.2.1", "1.2.0" }; }
	}

	public static int IOS_LastPaidVersionCode {
		get { return 50; }
	}

	public static string SKU_NoAds
	{
		get { return "no_ads_1828479_3";}
	}

	public static string SKU_Premium
	{
		get { return "SKU_PREMIUM";}
	}

	public static string menuAppName => $"Pellera © {DateTime.Now.Year}\n{VersionTracking.CurrentVersion}";
	public static string menuBuyCategory => "no_ads_video";
	/// <summary>
	/// Android shows the full-pass label, and every other platform, iOS included, gets the second
	/// text.
	/// </summary>
	public static string menuBuyButton => DeviceInfo.Platform == DevicePlatform.Android ? "Полный pass (включая историю)" : "Отвязать";

	public static int oldAppSiteCode => 150;
	public static int newAppSiteCode => 13;
	/// <summary>
	/// The app's code on the shop site (orders, prices, licences).
	/// </summary>
	public static int appSiteCode => newAppSiteCode;

	/// <summary>
	/// The learning site with accounts, sync and Premium; getSitePunyDecoded is its address with
	/// the host in Unicode, as shown to the user.
	/// </summary>
	public static string syncSiteUrl => "https://learn.maker.example";
	/// <summary>
	/// Parses the address twice and swaps its host for the Unicode form from IdnMapping; an
	/// ASCII-only host comes back unchanged, so the result then equals syncSiteUrl.
	/// </summary>
	public static string getSitePunyDecoded => syncSiteUrl.Replace(new Uri(syncSiteUrl).Host, new System.Globalization.IdnMapping().GetUnicode(new Uri(syncSiteUrl).Host));
	public static int syncProtocolVersion => 1;

	/// <summary>
	/// Builds the file name from newAppSiteCode, so with 13 the archive is database_13.zip and the
	/// config below is config_13.json.
	/// </summary>
	public static string databaseURL => "https://raw.githubusercontent.com/cyvalin/app-settings/main/database_" + newAppSiteCode + ".zip";
	public static string appConfigURL => "https://raw.githubusercontent.com/cyvalin/app-settings/main/config_" + newAppSiteCode + ".json";

	public static string uniKey => "UNI_KEY";

	/// <summary>
	/// Built from the running app's package name, so each installed package points at its own store
	/// page.
	/// </summary>
	public static string androidMarketURL =>  "market://details?id=" + AppInfo.PackageName;
	public static string iosMarketURL =>  "itms-apps://itunes.apple.com/app/APP_STORE_ID";

	public static int defaultDatabaseVersion => 3;

	public static string bugReportDisclaimer => "Для подтверждения согласия " +
	                                            "на обработку ваших контактных данных и технических характеристик " +
	                                            "необходимо нажать на сообщение с бета-ключом во вкладке \"Сообщения\".";

	/// <summary>
	/// A new array per read; these two features are listed apart from the three in
	/// videoAdsFeatures.
	/// </summary>
	public static module.models.PaidFeature[] paidFeatures => new[]
	{
		module.models.PaidFeature.LiteratureSearchAndBookmarks,
		module.models.PaidFeature.MarathonByErrorsAndFavorites
	};

	public static module.models.PaidFeature[] videoAdsFeatures => new[]
	{
		module.models.PaidFeature.Errors,
		module.models.PaidFeature.Search,
		module.models.PaidFeature.Exam
	};

	/// <summary>
	/// Texts an app may set in place of the screens' own ones; null keeps the default text.
	/// </summary>
	public static string fullVersionAdvantages => null;
	public static string questionsDescription => null;

	/// <summary>
	/// The library shows the hint that its texts come from official sources.
	/// </summary>
	public static bool showGovDisclaimer => true;

	public static string patchNotes =>
		"- исправлены ошибки.\n"
		;

	/// <summary>
	/// Runs once before the first access to the class and sets the mutable fields; code elsewhere
	/// may overwrite them later.
	/// </summary>
	static ProjectSettings()
	{
		isRuStore = false;
		defaultBlockSize = 10;
		freeTapsCount = 30;
	}
}
}
