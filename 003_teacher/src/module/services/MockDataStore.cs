/*
 * Loads a question-and-page database from a password-protected zip archive and exposes it as a set
 * of configurations. The archive comes from one of three places: a fresh download when the server
 * reports a newer version, the local cache file, or the app package. LoadAll tries
 * ReadResourcesOnline first and falls back to ReadResources; both end in LoadFromStream.
 * LoadFromStream indexes every archive entry in files and parses .json question packages, .cfg
 * configurations and .page pages. It then links questions and pages to each configuration and
 * builds a folder tree for each one. The isLoaded flag makes later loads report completion and
 * return early, and onPostLoadFiles fires once loading ends.
 */
#nullable disable
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Teacher.module.extensions;
using Teacher.module.models;
using static SharpCompress.Archives.ArchiveFactory;
using System.Net;
using localization;
using SharpCompress.Archives.Zip;
using System.Xml.XPath;
using SharpCompress.Common;
using SharpCompress.Common.Zip;
using CommunityToolkit.Maui.Storage;
using SharpCompress.Readers;
using CommunityToolkit.Maui.Alerts;
using Teacher.module.views;
using SharpCompress;

namespace Teacher.module.services
{



    public class MockDataStore : IDataStore
    {


        /// <summary>
        /// Shape of the server's manifest.json as read in GetServerVersion: the lowest app version
        /// still supported, the database version on the server, app versions that are refused, and
        /// patch notes saved after a successful update.
        /// </summary>
        public class DatabaseManifest
        {
            public string supportedVersion;
            public int databaseVersion;
            public List<string> outdatedVersions = new List<string>();
            public string patchNotes;
        }
        /// <summary>
        /// Every non-directory archive entry, keyed by its path relative to the root folder with
        /// forward slashes, e.g. "db1/tests.json"; when two keys collide the first entry is kept.
        /// </summary>
        public readonly Dictionary<string, MockFile> files = new Dictionary<string, MockFile>();
        /// <summary>
        /// One item per .cfg entry that parses, in archive order; config is chosen from this list
        /// at the end of LoadFromStream.
        /// </summary>
        public readonly List<ConfigurationItem> configList = new List<ConfigurationItem>();
        public event Action onPostLoadFiles;

        /// <summary>
        /// Set only at the very end of LoadFromStream; while true, ReadResources,
        /// ReadResourcesOnline and LoadFromStream report done and skip loading.
        /// </summary>
        public bool isLoaded { get; private set; }

        /// <summary>
        /// A folder node of the page tree: folder is one path segment, pages are the pages stored
        /// directly in it, and childs are its subfolders, sorted by name after loading.
        /// </summary>
        public class TreeBrunch
        {
            public string folder;
            public List<PageItem> pages = new List<PageItem>();
            public List<TreeBrunch> childs = new List<TreeBrunch>();
        }

        /// <summary>
        /// Data of one configuration: its questions, its distinct categories, all pages under its
        /// root folder, and a page tree whose root node is named after cfg.pagesRootFolder.
        /// hasComments and hasImages become true while linking questions if any question has a
        /// comment or an image.
        /// </summary>
        public class ConfigurationItem
        {
            public bool hasComments = false;
            public bool hasImages = false;
            public Configuration cfg;
            public List<QuestionItem> items = new List<QuestionItem>();
            public List<QuestionCategory> categories = new List<QuestionCategory>();
            public TreeBrunch pageRoot = new TreeBrunch();
            public List<PageItem> allPages = new List<PageItem>();
            /// <summary>
            /// The menu category of each page folder, from the configuration's menu items.
            /// </summary>
            public Dictionary<string, string> allPageCategoriesText = new Dictionary<string, string>();

            public ConfigurationItem(Configuration cfg)
            {
                this.cfg = cfg;
            }
            /// <summary>
            /// Finds the item type whose bitMask equals itemType exactly and returns its name, or a
            /// fixed fallback label when none matches.
            /// </summary>
            public string ItemTypeToString(BitSet itemType)
            {
                TypeItem var = cfg.itemTypes.Find(x => x.bitMask == itemType);
                if (var == null) return "Неизвестный тип";
                return var.name;
            }

