using System.Collections.ObjectModel;
using Microsoft.Maui.Controls.Xaml;
using Teacher.module.extensions;
using Teacher.module.localization;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.viewModels;
using Font = Microsoft.Maui.Font;

namespace Teacher.module.views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CarouselPage : BaseContentPage, INavigationHandler
{
    readonly bool m_localProgressMode = false;
    Marathon m_marathon = null;
    CarouselItem m_lastItem = null;
    bool m_allFinished = false;
    bool m_showNextButton = false;
    bool m_isAppeared = false;
    int m_minimumUnansweredIndex = 0;
    const int ShowBlockProgressQuestionsCount = 10;

    public bool showNextButton
    {
        get
        {
            return m_showNextButton;
        }

        set
        {
            // The button text is refreshed before the new value is stored. In only-answers mode,
            // the value is forced to true.
            UpdateContinueButtonText();
            m_showNextButton = value || onlyAnswers;
            OnPropertyChanged();
            // showSuggestComment depends on this value, so its change is raised here too.
            OnPropertyChanged("showSuggestComment");
        }
    }

    public bool showSuggestComment
    {
        get
        {
            // True only when the next button is shown and the last card has a single right answer
            // or has been confirmed.
            return m_showNextButton && (m_lastItem != null && (!m_lastItem.hasMultipleAnswers || m_lastItem.confirmed));
        }
    }

    bool m_autoScrollNext = false;
    public bool autoScrollNext
    {
        get
        {
            return m_autoScrollNext;
        }

        set
        {
            m_autoScrollNext = value;
            OnPropertyChanged();
        }
    }

    float m_blockProgress = 0;
    public float blockProgress
    {
        get
        {
            return m_blockProgress;
        }

        set
        {
            m_blockProgress = value;
            OnPropertyChanged();
        }
    }

    bool m_showBlockProgress = false;
    public bool showBlockProgress
    {
        get
        {
            return m_showBlockProgress;
        }

        set
        {
            m_showBlockProgress = value;
            OnPropertyChanged();
        }
    }

    bool m_similarMode = false;
    public bool similarMode
    {
        get
        {
            return m_similarMode;
        }

        set
        {
            // The hint is shown once. The flag is stored before the dialog is dispatched, so
            // repeated sets during loading cannot queue it twice.
            if (value && !Prefs.similarHintShown)
            {
                Prefs.similarHintShown = true;
                Dispatcher.Dispatch(() =>
                {
                    MessagePage.ShowDialog(Locales.carousel_similar_questions, Locales.carousel_similar_questions_hint, "approx.png");
                });
            }
            m_similarMode = value;
            OnPropertyChanged();
        }
    }

    string m_continueButtonText;
    public string continueButtonText
    {
        get
        {
            return m_continueButtonText;
        }

        set
        {
            m_continueButtonText = value;
            OnPropertyChanged();
        }
    }

    string m_bottomString;
    public string bottomString
    {
        get
        {
            return m_bottomString;
        }

        set
        {
            m_bottomString = value;
            OnPropertyChanged();
        }
    }

    bool m_onlyAnswers;
    public bool onlyAnswers
    {
        get
        {
            return m_onlyAnswers;
        }

        set
        {
            m_onlyAnswers = value;
            OnPropertyChanged();
        }
    }

    float m_bottomScrollAlpha = 0;
    public float bottomScrollAlpha
    {
        get
        {
            return m_bottomScrollAlpha;
        }

        set
        {
            m_bottomScrollAlpha = value;
            OnPropertyChanged();
        }
    }

    public ObservableCollection<CarouselItem> list { get; set; } = new ObservableCollection<CarouselItem>();

