// Learning by themes from the home screen on the bundled database: the carousel's answers and their
// progress on the lists and the continue card, the answers-only mode, the category filter, the
// question blocks, and the errors and favourites lists with their marathon.
using AndroidHost;
using Microsoft.Maui.Controls;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.views;
using Teacher.Views;
using Xunit;

namespace Teacher.Tests;

/// <summary>
/// The constructor runs TestApp.Start before every test. Answer counters carry over between tests,
/// so a test reads them first and compares the change, or counts what the preferences hold now.
/// </summary>
public class LearningTests
{
    public LearningTests() => TestApp.Start();

    /// <summary>
    /// This finds a question of the loaded database by its id.
    /// </summary>
    static QuestionItem Question(string id) => DependencyService.Get<MockDataStore>().config.items.Find(x => x.id == id);

    // Opens a theme of a type from the home screen; a carousel with answered cards first asks
    // whether to jump to the first open one, which is declined.
    internal static string OpenTheme(string mode, string type, string theme)
    {
        TestApp.Do("tap Перейти к учебе");
        TestApp.Do("tap " + mode);
        Assert.StartsWith("--- ThemesPage", TestApp.Do("tap " + type));
        var screen = TestApp.Do("tap " + theme);
        // The offer to jump to the first open card is declined, so the carousel stays on the
        // theme's first card.
        return screen.Contains("--- dialog") ? TestApp.Do("tap Нет") : screen;
    }

    [Fact]
    public void ThemeRunCountsAnswersAndShowsProgressUpToTheContinueCard()
    {
        // These are the values before the run, read for the two questions that get answered and
        // for the carousel's spent taps.
        var (errors, done, taps) = (Prefs.GetItemErrors(Question("11")), Prefs.GetItemDone(Question("12")), Prefs.tapsSpentOnlyCarousel);
        Assert.Contains("1 из 2", OpenTheme("Пройти тест по всем вопросам", "Категории C, D", "Скорость движения"));

        // The wrong answer adds one error to question 11, and after Продолжить the right answer
        // adds one done to question 12. Each tap adds one to tapsSpentOnlyCarousel.
        TestApp.Do("tap Не более 70 км/ч"); // wrong
        Assert.Contains("2 из 2", TestApp.Do("tap Продолжить"));
        TestApp.Do("tap Не более 90 км/ч"); // right
        var themes = TestApp.Do("tap закончить");

        Assert.Equal(errors + 1, Prefs.GetItemErrors(Question("11")));
        Assert.Equal(done + 1, Prefs.GetItemDone(Question("12")));
        Assert.Equal(taps + 2, Prefs.tapsSpentOnlyCarousel); // the free taps spent
        Assert.StartsWith("--- ThemesPage", themes);
        Assert.Contains("2/2", themes);
        // The expected progress counts those of questions 9 to 12 that have any right or wrong
        // answer, earlier tests included. If 3 are answered, both the list and the home card must
        // show "3 из 4".
        var passed = new[] { "9", "10", "11", "12" }.Count(id => Prefs.GetItemDone(Question(id)) > 0 || Prefs.GetItemErrors(Question(id)) > 0);
        Assert.Contains($"ПРОЙДЕН: {passed} из 4", TestApp.Do("back"));
        TestApp.Do("back");
        // Three backs go from the themes to the home screen, whose continue card shows the C, D
        // progress.
        var home = TestApp.Do("back");
        Assert.Contains("Категории C, D", home);
        Assert.Contains($"{passed} из 4", home);

        var resumed = TestApp.Do("tap Продолжить");
        Assert.StartsWith("--- CarouselPage", resumed);
        // Continue resumes at the question after the last one answered.
        Assert.Contains("Разрешённая скорость автобуса", resumed);
    }

    [Fact]
    public void AnswersOnlyModeShowsRightAnswersAndCountsShownCardsAsWatched()
    {
        // Answers-only mode must not spend carousel taps, so the count is compared unchanged.
        var taps = Prefs.tapsSpentOnlyCarousel;
        var card = OpenTheme("По заданным ответам", "Категории C, D", "Общие положения");
        Assert.Contains("Подсказка", card); // the right answer's hint is open
        TestApp.Do("tap Продолжить");
        var themes = TestApp.Do("tap закончить");

        // Cards only shown still count as tries for both questions.
        Assert.True(Prefs.GetItemTries(Question("9")) > 0 && Prefs.GetItemTries(Question("10")) > 0);
        Assert.Equal(taps, Prefs.tapsSpentOnlyCarousel);
        // A card only viewed is no error: the theme counts the questions answered only wrong.
        var ids = new[] { "9", "10" };
        // If both questions have a right answer, the row must read "2/2 0 / 0". Otherwise it shows
        // the right and wrong-only counts; for example, 1 and 1 give "2/2 1 / 1".
        var (right, wrong) = (ids.Count(id => Prefs.GetItemDone(Question(id)) > 0), ids.Count(id => Prefs.GetItemDone(Question(id)) == 0 && Prefs.GetItemErrors(Question(id)) > 0));
        Assert.Contains(right == 2 ? "2/2 0 / 0" : $"2/2 {right} / {wrong}", themes);
        Assert.Contains("ПРОСМОТРЕНО: ", TestApp.Do("back"));
        // Answers-only mode is turned off again on the host, so other tests open the normal
        // carousel.
        Host.Run(async () => Prefs.showOnlyAnswers = false);
    }

