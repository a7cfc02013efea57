/*
 * Posts a short text report to the feedback stats endpoint and returns the server's reply. Report
 * returns null when the request fails, when the body is empty, or when anything throws.
 * ReportMessage is the public entry and always uses mode 0.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Teacher.module.extensions;

namespace Teacher.module.services
{
    public class Analytics
    {
        private const string AnalyticsServer = "https://feedback.example/stats.php?mode={0}&app={1}";

        private static async Task<string> Report(int type, string msg)
        {
            try
            {
                // The body is plain text even though the content type says JSON. It holds "Id: "
                // plus the stored Prefs.GetL() value, or "FREE VERSION" when that value is empty,
                // then CRLF, then the message.
                StringContent sc = new StringContent((!string.IsNullOrEmpty(Prefs.GetL()) ? "Id: " + Prefs.GetL() : "FREE VERSION") + "\r\n" + msg, Encoding.UTF8, "application/json");
                // The format fills {0} with the report type and {1} with the app's package name.
                var result = await ClientExtensions.WebRequest(string.Format(AnalyticsServer, type, Microsoft.Maui.ApplicationModel.AppInfo.PackageName), HttpMethod.Post, sc, 10, false);

                if (result.success && !string.IsNullOrEmpty(result.result))
                {
                    return result.result;
                }
            }
            catch
            {
            }

            return null;
        }

        public static async Task<string> ReportMessage(string msg)
        {
            return await Report(0, msg);
        }
    }
}
