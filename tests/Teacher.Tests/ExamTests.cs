// Exams, marathons and the plan from the home screen on the bundled database: an exam ticket of
// "Категории A, B" (5 questions, 2 errors allowed) to its result, error report and counters; the
// question image; a marathon by theme with its progress; the paid marathons; the plan's categories.
using AndroidHost;
using Microsoft.Maui.Controls;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.views;
using Xunit;

namespace Teacher.Tests;

/// <summary>
/// The constructor runs TestApp.Start before every test, so each test drives the app with
/// TestApp.Do text commands and reads the screen dump each command returns. Preferences are not
/// reset between tests, so a test reads its counters first and asserts the change, and it puts back
/// any category choice it alters in a finally block.
/// </summary>
public class ExamTests
{
    public ExamTests() => TestApp.Start();

    /// <summary>
    /// This reads the database the app has loaded now, from the MockDataStore registered with
    /// DependencyService, and is fetched again on each access.
    /// </summary>
    static List<QuestionItem> Items => DependencyService.Get<MockDataStore>().config.items;

    // Taps the right or a wrong answer of the question on the screen.
    static string TapAnswer(string screen, bool right)
    {
        // The dump has one "label: " line per label. The question on screen is the first database
        // item whose text matches one of those lines exactly.
        var lines = screen.Split('\n');
        var q = Items.First(x => lines.Contains("label: " + x.question));
        // A right tap uses the text of the first right answer. A wrong tap uses the first answer
        // whose index is not in rightAnswers. The tap goes by the answer's text, not by its
        // position.
        return TestApp.Do("tap " + (right ? q.answers[q.rightAnswers[0]] : q.answers.Where((a, i) => !q.rightAnswers.Contains(i)).First()));
    }

    static string StartExam()
    {
        var selector = TestApp.Do("tap Экзамен");
        // The selector must show A, B ticked and the next category unticked. This is why tests
        // that tick C, D untick it again in finally.
        Assert.StartsWith("--- CustomExamSelectorPage", selector);
        Assert.Contains("image: ico_mark_on.png\nlabel: Категории A, B\nimage: ico_mark_off.png", selector);
        return TestApp.Do("tap НАЧАТЬ");
    }

    // Answers the ticket's five questions, the first `wrong` of them wrongly, and opens the result.
    static string AnswerTicket(int wrong)
    {
        // StartExam returns the first question screen, which TapAnswer reads to find the question.
        var screen = StartExam();
        for (int i = 0; i < 5; i++)
        {
            // Questions are answered right only when i >= wrong. With wrong = 2, questions 0 and 1
            // get wrong answers and questions 2 to 4 get right ones.
            TapAnswer(screen, i >= wrong);
            // Confirming returns the next question's screen, and the next pass of the loop reads
            // it. After the fifth confirm, Продолжить opens the result.
            screen = TestApp.Do("tap Подтвердить");
        }
        return TestApp.Do("tap Продолжить");
    }

    [Fact]
    public void ExamWithinItsErrorLimitPassesAndCountsInStatisticsAndPlan()
    {
        // These are the counters before the exam; the test asserts only the change.
        var (finished, passed) = (Prefs.examFinished, Prefs.examPassed);

        // Two wrong answers out of five equal the allowed two errors, so the exam must still pass.
        var result = AnswerTicket(wrong: 2); // as many errors as allowed

        Assert.StartsWith("--- ExamResult", result);
        Assert.Contains("label: ПРОЙДЕН", result);
        Assert.Contains("Билет № - 2 ошибки.", result);
        // A finished exam adds one to examFinished, and a passed one also adds one to examPassed.
        Assert.Equal((finished + 1, passed + 1), (Prefs.examFinished, Prefs.examPassed));
        // The app restarts so the plan is built again from the new counters. After a passed exam,
        // step 5 carries the ticked mark.
        TestApp.Start();
        Assert.Contains("image: ico_mark_on.png\nlabel: 5. Сдайте пробный экзамен", TestApp.Do("tap Мой план"));
    }

