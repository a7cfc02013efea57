// The library (folders, documents, bookmarks), search, statistics, settings and the database list,
// through the app on the Android host from its home screen.
using System.Text;
using AndroidHost;
using Ionic.Zip;
using Microsoft.Maui.Controls;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.views;
using Teacher.Views;
using Xunit;

namespace Teacher.Tests;

/// <summary>
/// Every test starts from the home screen of the one app run that TestApp shares across the test
/// run, so what a test changes in prefs, bookmarks, the store or the raw folder stays for later
/// tests unless its finally block puts it back.
/// </summary>
public class LibraryTests
{
    public LibraryTests()
    {
        // Start installs and starts the app only on its first call; later calls close open popups,
        // pop modal pages and navigate home again.
        TestApp.Start();
        Prefs.documentsTipsShown = true; // the one-time reading tip popup is not what is tested here
    }

    /// <summary>
    /// The page is read inside Host.Run so Shell.Current is taken where the app runs, not on the
    /// test's thread.
    /// </summary>
    static Page Shown() => Host.Run(() => Task.FromResult(Shell.Current.CurrentPage));

    // Changes whose events the shown pages handle are made on the main thread, as the app makes them.
    static void OnMainThread(Action action) => Host.Run(() => { action(); return Task.CompletedTask; });

    // The library lists the pages root's "all" folder: its folders first, then its documents.
    static void MakeLibraryDatabase(string zipPath)
    {
        // Code page 866 is not built into .NET; without the registered provider the
        // GetEncoding(866) on the next line throws.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        // With AlternateEncodingUsage set to Always, every entry name is written in code page 866,
        // including the Cyrillic folder name under all.
        using var zip = new ZipFile { AlternateEncoding = Encoding.GetEncoding(866), AlternateEncodingUsage = ZipOption.Always };
        // The archive uses the same doubled key as the database built in CoreTests.
        zip.Password = ProjectSettings.uniKey + ProjectSettings.uniKey;
        // This config has no regulations key, so the document is reached only through the
        // library's folders.
        zip.AddEntry("db/lib.cfg", """
            {"dbPrefsKey":"lib","dbInternalName":"lib","dbDescription":"Lib","dbFilename":"q.json","isDefault":true,
             "pagesRootFolder":"pages","itemTypes":[{"bitMask":1,"name":"AB","questionCount":1}]}
            """, Encoding.UTF8);
        zip.AddEntry("db/pages/q.json", """{"items":[{"id":"1","bitMask":1,"category":"Знаки","question":"Q1","answers":["a","b"],"rightAnswers":[0]}]}""", Encoding.UTF8);
        // The id repeats the entry's path under the pages root without ".page"; the asserts show
        // shortName as the folder's entry label and fullName as the title of the opened WebPage.
        const string header = """{"id":"all/01. Знаки/signs","fullName":"Дорожные знаки","shortName":"§1. Предупреждающие"}""";
        // The length prefix counts the header's UTF-16 characters, not the UTF-8 bytes the
        // Cyrillic text takes in the file.
        zip.AddEntry("db/pages/all/01. Знаки/signs.page", header.Length + "\n" + header + "<p>Знак</p>", Encoding.UTF8);
        zip.Save(zipPath);
    }