    // localProgress
    public CarouselPage(List<QuestionItem> input, string title = null, int selectedIndex = -1, bool localProgressMode = false, bool fromContinue = false, bool fromSimilar = false, bool showOnlyAnswers = false)
    {
        correctSafeArea = true;
        InitializeComponent();
        onlyAnswers = showOnlyAnswers;
        // Local progress runs leave the shared preference untouched.
        if (!localProgressMode)
        {
            Prefs.showOnlyAnswers = showOnlyAnswers; //в main установится
        }
        if (title != null)
        {
            Title = title;
        }

        m_localProgressMode = localProgressMode;
        similarMode = fromSimilar;
        // Items are loaded before binding and before CheckOnlyAnswers, which pre-marks answers on
        // the loaded list.
        ExecuteLoadItemsCommand(input);
        BindingContext = this;

        CheckOnlyAnswers();

        if (selectedIndex > -1 && selectedIndex < input.Count)
        {
            ScrollTo(selectedIndex, true);

            if (!m_localProgressMode)
            {
                if (onlyAnswers)
                {
                    // m_allFinished is worked out here only when an index is given. Otherwise
                    // AskForScroll sets it while searching.
                    m_allFinished = list.ToList().All(x => Prefs.GetItemTries(x.dataItem) > 0);
                }
                else
                {
                    m_allFinished = list.ToList().All(x => Prefs.GetItemErrors(x.dataItem) > 0 || Prefs.GetItemDone(x.dataItem) > 0);
                }
            }
        }
        else if (!fromContinue)
        {
            if (input != null && input.Count > 0)
            {
                // In this constructor m_marathon is always null, so the last question is stored
                // only outside local progress, with marathon id -1.
                if (!m_localProgressMode || m_marathon != null)
                {
                    Prefs.lastQuestionId = input[0].id;
                    Prefs.lastMarathonId = m_marathon != null ? m_marathon.dateCreated : -1;
                }
            }
            AskForScroll();
        }
    }

    /// <summary>
    /// Only switching the mode off is handled here. It resets the right answers that were
    /// pre-marked by CheckOnlyAnswers back to unanswered.
    /// </summary>
    void HandleShowOnlyAnswerChangedInternal(bool val)
    {
        if (!val && onlyAnswers) // Включение происходит в Main.xaml, здесь только выключение
        {
            onlyAnswers = false;
            Prefs.showOnlyAnswers = false;
            // The block progress bar is shown only for more than ShowBlockProgressQuestionsCount
            // (10) questions, and only while not all are finished.
            showBlockProgress = list.Count > ShowBlockProgressQuestionsCount && !m_allFinished;
            foreach (var item in list)
            {
                for (var i = 0; i < item.sortedRightAnswers.Count; i++)
                {
                    item.answers[item.sortedRightAnswers[i]].colorName = "QuestionWindowColor";
                    item.answers[item.sortedRightAnswers[i]].borderColorName = item.answers[item.sortedRightAnswers[i]].colorName;
                    if (item.considerAnswersOrder)
                    {
                        item.answers[item.sortedRightAnswers[i]].markedOrderStr = "  ";
                        item.answers[item.sortedRightAnswers[i]].markedOrderStrExtra = null;
                    }
                    item.confirmed = false;
                    item.answers[item.sortedRightAnswers[i]].marked = false;
                    item.answers[item.sortedRightAnswers[i]].helpSelected = false;
                }
                item.commentOpened = false;
            }
            showNextButton = false;
            UpdateContinueButtonText();
            UpdateColors();
        }
    }

    void HandleShowOnlyAnswerChanged(object sender, EventArgs e)
    {
        HandleShowOnlyAnswerChangedInternal(Prefs.showOnlyAnswers);
    }