            /// <summary>
            /// Stored page paths are relative to the root after loading, so the root folder name is
            /// put back in front and the path is walked one segment at a time from pageRoot. For
            /// root "root" and "a/b", subs are ["root","a","b"]: at i=0 the root matches and child
            /// "a" is entered, and at i=1 page "b" is looked up there. A bare name such as "b" is
            /// looked up among the root's own pages. Backslashes count as slashes, and any missing
            /// folder gives null.
            /// </summary>
            public PageItem GetPage(string fullFileName)
            {
                string[] subs = (this.pageRoot.folder + "/" + fullFileName.Replace("\\", "/")).Split('/');

                TreeBrunch currentBrunch = pageRoot;
                for (int i = 0; i < subs.Length; i++)
                {
                    if (currentBrunch.folder != subs[i]) return null;
                    if (i == subs.Length - 2)
                    {
                        return currentBrunch.pages.FirstOrDefault(x => x.filename == subs[i + 1]);
                    }
                    TreeBrunch bch = currentBrunch.childs.Find(t => t.folder == subs[i + 1]);
                    if (bch == null) return null;
                    currentBrunch = bch;
                }
                return null;
            }

            /// <summary>
            /// Same walk and the same match on the page's filename (without extension) as GetPage.
            /// </summary>
            public PageItem GetPageByName(string name)
            {
                string[] subs = (this.pageRoot.folder + "/" + name.Replace("\\", "/")).Split('/');

                TreeBrunch currentBrunch = pageRoot;
                for (int i = 0; i < subs.Length; i++)
                {
                    if (currentBrunch.folder != subs[i]) return null;
                    if (i == subs.Length - 2)
                    {
                        return currentBrunch.pages.FirstOrDefault(x => x.filename == subs[i + 1]);
                    }
                    TreeBrunch bch = currentBrunch.childs.FirstOrDefault(t => t.folder == subs[i + 1]);
                    if (bch == null) return null;
                    currentBrunch = bch;
                }
                return null;
            }

            /// <summary>
            /// Results are cached per mask for the life of this item and are not recomputed if
            /// categories changes after the first call.
            /// </summary>
            Dictionary<BitSet, bool> m_hasMultipleCategoriesCache = new Dictionary<BitSet, bool>();
            /// <summary>
            /// Counts runs of categories whose mask passes mask.IsFlagsEquils, adding one each time
            /// the mask differs from the previous matching one. Matching masks A, A, B give 2, so
            /// the result is true. Categories are built in question order, so equal masks that are
            /// not adjacent are counted again.
            /// </summary>
            public bool ItemTypeHasMultipleCategories(BitSet mask)
            {
                bool val;
                if (m_hasMultipleCategoriesCache.TryGetValue(mask, out val)) return val;

                BitSet lastMask = new BitSet();
                int counter = 0;
                this.categories.ForEach(x =>
                {
                    if (mask.IsFlagsEquils(x.mask))
                    {
                        if (lastMask != x.mask) counter++;
                        lastMask = x.mask;
                    }
                });
                return m_hasMultipleCategoriesCache[mask] = counter > 1;
            }

            /// <summary>
            /// Same count as ItemTypeHasMultipleCategories, without caching, returned as a number.
            /// </summary>
            public int GetItemTypeCategoriesCount(BitSet mask)
            {
                BitSet lastMask = new BitSet();
                int counter = 0;
                this.categories.ForEach(x =>
                {
                    if (mask.IsFlagsEquils(x.mask))
                    {
                        if (lastMask != x.mask) counter++;
                        lastMask = x.mask;
                    }
                });
                return counter;
            }