    [Fact]
    public void LibraryFolderOpensItsDocument()
    {
        // A fresh folder with a unique name keeps this archive apart from the one CoreTests writes
        // and from earlier runs.
        var raw = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "teacher-tests-lib-" + Guid.NewGuid().ToString("N"))).FullName;
        MakeLibraryDatabase(Path.Combine(raw, "pages.zip"));
        // The app's own store is kept so the finally block can register it again for the tests
        // that follow.
        var appStore = DependencyService.Get<MockDataStore>();
        var store = new MockDataStore { config = null };
        DependencyService.RegisterSingleton(store);
        Host.RawFolder = raw;
        try
        {
            // The new store is registered and RawFolder points at the test folder before this
            // call, so the read takes the test's pages.zip.
            Host.Run(() => store.ReadResources(null));

            var folders = TestApp.Do("tap Библиотека");
            Assert.StartsWith("--- LibraryPage: Библиотека", folders);
            Assert.Contains("label: Знаки", folders); // "01. Знаки" without its number

            Assert.Contains("§1. Предупреждающие", TestApp.Do("tap Знаки"));
            var document = TestApp.Do("tap §1. Предупреждающие");
            Assert.StartsWith("--- WebPage: Дорожные знаки", document);
            Assert.Contains("web: (", document);
        }
        finally
        {
            Host.RawFolder = TestApp.AppRaw;
            DependencyService.RegisterSingleton(appStore);
            // The database name is set back last, after the store and folder, and on the main
            // thread, because shown pages react to the change.
            OnMainThread(() => Prefs.SetDbName(appStore.config.cfg.dbInternalName));
        }
    }

    [Fact]
    public void RegulationsOpenAndTheirSearchAndBookmarksAskToBuyInTheFreeVersion()
    {
        var document = TestApp.Do("tap Правила дорожного движения");
        Assert.StartsWith("--- WebPage: Правила дорожного движения", document);
        Assert.Contains("web: (", document);

        // Each buy dialog is dismissed before the next tap so that tap reaches the document page
        // and not the dialog.
        Assert.Contains("--- dialog: Бесплатная версия", TestApp.Do("tap Быстрый поиск"));
        TestApp.Do("tap Отмена");
        Assert.Contains("--- dialog: Бесплатная версия", TestApp.Do("tap Добавление в закладки"));
        TestApp.Do("tap Отмена");
    }

    [Fact]
    public void BookmarkShowsInLibraryAndMenuAndOnHomeOncePinned()
    {
        // Making one needs the document's text selection (the web view's scripts); the list starts
        // from the bookmark as WebPage.AddBookmark stores it.
        OnMainThread(() =>
        {
            // Starting from an empty list means exactly the two bookmarks added here exist,
            // whatever earlier tests left.
            Prefs.SetBookmarks(new Bookmarks());
            // The third argument is the title the library lists and the fourth the quoted text
            // that the menu and the library show.
            Prefs.AddBookmark("regulations", """{"startKey":"4","startTextIndex":"0","endKey":"4","endTextIndex":"0","startOffset":"0","endOffset":"8"}""", "Моя закладка", "Водитель — лицо");
            Prefs.AddBookmark("regulations", "{}", "Без текста", null); // one without text (from sync) is not shown
        });
        try
        {
            Assert.DoesNotContain("Моя закладка", TestApp.Do("show")); // home shows pinned ones only
            Assert.Contains("ПДД (Водитель — лицо)", TestApp.Do("tap ☰"));
            TestApp.Do("back");

            TestApp.Do("tap Библиотека");
            var bookmarks = TestApp.Do("tap Bookmarks");
            Assert.Contains("Моя закладка", bookmarks);
            Assert.Contains("«Водитель — лицо»", bookmarks);

            // Pinning may ask for confirmation first; the test accepts it when a dialog appears.
            if (TestApp.Do("tap ico_unpinned.png").Contains("--- dialog"))
                TestApp.Do("tap OK");
            // Only the first bookmark has text, so Single finds it, and it must now be pinned.
            Assert.True(Prefs.GetBookmarks().list.Single(x => x.text != null).pinned);
            Assert.Contains("Моя закладка", TestApp.Do("back"));
        }
        finally
        {
            // Emptied on the main thread so the shown pages handle the change.
            OnMainThread(() => Prefs.SetBookmarks(new Bookmarks()));
        }
    }

    [Fact]
    public void SearchFindsQuestionsFiltersByTypeAndOpensOne()
    {
        Assert.StartsWith("--- SearchPage", TestApp.Do("tap Быстрый поиск"));

        var found = TestApp.Do("type разрешенная скорость"); // "е" finds "ё"
        Assert.Contains("Разрешённая скорость в населённом пункте?", found);
        Assert.Contains("Разрешённая скорость грузовика на автомагистрали?", found);

        TestApp.Do("tap Question type");
        // Limiting results to one question type removes the town question and keeps the truck one.
        var filtered = TestApp.Do("tap Категории C, D");
        Assert.DoesNotContain("в населённом пункте", filtered);
        Assert.Contains("грузовика", filtered);

        var card = TestApp.Do("tap Разрешённая скорость грузовика");
        Assert.StartsWith("--- CarouselPage", card);
        Assert.Contains("Не более 90 км/ч", card);
    }

    [Fact]
    public void StatisticsCountTodaysRightAndWrongAnswers()
    {
        // Today's counters may already hold answers from other tests, so a missing day counts as
        // zero and the counts are compared to this baseline.
        var before = Prefs.GetDailyStats().GetValueOrDefault(DateTime.Today) ?? new Prefs.DailyStats();
        TestApp.Do("tap Перейти к учебе");
        TestApp.Do("tap Пройти тест по всем вопросам");
        TestApp.Do("tap Категории C, D");
        TestApp.Do("tap Скорость движения");
        TestApp.Do("tap Не более 90"); // right: a truck on a motorway
        TestApp.Do("tap Продолжить");
        Assert.Contains("автобуса", TestApp.Do("tap Не более 110")); // wrong: a bus outside towns

        var today = Prefs.GetDailyStats()[DateTime.Today];
        // One right and one wrong answer give doneCount plus one and errorCount plus one, for
        // example 4 and 1 becoming 5 and 2.
        Assert.Equal(before.doneCount + 1, today.doneCount);
        Assert.Equal(before.errorCount + 1, today.errorCount);

        // Start brings the app back home, where the statistics entry is.
        TestApp.Start();
        var screen = TestApp.Do("tap ВАША СТАТИСТИКА");
        Assert.StartsWith("--- StatisticsPage", screen);
        Assert.Contains($"{Prefs.tapsSpent} раз", screen);
        var page = (StatisticsPage)Shown();
        // Each chart's last point must be today, which shows the answers just given reached both
        // charts.
        foreach (var chart in new[] { "answersComponentChart", "timeComponentChart" })
            Assert.Equal(DateTime.Today.ToString("d MMM"), page.FindByName<Microcharts.Maui.ChartView>(chart).Chart.Entries.Last().Label);
    }

    [Fact]
    public void SettingsChangeFontSizeThemeAndOptionsAndKeepThemAfterRestart()
    {
        // The original values are kept so the finally block can restore the prefs other tests
        // read.
        int font = Prefs.mainFontSize, theme = Prefs.colorTheme;
        bool fullCategories = Prefs.useFullCategories;
        try
        {
            TestApp.Do("tap ☰");
            var opened = TestApp.Do("tap Настройки");
            Assert.StartsWith("--- SettingsPage", opened);
            Assert.Contains($"Блок: / {Prefs.questionBlockSize}", opened); // filled on first display
            // The host's screen has no slider gesture: the sliders are moved as a finger would.
            OnMainThread(() =>
            {
                var settings = (SettingsPage)Shell.Current.CurrentPage;
                // Four points above the current size, for example 16 becoming 20, which the search
                // bar checks later.
                settings.FindByName<Slider>("mainFontSizeSlider").Value = font + 4;
                settings.FindByName<Slider>("colorThemeSlider").Value = 2;
            });
            // This tap flips the full category list option and also refreshes the screen text that
            // shows the new slider values.
            var screen = TestApp.Do("tap Всегда отображать полный список категорий");
            Assert.Contains($"Размер шрифта: / {font + 4}", screen);
            Assert.Contains("Цветовая тема: / (тёмная)", screen);
            Assert.Equal(AppTheme.Dark, Application.Current.UserAppTheme);

            TestApp.Do("back");
            TestApp.Do("tap Быстрый поиск"); // a page opened after the change takes the new size
            Assert.Equal(font + 4, Shown().GetVisualTreeDescendants().OfType<SearchBar>().Single().FontSize);

            Host.Install(Host.DataFolder, Host.RawFolder); // the app starts again on the same storage
            Assert.Equal(font + 4, Prefs.mainFontSize);
            Assert.Equal(2, Prefs.colorTheme);
            // The option was tapped once, so after the restart it holds the opposite of its saved
            // value.
            Assert.Equal(!fullCategories, Prefs.useFullCategories);
        }
        finally
        {
            OnMainThread(() =>
            {
                Prefs.mainFontSize = font;
                Prefs.colorTheme = theme;
                Prefs.useFullCategories = fullCategories;
            });
        }
    }

    [Fact]
    public void DatabaseListShowsTheDatabaseAndSelectingItReturnsHome()
    {
        Host.Run(() => MainPage.mainPage.NavigateFromMenu(0)); // home's "change database" (shown from two databases)
        var list = TestApp.Do("show");
        // A dialog may come before the list; OK dismisses it.
        if (list.Contains("--- dialog"))
            list = TestApp.Do("tap OK");
        Assert.StartsWith("--- DbSelectorPage", list);
        Assert.Contains("ПДД (пример)", list);
        // ico_mark_on.png is the mark shown next to the database in the list.
        Assert.Contains("ico_mark_on.png", list);

        TestApp.Do("tap ПДД (пример)");
        // The wait gives the app time to switch databases and show the home screen again.
        var home = TestApp.Do("wait 1500");
        Assert.StartsWith("--- LandingPage", home);
        Assert.Contains("ПДД (пример)", home);
    }
}
