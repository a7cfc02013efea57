/*
 * Sends a text report to a stats server with an HTTP GET whose path carries the report type and
 * whose query carries the app package name. The body holds the device id, optional extra info from
 * Prefs.GetL and the message. ReportMessage is the public entry and always uses type 0. Any
 * failure is swallowed and yields null.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http;
using Plugin.DeviceInfo;

namespace teacher.module.Services
{
    public class Analytics
    {
        /// <summary>
        /// Created lazily on the first SendReport call and reused by every later call.
        /// </summary>
        static HttpClient httpClient;

        static async Task<string> SendReport(int type, string msg)
        {
            if (httpClient == null)
                httpClient = new HttpClient();

            try
            {
                using (var httpMessage = new HttpRequestMessage(HttpMethod.Get, string.Format("https://stat.tallelix.org/api/{0}/send.php?app={1}", type, Xamarin.Essentials.AppInfo.PackageName)))
                {
                    // Body lines, separated by newlines: "message=", device id, "ex_info:<value>"
                    // or "no ex_info", then msg.
                    httpMessage.Content = new StringContent
                    ("message=\n" + CrossDeviceInfo.Current.Id + "\n" + (!string.IsNullOrEmpty(Prefs.GetL()) ? "ex_info:" + Prefs.GetL() : "no ex_info") + "\n" + msg, Encoding.UTF8, "text/plain");

                    var response = await httpClient.SendAsync(httpMessage);
                    return await response.Content.ReadAsStringAsync();
                }
            }
            catch { }

            // Reached only when building or sending the request threw, so null signals failure.
            return null;
        }

        public static async Task<string> ReportMessage(string msg)
        {
            return await SendReport(0, msg);
        }

    }
}