    // exam
    public CarouselPage(List<ExamCarouselItem> input, string title, int selectedIndex)
    {
        correctSafeArea = true;
        InitializeComponent();
        onlyAnswers = false;
        m_allFinished = true;
        if (title != null)
        {
            Title = title;
        }
        list.Clear();
        var counter = 1;
        foreach (var i in input)
        {
            var item = new CarouselItem(this)
            {
                number = counter,
                considerAnswersOrder = i.dataItem.considerAnswerOrder,
                dataItem = i.dataItem,
                color = "QuestionWindowColor".GetColor(),
                sortedRightAnswers = new List<int>(i.sortedRightAnswers),
                hasComment = i.hasComment,
                isSpecial = i.isSpecial,
                hasImage = i.hasImage,
                isFavorite = Prefs.GetItemFavorite(i.dataItem),
                hasMultipleAnswers = i.sortedRightAnswers.Count > 1,
                bottomString = counter + Locales.carousel_number_of_number + input.Count,
                commentOpened = i.hasComment && (Prefs.showRightAnswerInExamErrors || i.considerAnswersOrder)
            };
            if (item.commentOpened)
            {
                item.commentScale = 1;
                item.commentAlfa = 1;
            }
            // An ordered exam question counts as fully right when every answer is either unmarked
            // and outside the right set, or marked at exactly its index in sortedRightAnswers.
            // Then all answers are shown as done.
            if (i.considerAnswersOrder && i.answers.All(x => (!x.marked && !i.sortedRightAnswers.Contains(i.answers.IndexOf(x))) ||
                (x.markedOrder >= 0 && x.markedOrder < i.sortedRightAnswers.Count && i.sortedRightAnswers[x.markedOrder] == i.answers.IndexOf(x))))
            {
                foreach (var answer in i.answers)
                {
                    item.answers.Add(new CarouselItemAnswer(item, this)
                    {
                        markedOrderBeforeRandomize = i.dataItem.rightAnswers.IndexOf(i.dataItem.answers.IndexOf(answer.text)),
                        markedOrder = answer.markedOrder,
                        markedOrderStr = answer.markedOrderStr,
                        colorName = "QuestionDone",
                        text = answer.text,
                        marked = answer.marked,
                        isRight = answer.isRight,
                        borderColorName = "QuestionDone",
                    });
                }
            }
            else if (i.considerAnswersOrder)
            {
                foreach (var answer in i.answers)
                {
                    // Any answer that belongs to the correct sequence, or that was picked, is
                    // shown as failed.
                    var colorName = UIExtensions.GetAnswerOrderText(i.dataItem, i.sortedRightAnswers.IndexOf(i.answers.IndexOf(answer))) != null || answer.marked ?
                        "QuestionFailed" : "QuestionWindowColor";
                    var itemAnswer = new CarouselItemAnswer(item, this)
                    {
                        markedOrderBeforeRandomize = i.dataItem.rightAnswers.IndexOf(i.dataItem.answers.IndexOf(answer.text)),
                        markedOrder = answer.markedOrder,
                        markedOrderStr = answer.markedOrder > -1 ? UIExtensions.GetAnswerOrderText(answer.owner.dataItem, answer.markedOrder) : "  ",
                        markedOrderStrExtra = Prefs.showRightAnswerInExamErrors ? UIExtensions.GetAnswerOrderText(i.dataItem, i.sortedRightAnswers.IndexOf(i.answers.IndexOf(answer))) ?? "  " : null,
                        colorName = colorName,
                        text = answer.text,
                        marked = answer.marked,
                        isRight = answer.isRight,
                        borderColorName = colorName,
                    };
                    // When the picked label equals the correct-order label, only the correct one
                    // is kept, so the same label is not shown twice.
                    if (!string.IsNullOrEmpty(itemAnswer.markedOrderStr) && itemAnswer.markedOrderStr == itemAnswer.markedOrderStrExtra)
                    {
                        itemAnswer.markedOrderStr = null;
                    }
                    item.answers.Add(itemAnswer);
                }
            }
            else
            {
                foreach (var answer in i.answers)
                {
                    item.answers.Add(new CarouselItemAnswer(item, this)
                    {
                        markedOrderBeforeRandomize = i.dataItem.rightAnswers.IndexOf(i.dataItem.answers.IndexOf(answer.text)),
                        markedOrder = answer.markedOrder,
                        markedOrderStr = answer.markedOrderStr,
                        colorName = (!answer.isRight || (answer.isRight && answer.marked))? answer.colorName : "QuestionWindowColor",
                        text = answer.text,
                        marked = answer.marked,
                        isRight = answer.isRight,
                        borderColorName = answer.isRight && !answer.marked && Prefs.showRightAnswerInExamErrors ? "Green" : answer.colorName,
                    });
                }
            }
            // Showing right answers marks every card as confirmed, which affects the
            // suggest-comment button and the search for open cards.
            if (Prefs.showRightAnswerInExamErrors)
            {
                item.confirmed = true;
            }
            list.Add(item);
            counter++;
        }
        m_localProgressMode = true;
        BindingContext = this;

        if (selectedIndex > -1 && selectedIndex < list.Count)
        {
            ScrollTo(selectedIndex, true);
            return;
        }
        else if (input != null && input.Count > 0)
        {
            if (!m_localProgressMode || m_marathon != null)
            {
                Prefs.lastQuestionId = input[0].dataItem.id;
                Prefs.lastMarathonId = m_marathon != null ? m_marathon.dateCreated : -1;
            }
        }
        AskForScroll();
    }

