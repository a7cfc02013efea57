/*
 * Holds the remotely configured app settings and the URL manifest, plus the code that refreshes
 * both. The static constructor loads the last saved AppConfig from preferences into current, and
 * seeds manifest with built-in hosts. DownloadAppConfig first refreshes the manifest through
 * DownloadCoreManifest. At most once every three hours it then fetches a new AppConfig, stores it,
 * and raises onChanged. DownloadCoreManifest tries a primary manifest URL, then a mirror, and
 * leaves the existing manifest in place if both fail.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;
using Teacher.module.extensions;

namespace Teacher.module.services
{
    public class MenuLink
    {
        public string name;
        public string link;
        public string shortName;
    }

    public class UrlsManifest
    {
        public string site;
        public string data;
        public string email;
    }

    /// <summary>
    /// Newtonsoft creates these objects with the default constructor, so any field the JSON omits
    /// keeps the initializer value shown here (for example autoInterval 900).
    /// </summary>
    public class SyncConfig
    {
        public bool autoEnabled;
        public bool manualEnabled;
        public bool manualForceEnabled;
        public int autoInterval = 900;
        public bool showDesclaimer;
        public string disclaimer;
        public bool enabled;
        public int resumeMinInterval = 15;
        public bool autoCheckPremium = true;
        public int idleLogoutDays = 7;
        public int syncOutdateInDays = 3;
        public bool needToShowProtocolError = true;
        public bool validateReceipts = true;
        public bool sellPremium = true;
        public bool invitesEnabled = true;
    }

    /// <summary>
    /// Keys of AppConfig.customValues that the app reads (AppConfig.CM).
    /// </summary>
    public enum CustomValue
    {
        IosHowToBuyInRus
    }

    /// <summary>
    /// Deserialized from the config JSON; fields missing from the JSON keep their initializers. The
    /// rateUs strings default to the current localized texts at construction time.
    /// </summary>
    public class AppConfig
    {
        public SyncConfig sync = new SyncConfig();
        public string welcomeChatText;
        public string currentVersion;
        public string patchNotes;
        public string scode;
        public string starterPackString;
        public string starterPackDesc;
        public string discontString;
        public string discontBanner;
        public string discontButton;
        public string discontUrl;
        public int discontNextDaysMin = 2;
        public int discontNextDaysMax = 5;
        public int interval = 12;
        public int interval_min = 8;
        public int interval_count = 30;
        public int vidint = 3;
        public int licint = 3;
        public int vidmaxwait = 20;
        public int checkUpdateInterval = 5;
        public Dictionary<string, string> customValues = new Dictionary<string, string>();
        public bool showRateUs = false;
        public bool freeRateUs = false;
        public string rateUsCaption = localization.Locales.rateus_dialog_quick_question;
        public string rateUsQuestionOne = localization.Locales.rateus_dialog_how_app_to_you;
        public string rateUsQuestionTwo = localization.Locales.rateus_dialog_give_us_a_minute;
        public string rateUsButtonYes = localization.Locales.rateus_dialog_good;
        public string rateUsButtonNo = localization.Locales.rateus_dialog_not_all;
        public int rateUsInterval = 3;
        public List<MenuLink> menuLinks = new List<MenuLink>();
        public string disabled;
        public string message;
        public bool useFastBuy = false;
        public bool canUseActivationCodeAndroid;
        public bool canUseActivationCodeIos = false;

        /// <summary>
        /// Raised only after a newly downloaded config has replaced current and been saved.
        /// </summary>
        public static event Action<AppConfig> onChanged;

        /// <summary>
        /// Set when a stored config exists or a download succeeds; DownloadAppConfig uses it to
        /// decide whether to wait for network first.
        /// </summary>
        private static bool m_manifestFirstLoaded;
        /// <summary>
        /// Set once either manifest URL has been parsed; DownloadCoreManifest checks it when force
        /// is false.
        /// </summary>
        private static bool m_coreManifestFirstLoaded;

        public static AppConfig current;

        public static UrlsManifest manifest;

        /// <summary>
        /// Runs before the first use of any AppConfig static. current is never null afterwards,
        /// because Prefs.Load gets a fresh AppConfig as its default.
        /// </summary>
        static AppConfig()
        {
            m_manifestFirstLoaded = false;
            m_coreManifestFirstLoaded = false;
            manifest = new UrlsManifest()
            {
                data = "https://maker.example/data",
                site = "https://maker.example",
                email = "service@maker.example"
            };

            m_manifestFirstLoaded = Preferences.ContainsKey("appconfig");
            current = Prefs.Load<AppConfig>("appconfig", new AppConfig());
        }

        /// <summary>
        /// Looks up the enum name as a key, e.g. "IosHowToBuyInRus", and returns defaultVal when
        /// that key is absent.
        /// </summary>
        public static string CM(CustomValue cm, string defaultVal = null)
        {
            string val;

            if (!current.customValues.TryGetValue(cm.ToString(), out val))
            {
                return defaultVal;
            }
            else
            {
                return val;
            }
        }

        /// <summary>
        /// Same lookup as the enum overload, but takes a raw key string.
        /// </summary>
        public static string CM(string cm, string defaultVal = null)
        {
            string val;

            if (!current.customValues.TryGetValue(cm, out val))
            {
                return defaultVal;
            }
            else
            {
                return val;
            }
        }

        /// <summary>
        /// Exceptions from the manifest or config download are swallowed, so on failure current and
        /// the stored timestamp stay unchanged.
        /// </summary>
        public static async Task DownloadAppConfig()
        {
            // When no config has ever been stored, this polls every second with no time limit
            // until Connectivity reports internet access.
            if (!m_manifestFirstLoaded)
            {
                while (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    await Task.Delay(1000);
                }
            }

            try
            {
                DateTime curTime;
                DateTime lastCheck;

                await DownloadCoreManifest();

                curTime = DateTime.Now;
                // A missing timestamp defaults to three days ago, so the first run passes the
                // 3-hour check. Example: last update 09:00 and now 11:30 gives 2.5 h, so the
                // download is skipped.
                lastCheck = new DateTime(Preferences.Get("appconfig_lastupdate", (DateTime.Now - new TimeSpan(3, 0, 0, 0)).Ticks));

                if ((curTime - lastCheck).TotalHours >= 3f)
                {
                    var result = await ClientExtensions.WebRequest(MockDataStore.appConfigURL, HttpMethod.Get, null, 15, false);

                    if (result.success)
                    {
                        string res = result.result;
                        if (!string.IsNullOrEmpty(res))
                        {
                            var cfg = JsonConvert.DeserializeObject(res, typeof(AppConfig)) as AppConfig;
                            if (cfg != null)
                            {
                                // The config is saved and time-stamped only after it deserializes
                                // to a non-null object. An empty body or a failed request leaves
                                // the next call free to retry immediately.
                                m_manifestFirstLoaded = true;
                                current = cfg;
                                Prefs.Save<AppConfig>(current, "appconfig");
                                Preferences.Set("appconfig_lastupdate", curTime.Ticks);

                                onChanged?.Invoke(current);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// With force true (the default), the wait and early return are skipped and both URLs may
        /// be fetched again.
        /// </summary>
        public static async Task DownloadCoreManifest(int timeout = 20, bool force = true)
        {
            // When another load may be in progress, this polls every 50 ms. It gives up without
            // downloading once cnt passes 1000, which takes 21 polls, about 1.05 s.
            if (!force && !m_coreManifestFirstLoaded)
            {
                int cnt = 0;

                while(!m_coreManifestFirstLoaded)
                {
                    await Task.Delay(50);

                    cnt += 50;

                    if (cnt > 1000) 
                    {
                        return;
                    }
                }
            }
            
            if (!force && m_coreManifestFirstLoaded)
            {
                return;
            }
            
            
            try
            {
                bool found = false;
                
                // The timeout is split between the two requests. The default 20 gives 10 to each;
                // a timeout of 1 gives 0, which Math.Max raises to 1.
                string res = (await ClientExtensions.WebRequest("https://maker.example/manifest.json", HttpMethod.Get, null, Math.Max(1, timeout / 2), false)).result;

                if (!string.IsNullOrEmpty(res))
                {
                    try
                    {
                        manifest = JsonConvert.DeserializeObject(res, typeof(UrlsManifest)) as UrlsManifest;
                        found = true;
                        m_coreManifestFirstLoaded = true;
                    }
                    catch (HttpRequestException e) 
                    {
                    }
                    catch (Exception e)
                    {
                    }
                }
                
                // The mirror is tried only when the primary returned no body or its JSON failed to
                // parse.
                if (!found)
                {
                    res = (await ClientExtensions.WebRequest("https://mirror.example/manifest.json", HttpMethod.Get, null, Math.Max(1, timeout / 2), false)).result;
                    
                    if (!string.IsNullOrEmpty(res))
                    {
                        try
                        {
                            manifest = JsonConvert.DeserializeObject(res, typeof(UrlsManifest)) as UrlsManifest;
                            m_coreManifestFirstLoaded = true;
                        }
                        catch 
                        {
                        }
                    }
                }
            }
            catch (HttpRequestException e) 
            {
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removing the timestamp makes the next DownloadAppConfig treat the last update as three
        /// days old, so the next call fetches the config again.
        /// </summary>
        public static void ClearLastUpdateTime()
        {
            Preferences.Remove("appconfig_lastupdate");
        }
    }
}
