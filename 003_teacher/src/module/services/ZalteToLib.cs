using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Ionic.Zip;
using Newtonsoft.Json;
using teacher.module.Models.Course;
using Xamarin.Essentials;
using static Xamarin.Essentials.FileSystem;
using static Xamarin.Essentials.SecureStorage;
using Device = Xamarin.Forms.Device;
using File = System.IO.File;

namespace teacher.module.Services
{
    public class ZalteToLib
    {
        public static async Task<T> GetRemote<T>(
            string method,
            Dictionary<string, string> pars = null,
            IProgress<double> progress = null)
        {
            if (pars == null)
                pars = new Dictionary<string, string>();

            if (pars.ContainsKey("id"))
            {
                pars["id"] = pars["id"].ToLower();
                pars["id"] = Regex.Replace(pars["id"], @"\s+", "");
                pars["id"] = Regex.Replace(pars["id"], @"-(.+)$", "");
            }

            var request = ZalteToApi.Method(method, pars);

            var client = new HttpClient(new HttpClientHandler
            {
                ClientCertificateOptions = ClientCertificateOption.Manual
            });

            var resp = await client
                .SendAsync(request, HttpCompletionOption.ResponseHeadersRead)
                .ConfigureAwait(false);

            var length = resp.Content.Headers.ContentLength;
            await using var responseStream = await resp.Content.ReadAsStreamAsync();
            await using var streamReader = new ProgressStream(responseStream, length, progress);

            using var sr = new StreamReader(streamReader);

            return JsonConvert.DeserializeObject<T>(await sr.ReadToEndAsync());
        }

        public static async Task SendLog(string to, string type, string body)
        {
#if DEBUG
            return;
#endif

            try
            {
                await GetRemote<object>(
                    "log",
                    new Dictionary<string, string>
                    {
                        {"to", to},
                        {"type", type},
                        {"body", body}
                    });
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
            }
        }
    }
}
