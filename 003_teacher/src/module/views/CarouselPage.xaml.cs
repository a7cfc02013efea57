/*
 * Shows a list of questions as swipeable cards above a strip of numbered tiles, in three modes
 * picked by the constructor: a plain question list, whose progress lives in per-question counters
 * in Prefs; a read-only exam review; and a marathon, whose answers are written back to the
 * marathon when the page disappears. The exam and marathon constructors set m_localProgressMode,
 * so progress there is judged from the marks on the cards and not from the counters. A tap on an
 * answer goes to ItemClickHandler. A card with one right answer is recorded at once, while a card
 * with several right answers only toggles marks until the next button runs ConfirmAnswers.
 * RecordAnswer updates the counters and the tile colours through UpdateColors, and the next button
 * then uses ScrollToFirstUnanswered to move on or to close the page. OnPushed and OnPopped add and
 * remove the handler for changes to the only-answers preference, which can turn that mode off
 * while the page is open.
 */
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls.Xaml;
using Teacher.module.extensions;
using localization;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.viewModels;
using Font = Microsoft.Maui.Font;

namespace Teacher.module.views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CarouselPage : BaseContentPage, INavigationHandler
{
    /// <summary>
    /// Only the exam and marathon constructors set this to true. When true, progress is read from
    /// the marked answers on the cards instead of the Prefs counters, and AskForScroll returns
    /// before it searches for an unanswered card.
    /// </summary>
    readonly bool m_localProgressMode = false;
    /// <summary>
    /// Only the marathon constructor sets this. When it is non-null, the current question and the
    /// marathon's dateCreated are stored for "continue", and SaveMarathon writes the marathon back.
    /// </summary>
    Marathon m_marathon = null;
    /// <summary>
    /// The card the user is on or has tapped last; ItemChangedHandler and ItemClickHandler set it.
    /// The next button, the continue text and showSuggestComment all act on this card.
    /// </summary>
    CarouselItem m_lastItem = null;
    /// <summary>
    /// True once every question counts as tried. ScrollToFirstUnanswered then simply steps to the
    /// next card by position instead of searching for an open one.
    /// </summary>
    bool m_allFinished = false;
    bool m_showNextButton = false;
    bool m_isAppeared = false;
    /// <summary>
    /// In a marathon, the index of the first card that had no stored answer when the page opened.
    /// The fallback search in ScrollToFirstUnanswered ignores cards before it.
    /// </summary>
    int m_minimumUnansweredIndex = 0;
    /// <summary>
    /// Block progress is shown only for lists with more than this many cards, for example 11 or
    /// more.
    /// </summary>
    const int ShowBlockProgressQuestionsCount = 10;

    public bool showNextButton
    {
        get
        {
            return m_showNextButton;
        }

        set
        {
            // The continue text is refreshed on every assignment, from the state of m_lastItem.
            UpdateContinueButtonText();
            // In only-answers mode the button stays visible whatever value is assigned.
            m_showNextButton = value || onlyAnswers;
            OnPropertyChanged();
            // showSuggestComment is derived from m_showNextButton, so bindings to it must be told
            // as well.
            OnPropertyChanged("showSuggestComment");
        }
    }

