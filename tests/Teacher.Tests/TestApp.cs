// Starts the app once for the test run the way the README's start command does: the Android host's
// services, then MauiProgram.CreateMauiApp and App; tests drive it through the host's text screen.
using AndroidHost;
using Teacher.module.views;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Teacher.Tests;

public static class TestApp
{
    static bool s_started;

    /// <summary>The app package's files as the app ships them (its Resources/Raw).</summary>
    public static string AppRaw => Path.Combine(AppContext.BaseDirectory, "Resources", "Raw");

    /// <summary>The app, started once on fresh storage, back on its home screen.</summary>
    public static void Start()
    {
        if (!s_started)
        {
            Host.Install(Path.Combine(Path.GetTempPath(), "teacher-tests-" + Guid.NewGuid().ToString("N")), AppRaw);
            Host.Start(MauiProgram.CreateMauiApp);
            Host.Settle(300, 10000);
            s_started = true;
        }
        Host.Run(async () =>
        {
            // Popups close through their own Close, as their buttons do; the rest are popped.
            foreach (var popup in BasePopup.PopupStack.AsEnumerable().Reverse().ToList())
                await Task.WhenAny(popup.Close(), Task.Delay(2000));
            while (Host.Window.Navigation.ModalStack.Count > 0)
                await Host.Window.Navigation.PopModalAsync(false);
            await MainPage.mainPage.NavigateFromMenu(5);
        });
        Host.Settle();
    }

    /// <summary>Runs one action of the host's text screen and returns what the screen shows after it.</summary>
    public static string Do(string action)
    {
        Screen.Do(action);
        return Screen.Text();
    }
}