    [Fact]
    public void ExamOverItsErrorLimitFailsAndItsReportOpensTheQuestions()
    {
        var (finished, passed) = (Prefs.examFinished, Prefs.examPassed);

        // Three wrong answers go one over the limit of two.
        var result = AnswerTicket(wrong: 3);

        Assert.Contains("Билет № - 3 ошибки.", result);
        Assert.Contains("Вы не сдали экзамен!", result);
        Assert.DoesNotContain("ПРОЙДЕН", result);
        // The exam counts as finished but not as passed.
        Assert.Equal((finished + 1, passed), (Prefs.examFinished, Prefs.examPassed));
        var report = TestApp.Do("tap Отчет о прохождении");
        Assert.StartsWith("--- ExamErrorsPage", report);
        // The report has one "неверно" line per wrong answer, so three of the five here.
        Assert.Equal(3, report.Split('\n').Count(x => x == "label: неверно"));
        Assert.StartsWith("--- CarouselPage", TestApp.Do("tap неверно"));
    }

    [Fact]
    public void ExamOfTwoTickedCategoriesGivesATicketEach()
    {
        // This is the C, D type's mask. It is used in finally to untick the category, so later
        // tests find the default choice that StartExam expects.
        var cd = DependencyService.Get<MockDataStore>().config.cfg.itemTypes[1].bitMask;
        try
        {
            TestApp.Do("tap Экзамен");
            Assert.Contains("image: ico_mark_on.png\nlabel: Категории A, B\nimage: ico_mark_on.png\nlabel: Категории C, D", TestApp.Do("tap Категории C, D"));
            // With both categories ticked, a message names the first ticket. OK closes it before
            // the test ends.
            Assert.Contains("label: Ваш билет первый билет.", TestApp.Do("tap НАЧАТЬ"));
            TestApp.Do("tap OK");
        }
        finally
        {
            Prefs.SetExamCategorySelected(cd, false);
        }
    }

    [Fact]
    public void QuestionImageOpensFullScreenAndATapClosesIt()
    {
        // The ticket draws 5 of the type's 8 questions: a new ticket until the image question comes.
        for (int attempt = 0; attempt < 10; attempt++, TestApp.Start())
        {
            StartExam();
            // The page is read on the host through Host.Run; the exam just opened is the last page
            // on the navigation stack.
            var exam = Host.Run(() => Task.FromResult((ExamPage)MainPage.mainPage.Navigation.NavigationStack.Last()));
            // FindIndex gives -1 when no drawn question has an image, so n is 0. Otherwise n is
            // the question's 1-based number in the strip; for example, index 2 gives a tap on "3".
            int n = exam.list.ToList().FindIndex(x => x.hasImage) + 1;
            if (n == 0)
                continue;
            Assert.Contains("image: StreamImageSource", TestApp.Do("tap " + n)); // its number in the strip
            // Tapping the image opens it full screen, and tapping it there returns to the exam.
            Assert.StartsWith("--- ImagePage", TestApp.Do("tap StreamImageSource"));
            Assert.StartsWith("--- ExamPage", TestApp.Do("tap StreamImageSource"));
            return;
        }
        Assert.Fail("no ticket drew the image question");
    }

    static string OpenMarathonCreation()
    {
        // If marathons already exist, the list shows first and "Добавить выбранные" leads on to
        // creation.
        var screen = TestApp.Do("tap Марафон"); // an empty list goes on to creation by itself
        return screen.StartsWith("--- MarathonListPage") ? TestApp.Do("tap Добавить выбранные") : screen;
    }