    public bool showSuggestComment
    {
        get
        {
            // The suggest-comment link needs the next button and a card that is finished: either
            // it has one right answer, or its several right answers have been confirmed.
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

    /// <summary>
    /// Share of coloured tiles from 0 to 1, computed by UpdateColors.
    /// </summary>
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
            // The explanation dialog appears only the first time similar mode is switched on. The
            // flag is stored before the dialog is queued, so it is not shown again.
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

    /// <summary>
    /// While true, the right answers are shown and not asked: taps on answers are ignored, and a
    /// card only counts as viewed.
    /// </summary>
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

    /// <summary>
    /// Stays 0 until OnAppearing sets it to 1.
    /// </summary>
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

    /// <summary>
    /// Both list-building paths replace this collection as a whole and raise the change by hand,
    /// because the auto-property does not notify.
    /// </summary>
    public ObservableCollection<CarouselItem> list { get; set; } = new ObservableCollection<CarouselItem>();

    // localProgress
    public CarouselPage(List<QuestionItem> input, string title = null, int selectedIndex = -1, bool localProgressMode = false, bool fromContinue = false, bool fromSimilar = false, bool showOnlyAnswers = false)
    {
        correctSafeArea = true;
        InitializeComponent();
        // This is set before the cards are built, because ExecuteLoadItemsCommand reads it when it
        // decides on showBlockProgress.
        onlyAnswers = showOnlyAnswers;
        if (!localProgressMode)
        {
            Prefs.showOnlyAnswers = showOnlyAnswers; //в main установится
        }
        if (title != null)
        {
            Title = title;
        }

        m_localProgressMode = localProgressMode;
        // Going through the property may show the similar-questions hint once.
        similarMode = fromSimilar;
        ExecuteLoadItemsCommand(input);
        BindingContext = this;

        // Runs after the cards exist, since it marks their right answers when only-answers mode is
        // on.
        CheckOnlyAnswers();

        // A valid preselected card gets the initial scroll, which waits for the page to appear.
        // input.Count equals list.Count here, because ExecuteLoadItemsCommand builds one card for
        // each question.
        if (selectedIndex > -1 && selectedIndex < input.Count)
        {
            ScrollTo(selectedIndex, true);

            if (!m_localProgressMode)
            {
                if (onlyAnswers)
                {
                    // In only-answers mode a question is finished once it has been viewed, that
                    // is, once its tries count is above 0.
                    m_allFinished = list.ToList().All(x => Prefs.GetItemTries(x.dataItem) > 0);
                }
                else
                {
                    // Otherwise a question is finished once it has at least one error or one
                    // success. Tries alone are not enough, since viewing in only-answers mode also
                    // raises tries.
                    m_allFinished = list.ToList().All(x => Prefs.GetItemErrors(x.dataItem) > 0 || Prefs.GetItemDone(x.dataItem) > 0);
                }
            }
        }
        else if (!fromContinue)
        {
            if (input != null && input.Count > 0)
            {
                // m_marathon is always null in this constructor, so the first question is stored
                // only outside local progress, and lastMarathonId becomes -1.
                if (!m_localProgressMode || m_marathon != null)
                {
                    Prefs.lastQuestionId = input[0].id;
                    Prefs.lastMarathonId = m_marathon != null ? m_marathon.dateCreated : -1;
                }
            }
            // May offer to jump to the first unanswered card. It is skipped when the page was
            // opened from "continue" without a selected index.
            AskForScroll();
        }
    }

    void HandleShowOnlyAnswerChangedInternal(bool val)
    {
        if (!val && onlyAnswers) // Включение происходит в Main.xaml, здесь только выключение
        {
            onlyAnswers = false;
            Prefs.showOnlyAnswers = false;
            // With only-answers off, block progress is shown again under the usual size and
            // finished rules.
            showBlockProgress = list.Count > ShowBlockProgressQuestionsCount && !m_allFinished;
            // Only the right answers are reset, because CheckOnlyAnswers marked and coloured only
            // those. Order texts go back to the blank placeholder, and confirmations and open
            // comments are cleared.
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
            // onlyAnswers is already false at this point, so the setter really hides the button.
            showNextButton = false;
            UpdateContinueButtonText();
            // The tiles are recoloured from the counters, now in normal mode.
            UpdateColors();
        }
    }

    void HandleShowOnlyAnswerChanged(object sender, EventArgs e)
    {
        // The handler reads the current stored value rather than the event data.
        HandleShowOnlyAnswerChangedInternal(Prefs.showOnlyAnswers);
    }

    // exam
    public CarouselPage(List<ExamCarouselItem> input, string title, int selectedIndex)
    {
        correctSafeArea = true;
        InitializeComponent();
        onlyAnswers = false;
        // An exam review counts as finished, so the next button steps through the cards one by
        // one.
        m_allFinished = true;
        if (title != null)
        {
            Title = title;
        }
        // Each exam result becomes a card numbered from 1. Its comment starts open when it has one
        // and either the right answers are to be shown or the question is ordered.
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
            // An open comment starts at full scale and alpha.
            if (item.commentOpened)
            {
                item.commentScale = 1;
                item.commentAlfa = 1;
            }
            // An ordered question answered right passes the same test as IsAccepted: each answer
            // is either unmarked and not a right one, or its markedOrder points to its own index
            // in sortedRightAnswers. For example, with sortedRightAnswers [2,0], answer 2 at order
            // 0 and answer 0 at order 1, every answer passes, and every answer is coloured as
            // done.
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
                    // An ordered question answered wrongly: an answer is shown as failed when it
                    // was marked, or when it has a right place, that is, when its order text is
                    // not null.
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
                    // When the marked place and the right place match, only the extra mark is
                    // kept, so the same text does not appear twice.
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
            // A confirmed card ignores taps in ItemClickHandler, and in local progress
            // UpdateColors colours its tile.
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
            // With a preselected card, the initial scroll is the only step left, so AskForScroll
            // is skipped.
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
        // In local progress AskForScroll can only show the one-time tips dialog; it returns before
        // looking for an unanswered card.
        AskForScroll();
    }

    // marathon
    public CarouselPage(List<QuestionItem> input, Marathon marathon, int selectedIndex = -1)
    {
        try
        {
            // Null questions are dropped first. A failure here, and any failure while the cards
            // are built below, is swallowed.
            input.RemoveAll(x => x == null);
        }
        catch
        {
        }
        correctSafeArea = true;
        InitializeComponent();
        m_marathon = marathon;
        onlyAnswers = false;
        // Marathons never run in only-answers mode, and the stored preference is switched off to
        // match.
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
                    // counter is the answer's index before any shuffle, which is the same index
                    // the marathon stores.
                    var counter = (byte)0;
                    foreach (var answer in item.answers)
                    {
                        // For an ordered question, the answer's position in the stored list is its
                        // mark order, and -1 means it is not stored. For example, stored answers
                        // [3,1] give answer 3 order 0 and answer 1 order 1.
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
                        // An ordered question that was already answered is shown all grey, as
                        // after ConfirmAnswers. Its result is carried by the order marks.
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
                            // When a question with several right answers has been answered, its
                            // unmarked right answers get a done border. A question with one right
                            // answer keeps a plain border.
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

                    // Shuffling comes after the marks are restored, because those marks were
                    // matched by original index. RecordAnswer later maps answers back by their
                    // text.
                    if (!it.dataItem.disableRandom && Prefs.randomizeAnswers) //RANDOM
                        ShuffleAnswers(it);

                    tempList.Add(it);
                    id++;
                }
            }

            // id is reset to 0 so that 1 + id++ numbers the cards 1, 2, 3; with three cards they
            // read 1, 2 and 3 of 3.
            id = 0;
            tempList.ForEach(x => x.bottomString = 1 + id++ + Locales.carousel_number_of_number + tempList.Count);
            list = new ObservableCollection<CarouselItem>(tempList);
            // The list property does not notify on its own, so the change is raised here.
            OnPropertyChanged("list");
        }
        catch (Exception)
        {
        }

        m_localProgressMode = true;
        BindingContext = this;

        // Without a preselected card, the first card with no stored answers is chosen. Its index
        // also becomes the lower bound for later searches. When every card has been answered, no
        // initial scroll is done.
        if (selectedIndex == -1)
        {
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
            // Reached when no card was scrolled to. Because m_marathon is set, the first question
            // and the marathon's dateCreated are stored for "continue".
            if (!m_localProgressMode || m_marathon != null)
            {
                Prefs.lastQuestionId = input[0].id;
                Prefs.lastMarathonId = m_marathon != null ? m_marathon.dateCreated : -1;
            }
        }

        if (marathon != null)
        {
            // The marathon is finished when no card is left without a marked answer.
            m_allFinished = list.FirstOrDefault(x => !x.answers.Exists(y => y.marked)) == null;
        }
        // The customise-UI tips are shown once, and not on the app's first start.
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
    /// In only-answers mode, every right answer is marked, coloured done and flagged as
    /// helpSelected. Ordered answers show their right place as the extra mark, comments open, and
    /// the next button appears.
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
                    // The right place found here is i itself, because the answer looked up is
                    // item.answers[sortedRightAnswers[i]].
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
    /// This runs fire-and-forget from the constructors. The tips dialog is awaited first, so it
    /// closes before the continue prompt can appear.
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

        if (m_localProgressMode)
        {
            return;
        }
        var scrollToIndex = -1;
        if (onlyAnswers)
        {
            // In only-answers mode, the first card that was never viewed is chosen. When that is
            // card 0 there is nothing to jump to, so no prompt is shown.
            for (var i = 0; i < list.Count; i++)
            {
                if (Prefs.GetItemTries(list[i].dataItem) == 0)
                {
                    if (i > 0)
                    {
                        scrollToIndex = i;
                    }
                    break;
                }
                // The loop reaches the last card only when no card stopped it, so every card has
                // been viewed. An empty list leaves m_allFinished false and shows no prompt.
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
                // A card counts as unanswered when it has no tries, or when it has tries but
                // neither errors nor successes. For example, tries 1, errors 0 and done 0 comes
                // from only viewing it in only-answers mode.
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
        // The jump happens only after the user agrees in the dialog.
        if (scrollToIndex > -1)
        {
            if (await DisplayAlert(Locales.generic_ask_continue, Locales.carousel_ask_to_scroll_to_first_unanswered, Locales.generic_continue, Locales.generic_no))
            {
                ScrollTo(scrollToIndex, false);
            }
        }
    }

    /// <summary>
    /// Returns whether there is a card to go to, and scrolls there unless justCheck is set.
    /// UpdateContinueButtonText uses justCheck to choose between continue and finish.
    /// </summary>
    bool ScrollToFirstUnanswered(CarouselItem item, bool justCheck = false)
    {
        if (m_localProgressMode)
        {
            // Without auto-find, in only-answers mode, or once everything is finished, the target
            // is simply the next card by position. On the last card the result is false.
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

            // An open card has no marked answer, or has several right answers and is not yet
            // confirmed. This first match from m_minimumUnansweredIndex onward is the fallback
            // when nothing is open after the current card.
            var itemToScrollTo = list.FirstOrDefault(x => list.IndexOf(x) >= m_minimumUnansweredIndex && (x.answers.Exists(y => y.marked) == false || !x.confirmed && x.hasMultipleAnswers));
            if (itemToScrollTo != null)
            {
                var scrolled = false;
                // Cards after the current one are preferred. For example, with five cards, the
                // current one at 2 and open cards at 1 and 4, the search goes to 4. From 4 it
                // wraps around to 1, provided 1 is not below the minimum index.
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

            // Outside local progress, open cards are found from the counters, with the same rule
            // as AskForScroll. Cards confirmed on this page are excluded.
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
            // When no card is open and all are finished, stepping to the next card by position
            // still lets the user page through. Otherwise the result is false, and the next button
            // closes the page.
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

    public async void ScrollTo(int index, bool initial = false, bool justBottomButtons = false)
    {
        // While the initial scroll is waiting for the page to appear, every other scroll request
        // is dropped.
        if (m_initialScrollInProgress)
        {
            return;
        }
        try
        {
            if (initial)
            {
                m_initialScrollInProgress = true;
                try
                {
                    // The first positioning is done without animation, before the page appears.
                    // The wait lets the layout settle before the strip is scrolled.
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
            // justBottomButtons leaves the card carousel alone, for when it has already moved by
            // itself. A swipe to a neighbouring card is animated, and any larger jump is not.
            if (!justBottomButtons && scrollview.Position != index)
            {
                scrollview.ScrollTo(list[index], -1, ScrollToPosition.Center, !initial && Math.Abs(scrollview.Position - index) <= 1);
            }
            // The tile strip follows the same card. examScrollLastIndex avoids scrolling it again
            // to the index it is already on.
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
    /// <summary>
    /// Starts at 0, so the strip is not scrolled when the first card is selected.
    /// </summary>
    int examScrollLastIndex = 0;

    DataTemplate m_answerItemTemplate;
    /// <summary>
    /// The answer row template (CreateAnswerItemTemplate), bound by the card template's answer list
    /// through each card's carouselPage.
    /// </summary>
    public DataTemplate answerItemTemplate => m_answerItemTemplate ??= CreateAnswerItemTemplate();

    DataTemplate m_smallIconTemplate;
    /// <summary>
    /// The numbered tile template (CreateSmallIconTemplate) of the exam strip.
    /// </summary>
    public DataTemplate smallIconTemplate => m_smallIconTemplate ??= CreateSmallIconTemplate();

    /// <summary>
    /// Builds the cards of a plain question list. Answers start unmarked, since the progress of
    /// these runs lives in the stored counters.
    /// </summary>
    void ExecuteLoadItemsCommand(List<QuestionItem> input)
    {
        var tempList = new List<CarouselItem>();
        var number = 1;
        foreach (var item in input)
        {
            var it = new CarouselItem(this)
            {
                considerAnswersOrder = item.considerAnswerOrder,
                number = number,
                dataItem = item,
                sortedRightAnswers = new List<int>(item.rightAnswers),
                errors = Prefs.GetItemErrors(item),
                hasImage = !string.IsNullOrEmpty(item.image),
                hasComment = !string.IsNullOrEmpty(item.comment),
                isSpecial = item.special,
                hasMultipleAnswers = item.rightAnswers.Count > 1,
                isFavorite = Prefs.GetItemFavorite(item),
                bottomString = number + Locales.carousel_number_of_number + input.Count,
            };
            for (var i = 0; i < item.answers.Count; i++)
            {
                it.answers.Add(new CarouselItemAnswer(it, this)
                {
                    markedOrderBeforeRandomize = item.rightAnswers.IndexOf(i),
                    markedOrderStr = item.considerAnswerOrder ? "  " : null,
                    text = item.answers[i],
                    isRight = item.rightAnswers.Contains(i),
                    colorName = "QuestionWindowColor",
                });
            }

            if (!it.dataItem.disableRandom && Prefs.randomizeAnswers)
                ShuffleAnswers(it);

            tempList.Add(it);
            number++;
        }
        list = new ObservableCollection<CarouselItem>(tempList);
        OnPropertyChanged("list");
        // m_allFinished is still false when the plain-list constructor gets here.
        showBlockProgress = !onlyAnswers && list.Count > ShowBlockProgressQuestionsCount && !m_allFinished;
    }

    static void ShuffleAnswers(CarouselItem it)
    {
        var rng = new Random();
        // Each position is swapped with a random one, and the text and flags travel with the
        // answer objects.
        for (var i = 0; i < it.answers.Count; i++)
        {
            var j = rng.Next(it.answers.Count);
            if (j != i) //Shuffle
            {
                (it.answers[j], it.answers[i]) = (it.answers[i], it.answers[j]);
            }
        }
        // sortedRightAnswers is rebuilt as the new positions of the right answers, sorted by their
        // original right order. For example, rightAnswers [2,0] with old answer 2 moved to
        // position 1 and old answer 0 to position 3 gives [1,3].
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

    DateTime m_shownAt;

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // The start time for the time added to the statistics in OnDisappearing.
        m_shownAt = DateTime.Now;
        // The initial ScrollTo waits for m_isAppeared, so it is set once the page has appeared.
        Dispatcher.Dispatch(() =>
        {
            m_isAppeared = true;
            // Shows the bottom strip and colours its tiles once the page is on screen.
            bottomScrollAlpha = 1.0f;
            UpdateColors();
        });
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        m_isAppeared = false;
        // The marathon's answers are stored each time the page goes away.
        SaveMarathon();
        // The time spent on the questions counts in the statistics.
        Prefs.AddTimeToStats((int)(DateTime.Now - m_shownAt).TotalSeconds);
    }

    public void OnPushed()
    {
        // Removing before adding keeps exactly one subscription when the page is pushed again.
        Prefs.onShowOnlyAnswerChanded -= HandleShowOnlyAnswerChanged;
        Prefs.onShowOnlyAnswerChanded += HandleShowOnlyAnswerChanged;
    }

    public void OnPopped()
    {
        // The page stops reacting to the only-answers preference once it is off the stack.
        Prefs.onShowOnlyAnswerChanded -= HandleShowOnlyAnswerChanged;
    }

    /// <summary>
    /// Writes the marathon, whose questions carry the given answers, back over its stored entry.
    /// </summary>
    void SaveMarathon()
    {
        if (m_marathon == null)
        {
            return;
        }
        var marathons = Prefs.GetMarathonList();
        // The stored marathon is found by its dateCreated. If none matches, nothing is written.
        var index = marathons.list.FindIndex(x => x.dateCreated == m_marathon.dateCreated);
        if (index > -1)
        {
            marathons.list[index] = m_marathon;
            Prefs.SetMarathonList(marathons);
        }
    }

    /// <summary>
    /// Confirm for a card with several right answers that is not confirmed yet; otherwise next
    /// open card, or finish on the last one.
    /// </summary>
    void UpdateContinueButtonText()
    {
        var item = m_lastItem;
        if (item == null)
        {
            return;
        }
        if (item.hasMultipleAnswers && !item.confirmed && !onlyAnswers)
        {
            continueButtonText = Locales.generic_confirm;
        }
        else
        {
            // The check only looks and does not scroll, so the text says finish when there is no
            // further card to go to.
            continueButtonText = ScrollToFirstUnanswered(item, true) ? Locales.generic_continue : Locales.generic_finish;
        }
    }

    /// <summary>
    /// Colours the tiles of the strip: in local progress by the answers given on the cards,
    /// otherwise by the stored counters. The block progress is the share of coloured tiles.
    /// </summary>
    void UpdateColors()
    {
        var answered = 0;
        foreach (var item in list)
        {
            var colorName = "QuestionWindowColor";
            if (!m_localProgressMode)
            {
                // In only-answers mode, a tile is done once its card has been viewed.
                if (onlyAnswers)
                {
                    colorName = Prefs.GetItemTries(item.dataItem) > 0 ? "QuestionDone" : colorName;
                }
                else if (Prefs.GetItemDone(item.dataItem) > 0)
                {
                    colorName = "QuestionDone";
                }
                else if (Prefs.GetItemErrors(item.dataItem) > 0)
                {
                    colorName = "QuestionFailed";
                }
            }
            else if (item.answers.Exists(x => x.marked) && (!item.hasMultipleAnswers || item.confirmed))
            {
                colorName = IsAccepted(item) ? "QuestionDone" : "QuestionFailed";
            }
            if (colorName != "QuestionWindowColor")
            {
                answered++;
            }
            item.color = colorName.GetColor();
        }
        // For example, 4 coloured tiles out of 10 give 0.4; an empty list gives 0.
        blockProgress = list.Count > 0 ? (float)answered / list.Count : 0;
    }

    /// <summary>
    /// A card is answered right when exactly its right answers are marked; for an ordered question
    /// each marked one must also sit at its place in sortedRightAnswers.
    /// </summary>
    static bool IsAccepted(CarouselItem item)
    {
        if (item.considerAnswersOrder)
        {
            return item.answers.All(x => (!x.marked && !item.sortedRightAnswers.Contains(item.answers.IndexOf(x))) ||
                (x.markedOrder >= 0 && x.markedOrder < item.sortedRightAnswers.Count && item.sortedRightAnswers[x.markedOrder] == item.answers.IndexOf(x)));
        }
        // For example, with right answers {0,2} and only 0 marked, answer 2 fails the check, so
        // the card is not accepted.
        return item.answers.All(x => x.marked == x.isRight);
    }

    /// <summary>
    /// The free-tap limit of the learning modes: past it, without the full version or premium,
    /// the shop is offered and the tap is dropped.
    /// </summary>
    async Task<bool> IsTapLimitReached()
    {
        // The limit applies only when questions are a paid feature, and only to taps counted in
        // tapsSpentOnlyCarousel.
        if (!Prefs.IsFullVersionOrPremium() && ProjectSettings.paidFeatures.Contains(PaidFeature.Questions) && Prefs.tapsSpentOnlyCarousel >= ProjectSettings.freeTapsCount)
        {
            if (await DisplayAlert(Locales.generic_free_version, Locales.carousel_limited, Locales.generic_buy, Locales.generic_cancel))
            {
                try { await new ShopPage(true).Show(); } catch { }
            }
            // The tap is dropped even when the user opens the shop.
            return true;
        }
        return false;
    }

    /// <summary>
    /// Stores one answer to a card: counters, taps (AddAnswerTapToStats counts tapsSpent too), daily
    /// stats and the marathon copy; then opens the comment and shows the next button.
    /// </summary>
    void RecordAnswer(CarouselItem item, bool isAccept)
    {
        if (isAccept)
        {
            Prefs.SetItemDone(item.dataItem, Prefs.GetItemDone(item.dataItem) + 1);
        }
        else
        {
            Prefs.SetItemErrors(item.dataItem, Prefs.GetItemErrors(item.dataItem) + 1);
        }
        Prefs.SetItemTries(item.dataItem, Prefs.GetItemTries(item.dataItem) + 1);
        Prefs.tapsSpentOnlyCarousel++;
        Prefs.AddAnswerTapToStats(isAccept);
        // The card's error count is refreshed from the counter that has just been updated.
        item.errors = Prefs.GetItemErrors(item.dataItem);

        // The marathon keeps the answers as indices into the question's own answer list, in the
        // order they were marked.
        if (item.marathonQuestion != null)
        {
            item.marathonQuestion.answers.Clear();
            foreach (var answer in item.answers.Where(x => x.marked).OrderBy(x => x.markedOrder))
            {
                item.marathonQuestion.answers.Add((byte)item.dataItem.answers.IndexOf(answer.text));
            }
        }

        if (item.hasComment)
        {
            item.commentOpened = true;
        }
        // The next button appears once an answer has been recorded.
        showNextButton = true;
        UpdateColors();
    }

    async void ItemClickHandler(object sender, EventArgs args)
    {
        // The answer comes from the binding context of the tapped view.
        var answer = (sender as BindableObject)?.BindingContext as CarouselItemAnswer;
        if (answer == null)
        {
            return;
        }
        var item = answer.owner;
        // m_lastItem is set before the early returns, so the next button acts on the card that was
        // tapped.
        m_lastItem = item;
        // Only-answers cards are read, not answered, and a confirmed card keeps its answers.
        if (onlyAnswers || item.confirmed)
        {
            return;
        }
        // Checked on every tap, including taps that only toggle marks on a card with several right
        // answers.
        if (await IsTapLimitReached())
        {
            return;
        }

        if (item.hasMultipleAnswers)
        {
            // Several right answers: taps only toggle the marks until the card is confirmed.
            answer.marked = !answer.marked;
            if (item.considerAnswersOrder)
            {
                if (answer.marked)
                {
                    // A new mark takes the next free place. For example, with two answers already
                    // marked, it gets order 2, the third place.
                    answer.markedOrder = item.answers.Count(x => x.marked) - 1;
                    answer.markedOrderStr = UIExtensions.GetAnswerOrderText(item.dataItem, answer.markedOrder);
                }
                else
                {
                    // The later marks move down one place, so the order stays a gap-free sequence.
                    foreach (var x in item.answers)
                    {
                        // For example, with marks at orders 0, 1 and 2, removing the mark at order
                        // 1 moves the mark at order 2 down to 1.
                        if (x != answer && x.markedOrder > answer.markedOrder)
                        {
                            x.markedOrder--;
                            x.markedOrderStr = UIExtensions.GetAnswerOrderText(item.dataItem, x.markedOrder);
                        }
                    }
                    answer.markedOrder = -1;
                    answer.markedOrderStr = "  ";
                }
            }
            // Marks stay grey until confirmation, so they give no hint of right or wrong.
            answer.colorName = answer.marked ? "TextLightGrey" : "QuestionWindowColor";
            // The button, which here shows the confirm text, appears only while something is
            // marked.
            showNextButton = item.answers.Exists(x => x.marked);
            return;
        }

        // One right answer: the latest tap is the answer.
        foreach (var x in item.answers)
        {
            x.marked = false;
            x.colorName = "QuestionWindowColor";
        }
        answer.marked = true;
        answer.colorName = answer.isRight ? "QuestionDone" : "QuestionFailed";
        // With autoSelectRightAnswer, a wrong tap outlines the first right answer as done.
        if (!answer.isRight && Prefs.autoSelectRightAnswer && item.sortedRightAnswers.Count > 0)
        {
            item.answers[item.sortedRightAnswers[0]].borderColorName = "QuestionDone";
        }
        RecordAnswer(item, answer.isRight);
    }

    /// <summary>
    /// Checks a card with several right answers. An ordered question shows all answers grey and
    /// carries the result in its order marks; otherwise marked answers turn right or wrong and the
    /// missed right ones are outlined.
    /// </summary>
    async Task ConfirmAnswers(CarouselItem item)
    {
        // With nothing marked, an alert is shown and the card stays unconfirmed.
        if (!item.answers.Exists(x => x.marked))
        {
            await DisplayAlert(Locales.generic_attension, Locales.exam_please_select_answer_multi, "OK");
            return;
        }
        if (await IsTapLimitReached())
        {
            return;
        }
        // confirmed is set before RecordAnswer, because UpdateColors needs it to colour the tile.
        item.confirmed = true;
        foreach (var answer in item.answers)
        {
            if (item.considerAnswersOrder)
            {
                var rightOrderStr = UIExtensions.GetAnswerOrderText(item.dataItem, item.sortedRightAnswers.IndexOf(item.answers.IndexOf(answer)));
                answer.colorName = "TextLightGrey";
                // A mismatch shows the right place as the extra mark. A right answer left unmarked
                // compares a blank with its order text, so it gets the mark. A wrong answer left
                // unmarked compares a blank with a blank, so it gets none.
                if ((answer.markedOrderStr ?? "").Trim() != (rightOrderStr ?? ""))
                {
                    answer.markedOrderStrExtra = rightOrderStr ?? "  ";
                }
            }
            else if (answer.marked)
            {
                answer.colorName = answer.isRight ? "QuestionDone" : "QuestionFailed";
            }
            else if (answer.isRight)
            {
                answer.borderColorName = "QuestionDone";
            }
        }
        RecordAnswer(item, IsAccepted(item));
    }

    void HandleNextButton(object sender, EventArgs e)
    {
        CallFilter.Call(this, 0.5f, () =>
        {
            Dispatcher.Dispatch(async () =>
            {
                var item = m_lastItem;
                if (item == null)
                {
                    return;
                }
                // A card with several right answers that is not yet confirmed is confirmed instead
                // of moving on.
                if (item.hasMultipleAnswers && !item.confirmed && !onlyAnswers)
                {
                    await ConfirmAnswers(item);
                    return;
                }
                // Past the last open card the run is over and the page closes.
                if (!ScrollToFirstUnanswered(item))
                {
                    await MainPage.PopAsync();
                    await CheckToShowRateUs();
                }
            });
        });
    }

    void ItemChangedHandler(object sender, CurrentItemChangedEventArgs e)
    {
        var item = e.CurrentItem as CarouselItem;
        if (item == null)
        {
            return;
        }
        Dispatcher.Dispatch(() =>
        {
            m_lastItem = item;
            // The last question is kept for "continue", outside local progress and for marathons.
            if (!m_localProgressMode || m_marathon != null)
            {
                Prefs.lastQuestionId = item.dataItem.id;
                Prefs.lastMarathonId = m_marathon != null ? m_marathon.dateCreated : -1;
            }
            // In only-answers mode a shown card counts as watched.
            if (onlyAnswers && Prefs.GetItemTries(item.dataItem) == 0)
            {
                Prefs.SetItemTries(item.dataItem, 1);
                UpdateColors();
            }
            // Only the shown card is enlarged; any other enlarged card is shrunk. The scale checks
            // skip cards that need no change.
            foreach (var x in list)
            {
                if (x != item && x.scale > 1.0f)
                {
                    x.DoScale(false);
                }
                else if (x == item && x.scale < 1.2f)
                {
                    x.DoScale(true);
                }
            }
            // The next button reflects whether the newly shown card already has a marked answer.
            showNextButton = item.answers.Exists(x => x.marked);
            // The carousel is already on this card, so only the tile strip is scrolled.
            ScrollTo(list.IndexOf(item), false, true);
        });
    }

    void SmallIconClickHandler(object sender, EventArgs args)
    {
        Dispatcher.Dispatch(() =>
        {
            var it = (sender as BindableObject)?.BindingContext as CarouselItem;
            if (it == null)
            {
                return;
            }
            var index = list.IndexOf(it);
            if (index >= 0 && index < list.Count)
            {
                // A jump to a neighbouring card is animated, and a longer jump is not.
                ScrollTo(index);
            }
        });
    }

    void HandleFavoriteClick(object sender, EventArgs e)
    {
        var item = (sender as BindableObject)?.BindingContext as CarouselItem;
        if (item == null)
        {
            return;
        }
        item.isFavorite = !item.isFavorite;
        // The new favourite state is stored for the question right away.
        Prefs.SetItemFavorite(item.dataItem, item.isFavorite);
    }

    async void HandleSuggestCommentClick(object sender, EventArgs e)
    {
        var item = (sender as BindableObject)?.BindingContext as CarouselItem;
        if (item == null)
        {
            return;
        }
        // Opens the comment suggestion for this card's question, with its text and image.
        await new SuggestComment(item.dataItem.id, item.dataItem.question, item.dataItem.getImage).Show();
    }

    async void HandleBugReportClick(object sender, EventArgs e)
    {
        var item = (sender as BindableObject)?.BindingContext as CarouselItem;
        if (item == null)
        {
            return;
        }
        // Opens the bug report for this card's question.
        await new BugReport(item.dataItem).Show();
    }
}
