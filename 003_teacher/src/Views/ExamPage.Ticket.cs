/*
 * Runs a timed exam made of tickets on a partial page. A per-second tick counts the remaining time
 * down and leaves the page when it runs out. Confirming an answer grades the current question and
 * updates statistics. The next button then either fails the exam, adds penalty questions, or loads
 * the next ticket. Ticket holds each ticket's limits and the error counters that confirm and next
 * share, and CloseExam stops the timer and passes tickets and questions to the result page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using teacher.module.Models;
using teacher.module.Services;
using teacher.module.Views;
using teacher.Services;
using teacher.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using teacher.module.Helpers;
using teacher.module.Controls;

namespace teacher.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExamPage : BaseContentPage
    {
        /// <summary>
        /// Each call counts down one second. At one second or less left, it disables timerLabelPref
        /// before the alert and then pops the page.
        /// </summary>
        async void TimerTick()
        {
            if (expectedTime.TotalSeconds <= 1)
            {
                timerLabelPref.Enabled = false;
                await UserDialogs.Instance.AlertAsync("Время выполнения истекло!");
                await Navigation.PopAsync();
            }
            else
            {
                expectedTime -= new TimeSpan(0, 0, 1);
                // The format follows the total exam length, not the time left. A 90-minute exam
                // shows 00:45:00 at 45 minutes left, while a 30-minute exam shows 29:59.
                if (totalTime.TotalHours >= 1d)
                    timerLabel.Text = expectedTime.ToString(@"hh\:mm\:ss");
                else
                    timerLabel.Text = expectedTime.ToString(@"mm\:ss");
            }
        }
        /// <summary>
        /// Holds one ticket's questions, its limits and its running error counts, which
        /// OnConfirmClicked increments and OnNextClicked compares against maxErrors.
        /// </summary>
        public class Ticket
        {
            public String title;

            public List<QuestionItem> questions = new List<QuestionItem>();
            public int maxErrors;
            public int minutes;

            /// <summary>
            /// Penalty pool: OnNextClicked takes extraQuestionsPerOpen questions per error, capped
            /// by this list's size.
            /// </summary>
            public List<QuestionItem> extraQuestions = new List<QuestionItem>();
            public int extraQuestionsPerOpen;
            public int extraMinutesPerOpen;

            /// <summary>
            /// factErrors counts every wrong confirmed answer in the ticket, and factExtraErrors
            /// counts only those on extra questions.
            /// </summary>
            public int factErrors;
            public int factExtraErrors;
        }
        /// <summary>
        /// One answer option; marked is the user's selection, and text and color notify the view
        /// when changed.
        /// </summary>
        public class ExamCarouselItemAnswer : BaseViewModel
        {
            public ExamCarouselItem owner;
            public bool marked;
            public bool isRight;

            private string _text;
            public string text { get => _text; set => SetProperty(ref _text, value); }
            private Color _color;
            public Color color { get => _color; set => SetProperty(ref _color, value); }

            public ExamCarouselItemAnswer(ExamCarouselItem ow, BaseContentPage content) : base(content)
            {
                owner = ow;
            }
        }
        public class ExamCarouselItem : BaseViewModel
        {
            private bool _isFixed;
            public bool isFixed { get => _isFixed; set => SetProperty(ref _isFixed, value); }
            private bool _isFavorite;
            public bool isFavorite { get => _isFavorite; set => SetProperty(ref _isFavorite, value); }
            private bool _hasComment;
            public bool hasComment { get => _hasComment; set => SetProperty(ref _hasComment, value); }
            private bool _isSpecial;
            public bool isSpecial { get => _isSpecial; set => SetProperty(ref _isSpecial, value); }
            private bool _hasImage;
            public bool hasImage { get => _hasImage; set => SetProperty(ref _hasImage, value); }
            private QuestionItem _dataItem;
            public QuestionItem dataItem { get => _dataItem; set => SetProperty(ref _dataItem, value); }
            private int _errors;
            public int errors { get => _errors; set => SetProperty(ref _errors, value); }
            private int _number;
            public int number { get => _number; set => SetProperty(ref _number, value); }
            private Color _color;
            public Color color { get => _color; set => SetProperty(ref _color, value); }
            private float _scale = 1;
            public float scale { get => _scale; set => SetProperty(ref _scale, value); }
            private bool _hasMultipleAnswers;
            /// <summary>
            /// Unlike the SetProperty setters, this raises a change notification on every
            /// assignment, even when the value is the same.
            /// </summary>
            public bool hasMultipleAnswers { get => _hasMultipleAnswers; set { _hasMultipleAnswers = value; OnPropertyChanged(); } }
            public bool showErrors => errors > 0;
            public List<ExamCarouselItemAnswer> answers { get => _answers; set => SetProperty(ref _answers, value); }

            public bool isExtra = false;
            public Ticket ticket;

            private List<ExamCarouselItemAnswer> _answers = new List<ExamCarouselItemAnswer>();
            /// <summary>
            /// Indexes into answers of the right options, used by the correctness check in
            /// OnConfirmClicked.
            /// </summary>
            public List<int> sortedRightAnswers;
            public ExamCarouselItem(BaseContentPage content) : base(content)
            {
            }
        }
        private async void CloseExam()
        {
            timerLabelPref.Stop();
            var typ = QuestionTypeMask.None;
            // ORs together every question's type flags, so the result page receives the combined
            // mask.
            dataField.ForEach(x => typ |= x.dataItem.itemType);
            string time = "";
            if (totalTime.TotalHours >= 1d)
            {
                // Elapsed time is total minus remaining; for example, a 20-minute exam with 05:30
                // left shows 14:30.
                time = (totalTime - expectedTime).ToString(@"hh\:mm\:ss");
            }
            else
            {
                time = (totalTime - expectedTime).ToString(@"mm\:ss");
            }
            await Navigation.PushAsync(new ExamResult(tickets, dataField, typ, $"время выполнения: {time}"));
            // The exam page is removed after the result is pushed, so going back from the result
            // skips the finished exam.
            Navigation.RemovePage(this);
        }
        private async void OnConfirmClicked(object sender, EventArgs e)
        {
            var current = currentItem;
            // With nothing marked, only a prompt is shown and nothing is graded.
            if (current.answers.Exists(x => x.marked == true) == false)
            {
                if (current.hasMultipleAnswers)
                {
                    DisplayAlert("Внимание", "Укажите все варианты ответа", "ок");
                }
                else
                {
                    DisplayAlert("Внимание", "Выберите вариант ответа", "ок");
                }
                return;
            }
            showConfirmButton = false;
            // The answer is correct only if every right index is marked and the number of marks
            // matches. For right {0,2}, marking 0 and 2 passes, while marking 0, 1 and 2 fails
            // because 3 ≠ 2.
            var correct = current.sortedRightAnswers.All(y => current.answers[y].marked) && current.sortedRightAnswers.Count == current.answers.Count(p => p.marked);
            if (!correct)
            {
                // Errors are charged to the ticket at ticketIndex, not to current.ticket.
                this.tickets[this.ticketIndex].factErrors++;
                if (current.isExtra)
                {
                    this.tickets[this.ticketIndex].factExtraErrors++;
                }
            }
            // Per-question done, error and try counts are kept only when this option is on, while
            // tapsSpent always grows.
            if (teacher.module.Services.Prefs.useExamErrors)
            {
                if (correct)
                {
                    teacher.module.Services.Prefs.SetItemDone(current.dataItem, teacher.module.Services.Prefs.GetItemDone(current.dataItem) + 1);
                }
                else
                {
                    teacher.module.Services.Prefs.SetItemErrors(current.dataItem, teacher.module.Services.Prefs.GetItemErrors(current.dataItem) + 1);
                }
                teacher.module.Services.Prefs.SetItemTries(current.dataItem, teacher.module.Services.Prefs.GetItemTries(current.dataItem) + 1);
            }
            teacher.module.Services.Prefs.tapsSpent += 1;
            // Marks the question as answered; OnNextClicked keeps only fixed questions when the
            // exam fails.
            current.isFixed = true;
            await Task.Delay(300);
            RefreshItem(current);
            UpdateProgress();
        }
        private async void OnNextClicked(Object sender, EventArgs e)
        {
            if (!finished)
            {
                DisplayAlert("Внимание", "Тренировка завершена", "ок");
                return;
            }

            var ticket = tickets[ticketIndex];
            // Fails when errors exceed the limit or when any extra question was missed. Unanswered
            // questions and all later tickets are then dropped before CheckFinished.
            if (ticket.factErrors > ticket.maxErrors || ticket.factExtraErrors > 0)
            {
                dataField.RemoveAll(x => x.isFixed == false);
                var index = tickets.IndexOf(ticket);
                if (index + 1 < tickets.Count)
                    tickets.RemoveRange(index + 1, tickets.Count - index - 1);
                CheckFinished();
            }
            else
            {
                // The penalty equals extraQuestionsPerOpen per error, capped by the pool. With 5
                // per error, 2 errors and 8 available, min(8, 10) = 8.
                var index3 = Math.Min(ticket.extraQuestions.Count, ticket.extraQuestionsPerOpen * ticket.factErrors);
                if (index3 > 0)
                {
                    var message = $"Недочет: {ErrorsText(ticket.factErrors)} Вам нужно будет ответить ещё на {index3} дополнительных вопросов";

                    // The last item is captured before the extra questions are appended, so that
                    // it can be refreshed afterwards.
                    var last = list.Last();
                    AddExtraQuestions(index3);
                    await DisplayAlert("Перерыв", message, "ок");
                    examScroll.IsVisible = true;

                    await Task.Yield();
                    RefreshItem(last);
                    await Task.Yield();
                    // list.Count - index3 is the position of the first appended extra question.
                    carouselView.ScrollTo(list.Count - index3, -1, ScrollToPosition.MakeVisible, true);
                }
                else
                {
                    // With no penalty due, the next ticket loads, or the exam ends after the last
                    // one.
                    if (ticketIndex + 1 < tickets.Count)
                    {
                        ticketIndex = ticketIndex + 1;
                        LoadTicket(tickets[ticketIndex]);
                    }
                    else
                    {
                        CheckFinished();
                    }
                }
            }
        }
    }
}
