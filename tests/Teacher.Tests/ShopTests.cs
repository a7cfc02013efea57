// Purchases, account sync and feedback through the app on the Android host, with the local server
// stand-in (stubs/Server) answering the shop, licence, sync and feedback requests: the billing
// stand-in and the servers refuse, so nothing unlocks.
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using AndroidHost;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.views;
using Xunit;

namespace Teacher.Tests;

/// <summary>
/// The server stand-in, run from its project for the tests of this class; the app sends its
/// requests there while TEACHER_SERVER is set, and takes the server's app config.
/// </summary>
public sealed class LocalServer : IDisposable
{
    public const string Email = "user@example.com";
    /// <summary>
    /// The fixture makes a new folder under the temp path, named with a GUID, and passes it to the
    /// server as --data; BugReportReachesTheFeedbackSite reads feedback.txt back from this folder.
    /// </summary>
    public readonly string DataFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "teacher-tests-server-" + Guid.NewGuid().ToString("N"))).FullName;
    readonly Process m_server;
    /// <summary>
    /// Holds the app config and manifest as they were before the server's config is downloaded, so
    /// that Dispose can restore them.
    /// </summary>
    readonly AppConfig m_config;
    readonly UrlsManifest m_manifest;

    public LocalServer()
    {
        // The app must be running before AppConfig.current and AppConfig.manifest are read on the
        // next line.
        TestApp.Start();
        (m_config, m_manifest) = (AppConfig.current, AppConfig.manifest);
        // Port 0 lets the system pick a free loopback port; the listener is stopped at once so
        // that the server can bind that port itself.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        // Completed by the first output line that starts with "Listening", so the constructor
        // waits until the server is ready rather than for a fixed time.
        var listening = new TaskCompletionSource();
        // dotnet run builds and runs stubs/Server with its artifacts under the test output, and
        // the arguments after "--" go to the server; the account argument is Email with the
        // password "secret".
        m_server = new Process
        {
            StartInfo = new ProcessStartInfo("dotnet")
            {
                ArgumentList = { "run", "--project", Path.Combine(RepoDir(), "stubs", "Server"), "--artifacts-path", Path.Combine(AppContext.BaseDirectory, "server"), "--disable-build-servers",
                    "--", "--port", port.ToString(), "--data", DataFolder, "--account", Email + ":secret" },
                RedirectStandardOutput = true,
            }
        };
        // e.Data is null when the output stream closes, and "== true" treats that as no match;
        // TrySetResult ignores any later "Listening" lines.
        m_server.OutputDataReceived += (s, e) => { if (e.Data?.StartsWith("Listening") == true) listening.TrySetResult(); };
        m_server.Start();
        // OutputDataReceived fires only after BeginOutputReadLine, and BeginOutputReadLine works
        // only on a started process.
        m_server.BeginOutputReadLine();
        // The two-minute limit leaves room for dotnet run to build the server first; if the wait
        // times out, the fixture throws and no test in the class runs.
        Assert.True(listening.Task.Wait(TimeSpan.FromMinutes(2)), "the server stand-in did not start");

        // Set before the config download below, so the app's requests go to this port.
        Environment.SetEnvironmentVariable("TEACHER_SERVER", $"http://127.0.0.1:{port}");
        AppConfig.ClearLastUpdateTime();
        Host.Run(AppConfig.DownloadAppConfig); // as the app does on start and resume
    }

    public void Dispose()
    {
        // Undoes the constructor: it clears the variable, then restores the saved config and
        // manifest and saves the config under "appconfig", so the downloaded config does not carry
        // over to other test classes.
        Environment.SetEnvironmentVariable("TEACHER_SERVER", null);
        AppConfig.current = m_config;
        AppConfig.manifest = m_manifest;
        Prefs.Save(m_config, "appconfig");
        // Kill(true) ends the whole process tree, which includes the server started as a child of
        // dotnet run.
        m_server.Kill(true);
        m_server.Dispose();
    }

    /// <summary>
    /// CallerFilePath supplies this file's path at compile time, and two levels up from
    /// tests/Teacher.Tests is the folder that holds stubs/Server.
    /// </summary>
    static string RepoDir([CallerFilePath] string file = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file)!, "..", ".."));
}

/// <summary>
/// xUnit creates one LocalServer for all tests of this class and disposes it after the last one;
/// each test gets a new instance, so the constructor and Dispose run around every test.
/// </summary>
public class ShopTests : IClassFixture<LocalServer>, IDisposable
{
    readonly LocalServer m_server;

    public ShopTests(LocalServer server)
    {
        m_server = server;
        // Brings the app back to its home screen with no popups open, so that every test starts
        // from the same point.
        TestApp.Start();
    }

