/*
 * Runs a timed exam as a page with a carousel of question cards and a strip of small tiles below
 * it. The constructor loads the first ticket. LoadTicket and LoadExtraTickets turn questions into
 * ExamCarouselItem objects, with answers optionally shuffled. Answer taps, confirm, next, volume
 * keys and tile taps all move through ScrollTo and the current item kept in m_lastItem. `list`
 * holds only the cards on screen, while m_allList gathers every card across all tickets for
 * FinishExam. When error limits are exceeded or every ticket is done, HandleNextButton ends the
 * exam on the ExamResult page.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Newtonsoft.Json;
using Microsoft.Maui;
using System.Threading.Tasks;
using System.Linq;
using System.Threading;
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Maui.Core.Primitives;
using Microsoft.Maui.Devices;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.extensions;
using Teacher.module.viewModels;

namespace Teacher.module.views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ExamPage: BaseContentPage, INavigationHandler
{
    bool m_finished = false;
    bool m_showConfirmButton = false;
    bool m_isAppeared = false;
    float m_bottomScrollAlpha = 0.0f;
    /// <summary>
    /// Raises a change notification on every set, but plays the pop-in animation on the finish
    /// button only on a false-to-true change, so setting true again does not replay it.
    /// </summary>
    public bool finished
    {
        get
        {
            return m_finished;
        }
        set
        {
            if (m_finished != value && value)
            {
                finishButton.Scale = 0.7;
                finishButton.Opacity = 0;
                finishButton.ScaleTo(1.0, 150);
                finishButton.FadeTo(1.0, 150);
            }
            m_finished = value;
            OnPropertyChanged("finished");
        }
    }

    /// <summary>
    /// Same rule as `finished`: the confirm button animates in only when it goes from hidden to
    /// shown.
    /// </summary>
    public bool showConfirmButton
    {
        get
        {
            return m_showConfirmButton;
        }
        set
        {
            if (m_showConfirmButton != value && value)
            {
                applyButton.Scale = 0.7;
                applyButton.Opacity = 0;
                applyButton.ScaleTo(1.0, 150);
                applyButton.FadeTo(1.0, 150);
            }
            m_showConfirmButton = value;
            OnPropertyChanged("showConfirmButton");
        }
    }

    /// <summary>
    /// Opacity of the bottom area, raised from 0 to 1 by ShowButtonScroll after the page appears.
    /// </summary>
    public float bottomScrollAlpha
    {
        get
        {
            return m_bottomScrollAlpha;
        }
        set
        {
            m_bottomScrollAlpha = value;
            OnPropertyChanged("bottomScrollAlpha");
        }
    }

    MockDataStore m_mock;
    /// <summary>
    /// Index into m_tickets of the ticket whose questions are shown; only HandleNextButton moves it
    /// forward.
    /// </summary>
    int m_currentTicket = 0;

    TimeSpan m_timeLeft;
    TimeSpan m_timeTotal;
    System.Timers.Timer m_timer;

    /// <summary>
    /// An auto-property with no notification of its own, so every place that replaces it or adds to
    /// it raises OnPropertyChanged("list") by hand.
    /// </summary>
    public ObservableCollection<ExamCarouselItem> list { get; set; } = new ObservableCollection<ExamCarouselItem>();

    /// <summary>
    /// Grows across tickets and extra rounds, unlike `list`, which LoadTicket replaces. FinishExam
    /// reads it to build the result and the bit mask.
    /// </summary>
    List<ExamCarouselItem> m_allList = new List<ExamCarouselItem>();
    List<Ticket> m_tickets = new List<Ticket>();
    /// <summary>
    /// The card the carousel currently shows, set in ItemChangedHandler; it stays null until the
    /// first change, and the volume and confirm handlers do nothing until then.
    /// </summary>
    ExamCarouselItem m_lastItem;
    /// <summary>
    /// While true, ScrollTo returns at once, so no other scroll runs during the initial scroll's
    /// wait for the page to appear.
    /// </summary>
    bool m_initialScrollInProgress = false;
 
    public ExamPage(List<Ticket> tickets, bool shuffle = true)
    {
        correctSafeArea = true;
        InitializeComponent();
        // The card and the strip tiles are built in code (CreateExamCarouselItemView, CreateSmallIconTemplate).
        scrollview.ItemTemplate = new DataTemplate(CreateExamCarouselItemView);
        examScroll.ItemTemplate = CreateSmallIconTemplate();
        m_mock = DependencyService.Get<MockDataStore>();
        // When cards come into view, their inner scroll is reset to the top, so a reused or
        // revisited card does not open scrolled partway down.
        scrollview.VisibleViews.CollectionChanged += CarouselViewVisibleViewsChanged;
        // Question order inside each ticket (main and extra) is shuffled unless the caller passes
        // shuffle=false or the config carries the "disableRandom" tag.
        if (shuffle && !m_mock.config.cfg.HasTag("disableRandom"))
        {
            tickets.ForEach(x => x.questions.Shuffle());
            tickets.ForEach(x => x.extraQuestions.Shuffle());
        }

        // m_tickets must be set before LoadTicket, which reads m_tickets.Count to decide whether
        // to announce the ticket title.
        m_tickets = tickets;

        m_currentTicket = 0;
        LoadTicket(m_tickets[m_currentTicket]);
        BindingContext = this;

        ApiManager.ReportEvent?.Invoke("exam_started");
    }

    ~ExamPage()
    {
        Prefs.onColorThemeChanged -= HandleColorThemeChanged;
    }


    int examScrollLastIndex;

    /// <summary>
    /// Any failure while looking up or scrolling a card is swallowed, so a view without the named
    /// ScrollView is simply skipped.
    /// </summary>
    void CarouselViewVisibleViewsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        try
        {
            if (e.NewItems != null)
                foreach (View visibleView in e.NewItems)
                {
                    var x = visibleView.FindByName("carouselItemScroll");
                    if (x != null)
                    {
                        var scrollW = x as ScrollView;
                        if (scrollW != null)
                        if (scrollW.ScrollY > 0)
                        {
                            scrollW.ScrollToAsync(0, 0, false);
                        }
                    }
                }
        }
        catch
        {

        }
    }

    async void BackButtonHandler()
    {
        // Asks for confirmation first; on cancel the page stays. On confirm it navigates through
        // the root menu to one of two entries, chosen by the showExamSelector config flag.
        if (await DisplayAlert(localization.Locales.generic_close, localization.Locales.exam_ask_for_exit, localization.Locales.generic_close, localization.Locales.generic_cancel))
            if (DependencyService.Get<MockDataStore>().config.cfg.showExamSelector)
                MenuPage.rootPage.NavigateFromMenu(7, true, true);
            else
                MenuPage.rootPage.NavigateFromMenu(5, true, true);
    }
    protected override bool OnBackButtonPressed()
    {
        BackButtonHandler();
        // Returning true consumes the hardware back press, so only the confirmation dialog can
        // leave the page.
        return true;
    }

    void HandleColorThemeChanged(object? sender, EventArgs e)
    {
        UpdateColors();
        // Besides the card colours, each answer of every shown card re-resolves its own colours
        // for the new theme.
        list.ForEach(x => x.answers.ForEach(a => a.UpdateColors()));
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfoChanged += HandleMainDisplayChanged;
        App.OnVolumeClick += HandleVolumeKeys;
        Prefs.onColorThemeChanged += HandleColorThemeChanged;
        // Runs once right away so colours match the current theme even if it changed while the
        // page was hidden.
        HandleColorThemeChanged(this, EventArgs.Empty);

        Dispatcher.Dispatch(() =>
        {
            try
            {
                // A finished exam does not restart its timer when the page reappears.
                if (!finished)
                    m_timer?.Start();
            }
            catch
            {

            }
            finally
            {
                // Set in finally so that a failure in Start cannot leave the initial ScrollTo
                // waiting on m_isAppeared forever.
                m_isAppeared = true;
            }
            ShowButtonScroll();
        });
    }

    /// <summary>
    /// Fades the bottom area in over four steps of 0.25 about 10 ms apart (0, 0.25, 0.5, 0.75,
    /// 1.0), after a 100 ms pause.
    /// </summary>
    async void ShowButtonScroll()
    {
        try
        {
            await Task.Delay(100);
            for (int i = 0; i < 4; i++)
            {
                await Task.Delay(10);
                bottomScrollAlpha = Math.Min(bottomScrollAlpha + 0.25f, 1.0f);
            }
            bottomScrollAlpha = 1.0f;
        }
        catch
        {

        }
        finally
        {
            // The final value is forced to 1 and announced again even if the loop was interrupted,
            // so the area never stays partly transparent.
            bottomScrollAlpha = 1.0f;
            OnPropertyChanged("bottomScrollAlpha");
        }
    }

    /// <summary>
    /// Unsubscribes everything OnAppearing subscribed, so volume keys, theme and display changes do
    /// not reach a hidden page.
    /// </summary>
    protected override void OnDisappearing()
    {
        Dispatcher.Dispatch(() =>
        {
            m_timer?.Stop();
        });
        App.OnVolumeClick -= HandleVolumeKeys;
        Prefs.onColorThemeChanged -= HandleColorThemeChanged;
        Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfoChanged -= HandleMainDisplayChanged;
        base.OnDisappearing();
        // Cleared so that an initial ScrollTo started while the page is hidden waits for the next
        // appearance.
        m_isAppeared = false;
    }

    /// <summary>
    /// isDown moves to the next card and otherwise to the previous one; at either end of `list` the
    /// key is ignored.
    /// </summary>
    void HandleVolumeKeys(bool isDown)
    {
        if (m_lastItem == null)
            return;
        Dispatcher.Dispatch(() =>
        {
            if (isDown)
            {
                var x = m_lastItem;
                var y = list.IndexOf(x) + 1;
                if (y < list.Count)
                {
                    ScrollTo(y);
                    UpdateColors();
                }
            }
            else
            {
                var x = m_lastItem;
                var y = list.IndexOf(x) - 1;
                if (y >= 0)
                {
                    ScrollTo(y);
                    UpdateColors();
                }
            }
        });
    }

    void OnTimer(object? sender, System.Timers.ElapsedEventArgs e)
    {
        Dispatcher.Dispatch(async () =>
        {
            // At one second or less the timer is disabled before the alert, so further ticks do
            // not stack alerts; after the alert the page is popped.
            if (m_timeLeft.TotalSeconds <= 1)
            {
                if (m_timer != null)
                    m_timer.Enabled = false;
                await DisplayAlert(null, localization.Locales.exam_time_is_out, "OK");
                await MainPage.PopAsync();
                return;
            }

            m_timeLeft -= new TimeSpan(0, 0, 1);
            // Hours are shown only for tickets longer than an hour. For example, 90 minutes shows
            // 01:29:59 after one tick, and 20 minutes shows 19:59.
            if (m_timeTotal.TotalHours > 1)
                timerLabel.Text = m_timeLeft.ToString("hh\\:mm\\:ss");
            else
                timerLabel.Text = m_timeLeft.ToString("mm\\:ss");

        });
    }

    /// <summary>
    /// Builds one card per question of the ticket and replaces `list` with them. The cards are also
    /// appended to m_allList, and the timer restarts with the ticket's full time.
    /// </summary>
    void LoadTicket(Ticket ticket)
    {
        m_timeTotal = new TimeSpan(0, ticket.minutes, 0);
        m_timeLeft = m_timeTotal;

        m_timer?.Start();

        List<ExamCarouselItem> itemList = new List<ExamCarouselItem>();

        for (int i = 0; i < ticket.questions.Count; i++)
        {
            // number is 1-based display position; sortedRightAnswers starts as a copy of
            // rightAnswers, so without shuffling it keeps the order in which answers must be
            // marked.
            ExamCarouselItem it = new ExamCarouselItem(this)
            {
                number = i + 1,
                considerAnswersOrder = ticket.questions[i].considerAnswerOrder,
                dataItem = ticket.questions[i],
                sortedRightAnswers = new List<int>(ticket.questions[i].rightAnswers),
                errors = Prefs.GetItemErrors(ticket.questions[i]),
                hasImage = !string.IsNullOrEmpty(ticket.questions[i].image),
                hasComment = !string.IsNullOrEmpty(ticket.questions[i].comment),
                isSpecial = ticket.questions[i].special,
                isFavorite = Prefs.GetItemFavorite(ticket.questions[i]),
                isExtra = false,
                ticket = ticket,
                hasMultipleAnswers = ticket.questions[i].rightAnswers.Count > 1
            };

            int index = 0;
            foreach (var v in ticket.questions[i].answers)
            {
                // markedOrderBeforeRandomize is the answer's position in rightAnswers, or -1 if it
                // is wrong. Example: rightAnswers [2,0] gives answer 2 the order 0, answer 0 the
                // order 1 and the rest -1. With identical answer texts, IndexOf finds the first
                // one, so both copies share its order.
                it.answers.Add(new ExamCarouselItemAnswer(it, this)
                {
                    markedOrderBeforeRandomize = ticket.questions[i].rightAnswers.IndexOf(ticket.questions[i].answers.IndexOf(v)),
                    colorName = "QuestionWindowColor",
                    text = v,
                    marked = false,
                    isRight = it.sortedRightAnswers.Contains(index)
                });
                index += 1;
            }
            
            // перемешиваем ответы
            if (it.dataItem.disableRandom == false && Prefs.randomizeAnswers)
            {
                Random r = new Random();
                // Each position is swapped with a random position. isRight and
                // markedOrderBeforeRandomize travel with the answer object, so they stay correct
                // after the move.
                for (int x = 0; x < it.answers.Count; x++)
                {
                    var pos = r.Next(it.answers.Count);
                    if (pos != x)
                    {
                        var tmp = it.answers[x];
                        it.answers[x] = it.answers[pos];
                        it.answers[pos] = tmp;
                        it.answers = it.answers;
                    }
                }
                // Right-answer indices point to the old positions after the shuffle, so they are
                // rebuilt from the isRight flags.
                it.sortedRightAnswers.Clear();
                for (int x = 0; x < it.answers.Count; x++)
                {
                    if (it.answers[x].isRight)
                        it.sortedRightAnswers.Add(x);
                }
                // Sorting by the pre-shuffle order keeps sortedRightAnswers[k] as the answer that
                // must be marked k-th. HandleApplyButton relies on this for ordered questions.
                // Example: [2,0] shuffled so that answer 2 sits at 3 and answer 0 at 1 gives
                // [3,1].
                it.sortedRightAnswers.Sort((l, r) => { return it.answers[l].markedOrderBeforeRandomize - it.answers[r].markedOrderBeforeRandomize; });
            }

            itemList.Add(it);
        }

       
        // Reset here so that HandleNextButton refuses to advance until the new ticket is finished
        // again.
        finished = false;
        Title = ticket.title ?? "";
        
        list = new ObservableCollection<ExamCarouselItem>(itemList);

        m_allList.AddRange(itemList);
        
        OnPropertyChanged("list");

        UpdateColors();

        // The ticket title is announced only when the exam holds several tickets; the alert is not
        // awaited, so loading continues behind it.
        if (m_tickets.Count > 1)
            DisplayAlert(localization.Locales.generic_exam, localization.Locales.exam_your_ticket_is + " " + Title + ".", "OK");

        ScrollTo(0, true);
    }

    /// <summary>
    /// Moves the carousel and the tile strip to the card at index. justBottomButtons moves only the
    /// strip, for when the carousel is already there. Animation is used only for a step of one
    /// position outside the initial scroll. Any failure, such as an index outside `list`, is
    /// swallowed.
    /// </summary>
    public async void ScrollTo(int index, bool initial = false, bool justBottomButtons = false)
    {
        if (m_initialScrollInProgress)
            return;
        try
        {
            if (initial)
            {
                m_initialScrollInProgress = true;
                try
                {
                    // The first placement sets Position directly and scrolls without animation.
                    scrollview.Position = index;
                    scrollview.ScrollTo(list[index], -1, ScrollToPosition.Center, false);

                    // вот это безумие требуется, потому что без этого не обновляются константы и последующий скроллинг происходит некорректно
                    while (!m_isAppeared)
                    {
                        await Task.Delay(10);
                    }

                    await Task.Delay(100);
                }
                finally
                {
                    // Released in finally, so a failure during the wait cannot block every later
                    // ScrollTo.
                    m_initialScrollInProgress = false;
                }
            }

            if (!justBottomButtons)
            {
                if (scrollview.Position != index)
                {
                    scrollview.ScrollTo(list[index], -1, ScrollToPosition.Center, !initial && Math.Abs(scrollview.Position - index) <= 1);
                }
            }

            // examScrollLastIndex starts at 0, so the initial ScrollTo(0) leaves the strip alone
            // and only later moves reach it.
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
    /// Reacts to the carousel settling on a new card: it records it as m_lastItem, reports its id,
    /// and enlarges it while shrinking any other enlarged card.
    /// </summary>
    void ItemChangedHandler(object sender, CurrentItemChangedEventArgs e)
    {
        var item = e.CurrentItem;
        if (item == null)
            return;
        Dispatcher.Dispatch(() =>
        {
            m_lastItem = item as ExamCarouselItem;
            ApiManager.ReportEventWithJson?.Invoke("select_question", JsonConvert.SerializeObject(new { questionId = m_lastItem.dataItem.id }));

            foreach (var v in list)
            {
                if (v != item)
                {
                    if (v.scale > 1.0f)
                    {
                        v.DoScale(false);
                    }
                }
                else
                {
                    if (v.scale < 1.2f)
                        v.DoScale(true);
                }
            }

            // For a confirmed card the confirm button keeps its state; otherwise it shows only if
            // the card already has a mark, for example when the user returns to a half-answered
            // card.
            if (!m_lastItem.isFixed)
            {
                showConfirmButton = m_lastItem.answers.Exists(x => x.marked == true);
            }

            // The carousel is already on this card, so only the tile strip is synced.
            ScrollTo(list.IndexOf(m_lastItem), false, true);
        });
    }

    void UpdateColors()
    {
        foreach (var v in list)
        {
            // Confirmed cards turn grey, so the strip shows which questions are answered.
            if (v.isFixed)
                v.color = UIExtensions.GetColor("TextLightGrey");
            else
                v.color = UIExtensions.GetColor("QuestionWindowColor");
        }
    }

    void ImageClickHandler(object? sender, EventArgs args)
    {
        Dispatcher.Dispatch(async () =>
        {
            // Opens a full-page image only when the question yields one from getImage; otherwise
            // the tap does nothing.
            var img = ((sender as BindableObject).BindingContext as ExamCarouselItem).dataItem.getImage;
            if (img != null)
                await MainPage.PushAsync(new ImagePage(img));
        });
    }

    void SmallIconClickHandler(object? sender, EventArgs args)
    {
        Dispatcher.Dispatch(() =>
        {
            var it = (sender as BindableObject).BindingContext as ExamCarouselItem;
            if (it == null)
                return;
            int index = list.IndexOf(it);
            // A tile whose card is no longer in `list` (IndexOf gives -1) is ignored.
            if (index >= 0 && index < list.Count)
            {
                ScrollTo(index);
            }
        });
    }

    /// <summary>
    /// Toggles a tapped answer, unless its card is already confirmed, in which case an alert is
    /// shown instead.
    /// </summary>
    void ItemClickHandler(object? sender, EventArgs args)
    {
        var _sender = sender as BindableObject;
        ExamCarouselItemAnswer item = _sender.BindingContext as ExamCarouselItemAnswer;
        Dispatcher.Dispatch(() =>
        {
            if (item.owner.isFixed)
            {
                DisplayAlert(localization.Locales.generic_attension, localization.Locales.exam_already_answered2, "OK");
                return;
            }
            showConfirmButton = true;

            item.marked = !item.marked;
            if (item.owner.dataItem.considerAnswerOrder)
            {
                if (item.marked)
                {
                    // The count already includes this answer, so the first marked gets order 0,
                    // the second 1, and so on.
                    item.markedOrder = item.owner.answers.Count(x => x.marked) - 1;
                    item.markedOrderStr = UIExtensions.GetAnswerOrderText(item.owner.dataItem, item.markedOrder);
                }
                else
                {
                    // Unmarking closes the gap. With A=0, B=1 and C=2, unmarking B leaves A=0 and
                    // C=1, so the orders stay a continuous 0-based sequence.
                    item.owner.answers.ForEach(x =>
                    {
                        if (x != item)
                        {
                            
                            if (x.markedOrder >= 0)
                            {
                                if (x.markedOrder > item.markedOrder)
                                {
                                    x.markedOrder--;
                                    x.markedOrderStr = UIExtensions.GetAnswerOrderText(x.owner.dataItem, x.markedOrder);
                                }
                            }
                        }
                    });
                    item.markedOrder = -1;
                    item.markedOrderStr = " ";
                }
            }

            item.colorName = item.marked ? "TextLightGrey" : "QuestionWindowColor";

            // With a single right answer the marks behave like radio buttons: marking one clears
            // the marks and colours of the others.
            if (!item.owner.hasMultipleAnswers)
            {
                if (item.marked)
                {
                    foreach (var v in item.owner.answers)
                    {
                        if (v != item)
                        {
                            v.marked = false;
                            v.colorName = "QuestionWindowColor";
                        }
                    }
                }
            }

        });
    }

    /// <summary>
    /// Stops the clock, combines the bitMask of every card in m_allList into one BitSet, and opens
    /// ExamResult. This page is then removed from the stack, so going back from the results does
    /// not return to the exam.
    /// </summary>
    async void FinishExam()
    {
        m_timer?.Stop();

        
        BitSet mask = new BitSet();
        m_allList.ForEach(x => mask.SetBits(x.dataItem.bitMask));

        string timeResult = "";
        // The time uses only the last phase, since m_timeTotal is reset for each ticket and each
        // extra round. For example, 20 minutes with 5:30 left gives "14:30".
        if (m_timeTotal.TotalHours >= 1)
        {
            timeResult = (m_timeTotal - m_timeLeft).ToString("hh\\:mm\\:ss");
        }
        else
        {
            timeResult = (m_timeTotal - m_timeLeft).ToString("mm\\:ss");
        }

      
        await MainPage.PushAsync(new ExamResult(m_tickets, m_allList, mask, timeResult));
        MainPage.RemovePage(this);
        ApiManager.ReportEvent?.Invoke("exam_finished");
    }

    /// <summary>
    /// Chooses between two localized suffixes from the count. 1, 5–9, 10–20 and 21 take counter1;
    /// 2–4 and 22–24 take counter2.
    /// </summary>
    string GetRaz(int count)
    {
        if (count % 10 <= 1 || count % 10 >= 5 || (count >= 10 && count <= 20))
            return count.ToString() + " " + localization.Locales.exam_error_counter1;
        else
            return count.ToString() + " " + localization.Locales.exam_error_counter2;
    }

    /// <summary>
    /// Advances the exam once the current ticket is finished. It ends the exam on too many errors,
    /// offers extra questions for errors, or loads the next ticket, finishing after the last.
    /// </summary>
    void HandleNextButton(object? sender, EventArgs e)
    {
        CallFilter.Call(this, 0.5f, () =>
        {
            Dispatcher.Dispatch(async () =>
            {
                if (finished == false)
                {
                    DisplayAlert(localization.Locales.generic_attension, localization.Locales.exam_please_answer_to_all_questions, "OK");
                    return;
                }

                if (m_tickets.Count == 1)
                {
                    // An interstitial ad is awaited only for a single-ticket exam of 50 or more
                    // questions, and only if a handler is registered.
                    if (m_tickets[0].questions.Count >= 50 && ApiManager.InterstitialAdsEvent != null)
                        await ApiManager.InterstitialAdsEvent();
                }

                var ticket = m_tickets[m_currentTicket];
                // Exceeding maxErrors, or any error among extra questions, ends the exam at once.
                if (ticket.factErrors > ticket.maxErrors || ticket.factExtraErrors > 0)
                {
                    // Unconfirmed cards are dropped from m_allList, and later tickets are removed
                    // so they are not counted in the result.
                    m_allList.RemoveAll(x => { return x.isFixed == false; });
                    // remove following tickets as we exceed error count
                    var index = m_tickets.IndexOf(ticket);
                    if (index + 1 < m_tickets.Count)
                        m_tickets.RemoveRange(index + 1, m_tickets.Count - index - 1);
                    
                    FinishExam();

                    return;
                }

                // Extra questions are offered only once per ticket: none if extras are already
                // shown. Otherwise the count is extraQuestionsPerOpen for each error, capped by
                // what remains. For example, 2 errors at 5 each with 7 left gives 7.
                var cnt = list.Any(x => x.isExtra) ? 0 : Math.Min(ticket.extraQuestions.Count,
                    ticket.extraQuestionsPerOpen * ticket.factErrors);

                if (cnt > 0)
                {
                    var s = string.Format(localization.Locales.exam_extra_you_have_extra_questions, GetRaz(ticket.factErrors), cnt);
                    DisplayAlert(localization.Locales.exam_extra_questions, s, "OK");
                    examScroll.IsVisible = true;
                    await Task.Delay(100);
                    // The last card before the extras are appended is remembered so
                    // ScrollToFirstUnaswered starts from there.
                    var last = list.Last();
                    LoadExtraTickets(cnt);
                    await Task.Delay(100);

                    ExamCarouselItem toScroll = ScrollToFirstUnaswered(last);
                    if (m_lastItem != null)
                        m_lastItem.DoScale(false);
                    if (toScroll != null)
                        toScroll.DoScale(true);
                    return;
                }
                else
                {

                    if (m_currentTicket + 1 < m_tickets.Count)
                    {
                        m_currentTicket++;
                        LoadTicket(m_tickets[m_currentTicket]);

                        // The strip width is reset and a layout pass allowed before the fitter is
                        // forced, so the bottom area resizes to the new ticket's tile count.
                        examScroll.WidthRequest = -1;
                        await Task.Yield();

                        bottomContentFitter.ForceUpdate();
                    }
                    else
                    {
                        FinishExam();
                    }
                }

            });
        });
    }


    /// <summary>
    /// Appends the first cnt extra questions of the current ticket to both `list` and m_allList,
    /// and restarts the timer with extraMinutesPerOpen. The cards are built the same way as in
    /// LoadTicket.
    /// </summary>
    void LoadExtraTickets(int cnt)
    {
        var ticket = m_tickets[m_currentTicket];
        m_timeTotal = new TimeSpan(0, ticket.extraMinutesPerOpen, 0);
        m_timeLeft = m_timeTotal;

        m_timer?.Start();

        // Numbering continues after the main questions, so with 20 questions the extras are
        // numbered 21, 22, …
        int num = ticket.questions.Count + 1;
        for (int i = 0; i < cnt; i++)
        {
            ExamCarouselItem it = new ExamCarouselItem(this)
            {
                number = num++,
                considerAnswersOrder = ticket.extraQuestions[i].considerAnswerOrder,
                dataItem = ticket.extraQuestions[i],
                sortedRightAnswers = new List<int>(ticket.extraQuestions[i].rightAnswers),
                errors = Prefs.GetItemErrors(ticket.extraQuestions[i]),
                hasImage = !string.IsNullOrEmpty(ticket.extraQuestions[i].image),
                hasComment = !string.IsNullOrEmpty(ticket.extraQuestions[i].comment),
                isSpecial = ticket.extraQuestions[i].special,
                isFavorite = Prefs.GetItemFavorite(ticket.extraQuestions[i]),
                isExtra = true,
                ticket = ticket,
                hasMultipleAnswers = ticket.extraQuestions[i].rightAnswers.Count > 1
            };

            int index = 0;
            foreach (var v in ticket.extraQuestions[i].answers)
            {
                it.answers.Add(new ExamCarouselItemAnswer(it, this)
                {
                    markedOrderBeforeRandomize = ticket.extraQuestions[i].rightAnswers.IndexOf(ticket.extraQuestions[i].answers.IndexOf(v)),
                    colorName = "QuestionWindowColor",
                    text = v,
                    marked = false,
                    isRight = it.sortedRightAnswers.Contains(index)
                });
                index += 1;
            }
            
            // перемешиваем ответы
            if (it.dataItem.disableRandom == false && Prefs.randomizeAnswers)
            {
                Random r = new Random();
                for (int x = 0; x < it.answers.Count; x++)
                {
                    var pos = r.Next(it.answers.Count);
                    if (pos != x)
                    {
                        var tmp = it.answers[x];
                        it.answers[x] = it.answers[pos];
                        it.answers[pos] = tmp;
                        it.answers = it.answers;
                    }
                }
                it.sortedRightAnswers.Clear();
                for (int x = 0; x < it.answers.Count; x++)
                {
                    if (it.answers[x].isRight)
                        it.sortedRightAnswers.Add(x);
                }
                it.sortedRightAnswers.Sort((l, r) => { return it.answers[l].markedOrderBeforeRandomize - it.answers[r].markedOrderBeforeRandomize; });
            }

            list.Add(it);
            m_allList.Add(it);
        }

        // The used extras are removed from the ticket, so a later call cannot take the same
        // questions again.
        ticket.extraQuestions.RemoveRange(0, cnt);

        OnPropertyChanged("list");

        UpdateColors();
    }


    /// <summary>
    /// Confirms the marks on the current card: it scores them, updates statistics and locks the
    /// card.
    /// </summary>
    void HandleApplyButton(object? sender, EventArgs e)
    {
        if (m_lastItem == null)
            return;

        CallFilter.Call(this, 0.5f, () =>
        {
            Dispatcher.Dispatch(async () =>
            {
                var item = m_lastItem;

                if (!item.answers.Exists(x => x.marked))
                {
                    if (item.hasMultipleAnswers)
                        DisplayAlert(localization.Locales.generic_attension, localization.Locales.exam_please_select_answer_multi, "OK");
                    else
                        DisplayAlert(localization.Locales.generic_attension, localization.Locales.exam_please_select_answer, "OK");

                    return;
                }

                showConfirmButton = false;
                // The card is correct when every right answer is marked and nothing else is. For
                // ordered questions the k-th right answer must also have markedOrder k. Example:
                // sortedRightAnswers [3,1] needs answer 3 marked first and answer 1 second.
                bool isAccept = item.sortedRightAnswers.All(y => item.answers[y].marked) &&
                                item.sortedRightAnswers.Count == item.answers.Count(p => p.marked) &&
                                (!item.dataItem.considerAnswerOrder ||
                                 Enumerable.Range(0, item.sortedRightAnswers.Count).All(k => item.answers[item.sortedRightAnswers[k]].markedOrder == k));
                if (!isAccept)
                {
                    // Each wrong confirmation counts toward the ticket's error total, and a wrong
                    // extra also counts as an extra error, which HandleNextButton uses to end the
                    // exam.
                    m_tickets[m_currentTicket].factErrors += 1;
                    if (item.isExtra)
                        m_tickets[m_currentTicket].factExtraErrors += 1;
                }

                // Per-question done, error and try counters are updated only when exam errors are
                // enabled; the overall tap statistics are always updated.
                if (Prefs.useExamErrors)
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
                }

                Prefs.AddAnswerTapToStats(isAccept);

                // Once fixed, the card ignores further answer taps and keeps its confirm-button
                // state in ItemChangedHandler.
                item.isFixed = true;

                // The short pause lets the confirmed state show before moving away.
                await Task.Delay(300);
                ScrollToFirstUnaswered(item);
                UpdateColors();
            });
        });
    }
}