    // marathon
    public CarouselPage(List<QuestionItem> input, Marathon marathon, int selectedIndex = -1)
    {
        try
        {
            // Null questions are dropped before building cards, so each entry is dereferenced
            // safely below.
            input.RemoveAll(x => x == null);
        }
        catch
        {
        }
        correctSafeArea = true;
        InitializeComponent();
        m_marathon = marathon;
        onlyAnswers = false;
        Prefs.showOnlyAnswers = false;

        _ = DependencyService.Get<MockDataStore>().config.items;

        try
        {
            var tempList = new List<CarouselItem>();
            var id = 1;
            foreach (var item in input)
            {
                {
                    var it = new CarouselItem(this)
                    {
                        marathonQuestion = marathon.questions.FirstOrDefault(x => x.id == item.id),
                        considerAnswersOrder = item.considerAnswerOrder,
                        number = id,
                        dataItem = item,
                        sortedRightAnswers = new List<int>(item.rightAnswers),
                        errors = Prefs.GetItemErrors(item),
                        hasImage = !string.IsNullOrEmpty(item.image),
                        hasComment = !string.IsNullOrEmpty(item.comment),
                        isSpecial = item.special,
                        hasMultipleAnswers = item.rightAnswers.Count > 1,
                        isFavorite = Prefs.GetItemFavorite(item),
                    };
                    var counter = (byte)0;
                    foreach (var answer in item.answers)
                    {
                        // For ordered questions, this is the answer's position in the order the
                        // learner stored in the marathon, or -1 if it was not picked.
                        var orderFromMarathon = item.considerAnswerOrder ? it.marathonQuestion.answers.IndexOf((byte)item.answers.IndexOf(answer)) : -1;
                        var itemAnswer = new CarouselItemAnswer(it, this)
                        {
                            markedOrderBeforeRandomize = item.rightAnswers.IndexOf(item.answers.IndexOf(answer)),
                            markedOrder = orderFromMarathon,
                            markedOrderStr = orderFromMarathon > -1 ? UIExtensions.GetAnswerOrderText(item, orderFromMarathon) : item.considerAnswerOrder ? "  " : null,
                            text = answer,
                            marked = it.marathonQuestion.answers.Contains((byte)counter),
                            isRight = it.sortedRightAnswers.Contains((int)counter),
                        };
                        // An ordered question that has been answered shows every answer in grey.
                        // Its order labels carry the result instead.
                        if (item.considerAnswerOrder && it.marathonQuestion.answers.Count > 0)
                        {
                            itemAnswer.colorName = "TextLightGrey";
                            itemAnswer.borderColorName = "TextLightGrey";
                        }
                        else if (itemAnswer.marked)
                        {
                            itemAnswer.colorName = !itemAnswer.isRight ? "QuestionFailed" : "QuestionDone";
                            itemAnswer.borderColorName = itemAnswer.colorName;
                        }
                        else
                        {
                            itemAnswer.colorName = "QuestionWindowColor";
                            // With several right answers and some answer given, right answers that
                            // were not chosen are outlined as done.
                            if (item.rightAnswers.Count > 1)
                            {
                                if (itemAnswer.isRight && it.marathonQuestion.answers.Count > 0)
                                {
                                    itemAnswer.borderColorName = "QuestionDone";
                                }
                                else
                                {
                                    itemAnswer.borderColorName = "QuestionWindowColor";
                                }
                            }
                            else
                            {
                                itemAnswer.borderColorName = itemAnswer.colorName;
                            }
                        }

                        it.answers.Add(itemAnswer);
                        counter++;
                    }

                    // Answers are shuffled only when both the question and the user preference
                    // allow it.
                    if (!it.dataItem.disableRandom && Prefs.randomizeAnswers) //RANDOM
                    {
                        var rng = new Random();
                        for (var i = 0; i < it.answers.Count; i++)
                        {
                            var j = rng.Next(it.answers.Count);
                            if (j != i) //Shuffle
                            {
                                (it.answers[j], it.answers[i]) = (it.answers[i], it.answers[j]);
                            }
                        }
                        // After shuffling, sortedRightAnswers holds the new indices of the right
                        // answers in correct-sequence order. For example, original right answers
                        // [2, 0], moved to indices 3 and 1, give [3, 1].
                        it.sortedRightAnswers.Clear();
                        for (var i = 0; i < it.answers.Count; i++)
                        {
                            if (it.answers[i].isRight)
                            {
                                it.sortedRightAnswers.Add(i);
                            }
                        }
                        it.sortedRightAnswers.Sort((l, r) => it.answers[l].markedOrderBeforeRandomize - it.answers[r].markedOrderBeforeRandomize);
                    }

                    tempList.Add(it);
                    id++;
                }
            }

            // The counter restarts at 0 for the captions, so 1 + id++ numbers the cards from 1 to
            // the total count.
            id = 0;
            tempList.ForEach(x => x.bottomString = 1 + id++ + Locales.carousel_number_of_number + tempList.Count);
            list = new ObservableCollection<CarouselItem>(tempList);
            OnPropertyChanged("list");
        }
        catch (Exception)
        {
        }

        m_localProgressMode = true;
        BindingContext = this;

        if (selectedIndex == -1)
        {
            // Without an explicit index, the marathon opens at its first question that has no
            // stored answers. That index also becomes the lower bound for later automatic
            // searches. If every question is answered, the index stays -1.
            for (var i = 0; i < list.Count; i++)
            {
                if (list[i].marathonQuestion.answers.Count == 0)
                {
                    selectedIndex = i;
                    m_minimumUnansweredIndex = i;
                    break;
                }
            }
        }

        if (selectedIndex > -1 && selectedIndex < list.Count)
        {
            ScrollTo(selectedIndex, true);
        }
        else if (input != null && input.Count > 0)
        {
            if (!m_localProgressMode || m_marathon != null)
            {
                Prefs.lastQuestionId = input[0].id;
                Prefs.lastMarathonId = m_marathon != null ? m_marathon.dateCreated : -1;
            }
        }

        if (marathon != null)
        {
            // The marathon is finished when every card has a marked answer. An empty list also
            // counts as finished.
            m_allFinished = list.FirstOrDefault(x => !x.answers.Exists(y => y.marked)) == null;
        }
        // The tips dialog is shown at most once and never on the first start. The flag is set
        // before the deferred dialog.
        if (!Prefs.carouselTipsShown && !Prefs.IsFirstStart())
        {
            Prefs.carouselTipsShown = true;
            Dispatcher.Dispatch(() =>
            {
                MessagePage.ShowDialog(Locales.carousel_customize_ui_caption, Locales.carousel_customize_ui_hint, "customize_ui.png");
            });
        }
    }