    public void Dispose()
    {
        // Closed as their own buttons close them, so their loops end.
        Host.Run(async () =>
        {
            // The loop closes the top popup first; ToList makes a copy, so the loop does not
            // enumerate PopupStack itself while the popups close.
            foreach (var popup in BasePopup.PopupStack.AsEnumerable().Reverse().ToList())
                await popup.Close();
        });
        // Logs out only if a test logged in, so that the next test starts signed out.
        if (AccountService.isLoggedIn)
            AccountService.LogOut();
        // Saving an empty Order replaces any order a test left in the prefs.
        Prefs.Save(new Order(), "order");
    }

    static string OpenShop()
    {
        TestApp.Do("tap ☰");
        return TestApp.Do("tap Полный pass");
    }

    // The shop's cards stand in a carousel; a finger swipes to the last one.
    static string SwipeShopToLastCard()
    {
        Host.Run(() =>
        {
            // The last ShopPage on the stack is the shop that was just opened; Single throws if
            // the page holds anything other than exactly one CarouselView.
            var shop = BasePopup.PopupStack.OfType<ShopPage>().Last();
            ((IVisualTreeElement)shop).GetVisualTreeDescendants().OfType<CarouselView>().Single().ScrollTo(shop.items.Count - 1);
            return Task.CompletedTask;
        });
        // "show" reads the screen after the scroll without doing anything more.
        return TestApp.Do("show");
    }

    /// <summary>
    /// Expects the login form to be on screen; it types the email and then the password, submits,
    /// and gives the server 1.5 s to answer.
    /// </summary>
    static string LogIn(string password)
    {
        TestApp.Do("type " + LocalServer.Email);
        TestApp.Do("type " + password);
        TestApp.Do("tap Войти");
        return TestApp.Do("wait 1500");
    }

    [Fact]
    public void FastBuyRefusesABadEmailAndGooglePlayLeavesTheAppFree()
    {
        var shop = OpenShop();
        Assert.Contains("Полная версия", shop);
        // The price comes from the server's shop answer.
        Assert.Contains("199", shop); // the shop site's price

        TestApp.Do("tap Купить");
        TestApp.Do("type buyer@example");
        // "buyer@example" has no domain ending and is refused as an invalid email.
        Assert.Contains("Введите действующий email", TestApp.Do("tap Оформить заказ"));
        TestApp.Do("tap OK");

        // Google Play cannot connect on the host, so this purchase path also fails.
        Assert.Contains("Не удалось соединиться с GooglePlay", TestApp.Do("tap Купить через Google Play"));
        TestApp.Do("tap OK");
        Assert.False(Prefs.IsFullVersion());
    }

    [Fact]
    public void SiteOrderIsMadeAndWaitsForAPaymentThatNeverComes()
    {
        OpenShop();
        TestApp.Do("tap Купить");
        TestApp.Do("type buyer@example.com");
        TestApp.Do("tap Оформить заказ");
        // The order appears only after a round trip to the server, so the test waits 1.5 s for it.
        var order = TestApp.Do("wait 1500");
        Assert.Contains("buyer@example.com", order);
        Assert.Contains("199₽", order);

        TestApp.Do("tap Оплатить в браузере");
        Assert.Contains("Ожидание оплаты...", TestApp.Do("tap Хорошо"));
        // Waiting longer leaves the status unchanged, so the payment is never confirmed.
        Assert.Contains("Ожидание оплаты...", TestApp.Do("wait 3500")); // the site answers wait_for_payment

        Assert.False(Prefs.IsFullVersion());
        TestApp.Do("tap ВЕРНУТЬСЯ НАЗАД"); // drops the order, which ends the checks
    }

    [Fact]
    public void RestoreFindsNoPurchaseAndRefusesTheKeyAndTheInvite()
    {
        OpenShop();
        // The first tap opens the restore page; the second tap, on the same label, tries to
        // restore and needs a login.
        Assert.Contains("Код активации:", TestApp.Do("tap Восстановить покупки"));

        TestApp.Do("tap Восстановить покупки");
        Assert.Contains("необходимо сначала войти в аккаунт", TestApp.Do("wait 1200"));
        TestApp.Do("tap OK");

        TestApp.Do("type AAAA-BBBB-CCCC");
        TestApp.Do("tap Активировать");
        Assert.Contains("Код активации неверен", TestApp.Do("wait 1500")); // the licence server says INACTIVE
        TestApp.Do("tap OK");
        Assert.False(Prefs.IsFullVersion());
        // No licence key is stored after the refused code.
        Assert.True(string.IsNullOrEmpty(Prefs.GetL()));

        TestApp.Do("type INVITE");
        // The invite code is checked for a login before anything else, and no one is logged in
        // here.
        Assert.Contains("Для использования Кода приглашения необходимо войти", TestApp.Do("tap Использовать"));
        TestApp.Do("tap Отмена");
    }