            /// <summary>
            /// Walks the tree like GetPage but returns the folder node named by the last segment.
            /// For root "root" and "a/b" it returns node "b" under node "a"; for a single name it
            /// returns that child of the root.
            /// </summary>
            public TreeBrunch GetFolder(string path)
            {
                string[] subs = (this.pageRoot.folder + "/" + path.Replace("\\", "/")).Split('/');

                TreeBrunch currentBrunch = pageRoot;
                for (int i = 0; i < subs.Length; i++)
                {
                    if (currentBrunch.folder != subs[i]) return null;
                    if (i == subs.Length - 2)
                    {
                        return currentBrunch.childs.FirstOrDefault(x => x.folder == subs[i + 1]);
                    }
                    TreeBrunch bch = currentBrunch.childs.FirstOrDefault(t => t.folder == subs[i + 1]);
                    if (bch == null) return null;
                    currentBrunch = bch;
                }
                return null;
            }
        }
        /// <summary>
        /// Lazy reader for one archive entry. The first ConstructStream call decompresses the entry
        /// and keeps its bytes, and later calls wrap those bytes in a new stream. Each call returns
        /// a fresh stream that the caller disposes.
        /// </summary>
        public class MockFile
        {
            public MockFile(ZipArchiveEntry entry)
            {
                zipEntry = entry;
            }
            ZipArchiveEntry zipEntry;
            byte[] cachedBytes;
            /// <summary>
            /// Static, so entries from all MockFile instances are decompressed one at a time; they
            /// all read through the single archive stream opened in LoadFromStream.
            /// </summary>
            static object _locker = new object();
            public MemoryStream ConstructStream()
            {
                if (cachedBytes != null) return new MemoryStream(cachedBytes);
                // Reached only when the instance was built without an entry.
                if (zipEntry == null) return null;
                lock (_locker)
                {
                    MemoryStream stream = new MemoryStream();
                    using (Stream mStream = zipEntry.OpenEntryStream())
                    {
                        mStream.CopyTo(stream);
                    }
                    // Rewound so the caller reads the returned stream from its start.
                    stream.Position = 0;
                    cachedBytes = stream.ToArray();
                    stream.Position = 0;
                    return stream;
                }
            }
        }

        /// <summary>
        /// Starts as an empty configuration so members can be read before loading; the chosen item
        /// replaces it at the end of LoadFromStream.
        /// </summary>
        public required ConfigurationItem config = new ConfigurationItem(new Configuration());
        public ZipArchive zip;
        /// <summary>
        /// Backing stream of zip. It is kept because the archive is opened with LeaveStreamOpen and
        /// MockFile reads entries from it later.
        /// </summary>
        Stream zipStream;


        /// <summary>
        /// Read from ProjectSettings on each access. databaseURL is used as a plain prefix, so it
        /// needs a trailing slash for "manifest.json" and "pages.zip" to form valid URLs.
        /// </summary>
        static string databaseURL { get { return ProjectSettings.databaseURL; } }
        public static string appConfigURL { get { return ProjectSettings.appConfigURL; } }
        static string unikey { get { return ProjectSettings.uniKey; } }
        public static string androidMarketURL { get { return ProjectSettings.androidMarketURL; } }
        public static string iosMarketURL { get { return ProjectSettings.iosMarketURL; } }

        /// <summary>
        /// Loads the database bundled in the app package as pages.zip. It is copied fully into
        /// memory because LoadFromStream seeks in the stream and keeps it for later entry reads.
        /// </summary>
        public async Task ReadResources(Action<float, string> onProcess)
        {
            if (isLoaded)
            {
                onProcess?.Invoke(1, localization.Locales.generic_done);
                return;
            }
            using (Stream fs = await FileSystem.OpenAppPackageFileAsync("pages.zip"))
            {
                MemoryStream ms = new MemoryStream();
                await fs.CopyToAsync(ms);
                await LoadFromStream(ms, onProcess);
            }
        }