    /// <summary>
    /// In only-answers mode, marks every right answer as chosen and done, and opens the comments.
    /// </summary>
    void CheckOnlyAnswers()
    {
        if (!this.onlyAnswers)
        {
            return;
        }

        foreach (var item in this.list)
        {
            for (var i = 0; i < item.sortedRightAnswers.Count; i++)
            {
                item.answers[item.sortedRightAnswers[i]].colorName = "QuestionDone";
                item.answers[item.sortedRightAnswers[i]].borderColorName = item.answers[item.sortedRightAnswers[i]].colorName;
                if (item.considerAnswersOrder)
                {
                    item.answers[item.sortedRightAnswers[i]].markedOrderStr = "";
                    // The inner index expression gives back i, the answer's position in the
                    // correct sequence, so this is the order label it should carry.
                    item.answers[item.sortedRightAnswers[i]].markedOrderStrExtra = UIExtensions.GetAnswerOrderText(item.dataItem, item.sortedRightAnswers.IndexOf(item.answers.IndexOf(item.answers[item.sortedRightAnswers[i]])));
                }
                item.answers[item.sortedRightAnswers[i]].marked = true;
                item.answers[item.sortedRightAnswers[i]].helpSelected = true;
            }
            if (item.hasComment)
            {
                item.commentOpened = true;
            }
        }
        this.showNextButton = true;
    }