    [Fact]
    public void AccountLogsInShowsTheNameNeedsPremiumToSyncAndLogsOut()
    {
        OpenShop();
        TestApp.Do("tap Восстановить покупки");
        TestApp.Do("tap Вход не выполнен");
        // The server refuses every password except "secret".
        Assert.Contains("Неверные email или пароль", LogIn("wrong"));
        TestApp.Do("tap ОК");
        TestApp.Do("tap ВЕРНУТЬСЯ НАЗАД");

        TestApp.Do("tap Вход не выполнен");
        Assert.Contains("Вы вошли в аккаунт.", LogIn("secret"));
        var account = TestApp.Do("tap Закрыть");
        Assert.Contains("label: user", account);
        Assert.Contains("Синхронизировано:", account);

        // The sync site grants no premium, and without it the app does not sync.
        Assert.Contains("необходимо приобрести Премиум доступ", TestApp.Do("tap ico_sync.png"));
        TestApp.Do("tap Отмена");
        Assert.False(Prefs.IsPremiumActive());
        // Calling SyncProgress directly also returns false without premium, not just the button.
        Assert.False(Host.Run(() => AccountService.SyncProgress(AccountService.SyncMode.Merge, true)));

        TestApp.Do("tap ico_logout.png");
        Assert.Contains("Вход не выполнен", TestApp.Do("tap Выход"));
        Assert.False(AccountService.isLoggedIn);
    }

    [Fact]
    public void PremiumAsksForLoginThenTheSyncSiteRefusesThePayment()
    {
        OpenShop();
        var card = SwipeShopToLastCard();
        Assert.Contains("Премиум доступ", card);
        Assert.Contains("299", card); // the sync site's price

        // Buying premium while signed out asks for a login first; after the login the purchase
        // continues and fails.
        Assert.Contains("Премиум доступ приобретается на аккаунт", TestApp.Do("tap Купить"));
        Assert.Contains("Вы вошли в аккаунт.", LogIn("secret"));
        TestApp.Do("tap Закрыть");

        Assert.Contains("Ошибка 0x2", TestApp.Do("wait 1000")); // buypremium gives no payment page
        TestApp.Do("tap Отмена");
        Assert.False(Prefs.IsPremiumActive());
    }

    [Fact]
    public void AccountCreationOpensTheRegistrationPage()
    {
        OpenShop();
        TestApp.Do("tap Восстановить покупки");
        TestApp.Do("tap Вход не выполнен");
        TestApp.Do("tap Создать новый аккаунт");

        // Host.Run returns the task's result, here the only WebView in the top popup.
        var web = Host.Run(() => Task.FromResult(((IVisualTreeElement)BasePopup.PopupStack.Last()).GetVisualTreeDescendants().OfType<WebView>().Single()));
        Assert.Equal(ProjectSettings.syncSiteUrl + "/registerLight", ((UrlWebViewSource)web.Source).Url);
        Assert.Contains("Создать новый аккаунт", TestApp.Do("tap Отмена"));
    }

    [Fact]
    public void UpsellAfterAdsClosesOnlyAfterItsCountdown()
    {
        // The wait of 2.2 s below matches the argument 2: the first tap on Нет, спасибо leaves the
        // page open, and the same tap after the wait returns to the home screen.
        Host.Run(() => { _ = new AfterAdsPage(2).Show(); return Task.CompletedTask; }); // as the ad provider does after a video
        Assert.Contains("Бесплатную версию", TestApp.Do("show"));

        Assert.Contains("Бесплатную версию", TestApp.Do("tap Нет, спасибо"));
        TestApp.Do("wait 2200");
        Assert.StartsWith("--- LandingPage", TestApp.Do("tap Нет, спасибо"));
    }

    [Fact]
    public void BugReportReachesTheFeedbackSite()
    {
        LearningTests.OpenTheme("Пройти тест по всем вопросам", "Категории A, B", "Общие положения");
        TestApp.Do("tap Любой пассажир");
        TestApp.Do("tap Сообщить об ошибке");
        TestApp.Do("type reader@example.com");
        TestApp.Do("type В ответе опечатка");
        TestApp.Do("tap Отправить");

        Assert.Contains("Ваше сообщение успешно отправлено", TestApp.Do("wait 1500"));
        TestApp.Do("tap OK");
        // The server writes the report into its data folder; the test checks for both the message
        // text and the "ID1 (" marker.
        var feedback = File.ReadAllText(Path.Combine(m_server.DataFolder, "feedback.txt"));
        Assert.Contains("В ответе опечатка", feedback);
        Assert.Contains("ID1 (", feedback);
    }

    [Fact]
    public void QuestionCardOpensSuggestCommentOnItsQuestion()
    {
        LearningTests.OpenTheme("Пройти тест по всем вопросам", "Категории A, B", "Общие положения");
        TestApp.Do("tap Любой пассажир");

        var popup = TestApp.Do("tap Предложить свой комментарий");
        // The last popup on the stack is the one the tap opened.
        Assert.IsType<SuggestComment>(BasePopup.PopupStack.Last());
        Assert.Contains("Кто считается водителем?", popup);
    }
}
