/*
 * Central registry of app-wide hooks and server URLs. The delegate fields are hooks that other
 * code assigns and invokes. The string properties build endpoint addresses on each read from
 * siteURL, ProjectSettings.syncSiteUrl and ProjectSettings.appSiteCode. siteURL and configURL read
 * AppConfig.manifest, so every URL follows whatever manifest AppConfig last loaded, and falls back
 * to fixed hosts when a manifest field is empty.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Teacher.module.services
{
    public static class ApiManager
    {
        /// <summary>
        /// ReportError is invoked as ReportError?.Invoke in IapManager, so while it is unassigned
        /// those calls do nothing.
        /// </summary>
        public static Action<string, Exception> ReportError;
        public static Action<string> ReportEvent;
        public static Action<string> ActivatedPostback;
        public static Func<Task> PreloaderEvent;
        public static Func<Task> InterstitialAdsEvent;
        public static Func<Task<bool>> VideoAdsEvent;
        public static Func<bool> CanShowVideoAds;
        public static Func<bool, Task<bool>> CheckPaidVersion;
        public static Func<Task> GDPREvent;
        public static Action<string, string> ReportEventWithJson;
        public static Action<List<string>, string> PreferencesBatchRemove;
        public static Action<Dictionary<string, object>, string> PreferencesBatchSet;
        public static Action<Action<IDictionary<string, object>>, string> PreferencesBatchGet;

        #region Site Api

        /// <summary>
        /// These are templates for string.Format, and callers fill the {n} slots. Because they are
        /// expression-bodied, each read rebuilds the string from the current siteURL.
        /// </summary>
        public static string PostOrderWithPromoURL => siteURL + "/api/app/order/makeRound/" + ProjectSettings.appSiteCode + "/{0}/{1}/{2}";
        public static string PostOrderURL => siteURL + "/api/app/order/make/" + ProjectSettings.appSiteCode + "/{0}/{1}";
        public static string PayForOrderURL => siteURL + "/api/app/order/pay/{0}/{1}";
        public static string CheckOrderURL => siteURL + "/api/app/order/check/" + ProjectSettings.appSiteCode + "/{0}/{1}";
        public static string GetPriceSingle => siteURL + "/api/app/item/price/" + ProjectSettings.appSiteCode;
        public static string GetPriceWithPromo => siteURL + "/api/app/item/priceRound/" + ProjectSettings.appSiteCode + "/{0}";
        /// <summary>
        /// The premium endpoints below use ProjectSettings.syncSiteUrl instead of siteURL, so
        /// manifest changes do not affect them.
        /// </summary>
        public static string GetPremiumPrice => ProjectSettings.syncSiteUrl + "/api/price/{0}";
        public static string SuggestComment => "https://feedback.example/msg.html";
        /// <summary>
        /// The utm_source value depends only on ProjectSettings.isRuStore: "RuStore" when it is
        /// set, otherwise "GooglePlay".
        /// </summary>
        public static string BuyFromSite => siteURL + "/app/" + ProjectSettings.appSiteCode + "?utm_source=" + (ProjectSettings.isRuStore ? "RuStore" : "GooglePlay");
        public static string PayOrder => siteURL + "/order/{0}/{1}";

        public static string BuyPremium => ProjectSettings.syncSiteUrl + "/api/buypremium";

        public static string ApplyPremiumTransaction => ProjectSettings.syncSiteUrl + "/api/buypremiuminap";

        public static string RestorePremiumByReceipt => ProjectSettings.syncSiteUrl + "/api/restoreByReceipt";

        #endregion

        /// <summary>
        /// Returns manifest.site, or the fixed default host when the manifest has no site (null or
        /// empty).
        /// </summary>
        public static string siteURL
        {
            get
            {
                if (string.IsNullOrEmpty(AppConfig.manifest.site))
                {
                    return "https://maker.example";
                }
                else
                {
                    return AppConfig.manifest.site;
                }
            }
        }

        /// <summary>
        /// Same fallback rule as siteURL, applied to manifest.data.
        /// </summary>
        public static string configURL
        {
            get
            {
                if (string.IsNullOrEmpty(AppConfig.manifest.data))
                {
                    return "https://mirror.example/data";
                }
                else
                {
                    return AppConfig.manifest.data;
                }
            }
        }
    }
}
