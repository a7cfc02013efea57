using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Threading.Tasks;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.views;

#if ANDROID 
using Android.Content;
using Android.OS;
using Android.Runtime;
using Teacher.Platforms.Android.module_android.android;
#elif WINDOWS
using Microsoft.Maui.Devices;
using Teacher.Platforms.Windows;
#elif IOS
using Microsoft.Maui.Devices;
#else
using Teacher;
#endif

namespace Teacher.module.services;


public static class AccountService
{
    public enum ResultCodes
    {
        Unknown,
        Ok,
        InvalidCredentials,
        InvalidGeneration,
        PremiumExpired,
        InUseOnOtherAccount,
        InvalidProtocol,
        WrongDatetime,
        PleaseTryAgainLater,
        NoInternet
    }
    public enum AuthMode
    {
        Password,
        Token
    }
    public enum SyncMode
    {
        Merge,
        ForceUsingMy,
        ForceUsingRemote
    }
    public class BoolEventArgs(bool boolValue) : EventArgs
    {
        public bool boolValue = boolValue;
    }
    private class AuthResponse
    {
        public ResultCodes result = ResultCodes.Unknown;
        public int gen = -1;
        public string name = string.Empty;
        public string school = string.Empty;
        public string premiumExpires = string.Empty;
        public string token = string.Empty;
    }
    public class SyncQuestionData
    {
        [JsonIgnore]
        public int errorsCount { get => e; set => e = value; }
        [JsonIgnore]
        public int triesCount { get => t; set => t = value; }
        [JsonIgnore]
        public int doneCount { get => d; set => d = value; }
        [JsonIgnore]
        public bool isFavorite { get => f > 0; set => f = value ? 1 : 0; }
        public int e;
        public int t;
        public int d;
        public int f;
    }
    public class SyncMarathonQuestionData
    {
        public string id = "";
        public SortedDictionary<int, byte> a = []; // answers
    }
    public class SyncMarathonData
    {
        public string name = "";
        public long dateCreated;
        public SortedDictionary<int, SyncMarathonQuestionData> qList = [];
    }
    public class SyncRequestData
    {
        public Dictionary<string, SyncQuestionData>? questions;
        public List<SyncMarathonData>? marathons;
        public List<Bookmark>? bookmarks;
        public string? lastQ;
        public int? lastC;
        public long? lastM;
        public bool? onlyA;
    }
    public class SyncResponseData
    {
        public Dictionary<string, SyncQuestionData> questions = [];
        public SortedDictionary<int, SyncMarathonData> marathons = [];
        public SortedDictionary<int, Bookmark> bookmarks = [];
        public string? lastQ;
        public int? lastC;
        public long? lastM;
        public bool? onlyA;
    }
    private class SyncRequest
    {
        public required int gen;
        public required string a;
        public required string b;
        public required string c;
        public required string device;
        public required int proto;
        public required string db;
        public required bool hard;
        public required Dictionary<string, SyncRequestData> data;
    }
    private class SyncResponse
    {
        public ResultCodes result = ResultCodes.Unknown;
        public int gen = -1;
        public string name = string.Empty;
        public string premiumExpires = string.Empty;
        public string school = string.Empty;
        public Dictionary<string, SyncResponseData>? data;
    }

    private class ShortResponse
    {
        public ResultCodes result { get; set; }
    }
    public static bool syncInProgress => m_syncInProgress;
    public static bool skipLogoutMessage = false;
    public static bool skipProgressDialog = false;
    static bool m_syncInProgress = false;
    static bool m_isLoggedIn = false;
    public static bool isLoggedIn
    {
        get => m_isLoggedIn;
        set
        {
            if (m_isLoggedIn != value)
            {
                if (!value && Prefs.IsPremiumActive() && !skipLogoutMessage)
                    AskForRelogin();
                m_isLoggedIn = value;
                try
                {
                    m_weakLoggedInChanged?.HandleEvent(null, new BoolEventArgs(value), nameof(onLoggedInChanged));
                }
                catch
                {
                }
            }
        }
    }
    public static string email => Prefs.GetAuthEmail();
    public static string name => Prefs.GetAuthName();
    static string token => Prefs.GetAuthToken();
    public static event EventHandler<BoolEventArgs> onLoggedInChanged { add => m_weakLoggedInChanged.AddEventHandler(value); remove => m_weakLoggedInChanged.RemoveEventHandler(value); }
    readonly static WeakEventManager m_weakLoggedInChanged = new();

    public static event EventHandler<BoolEventArgs> onSyncFinished { add => m_weakSyncFinished.AddEventHandler(value); remove => m_weakSyncFinished.RemoveEventHandler(value); }
    readonly static WeakEventManager m_weakSyncFinished = new();