    [Fact]
    public void CategoryFilterHidesAnUncheckedTypeAndRefusesAnEmptyChoice()
    {
        TestApp.Do("tap Перейти к учебе");
        TestApp.Do("tap Пройти тест по всем вопросам");
        TestApp.Do("tap Фильтровать");
        TestApp.Do("tap Категории C, D");
        var filtered = TestApp.Do("tap Подтвердить");
        Assert.StartsWith("--- CategoriesPage", filtered);
        // An unticked type disappears from the categories list.
        Assert.DoesNotContain("Категории C, D", filtered);

        TestApp.Do("tap Фильтровать");
        TestApp.Do("tap Категории A, B");
        // Unticking the last ticked type leaves no choice, and confirming gives an error dialog.
        Assert.Contains("--- dialog: Ошибка", TestApp.Do("tap Подтвердить"));
        TestApp.Do("tap OK");
        // Ticking all types brings back both categories for later tests.
        TestApp.Do("tap Выбрать все");
        var all = TestApp.Do("tap Подтвердить");
        Assert.Contains("Категории A, B", all);
        Assert.Contains("Категории C, D", all);
    }

    [Fact]
    public void QuestionBlocksOfAThemeOpenTheirQuestionsAndShowTheirProgress()
    {
        // What the categories and themes lists open for more questions than a block holds.
        var items = DependencyService.Get<MockDataStore>().config.items.FindAll(x => x.id is "1" or "2" or "3" or "7" or "8");
        // The page is pushed on the host without animation. The wait gives it time to fill its
        // blocks.
        Host.Run(() => MainPage.PushAsync(new QuestionBlocksPage(items, "Категории A, B"), false));
        var blocks = TestApp.Do("wait 1500");
        if (blocks.Contains("--- dialog"))
            blocks = TestApp.Do("tap OK"); // the one-time tip on blocks
        Assert.StartsWith("--- QuestionBlocksPage", blocks);
        Assert.Contains("Общие положения 1", blocks);

        var card = TestApp.Do("tap Скорость движения 1");
        if (card.Contains("--- dialog"))
            card = TestApp.Do("tap Нет");
        Assert.Contains("1 из 2", card);
        // Any answer adds a try. The block's counter is checked against how many of its two
        // questions have a try now.
        TestApp.Do("tap Не более 40 км/ч");
        var attempted = new[] { "7", "8" }.Count(id => Prefs.GetItemTries(Question(id)) > 0);
        Assert.Contains($"{attempted}/2", TestApp.Do("back"));
    }

    [Fact]
    public void ContinueIntoAQuestionBlockOpensTheQuestion()
    {
        // As the home screen's continue does: waits for the blocks, pushes them, opens the block.
        var items = DependencyService.Get<MockDataStore>().config.items.FindAll(x => x.id is "1" or "2" or "3" or "7" or "8");
        // This marks the tip as shown, so no tip dialog covers the carousel.
        Prefs.questionBlocksTipsShown = true;
        Host.Run(async () =>
        {
            var page = new QuestionBlocksPage(items, "Категории A, B");
            // SelectFromContinue needs the blocks, so the loop polls until filteredList has any.
            while (page.filteredList.Count == 0)
                await Task.Delay(100);
            await MainPage.PushAsync(page, false);
            // items[4] is the last of the five found. It opens as the second card of its block, so
            // the card shows "2 из 2".
            await page.SelectFromContinue(items[4]);
        });

        var card = TestApp.Do("wait 1000");
        Assert.StartsWith("--- CarouselPage", card);
        Assert.Contains("2 из 2", card);
        // Back returns to the blocks page, so the carousel was pushed on top of it.
        Assert.StartsWith("--- QuestionBlocksPage", TestApp.Do("back"));
    }

    [Fact]
    public void WrongAnswerAndStarFillErrorsAndFavouritesWhichStartAMarathon()
    {
        var marathons = Prefs.GetMarathonList(null).list.Count;
        OpenTheme("Пройти тест по всем вопросам", "Категории A, B", "Дорожные знаки");
        // A wrong answer puts question 4 in the errors list, and the star adds it to the
        // favourites.
        TestApp.Do("tap Остановка запрещена"); // wrong
        TestApp.Do("tap Избранное");
        Assert.True(Prefs.GetItemFavorite(Question("4")));
        TestApp.Start();

        Assert.Contains("Что означает этот знак?", TestApp.Do("tap Ошибки"));
        TestApp.Start();
        var favourites = TestApp.Do("tap Избранное");
        Assert.StartsWith("--- ErrorsPage: Избранное", favourites);
        Assert.Contains("Что означает этот знак?", favourites);

        // The play icon makes a marathon from the favourites. It is added last to the stored list
        // and holds question 4.
        var list = TestApp.Do("tap teacher.Images.play.png");
        Assert.StartsWith("--- MarathonListPage", list);
        var marathon = Prefs.GetMarathonList(null).list.Last();
        Assert.Equal(marathons + 1, Prefs.GetMarathonList(null).list.Count);
        Assert.Contains(marathon.questions, q => q.id == "4");

        var all = Prefs.GetMarathonList(null);
        // The new run is removed by its creation time and question 4 is unstarred, so later counts
        // are not changed.
        all.list.RemoveAll(m => m.dateCreated == marathon.dateCreated);
        Prefs.SetMarathonList(all);
        Prefs.SetItemFavorite(Question("4"), false);
    }
}