    [Fact]
    public void ThemeMarathonShowsItsProgressInTheListAndIsDeleted()
    {
        // This is the count before the run, so the deletion at the end can be checked against it.
        var count = Prefs.GetMarathonList(null).list.Count;
        Assert.StartsWith("--- MarathonCreationModeSelectorPage", OpenMarathonCreation());
        TestApp.Do("tap ТЕМЫ");
        TestApp.Do("tap Знаки");
        var list = TestApp.Do("tap Создать");
        Assert.StartsWith("--- MarathonListPage", list);
        // The dump is cut at the first "progress:", so the assertions see only the newest entry.
        string Newest(string s) => s[..s.IndexOf("progress:")]; // the newest run is listed first
        Assert.Contains("label: Знаки", Newest(list));
        // The Знаки theme has 3 questions, none yet answered in this new run.
        Assert.Contains("ПРОЙДЕН: 0 из 3", Newest(list));

        // One right answer, then one wrong on the next card. Back on the list, 2 of 3 are answered
        // and 1 is wrong.
        TapAnswer(TestApp.Do("tap Знаки"), right: true);
        TapAnswer(TestApp.Do("tap Продолжить"), right: false);
        list = TestApp.Do("back");
        Assert.Contains("ПРОЙДЕН: 2 из 3", Newest(list));
        Assert.Contains("Отвечено неверно 1", Newest(list));

        // The cross asks for confirmation, and confirming deletes the run, so the count returns to
        // its starting value.
        TestApp.Do("tap ico_cross_black.png");
        TestApp.Do("tap Удалить выбранное?");
        Assert.Equal(count, Prefs.GetMarathonList(null).list.Count);
    }

    [Fact]
    public void ErrorsMarathonInTheFreeVersionOffersTheShop()
    {
        var count = Prefs.GetMarathonList(null).list.Count;
        OpenMarathonCreation();

        // In the free version this choice brings a dialog instead of creating a run. Купить opens
        // the shop popup, and going back leaves the marathon count unchanged.
        Assert.Contains("--- dialog: Бесплатная версия", TestApp.Do("tap ТОП ОШИБКИ"));
        var shop = TestApp.Do("tap Купить");

        Assert.StartsWith("--- PopupPage", shop);
        Assert.Contains("Полная версия", shop);
        TestApp.Do("tap ВЕРНУТЬСЯ НАЗАД");
        Assert.Equal(count, Prefs.GetMarathonList(null).list.Count);
    }

    [Fact]
    public void ThemedMarathonOfAnotherDatabaseFindsNoQuestions()
    {
        var count = Prefs.GetMarathonList(null).list.Count;
        TestApp.Do("tap Мой план");
        TestApp.Do("tap Комплексные темы");
        // Closing the plan's complex themes leads to the special themes selector.
        Assert.StartsWith("--- MarathonSpecialThemesSelectorPage", TestApp.Do("tap Закрыть"));

        // The theme's questions are not in the loaded database, so the screen shows Пусто and no
        // marathon is added.
        Assert.Contains("label: Пусто", TestApp.Do("tap ВВП - Звуковые сигналы"));
        TestApp.Do("tap Закрыть");
        Assert.Equal(count, Prefs.GetMarathonList(null).list.Count);
    }

    [Fact]
    public void PlanCategoriesNarrowThePlanToTheChosenType()
    {
        var cd = DependencyService.Get<MockDataStore>().config.cfg.itemTypes[1].bitMask;
        try
        {
            TestApp.Do("tap Мой план");
            TestApp.Do("tap Выбрать категории");
            // A new licence needs a kind of boat, and this database has only areas.
            Assert.Contains("--- dialog: Ошибка", TestApp.Do("tap ВЫБРАТЬ"));
            TestApp.Do("tap OK");
            // Saying a licence is already held allows a choice of categories only. Unticking C, D
            // then leaves A, B alone.
            TestApp.Do("tap Да, у меня уже есть действующее удостоверение");
            TestApp.Do("tap Категории C, D");

            var plan = TestApp.Do("tap ВЫБРАТЬ");

            Assert.StartsWith("--- MyPlanPage", plan);
            Assert.Contains("label: - Категории A, B", plan);
            Assert.DoesNotContain("Категории C, D", plan);
            // Choosing in the plan clears the C, D selection in the preferences, so finally sets
            // it back.
            Assert.False(Prefs.GetCategorySelected(cd));
        }
        finally
        {
            Prefs.SetCategorySelected(cd, true);
        }
    }
}