    /// <summary>
    /// The one-time tips dialog is awaited first, so the "continue?" alert never appears on top of
    /// it.
    /// </summary>
    async void AskForScroll()
    {
        if (!Prefs.carouselTipsShown && !Prefs.IsFirstStart())
        {
            Prefs.carouselTipsShown = true;
            await Dispatcher.DispatchAsync(async () =>
            {
                await MessagePage.ShowDialog(Locales.carousel_customize_ui_caption, Locales.carousel_customize_ui_hint, "customize_ui.png");
            });
        }

        // Local progress (exam and marathon) keeps no stored per-question counters, so it offers
        // no jump.
        if (m_localProgressMode)
        {
            return;
        }
        var scrollToIndex = -1;
        if (onlyAnswers)
        {
            for (var i = 0; i < list.Count; i++)
            {
                if (Prefs.GetItemTries(list[i].dataItem) == 0)
                {
                    // If the first open card is at index 0, there is nothing to jump to, so no
                    // alert is shown.
                    if (i > 0)
                    {
                        scrollToIndex = i;
                    }
                    break;
                }
                // m_allFinished is set only when the loop reaches the last card without breaking.
                // An empty list leaves it unchanged.
                if (i == list.Count - 1)
                {
                    m_allFinished = true;
                }
            }
        }
        else
        {
            for (var i = 0; i < list.Count; i++)
            {
                var item = list[i];
                var tries = Prefs.GetItemTries(item.dataItem);
                // Tries recorded without errors or done still count as unanswered.
                if (tries == 0 || (tries > 0 && Prefs.GetItemErrors(item.dataItem) == 0 && Prefs.GetItemDone(item.dataItem) == 0))
                {
                    if (i > 0)
                    {
                        scrollToIndex = i;
                    }
                    break;
                }
                if (i == list.Count - 1)
                {
                    m_allFinished = true;
                }
            }
        }
        if (scrollToIndex > -1)
        {
            if (await DisplayAlert(Locales.generic_ask_continue, Locales.carousel_ask_to_scroll_to_first_unanswered, Locales.generic_continue, Locales.generic_no))
            {
                ScrollTo(scrollToIndex, false);
            }
        }
    }

