// The start: the app through MauiProgram.CreateMauiApp and App on the Android host, from the
// preloader to the home screen, the side menu and the pages its entries open.
using Xunit;

namespace Teacher.Tests;

public class StartTests
{
    public StartTests() => TestApp.Start();

    [Fact]
    public void ReachesTheHomeScreenOfTheBundledDatabase()
    {
        var screen = TestApp.Do("show");

        Assert.StartsWith("--- LandingPage", screen);
        Assert.Contains("ПДД (пример)", screen); // the database's name
        Assert.Contains("Перейти к учебе", screen);
    }

    [Fact]
    public void MenuEntriesOpenTheirPagesAndBackReturnsHome()
    {
        var menu = TestApp.Do("tap ☰");
        Assert.Contains("--- flyout", menu);
        Assert.Contains("Билеты ЕГЭ", menu);

        Assert.StartsWith("--- SearchPage", TestApp.Do("tap быстрый поиск"));
        Assert.StartsWith("--- LandingPage", TestApp.Do("back"));
    }

    [Fact]
    public void TicketListFindsATicketOfTheTicketFile()
    {
        TestApp.Do("tap ☰");
        Assert.StartsWith("--- CargoPage", TestApp.Do("tap Билеты ЕГЭ"));

        var found = TestApp.Do("type Билет 2");

        Assert.Contains("Билет 2", found);
        Assert.DoesNotContain("Билет 1", found);
        Assert.Contains("Категории C, D", TestApp.Do("tap Билет 2"));
    }
}
