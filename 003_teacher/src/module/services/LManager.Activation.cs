/*
 * Handles license activation and periodic revalidation against one or two remote servers over HTTP
 * GET. The static constructor builds URL format strings once from ProjectSettings, and every
 * request goes through Get, which turns any failure into null. RequestActivationX and
 * ValidateActivation try the first server and use the second only when oldAppSiteCode is above -1.
 * CheckL runs WebCheck repeatedly, and WebCheck clears the stored values held in Prefs when
 * validation fails.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

using Xamarin.Essentials;
using Rg.Plugins.Popup.Services;
using Acr.UserDialogs;
using teacher.moduleSettings.Sql;
using System.Net;
using Plugin.InAppBilling;
using teacher.FConstants;

namespace teacher.module.Services
{
    static public class LManager
    {
        static string AppUrl;
        static string ValidateUrl;
        static string AppUrl2;
        static string ValidateUrl2;

        static HttpClient httpClient;


        /// <summary>
        /// Set once the check loop starts and never reset, so only one loop runs per process.
        /// </summary>
        static bool Loop;
        static LManager()
        {
            AppUrl = ProjectSettings.lsrv1Taddress + ProjectSettings.newAppSiteCode.ToString() + ProjectSettings.lsrv1TactivationFilePath;
            ValidateUrl = ProjectSettings.lsrv1TvalidationPath;

            AppUrl2 = ProjectSettings.lsrv2Taddress + ProjectSettings.oldAppSiteCode.ToString() + ProjectSettings.lsrv2TactivationFilePath;
            ValidateUrl2 = ProjectSettings.lsrv2TvalidationPath;

            Loop = false;
        }

        /// <summary>
        /// Any reply containing "-1" counts as a rejection, so a reply such as "x-1y" also falls
        /// through to the second server.
        /// </summary>
        static public async Task<string> RequestActivationX(string serial)
        {
            string r;
            r = await Get(string.Format(AppUrl, serial));
            if (r != null && r != "-1" && !r.Contains("-1"))
                return r;
            if (ProjectSettings.oldAppSiteCode > -1)
            {
                r = await Get(string.Format(AppUrl2, serial));
                if (r != null && r != "-1" && !r.Contains("-1"))
                    return r;
            }
            return null;
        }
        /// <summary>
        /// Any answer other than exactly "-1" passes, including a null from a failed request.
        /// answer2 stays empty, and so passes, when the second server is not queried.
        /// </summary>
        static public async Task<bool> ValidateActivation(string serial, string session)
        {
            if (session == "0")
                return true;
            string answer = await Get(string.Format(ValidateUrl, serial, session));
            string answer2 = string.Empty;
            if (ProjectSettings.oldAppSiteCode > -1 && answer != "-1")
                answer2 = await Get(string.Format(ValidateUrl2, serial, session));
            if (answer != "-1" && answer2!="-1")
                return true;
            else
                return false;
        }
        /// <summary>
        /// Creates one shared HttpClient on first use. The body is read before the status check,
        /// and newlines are stripped only on success.
        /// </summary>
        static public async Task<string> Get(string url)
        {
            if (httpClient == null) httpClient = new HttpClient();
            try
            {
                using (var requestMessage =
                    new HttpRequestMessage(HttpMethod.Get, url))
                {
                    HttpResponseMessage response = await httpClient.SendAsync(requestMessage);
                    var dt = await response.Content.ReadAsStringAsync();
                    if (response.IsSuccessStatusCode)
                    {
                        dt = dt.Replace("\n", null);
                        return dt;
                    }
                    else
                        return null;
                }
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// With force set, one check runs even when a loop is already active. The first caller
        /// without a running loop never returns.
        /// </summary>
        static public async Task CheckL(bool force = false)
        {
            if (force)
                await WebCheck();

            if (Loop)
                return;

            Loop = true;
            while (true)
            {
                await WebCheck();
                // Waits licint minutes between checks.
                await Task.Delay(new TimeSpan(0, AppConfig.current.licint, 0));
            }
        }

        static async Task WebCheck()
        {
            // A session without a stored license, or a license without a session, is treated as
            // invalid, and the other value is cleared too.
            if (string.IsNullOrEmpty(Prefs.GetSession()))
            {
                Prefs.SetL(null);
                return;
            }
            if (string.IsNullOrEmpty(Prefs.GetL()))
            {
                Prefs.SetSession(null);
                return;
            }
            // Skips the check while offline, so stored values stay unchanged.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                return;
            bool lcheck = await ValidateActivation(Prefs.GetL(), Prefs.GetSession());
            if (lcheck == false)
            {
                Prefs.SetL(null);
                Prefs.SetSession(null);
                await UserDialogs.Instance.AlertAsync(Str.Lrenew);
            }
        }
    }
}
