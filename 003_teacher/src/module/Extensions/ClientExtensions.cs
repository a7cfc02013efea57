using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Teacher.module.services;
using Teacher.module.views;

namespace Teacher.module.extensions
{
    /// <summary>
    /// The app's web requests and links, and the small collection helpers the app shares.
    /// </summary>
    public static class ClientExtensions
    {
        public class WebRequestResult
        {
            /// <summary>
            /// True when an answer with a success status came; result is then its body, otherwise
            /// null. statusCode is the answer's status (0 when none came).
            /// </summary>
            public bool success;
            public string result;
            public System.Net.HttpStatusCode statusCode;
        }

        static readonly HttpClient m_client = new HttpClient() { Timeout = Timeout.InfiniteTimeSpan };

        /// <summary>
        /// With the environment variable TEACHER_SERVER set (e.g. http://127.0.0.1:5080) every
        /// request of the app goes to that server, path and query kept; unset, url stands.
        /// </summary>
        public static string Redirect(string url)
        {
            var server = Environment.GetEnvironmentVariable("TEACHER_SERVER");
            if (string.IsNullOrEmpty(server) || !Uri.TryCreate(url, UriKind.Absolute, out var uri))
                return url;
            return server.TrimEnd('/') + uri.PathAndQuery;
        }

        /// <summary>
        /// Sends one request and never throws: an error status, a network error or the timeout (in
        /// seconds) gives success = false. removeLineBreaks strips the line breaks from a
        /// plain-text answer (a bare keyword or code) so it can be compared as is.
        /// </summary>
        public static async Task<WebRequestResult> WebRequest(string url, HttpMethod method, HttpContent content, int timeout = 20, bool removeLineBreaks = false)
        {
            var res = new WebRequestResult();
            try
            {
                using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeout));
                using var request = new HttpRequestMessage(method, Redirect(url)) { Content = content };
                using var response = await m_client.SendAsync(request, cts.Token);
                res.statusCode = response.StatusCode;
                if (response.IsSuccessStatusCode)
                {
                    res.result = await response.Content.ReadAsStringAsync(cts.Token);
                    if (removeLineBreaks)
                        res.result = res.result.Replace("\r", null).Replace("\n", null);
                    res.success = true;
                }
            }
            catch
            {
            }
            return res;
        }

        /// <summary>
        /// Copies the file at url into destination, reporting (part done 0..1, bytes, size; size
        /// -1 when unknown) after each block. An error status throws.
        /// </summary>
        public static async Task DownloadAsync(this HttpClient client, string url, Stream destination, Action<float, long, long> progress = null)
        {
            using var response = await client.GetAsync(Redirect(url), HttpCompletionOption.ResponseHeadersRead);
            response.EnsureSuccessStatusCode();
            long size = response.Content.Headers.ContentLength ?? -1;
            using var source = await response.Content.ReadAsStreamAsync();
            var buffer = new byte[81920];
            long bytes = 0;
            int read;
            while ((read = await source.ReadAsync(buffer, 0, buffer.Length)) > 0)
            {
                await destination.WriteAsync(buffer, 0, read);
                bytes += read;
                progress?.Invoke(size > 0 ? (float)bytes / size : 0f, bytes, size);
            }
        }

        /// <summary>
        /// Opens a link (web, mail, store) in the app the system gives for it; tells the user when
        /// there is none.
        /// </summary>
        public static async void OpenURL(this string url)
        {
            try
            {
                if (await Launcher.Default.OpenAsync(url))
                    return;
            }
            catch
            {
            }
            await MainPage.DisplayAlertStatic(localization.Locales.generic_error, localization.Locales.generic_could_not_open_link, "OK");
        }

        /// <summary>
        /// Writes to the support address of the core manifest.
        /// </summary>
        public static void OpenContactsUs()
        {
            ("mailto:" + AppConfig.manifest.email).OpenURL();
        }

        public static void Shuffle<T>(this IList<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = Random.Shared.Next(i + 1);
                (list[i], list[j]) = (list[j], list[i]);
            }
        }

        /// <summary>
        /// Adds up to count elements of list, drawn at random without repeats, to result and
        /// returns it.
        /// </summary>
        public static List<T> GetRandomElements<T>(this List<T> list, int count, List<T> result)
        {
            var pool = new List<T>(list);
            pool.Shuffle();
            result.AddRange(pool.GetRange(0, Math.Min(Math.Max(count, 0), pool.Count)));
            return result;
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }

        /// <summary>
        /// Values of a batch read of the preferences (ApiManager.PreferencesBatchGet); a missing key
        /// gives the default.
        /// </summary>
        public static int GetBatchPrefsInt(this IDictionary<string, object> prefs, string key, int defaultValue = 0)
        {
            return prefs.TryGetValue(key, out var value) && value != null ? Convert.ToInt32(value) : defaultValue;
        }

        public static bool GetBatchPrefsBool(this IDictionary<string, object> prefs, string key, bool defaultValue = false)
        {
            return prefs.TryGetValue(key, out var value) && value != null ? Convert.ToBoolean(value) : defaultValue;
        }
    }
}