    /// <summary>
    /// Works out the card to show after the given one. With justCheck set, it only reports whether
    /// a move exists and never scrolls.
    /// </summary>
    bool ScrollToFirstUnanswered(CarouselItem item, bool justCheck = false)
    {
        if (m_localProgressMode)
        {
            // When automatic search is off, only answers are shown, or everything is finished,
            // this is a plain step to the next card. It returns false on the last card.
            if (!Prefs.autoFindNext || onlyAnswers || m_allFinished)
            {
                var index = list.IndexOf(item) + 1;
                if (index < list.Count)
                {
                    if (!justCheck)
                    {
                        ScrollTo(index, false);
                    }
                    return true;
                }
                return false;
            }

            // A card counts as open if nothing on it is marked, or if it has several right answers
            // and is not confirmed yet. The fallback search never looks before
            // m_minimumUnansweredIndex.
            var itemToScrollTo = list.FirstOrDefault(x => list.IndexOf(x) >= m_minimumUnansweredIndex && (x.answers.Exists(y => y.marked) == false || !x.confirmed && x.hasMultipleAnswers));
            if (itemToScrollTo != null)
            {
                var scrolled = false;
                // Open cards after the current one come first. Only when none is found does it
                // wrap back to the earliest open card.
                for (var i = list.IndexOf(item) + 1; i < list.Count; i++)
                {
                    if (list[i].answers.Exists(x => x.marked) == false || !list[i].confirmed && list[i].hasMultipleAnswers)
                    {
                        if (!justCheck)
                        {
                            ScrollTo(i, false);
                        }
                        scrolled = true;
                        break;
                    }
                }
                if (!scrolled && !justCheck)
                {
                    ScrollTo(list.IndexOf(itemToScrollTo), false);
                }
                return true;
            }
            return false;
        }
        else
        {
            if (!Prefs.autoFindNext)
            {
                var index = list.IndexOf(item) + 1;
                if (index < list.Count)
                {
                    if (!justCheck)
                    {
                        ScrollTo(index, false);
                    }
                    return true;
                }
                return false;
            }

            // Outside local progress, "open" comes from stored counters: no tries, or tries with
            // neither errors nor done recorded. In only-answers mode, just the tries count.
            // Confirmed cards are always skipped.
            var itemToScrollTo = onlyAnswers ?
                list.FirstOrDefault(x => Prefs.GetItemTries(x.dataItem) == 0 && !x.confirmed) :
                list.FirstOrDefault(x =>
                {
                    var tries = Prefs.GetItemTries(x.dataItem);
                    return (tries == 0 || (tries > 0 && Prefs.GetItemErrors(x.dataItem) == 0 && Prefs.GetItemDone(x.dataItem) == 0)) && !x.confirmed;
                });
            if (itemToScrollTo != null)
            {
                var scrolled = false;
                for (var i = list.IndexOf(item) + 1; i < list.Count; i++)
                {
                    var tries = Prefs.GetItemTries(list[i].dataItem);
                    if ((!onlyAnswers && (tries == 0 || (tries > 0 && Prefs.GetItemErrors(list[i].dataItem) == 0 && Prefs.GetItemDone(list[i].dataItem) == 0)) ||
                        (onlyAnswers && tries == 0)) && !list[i].confirmed)
                    {
                        if (!justCheck)
                        {
                            ScrollTo(i, false);
                        }
                        scrolled = true;
                        break;
                    }
                }
                if (!scrolled && !justCheck)
                {
                    ScrollTo(list.IndexOf(itemToScrollTo), false);
                }
                return true;
            }
            // When no open card remains and all are finished, it falls back to the next card, as
            // when automatic search is off.
            if (m_allFinished)
            {
                var index = list.IndexOf(item) + 1;
                if (index < list.Count)
                {
                    if (!justCheck)
                    {
                        ScrollTo(index, false);
                    }
                    return true;
                }
            }
        }
        return false;
    }

    bool m_initialScrollInProgress = false;

    /// <summary>
    /// Moves both the card carousel and the exam strip to the given index. While an initial scroll
    /// is pending, every other call is dropped, so nothing can scroll before the page has appeared.
    /// </summary>
    public async void ScrollTo(int index, bool initial = false, bool justBottomButtons = false)
    {
        if (m_initialScrollInProgress)
        {
            return;
        }
        try
        {
            // The flag is cleared in finally, so a throw while the initial scroll is pending
            // cannot block all later scrolls.
            if (initial)
            {
                m_initialScrollInProgress = true;
                try
                {
                    // Position is set as well as ScrollTo being called. The polling then waits
                    // until the page has appeared, plus 100 ms, before the follow-up scroll below
                    // runs.
                    scrollview.Position = index;
                    scrollview.ScrollTo(list[index], -1, ScrollToPosition.Center, false);
                    while (!m_isAppeared)
                    {
                        await Task.Delay(10);
                    }
                    await Task.Delay(100);
                }
                finally
                {
                    m_initialScrollInProgress = false;
                }
            }
            if (!justBottomButtons && scrollview.Position != index)
            {
                // Only a move to a neighbouring card (distance of at most one) is animated. Longer
                // jumps and the initial scroll snap into place.
                scrollview.ScrollTo(list[index], -1, ScrollToPosition.Center, !initial && Math.Abs(scrollview.Position - index) <= 1);
            }
            // The exam strip keeps its own last index, because its position is not read back. It
            // starts at 0, so a request for index 0 does not scroll it.
            if (examScrollLastIndex != index)
            {
                examScroll.ScrollTo(list[index], null, ScrollToPosition.Center, !initial && Math.Abs(examScrollLastIndex - index) <= 1);
                examScrollLastIndex = index;
            }
        }
        catch
        {
        }
    }
    int examScrollLastIndex = 0;
}
