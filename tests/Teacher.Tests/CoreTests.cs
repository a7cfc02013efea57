// The app's shared core through its own code, with the Android host's services installed: the
// question database, the answer progress kept in the preferences, and the paid checks.
using System.Text;
using AndroidHost;
using Ionic.Zip;
using Microsoft.Maui.Controls;
using Plugin.InAppBilling;
using Teacher;
using Teacher.module.models;
using Teacher.module.services;
using Xunit;

namespace Teacher.Tests;

public class CoreTests : IDisposable
{
    static readonly object s_lock = new();
    static string s_rawFolder;

    static readonly byte[] s_png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");

    // A database as the app ships it: a .cfg in a root folder, questions and pages under the
    // pages folder, entry names in code page 866, password uniKey written twice.
    static void MakeDatabase(string zipPath)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        using var zip = new ZipFile();
        zip.AlternateEncoding = Encoding.GetEncoding(866);
        zip.AlternateEncodingUsage = ZipOption.Always;
        zip.Password = ProjectSettings.uniKey + ProjectSettings.uniKey;
        zip.AddEntry("db/test.cfg", """
            {"dbPrefsKey":"test","dbInternalName":"test","dbDescription":"Test","dbFilename":"q.json","isDefault":true,
             "pagesRootFolder":"pages","regulations":"знаки",
             "itemTypes":[{"bitMask":1,"name":"AB","questionCount":2},{"bitMask":[2],"name":"CD","questionCount":1}]}
            """, Encoding.UTF8);
        zip.AddEntry("db/pages/q.json", """
            {"items":[
             {"id":"1","bitMask":1,"category":"Знаки","question":"Q1","order":1,"answers":["a","b"],"rightAnswers":[0],"comment":"c1","image":"s.png"},
             {"id":"2","bitMask":1,"category":"Разметка","question":"Q2","order":2,"answers":["a","b"],"rightAnswers":[1],"comment":"c2"},
             {"id":"3","bitMask":2,"category":"Знаки","question":"Q3","order":3,"answers":["a","b"],"rightAnswers":[0]}]}
            """, Encoding.UTF8);
        const string header = """{"id":"signs","fullName":"Дорожные знаки","shortName":"§1"}""";
        zip.AddEntry("db/pages/знаки.page", header.Length + "\n" + header + "<p>Знак «Въезд запрещён»</p>", Encoding.UTF8);
        zip.AddEntry("db/pages/images/s.png", s_png);
        zip.Save(zipPath);
    }

    // The app runs on the host; each test gives the app a fresh store reading the test's database
    // as the app package's pages.zip, and puts the app's own store back after.
    readonly MockDataStore m_appStore;

    public CoreTests()
    {
        TestApp.Start();
        lock (s_lock)
        {
            if (s_rawFolder == null)
            {
                s_rawFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "teacher-tests-raw-" + Guid.NewGuid().ToString("N"))).FullName;
                MakeDatabase(Path.Combine(s_rawFolder, "pages.zip"));
            }
        }
        m_appStore = DependencyService.Get<MockDataStore>();
        var store = new MockDataStore { config = null };
        DependencyService.RegisterSingleton(store);
        Host.RawFolder = s_rawFolder;
        Host.Run(() => store.ReadResources(null));
    }

    public void Dispose()
    {
        Host.RawFolder = TestApp.AppRaw;
        DependencyService.RegisterSingleton(m_appStore);
        Prefs.SetDbName(m_appStore.config.cfg.dbInternalName);
    }

    static MockDataStore Store() => DependencyService.Get<MockDataStore>();

    [Fact]
    public void DatabaseZipGivesQuestionsThemesAndPages()
    {
        var config = Store().config;

        Assert.Equal("test", config.cfg.dbInternalName);
        Assert.Equal(new[] { "1", "2", "3" }, config.items.Select(x => x.id));
        Assert.Equal(3, config.categories.Count); // two themes of type AB, one of type CD
        Assert.Equal(new[] { "1", "2" }, config.items.Where(x => config.cfg.itemTypes[0].bitMask.IsFlagsEquils(x.bitMask)).Select(x => x.id));
        Assert.Equal("3", config.items.Single(x => config.cfg.itemTypes[1].bitMask.IsFlagsEquils(x.bitMask)).id);

        var image = (StreamImageSource)config.items[0].getImage;
        using var stream = image.Stream(CancellationToken.None).Result;
        using var bytes = new MemoryStream();
        stream.CopyTo(bytes);
        Assert.Equal(s_png, bytes.ToArray());

        var page = config.GetPage(config.cfg.regulations);
        Assert.Equal("Дорожные знаки", page.getFullName);
        Assert.Contains("въезд запрещён", page.searchableText);
    }

    [Fact]
    public void AnswerProgressIsKeptAcrossRestart()
    {
        var store = Store();
        var item = store.config.items[1];

        Prefs.SetItemErrors(item, 2);
        Prefs.SetItemTries(item, 3);
        Prefs.SetItemDone(item, 1);
        Host.Install(Host.DataFolder, Host.RawFolder); // the app starts again on the same storage

        Assert.Equal(2, Prefs.GetItemErrors(item));
        Assert.Equal(3, Prefs.GetItemTries(item));
        Assert.Equal(1, Prefs.GetItemDone(item));
        // Sync reads the same values by database.
        Assert.Equal(2, Prefs.GetItemErrors(store.config, item));
        Assert.True(Prefs.GetItemChanged(store.config, item.id));
    }

    [Fact]
    public void PaidChecksAnswerUnpaidUntilTheStoreHasThePurchase()
    {
        var result = Host.Run(() => IapManager.MakePurchase(ProjectSettings.SKU_NoAds));
        Assert.False(result.success);
        Assert.False(Prefs.IsFullVersionOrPremium());

        CrossInAppBilling.TestOnly_AddPurchase(new InAppBillingPurchase { Id = "t1", ProductId = ProjectSettings.SKU_NoAds, TransactionIdentifier = "t1", State = PurchaseState.Purchased });
        try
        {
            result = Host.Run(() => IapManager.MakePurchase(ProjectSettings.SKU_NoAds));
            Assert.True(result.success);
            Assert.True(Prefs.IsFullVersionOrPremium());
        }
        finally
        {
            CrossInAppBilling.TestOnly_ClearPurchases();
            Prefs.SetL(null);
            Prefs.SetSession(null);
        }
    }
}
