/*
 * Manages the activation-code licence stored as the Prefs L/session pair. RequestActivationX
 * exchanges a serial for a session value. ValidateActivation asks the server whether a pair is
 * still valid. StartActivationCheckLoop runs CheckFullVersion immediately and then, in a single
 * endless loop, on a fixed interval. CheckFullVersion clears a half-filled pair, skips when
 * offline, and on a negative answer resets the licence and warns the user.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Maui.Networking;
using Teacher.module.extensions;
using Teacher.module.views;

namespace Teacher.module.services
{
    public static class LManager
    {
        /// <summary>
        /// Built once when LManager is first used, from siteURL at that moment. Later manifest
        /// updates from AppConfig do not change these two strings.
        /// </summary>
        private static string ActivationURL = ApiManager.siteURL + "/api/app/item/activate/" + ProjectSettings.appSiteCode + "/{0}";
        private static string ValidateURL = ApiManager.siteURL + "/api/app/item/validate/" + "{0}/{1}";

        private static bool m_started = false;

        /// <summary>
        /// Returns the response body as the session value. Returns null when the request fails,
        /// when the body is "INACTIVE", or when it contains a space. An empty body is returned
        /// unchanged.
        /// </summary>
        public static async Task<string> RequestActivationX(string serial)
        {
            var result = await ClientExtensions.WebRequest(string.Format(ActivationURL, serial), HttpMethod.Get, null, 30, true);

            if (result.success)
            {
                if (result.result != "INACTIVE")
                {
                    if (string.IsNullOrEmpty(result.result) || !result.result.Contains(" "))
                    {
                        return result.result;
                    }
                }
            }

            return null;
        }
        

        public static async Task<bool> ValidateActivation(string serial, string session)
        {
            if (string.IsNullOrEmpty(serial) || string.IsNullOrEmpty(session))
            {
                return false;
            }
            
            // The "iap" session is the marker IapManager.Consume stores for the no-ads purchase,
            // so it is accepted without a request.
            if (session == "iap")
            {
                return true;
            }

            var result = await ClientExtensions.WebRequest(string.Format(ValidateURL, serial, session), HttpMethod.Get, null, 30, true);

            // Only an explicit "false" body from a successful request means invalid. Failed
            // requests and any other reply count as valid, so being offline or a server error
            // never revokes the licence.
            if (result.success)
            {
                if (result.result == "false")
                {
                    return false;
                }
            }

            return true;
        }

        public static async Task StartActivationCheckLoop()
        {
            await CheckFullVersion();

            // Later calls still run one immediate check, but only the first call enters the loop.
            if (m_started)
            {
                return;
            }

            m_started = true;

            while (true)
            {
                // The interval is licint minutes with a floor of 5. For example, the default
                // licint 3 gives 5 minutes, and 10 gives 10.
                await Task.Delay(TimeSpan.FromMinutes(Math.Max(5, AppConfig.current.licint)));
                await CheckFullVersion();
            }
        }

        private static async Task CheckFullVersion()
        {
            // A session without an L value, or an L value without a session, is treated as broken
            // and the remaining half is cleared.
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

            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                return;
            }

            // A rejected pair clears both values and the premium price cache, then shows the
            // explanation alert.
            if (!await ValidateActivation(Prefs.GetL(), Prefs.GetSession()))
            {
                Prefs.SetL(null);
                Prefs.SetSession(null);
                Prefs.ResetPremiumPriceCache();

                string wmsg = "Код активации, используемый на этом устройстве, был использован на другом устройстве, либо был отозван (например, при оформлении возврата). Приложение на этом устройстве переходит в режим Бесплатной версии.\r\n\r\nПри необходимости вы можете вновь активировать приложение приобретенным ранее кодом активации (если он не был отозван). \r\n\r\nОдин код активации работает одномоментно только на одном устройстве - том, на котором был введен в последний раз.\r\n\r\nЕсли необходимо использовать приложение на нескольких устройствах параллельно, необходимо приобрести несколько кодов активации " + (AppConfig.current.sync.sellPremium ? "или использовать Премиум доступ" : "") + ".\r\n\r\nЕсли вы считаете, что это произошло по ошибке, пожалуйста, напишите нам на " + AppConfig.manifest.email;
                await MainPage.DisplayAlertStatic(localization.Locales.generic_attension, wmsg, "OK");
            }
        }
    }
}