    public static event EventHandler<EventArgs> onBeforeAutoSync { add => m_weakBeforeAutoSync.AddEventHandler(value); remove => m_weakBeforeAutoSync.RemoveEventHandler(value); }
    readonly static WeakEventManager m_weakBeforeAutoSync = new();

    static string XorString(string input, string key)
    {
        StringBuilder output = new StringBuilder();
        for (int i = 0; i < input.Length; i++)
            output.Append((char)(input[i] ^ key[i % key.Length]));
        return output.ToString();
    }
    public static string Encode(string s, string k)
    {
        return Convert.ToBase64String(new UTF8Encoding(false).GetBytes(XorString(s, k)));
    }

    public static void Initialize()
    {
        AppConfig.onChanged += HandleAppConfigChanged;
        App.OnAppResume += HandleAppResume;
        App.OnAppDeactivated += HandleAppDeactivated;

        static async void MainLoop()
        {
            if (!string.IsNullOrEmpty(email) && !string.IsNullOrEmpty(token))
                await TryAuth(email, token, AuthMode.Token, true);

            int i = 0;
            while (i < 5)
            {
                if (m_configInitialized) // Ждём загрузки конфига с настройками
                    break;
                await Task.Delay(1000);
                i++;
            }
            if (isLoggedIn && AppConfig.current.sync.autoEnabled && !string.IsNullOrEmpty(email) && !string.IsNullOrEmpty(token))
                SyncProgress(SyncMode.Merge, true);
            while (true)
            {
                await Task.Delay(Math.Max(10, AppConfig.current.sync.autoInterval) * 1000);
                try
                {
                    if (isLoggedIn && AppConfig.current.sync.autoEnabled && !string.IsNullOrEmpty(email) && !string.IsNullOrEmpty(token))
                    {
                        try
                        {
                            m_weakBeforeAutoSync?.HandleEvent(null, EventArgs.Empty, nameof(onBeforeAutoSync));
                        }
                        catch (Exception ex)
                        {
                            ApiManager.ReportError?.Invoke(ex.Message, ex);
                        }
                        _ = await SyncProgress(SyncMode.Merge);
                    }
                }
                catch
                {
                }
            }
        }
        m_isLoggedIn = !string.IsNullOrEmpty(email) && !string.IsNullOrEmpty(token);
        MainLoop();
    }
    public static async Task CheckPremiumStatus()
    {
        if (!string.IsNullOrEmpty(email) && !string.IsNullOrEmpty(token))
            await TryAuth(email, token, AuthMode.Token, true);
    }
    public static async Task<ResultCodes> TryAuth(string userEmail, string userPasswordOrToken, AuthMode mode, bool force = false)
    {
        if (isLoggedIn && !force)
            return ResultCodes.Unknown;
        try
        {
            JsonContent content = JsonContent.Create(new { a = Encode(userEmail, "ToBase64"), b = Encode(userPasswordOrToken, "ToBase64"), c = DateTime.Now.ToString("o"), d = mode });
            var response = await Teacher.module.extensions.ClientExtensions.WebRequest($"{ProjectSettings.syncSiteUrl}/api/auth", HttpMethod.Post, content);
            if (response.success && !string.IsNullOrEmpty(response.result))
            {
                var authResponse = JsonConvert.DeserializeObject<AuthResponse>(response.result.Trim());
                if (authResponse == null)
                    return ResultCodes.Unknown;
                if (authResponse.result == ResultCodes.Ok && !string.IsNullOrEmpty(authResponse.token))
                {
                    Prefs.SetAuthData(userEmail, authResponse.token, authResponse.name, authResponse.premiumExpires, authResponse.school);
                    isLoggedIn = true;

                    if (authResponse.gen == 0)
                        Prefs.userSelectedSyncFromMeOrCloud = true;

                    return ResultCodes.Ok;
                }
                if (authResponse.result == ResultCodes.InvalidProtocol && !m_protocolErrorShown && AppConfig.current.sync.needToShowProtocolError)
                {
                    await MainPage.DisplayAlertStatic(
                        "Произведен выход",
                        $"Чтобы получить все преимущества Премиум доступа необходимо поддерживать приложение в актуальном состоянии. " +
                        $"Пожалуйста, обновите приложение до последней версии, а затем повторно выполните вход в аккаунт.\n\n" +
                        $"Если проблема сохраняется, пожалуйста, свяжитесь с нами через {AppConfig.manifest.email}.",
                        "ОК");
                    m_protocolErrorShown = true;
                }
                if (authResponse.result == ResultCodes.WrongDatetime)
                {
                    await MainPage.DisplayAlertStatic(
                        "Неверное время",
                        $"На устройстве неверно установлены Дата и Время. " +
                        $"Пожалуйста, проверьте Дату, Время и Часовой пояс в настройках системы, а затем повторно выполните вход в аккаунт.\n\n" +
                        $"Если проблема сохраняется, пожалуйста, свяжитесь с нами через {AppConfig.manifest.email}.",
                        "ОК");
                }

                if (authResponse.result != ResultCodes.PleaseTryAgainLater && authResponse.result != ResultCodes.Unknown && Enum.IsDefined(authResponse.result))
                    LogOut();
                return authResponse.result;
            }
            if (!response.success)
                return ResultCodes.NoInternet;
        }
        catch (Exception ex)
        {
            ApiManager.ReportError?.Invoke("SYNC EXCEPTION", ex);
            return ResultCodes.Unknown;
        }
        return ResultCodes.Unknown;
    }
    static async Task AskForRestoring()
    {
        if (m_askForRestoringInProgress)
            return;
        m_askForRestoringInProgress = true;
        try
        {
            string fromCloud = "Загрузить из облака";
            string fromLocal = "Оставить текущий";
            var result = await MultiAnswerDialog.ShowDialog(
                 caption: "Прогресс обучения",
                 redSubcaption: null,
                 text:
                    $"Загрузить ваш прогресс обучения из облака? При этом текущий сохраненный прогресс " +
                    $"на этом устройстве будет перезаписан.\n\n" +
                    $"Иначе текущий прогресс обучения на этом устройстве станет основным, а прогресс в облаке будет им перезаписан.\n\n" +
                    $"Необходимо сделать выбор:",
                 buttons: [fromCloud, fromLocal, "Отмена"]);
            if (result == fromCloud)
            {
                if (!await SyncProgress(SyncMode.ForceUsingRemote, true))
                {
                    Prefs.attemptsToSelectSyncModeCount++;
                    await MainPage.DisplayAlertStatic("Нет сети", "Не удалось подключиться к серверу. Пожалуйста, проверьте подключение к Интернет и попробуйте снова.", "ОК");
                }
                else
                    Prefs.attemptsToSelectSyncModeCount = 0;
            }
            else if (result == fromLocal)
            {
                var dict = new Dictionary<string, object>();
                var failSafe = new Dictionary<string, object>();
                foreach (var cfg in DependencyService.Get<MockDataStore>()!.configList)
                    cfg.items.ForEach(x =>
                    {
                        var prefsErrors = (ushort)Prefs.GetItemErrors(cfg, x);
                        var prefsTries = (ushort)Prefs.GetItemTries(cfg, x);
                        var prefsDone = (ushort)Prefs.GetItemDone(cfg, x);
                        var prefsFavorite = Prefs.GetItemFavorite(cfg, x);
                        if (prefsErrors > 0 || prefsTries > 0 || prefsDone > 0 || prefsFavorite)
                        {
                            failSafe.Add(Prefs.GetPrefsKey_ItemChanged(cfg, x.id), Prefs.GetItemChanged(cfg, x.id));
                            dict.Add(Prefs.GetPrefsKey_ItemChanged(cfg, x.id), true);
                        }
                    });
                ApiManager.PreferencesBatchSet?.Invoke(dict, null);
                if (!await SyncProgress(SyncMode.ForceUsingMy, true))
                {
                    Prefs.attemptsToSelectSyncModeCount++;
                    ApiManager.PreferencesBatchSet?.Invoke(failSafe, null);
                    await MainPage.DisplayAlertStatic("Нет сети", "Не удалось подключиться к серверу. Пожалуйста, проверьте подключение к Интернет и попробуйте снова.", "ОК");
                }
                else
                    Prefs.attemptsToSelectSyncModeCount = 0;
            }
            else
                Prefs.attemptsToSelectSyncModeCount++;

            if (Prefs.attemptsToSelectSyncModeCount > 3) LogOut();
        }
        finally
        {
            m_askForRestoringInProgress = false;
        }
    }
    public static async Task<bool> SyncProgress(SyncMode mode = SyncMode.Merge, bool forceSend = false)
    {
        int waited = 0;
        int waitStep = 500;
        while (m_syncInProgress)
        {
            await Task.Delay(waitStep);
            waited += waitStep;
            if (waited > 10000)
                return false;
        }
        try
        {
            m_syncInProgress = true;
            if (!isLoggedIn)
                return false;
            if (!AppConfig.current.sync.enabled)
                return false;
            if (!Prefs.IsPremiumActive())
                return false;
            if (!Prefs.userSelectedSyncFromMeOrCloud && mode != SyncMode.ForceUsingRemote && mode != SyncMode.ForceUsingMy)
            {
                m_syncInProgress = false;
                await AskForRestoring();
                return false;
            }
            var syncData = new SyncRequest
            {
                a = Encode(email, "ToBase64"),
                b = Encode(token, "ToBase64"),
                c = DateTime.Now.ToString("o"),
                gen = (mode == SyncMode.ForceUsingRemote) ? 0 : Prefs.syncGeneration,
                device = $"{DeviceInfo.Manufacturer} {DeviceInfo.Model} {DeviceInfo.Name}",
                db = Prefs.GetDbPostFix(null),
                data = [],
                hard = mode == SyncMode.ForceUsingMy,
                proto = ProjectSettings.syncProtocolVersion
            };
            var mock = DependencyService.Get<MockDataStore>();
            if (mock == null)
                return false;
            if (!forceSend && !Prefs.lastQuestionHaveChanges && !Prefs.bookmarksHaveChanges && !Prefs.marathonsHaveChanges && mock.config.items.Count(x => Prefs.GetItemChanged(x.id)) == 0)
                return false;

            int beginGen = Prefs.syncGeneration;
            if (mode != SyncMode.ForceUsingRemote)
            {
                int questionsToSendCount = 0;
                if (ApiManager.PreferencesBatchGet != null)
                {
                    bool batchSuccess = false;
                    ApiManager.PreferencesBatchGet.Invoke((IDictionary<string, object?>? allPrefs) =>
                    {
                        if (allPrefs == null) return;

                        batchSuccess = true;
                        try
                        {
                            // Проходим по всем конфигам
                            foreach (var cfg in mock.configList)
                            {
                                var dbKey = cfg.cfg.dbPrefsKey ?? string.Empty;
                                if (string.IsNullOrEmpty(dbKey))
                                    continue;

                                if (!syncData.data.ContainsKey(dbKey))
                                    syncData.data.Add(dbKey, new SyncRequestData());

                                var currentSyncReq = syncData.data[dbKey];

                                // Проходим по всем вопросам
                                foreach (var itm in cfg.items)
                                {
                                    string key = Prefs.GetPrefsKey_ItemChanged(dbKey, itm.id);

                                    // Используем вспомогательный метод из ClientExtensions
                                    if (allPrefs.GetBatchPrefsBool(key, false))
                                    {
                                        key = Prefs.GetPrefsKey_ItemErrors(dbKey, itm.id);
                                        var prefsErrors = allPrefs.GetBatchPrefsInt(key);
                                        key = Prefs.GetPrefsKey_ItemTries(dbKey, itm.id);
                                        var prefsTries = allPrefs.GetBatchPrefsInt(key);
                                        key = Prefs.GetPrefsKey_ItemDone(dbKey, itm.id);
                                        var prefsDone = allPrefs.GetBatchPrefsInt(key);
                                        key = Prefs.GetPrefsKey_ItemFavorite(dbKey, itm.id);
                                        var prefsFavorite = allPrefs.GetBatchPrefsBool(key);

                                        if (currentSyncReq.questions == null)
                                            currentSyncReq.questions = new Dictionary<string, SyncQuestionData>();

                                        currentSyncReq.questions.Add(itm.id, new SyncQuestionData()
                                        {
                                            errorsCount = prefsErrors,
                                            triesCount = prefsTries,
                                            doneCount = prefsDone,
                                            isFavorite = prefsFavorite
                                        });

                                        questionsToSendCount++;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            batchSuccess = false;
                            ApiManager.ReportError?.Invoke("SYNC BATCH PREFS EXCEPTION", ex);
                        }
                    }, null);

                    // Если батч сработал успешно, пропускаем старый медленный цикл
                    if (!batchSuccess)
                    {
                        // Резервный цикл на случай непредвиденной ошибки
                        questionsToSendCount = 0;

                        foreach (MockDataStore.ConfigurationItem cfg in mock.configList)
                        {
                            var dbKey = cfg.cfg.dbPrefsKey ?? string.Empty;
                            if (string.IsNullOrEmpty(dbKey))
                                continue;
                            if (!syncData.data.ContainsKey(dbKey))
                                syncData.data.Add(dbKey, new SyncRequestData());
                            SyncRequestData currentSyncReq = syncData.data[dbKey];
                            foreach (QuestionItem itm in cfg.items)
                            {
                                if (Prefs.GetItemChanged(cfg, itm.id))
                                {
                                    var prefsErrors = (ushort)Prefs.GetItemErrors(cfg, itm);
                                    var prefsTries = (ushort)Prefs.GetItemTries(cfg, itm);
                                    var prefsDone = (ushort)Prefs.GetItemDone(cfg, itm);
                                    var prefsFavorite = Prefs.GetItemFavorite(cfg, itm);
                                    if (currentSyncReq.questions == null)
                                        currentSyncReq.questions = [];

                                    currentSyncReq.questions.Add(itm.id, new SyncQuestionData()
                                    {
                                        errorsCount = prefsErrors,
                                        triesCount = prefsTries,
                                        doneCount = prefsDone,
                                        isFavorite = prefsFavorite
                                    });

                                    questionsToSendCount++;
                                    if (questionsToSendCount % 200 == 0) await Task.Yield();
                                }
                            }
                        }
                    }
                }
                if (Prefs.lastQuestionHaveChanges)
                    foreach (MockDataStore.ConfigurationItem cfg in mock.configList)
                    {
                        var dbKey = cfg.cfg.dbPrefsKey ?? string.Empty;
                        if (string.IsNullOrEmpty(dbKey))
                            continue;
                        if (!syncData.data.ContainsKey(dbKey))
                            syncData.data.Add(dbKey, new SyncRequestData());
                        SyncRequestData currentSyncReq = syncData.data[dbKey];
                        BitSet lastCategoryBitSet = Prefs.GetLastCategoryId(cfg);
                        var typeItem = cfg.cfg.itemTypes.SingleOrDefault(x => x.bitMask == lastCategoryBitSet);
                        var marathonId = Prefs.GetLastMarathonId(cfg);
                        currentSyncReq.lastC = typeItem?.idOrMask;
                        currentSyncReq.lastQ = typeItem == null && marathonId == -1 ? "-1" : Prefs.GetLastQuestionId(cfg);
                        currentSyncReq.lastM = marathonId;
                        currentSyncReq.onlyA = Prefs.GetOnlyAnswers(cfg);
                    }
                if (Prefs.marathonsHaveChanges)
                    foreach (MockDataStore.ConfigurationItem cfg in mock.configList)
                    {
                        var dbKey = cfg.cfg.dbPrefsKey ?? string.Empty;
                        if (string.IsNullOrEmpty(dbKey))
                            continue;
                        if (!syncData.data.ContainsKey(dbKey))
                            syncData.data.Add(dbKey, new SyncRequestData());
                        SyncRequestData currentSyncReq = syncData.data[dbKey];
                        if (currentSyncReq.marathons == null)
                            currentSyncReq.marathons = [];
                        foreach (Marathon marathon in Prefs.GetMarathonList(cfg).list)
                        {
                            var marathonSyncData = new SyncMarathonData
                            {
                                dateCreated = marathon.dateCreated,
                                name = marathon.name
                            };
                            int marathonIndex = 0;
                            marathon.questions.ForEach(q =>
                            {
                                int answerIndex = 0;
                                var marathonSyncQuestionData = new SyncMarathonQuestionData
                                {
                                    id = q.id,
                                };
                                q.answers.ForEach(ans =>
                                {
                                    marathonSyncQuestionData.a.Add(answerIndex++, ans);
                                });
                                marathonSyncData.qList.Add(marathonIndex++, marathonSyncQuestionData);
                            });
                            currentSyncReq.marathons.Add(marathonSyncData);
                        }
                    }
                if (Prefs.bookmarksHaveChanges)
                    foreach (MockDataStore.ConfigurationItem cfg in mock.configList)
                    {
                        var dbKey = cfg.cfg.dbPrefsKey ?? string.Empty;
                        if (string.IsNullOrEmpty(dbKey))
                            continue;
                        if (!syncData.data.ContainsKey(dbKey))
                            syncData.data.Add(dbKey, new SyncRequestData());
                        syncData.data[dbKey].bookmarks = Prefs.GetBookmarks(cfg).list;
                    }
                if (questionsToSendCount > 0 || Prefs.lastQuestionHaveChanges || Prefs.marathonsHaveChanges || Prefs.bookmarksHaveChanges)
                    syncData.gen = Prefs.syncGeneration + 1;
            }

            HttpContent content = new StringContent(JsonConvert.SerializeObject(syncData), Encoding.UTF8, "application/json");
            var response = await Teacher.module.extensions.ClientExtensions.WebRequest($"{ProjectSettings.syncSiteUrl}/api/sync", HttpMethod.Post, content);
            if (response.success && !string.IsNullOrEmpty(response.result))
            {
                var result = await Task.Run(() => JsonConvert.DeserializeObject<SyncResponse>(response.result.Trim()));
                if (result == null) return false;
                if (result.result == ResultCodes.Ok)
                {
                    Prefs.syncGeneration = result.gen;
                    if (name != result.name) Prefs.SetAuthData(email, token, result.name, result.premiumExpires, result.school);
                    else
                    {
                        Prefs.SetAuthPremiumExpires(result.premiumExpires);
                        Prefs.SetSchool(result.school);
                    }
                    isLoggedIn = true;
                    try
                    {
                        if (result.data != null && result.data.Count > 0)
                        {
                            Prefs.tapsSpentOnlyCarousel = Math.Max(1, Prefs.tapsSpentOnlyCarousel);
                            var failSafe = new Dictionary<string, object?>(512);
                            foreach (var dbPair in result.data)
                            {
                                MockDataStore.ConfigurationItem? srcItem = !string.IsNullOrEmpty(dbPair.Key) ? mock.configList.FirstOrDefault(x => x.cfg.dbPrefsKey == (dbPair.Key != "" ? dbPair.Key : null)) : null;
                                if (srcItem != null)
                                {
                                    var dbPostFix = Prefs.GetDbPostFix(srcItem);

                                    if (dbPair.Value.questions != null && dbPair.Value.questions.Count != 0)
                                        foreach (KeyValuePair<string, SyncQuestionData> itm in dbPair.Value.questions)
                                        {
                                            failSafe.Add(Prefs.GetPrefsKey_ItemErrors(dbPostFix, itm.Key), itm.Value.errorsCount);
                                            failSafe.Add(Prefs.GetPrefsKey_ItemTries(dbPostFix, itm.Key), Math.Max(itm.Value.triesCount, itm.Value.errorsCount > 0 || itm.Value.doneCount > 0 ? 1 : 0));
                                            failSafe.Add(Prefs.GetPrefsKey_ItemDone(dbPostFix, itm.Key), itm.Value.doneCount);
                                            failSafe.Add(Prefs.GetPrefsKey_ItemFavorite(dbPostFix, itm.Key), itm.Value.isFavorite);
                                        }

                                    if (dbPair.Value.marathons != null)
                                    {
                                        var remoteMarathons = new MarathonList();
                                        foreach (SyncMarathonData mq in dbPair.Value.marathons.Values)
                                        {
                                            var newMarathon = new Marathon
                                            {
                                                dateCreated = mq.dateCreated,
                                                name = mq.name,
                                            };
                                            mq.qList.Values.ForEach(q => newMarathon.questions.Add(new MarathonQuestion() { id = q.id, answers = new List<byte>(q.a.Values) }));
                                            remoteMarathons.list.Add(newMarathon);
                                        }
                                        Prefs.Sync_SetMarathonList(dbPostFix, remoteMarathons);
                                    }

                                    if (dbPair.Value.lastC.HasValue)
                                    {
                                        var typeItem = srcItem.cfg.itemTypes.FirstOrDefault(x => x.idOrMask == dbPair.Value.lastC);
                                        if (typeItem != null)
                                            Prefs.SetLastCategoryId(dbPostFix, typeItem.bitMask);
                                    }
                                    else
                                        Prefs.SetLastCategoryId(dbPostFix, new BitSet());
                                    Prefs.SetLastMarathonId(dbPostFix, dbPair.Value.lastM);
                                    Prefs.SetLastQuestionId(dbPostFix, dbPair.Value.lastQ == null || dbPair.Value.lastQ == "-1" ? null : dbPair.Value.lastQ);
                                    if (dbPair.Value.onlyA.HasValue)
                                        Prefs.SetOnlyAnswers(dbPostFix, dbPair.Value.onlyA.Value);

                                    if (dbPair.Value.bookmarks != null)
                                    {
                                        var remoteBookmarks = new Bookmarks() { list = [.. dbPair.Value.bookmarks.Values] };
                                        Prefs.Sync_SetBookmarks(dbPostFix, remoteBookmarks);
                                    }
                                }
                            }
                            Prefs.ClearQuestionsForAllDatabases(mode == SyncMode.ForceUsingRemote ? [] : result.data);
                            if (failSafe != null && failSafe.Count > 0)
                                ApiManager.PreferencesBatchSet?.Invoke(failSafe, null);
                        }
                        var itemsSent = new List<string>();
                        syncData.data.ForEach(pair => pair.Value.questions?.ForEach(x => itemsSent.Add(Prefs.GetPrefsKey_ItemChanged(pair.Key, x.Key))));
                        ApiManager.PreferencesBatchRemove?.Invoke(itemsSent, null);

                        Prefs.marathonsHaveChanges = false;
                        Prefs.bookmarksHaveChanges = false;
                        Prefs.lastQuestionHaveChanges = false;
                    }
                    catch (Exception e)
                    {
                        ApiManager.ReportError?.Invoke("SYNC EXCEPTION", e);
                    }
                    Prefs.SetSyncDatetime(DateTime.Now);
                    Prefs.userSelectedSyncFromMeOrCloud = true;
                    try
                    {
                        m_weakSyncFinished?.HandleEvent(null, new BoolEventArgs(true), nameof(onSyncFinished));

                        if (ProjectSettings.syncSiteUrl.Contains("192.168"))
                            _ = Toast.Make($"Синхронизировано!\ngen: {beginGen}->{Prefs.syncGeneration}", ToastDuration.Short, 14).Show();
                    }
                    catch (Exception e)
                    {
                        ApiManager.ReportError?.Invoke("SYNC EXCEPTION", e);
                    }
                    return true;
                }
                if (result.result == ResultCodes.PremiumExpired)
                {
                    if (Prefs.IsPremiumActive())
                        Prefs.SetAuthPremiumExpires(null);
                    try
                    {
                        m_weakSyncFinished?.HandleEvent(null, new BoolEventArgs(false), nameof(onSyncFinished));
                    }
                    catch (Exception e)
                    {
                        ApiManager.ReportError?.Invoke("SYNC EXCEPTION", e);
                    }
                    return false;
                }
                if (result.result == ResultCodes.InvalidCredentials)
                {
                    LogOut();
                }
                if (result.result == ResultCodes.InvalidProtocol)
                {
                    if (!m_protocolErrorShown && AppConfig.current.sync.needToShowProtocolError)
                    {
                        await MainPage.DisplayAlertStatic(
                            "Синхронизация приостановлена",
                            $"Чтобы получить все преимущества Премиум доступа необходимо поддерживать приложение в актуальном состоянии. " +
                            $"Пожалуйста, обновите приложение до последней версии.",
                            "ОК");
                        m_protocolErrorShown = true;
                    }
                }
                else if (result.result == ResultCodes.WrongDatetime)
                {
                    LogOut();
                    await MainPage.DisplayAlertStatic(
                        "Неверное время",
                        $"На устройстве неверно установлены Дата и Время. " +
                        $"Пожалуйста, проверьте Дату, Время и Часовой пояс в настройках системы, а затем повторно выполните вход в аккаунт.\n\n" +
                        $"Если проблема сохраняется, пожалуйста, свяжитесь с нами через {AppConfig.manifest.email}.",
                        "ОК");
                }
                else
                {
                    try
                    {
                        m_weakSyncFinished?.HandleEvent(null, new BoolEventArgs(false), nameof(onSyncFinished));
                    }
                    catch (Exception e)
                    {
                        ApiManager.ReportError?.Invoke("SYNC EXCEPTION", e);
                    }
                    return false;
                }
            }
            else
            {
                if (!forceSend)
                {
                    await Task.Delay(10000);
                }
            }
        }
        catch (Exception e)
        {
            ApiManager.ReportError?.Invoke("SYNC EXCEPTION", e);
        }
        finally
        {
            m_syncInProgress = false;
        }
        try
        {
            m_weakSyncFinished?.HandleEvent(null, new BoolEventArgs(false), nameof(onSyncFinished));
        }
        catch (Exception e)
        {
            ApiManager.ReportError?.Invoke("SYNC EXCEPTION", e);
        }
        return false;
    }
    static bool m_configInitialized = false;
    static bool m_protocolErrorShown = false;
    public static async Task<ResultCodes> UseInvite(string code)
    {
        try
        {
            JsonContent content = JsonContent.Create(new { a = Encode(email, "ToBase64"), b = Encode(token, "ToBase64"), c = Encode(code, "ToBase64") });
            var response = await Teacher.module.extensions.ClientExtensions.WebRequest($"{ProjectSettings.syncSiteUrl}/api/useInvite", HttpMethod.Post, content);
            if (response.success && !string.IsNullOrEmpty(response.result))
            {
                var result = JsonConvert.DeserializeObject<ShortResponse>(response.result.Trim());
                if (result == null) return ResultCodes.Unknown;
                if (result.result == ResultCodes.Ok)
                    await CheckPremiumStatus();
                return result.result;
            }
        }
        catch (Exception ex)
        {
            ApiManager.ReportError?.Invoke("INVITE EXCEPTION", ex);
        }
        return ResultCodes.Unknown;
    }
    public static async Task<ResultCodes> ApplyPremiumTransaction(string transactionId, string SKU, bool consumed, int tries = 3)
    {
        try
        {
            JsonContent content = JsonContent.Create(new { a = Encode(email, "ToBase64"), b = Encode(token, "ToBase64"), c = DeviceInfo.Platform == DevicePlatform.Android ? "android" : "ios", d = transactionId, e = AppInfo.Current.PackageName, f = SKU, g = consumed });
            var response = await Teacher.module.extensions.ClientExtensions.WebRequest(ApiManager.ApplyPremiumTransaction, HttpMethod.Post, content);
            if (response.success && !string.IsNullOrEmpty(response.result))
            {
                var result = JsonConvert.DeserializeObject<ShortResponse>(response.result.Trim());
                if (result == null) return ResultCodes.Unknown;
                return result.result;
            }
        }
        catch (Exception ex)
        {
            ApiManager.ReportError?.Invoke("VALIDATION EXCEPTION", ex);
        }
        return tries > 1 ? await ApplyPremiumTransaction(transactionId, SKU, consumed, tries - 1) : ResultCodes.Unknown;
    }
    public static async Task<ResultCodes> RestorePremiumByReceipt(string base64Receipt)
    {
        try
        {
            JsonContent content = JsonContent.Create(new { a = Encode(email, "ToBase64"), b = Encode(token, "ToBase64"), c = DeviceInfo.Platform == DevicePlatform.Android ? "android" : "ios", d = base64Receipt });
            var response = await Teacher.module.extensions.ClientExtensions.WebRequest(ApiManager.RestorePremiumByReceipt, HttpMethod.Post, content);
            if (response.success && !string.IsNullOrEmpty(response.result))
            {
                var result = JsonConvert.DeserializeObject<ShortResponse>(response.result.Trim());
                if (result == null) return ResultCodes.Unknown;
                return result.result;
            }
        }
        catch (Exception ex)
        {
            ApiManager.ReportError?.Invoke("VALIDATION EXCEPTION", ex);
        }
        return ResultCodes.Unknown;
    }
    public static void LogOut()
    {
        Prefs.syncGeneration = 0;
        Prefs.SetSyncDatetime(null);
        Prefs.SetLoginLastDateTime(new DateTime(0));
        isLoggedIn = false;
        Prefs.SetAuthData(string.Empty, string.Empty, "Гость", null, null);
        Prefs.ResetPremiumPriceCache();
        Prefs.userSelectedSyncFromMeOrCloud = false;

        Prefs.attemptsToSelectSyncModeCount = 0;
    }
    static DateTime m_lastResumeSync = new DateTime(0);
    private static void HandleAppResume()
    {
        var now = DateTime.Now;
        if (AppConfig.current.sync.autoEnabled && isLoggedIn)
        {
            if ((now - m_lastResumeSync).TotalSeconds > AppConfig.current.sync.resumeMinInterval)
            {
                m_lastResumeSync = now;
                if (!string.IsNullOrEmpty(email) && !string.IsNullOrEmpty(token))
                {
                    if (Prefs.IsPremiumActive()) SyncProgress(SyncMode.Merge, true);
                    else CheckPremiumStatusOrLogout();
                }
            }
        }
    }
    public static void CheckPremiumStatusOrLogout()
    {
        try
        {
            var now = DateTime.Now;
            if (AppConfig.current.sync.autoEnabled && isLoggedIn)
            {
                if (!string.IsNullOrEmpty(email) && !string.IsNullOrEmpty(token))
                {
                    if (!Prefs.IsPremiumActive())
                    {
                        DateTime premiumExpires = Prefs.GetAuthPremiumExpires();
                        DateTime lastTimeLoggedIn = Prefs.GetLoginLastDateTime();
                        if (AppConfig.current.sync.idleLogoutDays > 0 && (now - premiumExpires).TotalDays > AppConfig.current.sync.idleLogoutDays && (now - lastTimeLoggedIn).TotalDays > AppConfig.current.sync.idleLogoutDays)
                        {
                            LogOut();
                        }
                        else if (AppConfig.current.sync.autoCheckPremium)
                            CheckPremiumStatus();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ApiManager.ReportError?.Invoke("SYNC EXCEPTION", ex);
        }
    }
    static async void AskForRelogin()
    {
        if (await MainPage.DisplayAlertStatic("Вы вышли из аккаунта", "Чтобы получить преимущества Премиум доступа, необходимо войти в аккаунт. Это можно сделать позже в Настройках приложения.\n\nВойти сейчас?", "Войти", "Отмена"))
            await new LoginPage(false).Show();
    }
    static async void HandleAppDeactivated()
    {
        await Task.Yield();
        if (isLoggedIn && AppConfig.current.sync.autoEnabled)
            if (!SyncWorker.StartBackgroundSync())
                if (!string.IsNullOrEmpty(email) && !string.IsNullOrEmpty(token))
                    SyncProgress(SyncMode.Merge);
    }
    static bool m_askForRestoringInProgress;
    static void HandleAppConfigChanged(AppConfig obj)
    {
        m_configInitialized = true;
    }
}

#if !ANDROID
/// <summary>
/// Sync in the background when the app leaves the screen needs a platform worker; there is none
/// here, so the caller syncs at once.
/// </summary>
static class SyncWorker
{
    public static bool StartBackgroundSync() => false;
}
#endif
