/*
 * Holds hook delegates and endpoint URL getters. The hooks are null until assigned outside this
 * class, so callers test for null before invoking them. Each URL property is rebuilt from
 * ProjectSettings on every read, so later settings changes show up on the next access. Getters
 * ending in "&id2=" return a prefix that the caller must complete with the second id.
 */
using System;
using Plugin.DeviceInfo;
using System.Threading.Tasks;
using System.Net.Http;


namespace teacher.module.Services
{
    public static class ApiManager
    {
        /// <summary>
        /// Error and event reporting hooks; null means no handler is attached.
        /// </summary>
        public static Action<string, Exception> ReportError = null;
        public static Action<string> ReportEvent = null;
        public static Action<string> ActivatedPostback = null;

        public static Func<Task> PreloaderEvent = null;
        public static Func<Task> InterstitialAdsEvent = null;
        public static Func<Task<bool>> VideoAdsEvent = null;
        public static Func<bool> CanShowVideoAds = null;

        /// <summary>
        /// IAPManager.CheckIfPaidVersionPurchased calls this with false after the local Prefs check
        /// and before querying the store. A true result skips the store query.
        /// </summary>
        public static Func<bool,Task<bool>> CheckPaidVersion = null;

        public static Func<Task> GDPREvent = null;

        /// <summary>
        /// Returns an incomplete URL: the caller appends the id2 value after "&amp;id2=".
        /// </summary>
        public static string PostOrderWithPromoURL { get { return "https://stat.tallelix.org/events_setup/android_promo/?id=" + ProjectSettings.newAppSiteCode.ToString() + "&id2="; } }
        public static string PostOrderURL { get { return "https://stat.tallelix.org/events_setup/android/?id=" + ProjectSettings.newAppSiteCode.ToString() + "&id2="; } }
        public static string PayForOrderURL { get { return ProjectSettings.contactsUrl + "/dinamic_report/PayForOrder.php?p="; } }
        public static string CheckOrderURL { get { return "https://stat.tallelix.org/events_setup/be_sure_android/?id=" + ProjectSettings.newAppSiteCode.ToString() + "&id2="; } }

        /// <summary>
        /// Unlike GetPriceDouble, this needs no second id and is complete as returned.
        /// </summary>
        public static string GetPriceSingle { get { return "https://stat.tallelix.org/events_setup/prise/?id=" + ProjectSettings.newAppSiteCode.ToString(); } }
        public static string GetPriceDouble { get { return "https://stat.tallelix.org/events_setup/prise/?double=1&id=" + ProjectSettings.newAppSiteCode.ToString() + "&id2="; } }


        public static string SuggestComment { get { return ProjectSettings.contactsUrl + "/dinamic_report/suggest_comment.php"; } }

        /// <summary>
        /// With newHost "H" and site code 5, this gives "H/allera/5/ru.txt" when isRuStore is set,
        /// otherwise "H/allera/5/key.txt".
        /// </summary>
        public static string keyURL { get { return ProjectSettings.newHost + "/allera/" + ProjectSettings.newAppSiteCode.ToString() + "/" + (ProjectSettings.isRuStore ? "ru.txt" : "key.txt"); } }
    }
}
