/*
 * Runs a timed exam over a list of tickets, turning each ticket's questions into carousel cards
 * whose answers the user marks and then confirms. The constructor can shuffle the questions, sets
 * up a one-second timer whose ticks are handed to the UI thread, and opens the first ticket
 * through StartTicket, which fills list and resets the countdown values. Taps on answers, the
 * confirm button and the volume keys all act on currentItem, which the carousel sets whenever its
 * visible card changes. Confirming fixes a card, counts a wrong non-extra answer against the
 * ticket and moves to the next unconfirmed card; when none is left, finished turns true, the timer
 * stops and the results view animates in.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using teacher.Services;
using teacher.module.Common;
using teacher.module.Models;
using teacher.module.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Extensions;
using System.Timers;
using teacher.module.Extensions;
using Acr.UserDialogs;
using teacher.module.Views;

namespace teacher.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExamPage : BaseContentPage
	{
		/// <summary>
		/// Bound collection of cards for the current ticket. The auto-property raises no change
		/// notification itself, so code that replaces or extends it calls
		/// OnPropertyChanged(nameof(list)) afterwards.
		/// </summary>
		public ObservableCollection<ExamCarouselItem> list { get; set; }
		private bool _finished;
		private bool _showConfirmButton;
		private bool _isCheatVisible;
		/// <summary>
		/// Every card created during the session, from each ticket opened and each batch of extra
		/// questions, in creation order; unlike list it is never replaced.
		/// </summary>
		private List<ExamCarouselItem> answeredQuestions;
		private List<Ticket> tickets;
		private MockDataStore dataStore;
		/// <summary>
		/// Index into tickets of the ticket being taken; the constructor starts at 0, so tickets
		/// must hold at least one entry.
		/// </summary>
		private int currentTicket;
		/// <summary>
		/// Each time a ticket or an extra batch opens, elapsed is set equal to timePerQuestion.
		/// </summary>
		private TimeSpan elapsed;
		private TimeSpan timePerQuestion;
		private Timer timer;
		/// <summary>
		/// Card shown by the carousel, set in Carousel_CurrentItemChanged; it stays null until that
		/// event first fires, and the confirm path dereferences it without a check.
		/// </summary>
		private ExamCarouselItem currentItem;

		public bool finished
		{
			get => _finished;
			set
			{
				// The animation runs only on a false-to-true change; scale and opacity are reset
				// first so the results panel grows from 70% and fades in over 150 ms instead of
				// appearing at once. Setting false, or true again, only stores the value.
				if (_finished != value && value == true)
				{
					this.results.Scale = 0.7;
					this.results.Opacity = 0;
					this.results.ScaleTo(1, 150);
					this.results.FadeTo(1, 150);
				}
				_finished = value;
				OnPropertyChanged(nameof(finished));
			}
		}

		public bool showConfirmButton
		{
			get => _showConfirmButton;
			set
			{
				// Same entrance animation as finished, applied to the holder of the confirm
				// button, and again only when it changes to visible.
				if (_showConfirmButton != value && value == true)
				{
					this.resultsHolder.Scale = 0.7;
					this.resultsHolder.Opacity = 0;
					this.resultsHolder.ScaleTo(1, 150);
					this.resultsHolder.FadeTo(1, 150);
				}
				this._showConfirmButton = value;
				OnPropertyChanged(nameof(showConfirmButton));
			}
		}

		public bool isCheatVisible
        {
            get => _isCheatVisible;
            set
            {
                _isCheatVisible = value;
                OnPropertyChanged(nameof(isCheatVisible));
            }
        }

        public ExamPage(List<Ticket> tickets, bool shuffle = true)
        {
            InitializeComponent();
            list = new ObservableCollection<ExamCarouselItem>();
            answeredQuestions = new List<ExamCarouselItem>();
            this.tickets = new List<Ticket>();
            isCheatVisible = false;

            // Questions are shuffled in place on the caller's Ticket objects, so the new order
            // stays in those objects. The "noshuffle" config tag overrides a true shuffle
            // argument.
            if (shuffle && !DependencyService.Get<MockDataStore>().config.cfg.HasTag("noshuffle"))
            {
                tickets.ForEach(x => x.questions.Shuffle());
                tickets.ForEach(x => x.extraQuestions.Shuffle()); 
            }

            this.tickets = tickets;
            dataStore = DependencyService.Get<MockDataStore>();
            currentTicket = 0;
            // AutoReset keeps the timer firing every second until stopped. Elapsed is raised on a
            // thread-pool thread, which is why Timer_Tick passes the work to the main thread.
            timer = new Timer
            {
                Interval = 1000, // An interval equivalent to 1 second
                AutoReset = true,
            };
            timer.Elapsed += Timer_Tick;
            // StartTicket starts the timer, so it must come after the timer is created;
            // BindingContext is set last so bindings see the filled list.
            StartTicket(tickets[currentTicket]);
            BindingContext = this;
        }

        #region overrides

        /// <summary>
        /// Always returns true, so the hardware back button never leaves the page on its own;
        /// leaving happens only if the user confirms the dialog, and the target menu entry depends
        /// on the showExamSelector config flag.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            UserDialogs.Instance.Confirm(new ConfirmConfig
            {
                OkText = "Да",
                CancelText = "Нет",
                Title = "Хотите завершить экзамен?",
                Message = "",
                OnAction = (res) =>
                {
                    if (res)
                    {
                        if (DependencyService.Get<MockDataStore>().config.cfg.showExamSelector)
                            MenuPage.rootPage.NavigateFromMenu((int)Helpers.MenuItemType.Tickets);
                        else
                            MenuPage.rootPage.NavigateFromMenu((int)Helpers.MenuItemType.Exam);
                    }
                }
            });
            return true; // prevent backexit
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A finished exam does not restart its clock when the page comes back into view.
            if (!finished)
                timer.Start();
            // Subscribing here and unsubscribing in OnDisappearing keeps one handler attached
            // while the page is visible, so a single volume press moves the carousel once.
            App.OnVolumeClick += Vol;
        }

        protected override void OnDisappearing()
        {
            timer.Stop();
            base.OnDisappearing();
            App.OnVolumeClick -= Vol;
        }

		#endregion

		#region events

		/// <summary>
		/// Volume keys step through the cards: true moves one card forward, false one back, and
		/// nothing happens at either end. If currentItem is still null, IndexOf gives -1, so a
		/// forward press goes to card 0 and a back press does nothing.
		/// </summary>
		private void Vol(bool b)
        {
            if (b)
            {
                var fsf = currentItem;
                int k2 = list.IndexOf(fsf);
                if (k2 + 1 < list.Count)
                {
                    carousel.Position = k2 + 1;
                    UpdateView();
                }
            }
            else
            {
                var fsf = currentItem;
                int k2 = list.IndexOf(fsf);
                if (k2 - 1 >= 0)
                {
                    carousel.Position = k2 - 1;
                    UpdateView();
                }
            }
		}

		private void Timer_Tick(object sender, ElapsedEventArgs e)
        {
            // UpdateTimer is queued onto the main thread instead of running on the timer's thread.
            Device.BeginInvokeOnMainThread(UpdateTimer);
        }

        private void StartTicket(Ticket ticket)
        {
            // The countdown for the ticket comes from its minutes value; for example, minutes = 20
            // gives a 00:20:00 span.
            timePerQuestion = new TimeSpan(0, ticket.minutes, 0);
            elapsed = timePerQuestion;
            timer.Start();

            List<ExamCarouselItem> a = new List<ExamCarouselItem>();

            for (int i = 0; i < ticket.questions.Count; i++) {
                // Cards are numbered from 1. sortedRightAnswers starts as a copy of the question's
                // rightAnswers, so the reordering below does not alter the question data.
                var item = new ExamCarouselItem(this)
                {
                    number = i + 1,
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
                // j tracks each answer's original position, so isRight marks the answers whose
                // original index appears in rightAnswers.
                int j = 0;
                foreach (string s in ticket.questions[i].answers)
                {
                    item.answers.Add(
                        new ExamCarouselItemAnswer(item, this)
                        {
                            color = UIExtensions.GetColor("ItemColor"),
                            text = s,
                            marked = false,
                            isRight = item.sortedRightAnswers.Contains(j)
                        }
                    );
                    j++;
                }
                // Answers are reordered only when the global randomizeAnswers preference is on and
                // the question does not opt out through disableRandom. Each position is swapped
                // with a randomly chosen position anywhere in the list.
                if (!item.dataItem.disableRandom && Prefs.randomizeAnswers) // перемешиваем
                {
                    Random rnd = new Random();
                    for (int w = 0; w < item.answers.Count; w++)
                    {
                        int k = rnd.Next(item.answers.Count);
                        if (k != w) // swap
                        {
                            var temp = item.answers[w];
                            item.answers[w] = item.answers[k];
                            item.answers[k] = temp;

                            var a3 = item.answers;
                            item.answers = a3;
                        }
                    }
                    // After the swaps the original indexes no longer match, so the right-answer
                    // indexes are rebuilt from the isRight flags. Example: answers A, B, C with
                    // right index 2 (C); if C ends up first, sortedRightAnswers becomes [0].
                    item.sortedRightAnswers.Clear();
                    for (int w = 0; w < item.answers.Count; w++)
                    {
                        if (item.answers[w].isRight)
                            item.sortedRightAnswers.Add(w);
                    }
                }

                a.Add(item);
            }

            finished = false;
            Title = ticket.title ?? "";
            // The collection is replaced rather than appended to, so each ticket shows only its
            // own cards, while answeredQuestions keeps all of them.
            list = new ObservableCollection<ExamCarouselItem>(a);
            answeredQuestions.AddRange(a);
            OnPropertyChanged(nameof(list));
            UpdateView();
            // With more than one ticket, this alert appears for every ticket opened, including the
            // first.
            if (this.tickets.Count > 1)
                DisplayAlert("Новый вопрос", $"Открывается ещё один вопрос - {Title}", "Хорошо");
            // Both the carousel and the number strip in sv return to their start for the new
            // ticket.
            this.carousel.ScrollTo(0, -1, ScrollToPosition.Center, false);
            sv.ScrollToAsync(0, 0, true);
        }

        private void Carousel_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {
            var f = e.CurrentItem;
            if (f == null) // не может быть
                return;
            currentItem = f as ExamCarouselItem;

            // The current card is drawn at scale 1.2 and any other enlarged card is put back to 1,
            // so only one card appears enlarged.
            foreach (ExamCarouselItem item in list)
            {
                if (item != f && item.scale > 1f)
                {
                    item.scale = 1f;
                }
                else if (item == f && item.scale < 1.2f)
                {
                    item.scale = 1.2f;
                }
            }
            // For an unconfirmed card, the confirm button shows only if one of its answers is
            // marked; for a confirmed card, the button state is left as it was.
            if (!currentItem.isFixed)
                showConfirmButton = currentItem.answers.Exists(x => x.marked);
        }

        private void UpdateView()
        {
            // Confirmed cards take the ItemBackground color and unconfirmed ones ItemColor, so the
            // strip shows which questions are done.
            foreach (var ans in list)
            {
                if (ans.isFixed)
                    ans.color = UIExtensions.GetColor("ItemBackground");
                else
                    ans.color = UIExtensions.GetColor("ItemColor");
            }
        }

        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            ExamCarouselItem c = (ExamCarouselItem)((View)sender).BindingContext;
            Navigation.PushAsync(new ImagePage(c.dataItem.getImage));
            UpdateView();
        }

		private void Result_Clicked(object sender, EventArgs e)
		{
            ExamCarouselItem itm = (ExamCarouselItem)((View)sender).BindingContext;
            // Both carousel.Position and ScrollTo get the index, so the tapped result card becomes
            // current and is scrolled into view with animation.
            int a = list.IndexOf(itm); //послед. номер
            if (a < list.Count)
            {
                carousel.Position = a;
                carousel.ScrollTo(a, -1, ScrollToPosition.MakeVisible, true);
            }
        }

		private void ItemButton_Clicked(object sender, EventArgs e)
        {
            ExamCarouselItemAnswer itm = (ExamCarouselItemAnswer)((View)sender).BindingContext;
            // A confirmed card can't change its answers; the user only gets a notice.
            if (itm.owner.isFixed)
            {
                DisplayAlert("Внимание", $"Вы уже отвечали на этот вопрос", "окей");
                return;
            }
            else
            {
                // The confirm button is shown on any tap, including one that unmarks the last
                // marked answer.
                showConfirmButton = true;
                itm.marked = !itm.marked;
                itm.color = itm.marked ? UIExtensions.GetColor("ItemMarkedColor") : UIExtensions.GetColor("ItemColor");
                // For a question with a single right answer, marking one answer unmarks and
                // recolors all the others, so at most one stays marked; questions with several
                // right answers allow any combination.
                if (!itm.owner.hasMultipleAnswers && itm.marked) // ответ на один вопрос, а отмечен не один
                {
                    foreach (ExamCarouselItemAnswer a in itm.owner.answers)
                    {
                        if (a != itm)
                        {
                            a.marked = false;
                            a.color = UIExtensions.GetColor("ItemColor");
                        }
                    }
                }
            }
        }

        private async void ConfirmAnswer()
        {
            // Confirming an already confirmed card acts as "next": it moves to the following card
            // and scrolls the strip toward its number. Example: ContentSize.Width 1000, 10 cards
            // and number 8 give 100 * 7 - 500 = 200.
            if (currentItem.isFixed) // already confirmed
            {
                int index = list.IndexOf(currentItem) + 1;
                if (index < list.Count)
                {
                    carousel.Position = index;
                    sv.ScrollToAsync(sv.ContentSize.Width / list.Count * (currentItem.number - 1) - sv.ContentSize.Width / 2, 0f, true);
                    UpdateView();
                }
                else await DisplayAlert("Внимание!", $"Последний вопрос, перейдите к результатам!", "OK");
                return;
            }
            // Extra questions never add to the ticket's errored count; for the others, CheckOk
            // decides whether the answer counts as wrong.
            if (!currentItem.isExtra)
            {
                if (!currentItem.CheckOk())
                    tickets[currentTicket].errored++;

            }
            
            // The card is fixed before moving on, so GoToNextQuestion counts it as done when it
            // looks for unconfirmed cards.
            currentItem.isFixed = true;

            GoToNextQuestion(currentItem);
        }

        private string CountText(int count)
        {
            if (count % 10 <= 1 || count % 10 >= 5 || (count >= 10 && count <= 20))
                return count.ToString() + "";
            return count.ToString() + "";
        }

        private async void ConfirmButton_Clicked(object sender, EventArgs e)
        {
            // A non-extra question that has tasks gets an extra step: the user picks from
            // tasksSliced the task the student answered before the answer is confirmed. All other
            // questions are confirmed directly at the end.
            if (!currentItem.isExtra && currentItem.dataItem != null && currentItem.dataItem.tasks.Count > 0)
            {
                // l is how many tasks may be asked: 1 for an optional question, otherwise the
                // number of tasks.
                int l = currentItem.dataItem.isOptional ? 1 : currentItem.dataItem.tasks.Count;
                string canAsk = "";
                if (currentItem.isNext && isTeacher)
                {
                    canAsk = "Вы можете задать следующее количество вопросов: 1\n";
                }
                else if (isTeacher)
                {
                    // Integer division gives the lower bound; for example, l = 5 gives "2 до 5",
                    // and l = 1 gives "0" with no upper bound appended.
                    canAsk = "Вы можете задать следующее количество вопросов: " + (l / 2);
                     if (l > 1)
                        canAsk += (" до " + l);
                    canAsk += "\n";
                }
                else
                {
                    canAsk = "Вы можете задать следующее количество вопросов: ";
                    canAsk += (l);
                    canAsk += "\n";
                }
                var what = await DisplayActionSheet("ВНИМАНИЕ: Если ответить не выбрав необходимые вопрос, вопрос будет засчитан как не верный! Выбирете тоже, что задали ученику на сдаче билета, но не больше положенного. \n" + (currentItem.isNext ? "\n" : canAsk)+ "Если вы не знаете, что должен был задать ученик на сдаче билета - отвечайте на 4 по билету! Нажмите на тот вопрос, на который вы получили ответ от ученика.\n", "Назад", null, currentItem.dataItem.tasksSliced.ToArray());
                // Dismissing the sheet or choosing the cancel entry leaves the card unconfirmed.
                if (what == null || what == "Назад")
                    return;
                // A choice equal to strRightAnswers confirms at once; any other choice needs a
                // second yes from the user before it is confirmed.
                if (what.ToString() == currentItem.dataItem.strRightAnswers)
                {
                    ConfirmAnswer();
                    return;
                }
                else
                {
                    var what2 = await DisplayAlert("Внимание", "Вы уверены, что на вопрос был дан, как минимум, ОДИН неверный ответ офаф", "Да", "Нет");
                    if (what2)
                        ConfirmAnswer();
                    return;
                }
            }
            ConfirmAnswer();
        }

        /// <summary>
        /// Appends the first count extra questions of the current ticket as new cards and restarts
        /// the countdown at extraMinutesPerOpen minutes. count must not exceed the remaining
        /// extraQuestions, or the indexing and RemoveRange throw.
        /// </summary>
        private void AddExtraQuestions(int count)
        {
            Ticket ticket = tickets[currentTicket];
            timePerQuestion = new TimeSpan(0, ticket.extraMinutesPerOpen, 0);
            elapsed = timePerQuestion;
            timer.Start();

            // Extra cards are numbered after the ticket's regular questions; for example, with 10
            // questions and count 2, the new cards are 11 and 12.
            int number = ticket.questions.Count + 1;
            for (int i = 0; i < count; i++)
            {
                var question = ticket.extraQuestions[i];
                var item = new ExamCarouselItem(this)
                {
                    number = number++,
                    dataItem = question,
                    sortedRightAnswers = new List<int>(question.rightAnswers),
                    errors = Prefs.GetItemErrors(question),
                    hasImage = !string.IsNullOrEmpty(question.image),
                    hasComment = !string.IsNullOrEmpty(question.comment),
                    isSpecial = question.special,
                    isFavorite = Prefs.GetItemFavorite(question),
                    isExtra = true,
                    ticket = ticket,
                    hasMultipleAnswers = question.rightAnswers.Count > 1
                };
                int j = 0;
                foreach (string s in question.answers)
                {
                    item.answers.Add(
                        new ExamCarouselItemAnswer(item, this)
                        {
                            color = UIExtensions.GetColor("ItemColor"),
                            text = s,
                            marked = false,
                            isRight = item.sortedRightAnswers.Contains(j)
                        }
                    );
                    j++;
                }
                // Same reordering and index rebuild as in StartTicket.
                if (!item.dataItem.disableRandom && Prefs.randomizeAnswers) // перемешиваем
                {
                    Random rnd = new Random();
                    for (int w = 0; w < item.answers.Count; w++)
                    {
                        int k = rnd.Next(item.answers.Count);
                        if (k != w) // swap
                        {
                            var temp = item.answers[w];
                            item.answers[w] = item.answers[k];
                            item.answers[k] = temp;

                            var shuffled = item.answers;
                            item.answers = shuffled;
                        }
                    }
                    item.sortedRightAnswers.Clear();
                    for (int w = 0; w < item.answers.Count; w++)
                    {
                        if (item.answers[w].isRight)
                            item.sortedRightAnswers.Add(w);
                    }
                }

                // Unlike StartTicket, the cards are added to the existing collection, so the
                // regular cards stay in place.
                list.Add(item);
                answeredQuestions.Add(item);
            }
            // The used extras are removed from the ticket, so a later call takes the next ones
            // from the front.
            ticket.extraQuestions.RemoveRange(0, count);
            OnPropertyChanged(nameof(list));
            UpdateView();
        }

        private void GoToNextQuestion(ExamCarouselItem item)
        {
            // itm is the first unconfirmed card in list order; null means every card is confirmed
            // and the exam is over.
            ExamCarouselItem itm = list.FirstOrDefault(x => !x.isFixed);

            finished = (itm == null);

            if (finished)
                timer.Stop();

            if (!finished)
            {
                bool next = false;
                // Searches forward from the just-confirmed card for the next unconfirmed one; if
                // none is found, it wraps to itm, the first unconfirmed card from the start.
                for (int i = list.IndexOf(item) + 1; i < list.Count; i++)
                {
                    if (!list[i].isFixed)
                    {
                        carousel.Position = i;
                        // The strip offset is the per-card width times (i - 5), which puts the
                        // target about five cards in from the left edge; for example, width 2000,
                        // 20 cards and i = 8 give 300. On UWP the strip scrolls only when its
                        // content is wider than the view.
                        if (Device.RuntimePlatform == Device.UWP)
                        {
                            if (sv.Content.Width > sv.Width)
                                sv.ScrollToAsync(sv.ContentSize.Width / list.Count * (i - 5f), 0, true);
                        }
                        else
                            sv.ScrollToAsync(sv.ContentSize.Width / list.Count * (i - 5f), 0, true);

                        next = true;
                        break;
                    }
                }
                if (!next) // следующей отвеченной не нашлось, переходим к первой отвеченной с начала
                {
                    // Same scroll rule, applied to the card the search wrapped to.
                    carousel.Position = list.IndexOf(itm);
                    if (Device.RuntimePlatform == Device.UWP)
                    {
                        if (sv.Content.Width > sv.Width)
                            sv.ScrollToAsync(sv.ContentSize.Width / list.Count * (list.IndexOf(itm) - 5f), 0, true);
                    }
                    else
                        sv.ScrollToAsync(sv.ContentSize.Width / list.Count * (list.IndexOf(itm) - 5f), 0, true);
                }
            }
        }

        /// <summary>
        /// Leaves the exam for the statistics menu entry; the timer is stopped by OnDisappearing.
        /// </summary>
        private void StatisticsButton_Clicked(object sender, EventArgs e)
        {
            MenuPage.rootPage.NavigateFromMenu((int)Helpers.MenuItemType.Statistics);
        }

        /// <summary>
        /// Shows a message only; no exam state changes.
        /// </summary>
        private void cheatCheck_Clicked(object sender, EventArgs e)
        {
            DisplayAlert("Внимание", "Ты что - ЧЕРТ??\nНе шали в экзамене - если уж решили списать, то не нужно об этом меня спрашивать, я не Господь Бог, я всё знаю....", "Хорошо");
        }
		#endregion
	}
}