        /// <summary>
        /// Reports only through onResult: (true, database version, patch notes) when the manifest
        /// is readable and the running app version is allowed, otherwise (false, -1, null). The app
        /// is refused when its version is listed in outdatedVersions or compares below
        /// supportedVersion, so an outdated app is never offered a new database.
        /// </summary>
        private async Task GetServerVersion(Action<bool, int, string> onResult)
        {
            await AppConfig.DownloadCoreManifest(5, false);
            string manifestURL = databaseURL + "manifest.json";

            try
            {
                ClientExtensions.WebRequestResult res = await ClientExtensions.WebRequest(manifestURL, HttpMethod.Get, null, 3);

                if (res.success && !string.IsNullOrEmpty(res.result))
                {
                    DatabaseManifest manifest = JsonConvert.DeserializeObject<DatabaseManifest>(res.result);
                    if (manifest != null && manifest.supportedVersion != null)
                    {
                        if (manifest.outdatedVersions.Contains(Microsoft.Maui.ApplicationModel.VersionTracking.CurrentVersion) || VersionComparer.Compare(Microsoft.Maui.ApplicationModel.VersionTracking.CurrentVersion, manifest.supportedVersion) < 0)
                        {
                            // Exceptions from the callback are swallowed here so the outer catch
                            // does not run and the callback is not invoked a second time with a
                            // failure.
                            try { onResult.Invoke(false, -1, null); } catch { }
                            return;
                        }
                        try { onResult.Invoke(true, manifest.databaseVersion, manifest.patchNotes); } catch (Exception) { }
                        return;
                    }
                }
            }
            catch (Exception) { }

            // Reached on a failed request, an empty body, a manifest without supportedVersion, or
            // any exception.
            onResult.Invoke(false, -1, null);
        }
        /// <summary>
        /// Only answers whether a newer database exists; it downloads nothing. The check runs at
        /// most once per AppConfig.current.checkUpdateInterval hours, measured from the stored tick
        /// count. With nothing stored, the last check counts as three days ago, so the first call
        /// checks whenever the interval is at most 72 hours.
        /// </summary>
        public async Task<bool> CheckForUpdates()
        {
            DateTime time = DateTime.Now;
            DateTime lastCheck = new DateTime(Preferences.Get("checkForUpdates_lastCheck", (DateTime.Now - new TimeSpan(3, 0, 0, 0)).Ticks));

            if ((time - lastCheck).TotalHours >= AppConfig.current.checkUpdateInterval)
            {
                // The time is stored before the server is asked, so a failed or slow request still
                // postpones the next check by a full interval.
                Preferences.Set("checkForUpdates_lastCheck", time.Ticks);

                int localVersion = Prefs.GetCacheVersion();
                int serverVersion = localVersion;
                string patchNotes = string.Empty;
                string cacheFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "data.cache");
                bool finished = false;
                DateTime oldTime = DateTime.Now;
                // GetServerVersion is not awaited. The loop below polls the finished flag every
                // 200 ms and stops after about three seconds, leaving serverVersion equal to
                // localVersion so the answer is false.
                GetServerVersion((result, version, pn) =>
                {
                    if (result)
                    {
                        serverVersion = version;
                        patchNotes = pn;
                    }
                    finished = true;
                });
                while (!finished)
                {
                    if ((DateTime.Now - oldTime).TotalSeconds > 3) finished = true;
                    await Task.Delay(200);
                }

                // A newer database must be newer than both the cached version and the version
                // bundled with the app.
                if (serverVersion > localVersion && serverVersion > ProjectSettings.defaultDatabaseVersion)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns true when a database was loaded here, either freshly downloaded or from the
        /// local cache file, and false when the caller should fall back to the bundled archive. An
        /// already loaded store also returns false, so LoadAll then calls ReadResources, which only
        /// reports completion.
        /// </summary>
        public async Task<bool> ReadResourcesOnline(Action<float, string> onProcess)
        {
            if (isLoaded)
            {
                onProcess?.Invoke(1, localization.Locales.generic_done);
                return false;
            }
            onProcess?.Invoke(0, "Проверка обновлений");

            int localVersion = Prefs.GetCacheVersion();
            int serverVersion = localVersion;
            string patchNotes = string.Empty;
            string cacheFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "data.cache");
            bool finished = false;
            DateTime oldTime = DateTime.Now;
            // Same unawaited call and three-second polling as in CheckForUpdates; on timeout or
            // failure nothing is downloaded.
            GetServerVersion((result, version, pn) =>
            {
                if (result)
                {
                    serverVersion = version;
                    patchNotes = pn;
                }
                finished = true;
            });
            while (!finished)
            {
                if ((DateTime.Now - oldTime).TotalSeconds > 3) finished = true;
                await Task.Delay(200);
            }

            try
            {
                if (serverVersion > localVersion && serverVersion > ProjectSettings.defaultDatabaseVersion)
                {
                    HttpClient web = new HttpClient(new HttpClientHandler());
                    // The download goes to a temporary file beside the cache, so a broken download
                    // never overwrites the existing cache.
                    FileStream dataFile = new FileStream(cacheFileName + "_", FileMode.Create);
                    try
                    {

                        web.Timeout = new TimeSpan(0, 15, 0);
                        System.Globalization.CultureInfo customCulture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.CurrentCulture.Clone();
                        customCulture.NumberFormat.NumberDecimalSeparator = ".";
                        // Download progress fills 0 to 0.75 of the bar, and sizes are shown in
                        // megabytes with two decimals and a dot as separator whatever the device
                        // culture.
                        await web.DownloadAsync(databaseURL + "pages.zip", dataFile, (p, bytes, size) =>
                        {
                            onProcess?.Invoke(0.75f * p, $"{localization.Locales.generic_downloading_update} {(bytes / 1024f / 1024f).ToString("0.00", customCulture)}{localization.Locales.carousel_number_of_number}{(size / 1024f / 1024f).ToString("0.00", customCulture)} МБ");
                        });
                    }
                    catch
                    {
                        // On any download error the temporary file is recreated empty, so the
                        // length check below skips loading it.
                        dataFile.Dispose();
                        dataFile = new FileStream(cacheFileName + "_", FileMode.Create);
                    }
                    if (dataFile.Length > 0)
                    {
                        try
                        {
                            MemoryStream ms = new MemoryStream();
                            dataFile.Position = 0;
                            await dataFile.CopyToAsync(ms);
                            dataFile.Dispose();
                            // Parsing fills the last quarter of the bar: p from 0 to 1 becomes
                            // 0.75 to 1.
                            await LoadFromStream(ms, (p, s) =>
                            {
                                onProcess?.Invoke(0.75f + p * 0.25f, s);
                            });
                        }
                        catch
                        {
                            dataFile.Dispose();
                            // Partly filled collections are cleared so the fallback load in
                            // LoadAll starts from empty lists.
                            if (!isLoaded)
                            {
                                files.Clear();
                                configList.Clear();
                            }
                            return false;
                        }


                        // The temporary file replaces the cache only after it has loaded
                        // successfully. If the swap fails, the data is still in memory, so true is
                        // returned. The version is not saved, though, so a later run still sees
                        // the old version.
                        try
                        {
                            File.Delete(cacheFileName);
                            File.Move(cacheFileName + "_", cacheFileName);
                        }
                        catch { return true; }

                        // Saved last, so the stored version and patch notes describe the file just
                        // moved into place.
                        Prefs.SetCacheVersion(serverVersion);
                        Prefs.SetCachePatchNotes(patchNotes);

                        return true;
                    }
                    dataFile.Dispose();
                }
            }
            catch { }
            // Falls back to the previously downloaded cache, but only when its recorded version is
            // newer than the bundled one; otherwise false sends the caller to pages.zip.
            if (File.Exists(cacheFileName) && localVersion > -1 && localVersion > ProjectSettings.defaultDatabaseVersion)
            {
                try
                {
                    await LoadFromStream(new MemoryStream(File.ReadAllBytes(cacheFileName)), (p, s) =>
                    {
                        onProcess?.Invoke(p, s);
                    });
                }
                catch { return false; }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Buffer shared by all ReadStr calls on this instance.
        /// </summary>
        char[] charBuffer = new char[1024 * 64];
        /// <summary>
        /// Opens zip over the stream and fills files and configList. It then links questions,
        /// categories and pages to every configuration, picks config and sets isLoaded. The stream
        /// must be seekable: it is rewound first and kept in zipStream because entries are read
        /// lazily later.
        /// </summary>
        private async Task LoadFromStream(Stream srcStream, Action<float, string> onProcess)
        {
            if (isLoaded)
            {
                onProcess?.Invoke(1, localization.Locales.generic_done);
                return;
            }

            srcStream.Position = 0;

            int t0 = Environment.TickCount;
            int t1 = t0;

            zipStream = srcStream;
            // Registers the code-page provider so that code page 866 is available for entry names.
            // The archive is opened with a password built from the project key.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            zip = ZipArchive.Open(srcStream, new ReaderOptions()
            {
                LeaveStreamOpen = true,
                Password = unikey + unikey,
                ArchiveEncoding = new SharpCompress.Common.ArchiveEncoding()
                {
                    Default = Encoding.GetEncoding(866)
                },
            });

            Dictionary<string, List<QuestionItem>> items = new Dictionary<string, List<QuestionItem>>();
            List<PageItem> pagesList = new List<PageItem>();

            // The root is the directory of the first .cfg entry. Every key and page path is taken
            // relative to it by cutting rootPath plus the separator that follows it. Entry
            // "data/db1/tests.json" with root "data" gives key "db1/tests.json".
            string rootPath = "";
            foreach (ZipArchiveEntry z in zip.Entries)
            {
                if (z.Key.EndsWith(".cfg"))
                {
                    rootPath = Path.GetDirectoryName(z.Key);
                    break;
                }
            }


            int progressItem = 0;
            // Only .json and .page entries advance progress; their count is taken up front to form
            // the fraction below.
            int progressItemsCount = zip.Entries.Count((z) => { return z.Key.EndsWith(".json") || z.Key.EndsWith(".page"); });

            foreach (ZipArchiveEntry zipEntry in zip.Entries)
            {
                int tcurrent = Environment.TickCount;
                // At most every 500 ms, progress is reported as the square of the processed
                // fraction; half the entries shows as 0.25. The short delay yields so the UI can
                // update.
                if (tcurrent - t1 > 500)
                {
                    t1 = tcurrent;
                    float prog = Math.Clamp((float)progressItem / (float)progressItemsCount, 0f, 1f);
                    onProcess?.Invoke(prog * prog, localization.Locales.generic_loading);
                    await Task.Delay(1);
                }
                if (!zipEntry.IsDirectory)
                {
                    MockFile mockFile = new MockFile(zipEntry);

                    string key = (Path.GetDirectoryName(zipEntry.Key.Substring(rootPath.Length + 1)) + "/" + Path.GetFileName(zipEntry.Key)).Replace("\\", "/");

                    if (!files.ContainsKey(key))
                    {
                        files.Add(key, mockFile);
                    }

                    // A question package is stored under its file key and linked to a
                    // configuration later when that key equals pagesRootFolder + "/" + dbFilename.
                    // Packages that fail to parse are skipped silently.
                    if (zipEntry.Key.EndsWith(".json"))
                    {

                        progressItem++;
                        try
                        {
                            using (MemoryStream ms = mockFile.ConstructStream())
                            {
                                using (StreamReader sr = new StreamReader(ms, Encoding.UTF8, false))
                                {
                                    QuestionPackage item = JsonConvert.DeserializeObject(sr.ReadToEnd(), typeof(QuestionPackage)) as QuestionPackage;
                                    if (!items.ContainsKey(key))
                                    {
                                        items.Add(key, new List<QuestionItem>());
                                    }
                                    items[key].AddRange(item.items);
                                }
                            }
                        }
                        catch { }
                    }
                    else if (zipEntry.Key.EndsWith(".cfg"))
                    {
                        // Unlike a question package, a configuration that fails to read throws out
                        // of LoadFromStream.
                        using (MemoryStream ms = mockFile.ConstructStream())
                        {
                            using (StreamReader sr = new StreamReader(ms, Encoding.UTF8, false))
                            {
                                if (JsonConvert.DeserializeObject(sr.ReadToEnd(), typeof(Configuration)) is Configuration item && item != null)
                                {
                                    configList.Add(new ConfigurationItem(item));
                                }
                            }
                        }
                    }
                    else if (zipEntry.Key.EndsWith(".page"))
                    {
                        // A .page entry starts with a line holding the length in characters of its
                        // JSON header, followed by that many characters of PageItem JSON and then
                        // the HTML body up to the end. Entries whose first line is not a positive
                        // number are skipped.
                        progressItem++;
                        using (MemoryStream ms = mockFile.ConstructStream())
                        {
                            using (StreamReader sr = new StreamReader(ms, Encoding.UTF8, false))
                            {
                                if (int.TryParse(sr.ReadLine(), out int tLen) && tLen > 0)
                                {
                                    string line = ReadStr(sr, tLen);
                                    PageItem t = JsonConvert.DeserializeObject<PageItem>(line);
                                    if (t != null)
                                    {
                                        t.html = sr.ReadToEnd();
                                        // path becomes the entry's folder relative to the root,
                                        // with forward slashes, and filename drops the extension.
                                        // For "data/db1/ch1/p5.page" with root "data", this gives
                                        // path "db1/ch1" and filename "p5".
                                        string nameKey = zipEntry.Key;
                                        t.path = Path.GetDirectoryName(nameKey.Substring(rootPath.Length + 1))?.Replace("\\", "/");
                                        t.filename = Path.ChangeExtension(Path.GetFileName(nameKey), null);
                                        pagesList.Add(t);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            onProcess?.Invoke(1, localization.Locales.generic_loading);
            await Task.Delay(50);
            configList.ForEach(local =>
            {
                // With pagesRootFolder "db1" and dbFilename "tests.json", the package stored at
                // "db1/tests.json" supplies this configuration's questions.
                string id = local.cfg.pagesRootFolder + "/" + local.cfg.dbFilename;
                if (items.ContainsKey(id))
                {
                    local.items = new List<QuestionItem>(items[id]);
                    // Orders by order written as 19 zero-padded digits and compared as strings,
                    // which matches numeric order for non-negative values: 9 becomes
                    // "0000000000000000009" and sorts before 10 as "0000000000000000010".
                    local.items.Sort((left, right) => string.Compare(left.order.ToString("0000000000000000000"), right.order.ToString("0000000000000000000")));
                    local.items.ForEach(x =>
                    {
                        if (!string.IsNullOrEmpty(x.image))
                        {
                            // Image names become paths under an images folder of imagesRootFolder,
                            // or of pagesRootFolder when that is null; "a.png" with root "db1"
                            // becomes "db1/images/a.png".
                            x.image = (local.cfg.imagesRootFolder != null ? local.cfg.imagesRootFolder : local.cfg.pagesRootFolder) + "/images/" + x.image;
                            local.hasImages = true;
                        }
                        if (!string.IsNullOrEmpty(x.comment)) local.hasComments = true;
                    });

                    foreach (QuestionItem item in local.items)
                    {
                        // A category is added once per distinct pair of mask and full name, in the
                        // order the questions appear; a missing short name falls back to the full
                        // name.
                        if (item.shortCategory == null) item.shortCategory = item.category;
                        if (!local.categories.Exists(x => x.mask == item.bitMask && x.name == item.category))
                        {
                            QuestionCategory category = new QuestionCategory();
                            category.name = item.category;
                            category.shortName = item.shortCategory;
                            category.mask = item.bitMask;
                            local.categories.Add(category);
                        }
                    }
                }

                // For each bit from 0 to 1000, the categories that have that bit get indexes 0, 1,
                // 2 and so on in list order; a category with several bits keeps the index from its
                // highest bit.
                for (int i = 0; i <= 1000; i++)
                {
                    List<QuestionCategory> list = local.categories.FindAll(x => x.mask.IsSet(i));
                    for (int j = 0; j < list.Count; j++)
                    {
                        list[j].index = j;
                    }
                }
            });

            // Pages sort mainly by order, scaled by 10000 so that it outweighs the name
            // comparison, and then by the digits and dots in shortName, compared part by part.
            // "Ticket 9" and "Ticket 10." give "9" and "10" once trailing dots are dropped, so 9
            // comes first. When neither name has digits, the names are compared as strings; a name
            // without digits on only one side counts as "0".
            pagesList.Sort((l, r) =>
            {
                int basic = l.order.CompareTo(r.order) * 10000;
                string lNumbers = l.shortName == null ? null : new string((l.shortName.Where((c) => { return char.IsDigit(c) || c == '.'; }).ToArray()));
                string rNumbers = r.shortName == null ? null : new string((r.shortName.Where((c) => { return char.IsDigit(c) || c == '.'; }).ToArray()));

                if (string.IsNullOrEmpty(lNumbers) && string.IsNullOrEmpty(rNumbers))
                {
                    if (l.shortName == null || r.shortName == null) return basic;
                    return l.shortName.CompareTo(r.shortName) + basic;
                }
                while (rNumbers != null && rNumbers.EndsWith(".")) rNumbers = rNumbers.Remove(rNumbers.Length - 1);
                if (string.IsNullOrEmpty(rNumbers)) rNumbers = "0";

                while (lNumbers != null && lNumbers.EndsWith(".")) lNumbers = lNumbers.Remove(lNumbers.Length - 1);
                if (string.IsNullOrEmpty(lNumbers)) lNumbers = "0";

                return new StringNumberComparer().Compare(lNumbers, rNumbers) + basic;
            });

            bool isLogged = false;
            foreach (var configItem in configList)
            {
                // The tree and allPages use full paths here. Paths are made relative to the root
                // only in the next loop, so the order of these two loops matters.
                configItem.pageRoot.folder = configItem.cfg.pagesRootFolder;
                configItem.cfg.menuItems.ForEach(m => { if (m.folder != null) configItem.allPageCategoriesText[m.folder] = m.category; });
                // Takes the pages whose path starts with the root folder; an empty root folder
                // gives no pages.
                configItem.allPages = pagesList.FindAll(x => { return !string.IsNullOrEmpty(configItem.pageRoot.folder) && x.path != null && x.path.StartsWith(configItem.pageRoot.folder); });

                if (!isLogged)
                    configItem.allPages.ForEach(xd =>
                    {
                        // An alert is shown for each page whose non-empty id occurs more than once
                        // among this configuration's pages, so a duplicated pair raises two
                        // alerts.
                        if (!string.IsNullOrEmpty(xd.id) && configItem.allPages.Count(t => t.id == xd.id) > 1)
                        {
                            MainPage.DisplayAlertStatic(localization.Locales.generic_attension, "Найдены дублирующиеся страницы. Пожалуйста, сообщите разработчикам " + AppConfig.manifest.email, "OK");
                        }
                    });

                pagesList.ForEach(x =>
                {
                    // Each page is placed by walking its path segments from the root node,
                    // creating missing folder nodes, and it lands in the node of its last segment.
                    // A path whose first segment differs from the root folder stops at once and is
                    // not added.
                    TreeBrunch brunch = configItem.pageRoot;
                    string[] subs = x.path.Split('/');
                    for (int i = 0; i < subs.Length && brunch.folder == subs[i]; i++)
                    {
                        if (i == subs.Length - 1)
                        {
                            brunch.pages.Add(x);
                        }
                        else
                        {
                            TreeBrunch bch = brunch.childs.Find(t => { return t.folder == subs[i + 1]; });
                            if (bch == null)
                            {
                                bch = new TreeBrunch();
                                bch.folder = subs[i + 1];
                                brunch.childs.Add(bch);
                            }
                            brunch = bch;
                        }
                    }
                });

                // Sorted only after all pages of this configuration have been inserted.
                SortFolders(configItem.pageRoot);
            }

            foreach (var configItem in configList)
            {
                if (!string.IsNullOrEmpty(configItem.cfg.pagesRootFolder))
                    pagesList.FindAll(x => x.path != null && x.path.StartsWith(configItem.cfg.pagesRootFolder)).ForEach(x =>
                    {
                        // Makes paths relative to the configuration root: "db1" itself becomes
                        // empty and "db1/ch1" becomes "ch1". This is why GetPage and GetFolder put
                        // the root folder back in front.
                        if (x.path == configItem.cfg.pagesRootFolder)
                            x.path = string.Empty;
                        else
                            x.path = x.path == null ? null : x.path.Substring(configItem.cfg.pagesRootFolder.Length + 1);
                    });
            }

            // The saved database name wins, then the configuration marked default, then the first
            // one; with no .cfg entry at all, configList[0] throws. The choice is saved so the
            // next load picks the same configuration.
            config = configList.FirstOrDefault(x => x.cfg.dbInternalName == Prefs.GetDbName()) ??
                    configList.FirstOrDefault(x => x.cfg.isDefault) ??
                    configList[0];

            Prefs.SetDbName(config.cfg.dbInternalName);

            isLoaded = true;

            // Subscribers run after isLoaded is true, so they can already read config and files.
            onPostLoadFiles?.Invoke();
        }

        /// <summary>
        /// Reads up to len characters in chunks the size of the buffer, stopping early at the end
        /// of the stream. For len 70000, the first read takes 65536 characters and len drops to
        /// 4464, so the second read takes the rest.
        /// </summary>
        string ReadStr(StreamReader sr, int len)
        {
            string s = "";

            int readed;
            do
            {
                readed = sr.ReadBlock(charBuffer, 0, Math.Min(len, charBuffer.Length));
                s += new string(charBuffer, 0, readed);
                len -= charBuffer.Length;
            } while (readed > 0 && len > 0);
            return s;
        }

        /// <summary>
        /// Sorts subfolders by name at every level; pages inside a folder keep the sorted order of
        /// pagesList.
        /// </summary>
        private void SortFolders(TreeBrunch pageRoot)
        {
            pageRoot.childs.Sort((l, r) => l.folder.CompareTo(r.folder));
            pageRoot.childs.ForEach(x => SortFolders(x));
        }

        /// <summary>
        /// Returns the question list of the selected configuration itself, not a copy.
        /// </summary>
        public async Task<IEnumerable<QuestionItem>> GetItemsAsync(bool forceRefresh = false)
        {
            return await Task.FromResult(config.items);
        }

        /// <summary>
        /// Loads online first, with the bundled archive as the fallback whenever the online path
        /// returns false.
        /// </summary>
        public async Task LoadAll(Action<float, string> onProcess)
        {
            if (!await ReadResourcesOnline(onProcess)) await ReadResources(onProcess);
        }
    }

    /// <summary>
    /// Orders dotted numbers part by part as numbers ("1.9" before "1.10"), as VersionComparer does.
    /// </summary>
    public class StringNumberComparer : IComparer<string>
    {
        public int Compare(string x, string y) => VersionComparer.Compare(x, y);
    }
}
