/*
 * Builds an exam from the question-type checkboxes the user has ticked and opens it on a new page.
 * For each checked item it draws a random set of questions from the configured pool, using the
 * per-type count from configuration, and groups them by each question's own type. Each group
 * becomes one ticket, with its error and time limits taken from that type's configuration entry.
 * Tapping the grid ticks every item first, then starts the exam and removes this selector page
 * from the navigation stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using teacher.module.Views;
using teacher.ViewModels;
using teacher.module.Services;
using teacher.module.Models;
using teacher.Services;
using teacher;

namespace teacher.Views {

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExamSelectorPage : BaseContentPage {

        async void Start_Clicked(System.Object sender, System.EventArgs e) {
            await StartExamAsync();
        }

        async void Grid_Tapped(System.Object sender, System.EventArgs e) {
            // Yields once so the tap handler returns to the UI loop before the items are changed.
            await Task.Yield();
            // Ticks every type so that the exam covers all configured question types.
            items.ToList().ForEach(x => 
            {
                x.isChecked = true;
            });
            await StartExamAsync();
            await Task.Yield();
            // Runs after the exam page has been pushed, so going back from the exam skips this
            // selector.
            Navigation.RemovePage(this);
        }

        async Task StartExamAsync() {
            var config = DependencyService.Get<MockDataStore>().config;
            // отбор вопросов
            var dict = new Dictionary<QuestionTypeMask, List<QuestionItem>>();
            foreach (CheckboxItem x in items) {
                if (x.isChecked) {
                    // HasFlag selects questions whose type bits are all set in the checkbox mask,
                    // so one mask may cover several question types.
                    var list = config.items.FindAll(q => x.mask.HasFlag(q.itemType));
                    var c = config.cfg.itemTypes.Find(t => t.mask == (int)x.mask).questionCount;
                    var n = list.GetRandomElements(c, new List<QuestionItem>());
                    for (int i = 0; i < n.Count; i++) {
                        var h = n[i];
                        // Groups by the question's own type, not by the checkbox mask, so a
                        // multi-bit mask can produce several tickets.
                        if (!dict.ContainsKey(h.itemType))
                            dict[h.itemType] = new List<QuestionItem>();
                        dict[h.itemType].Add(h);
                    }
                }
            }
            // тестирование
            if (dict.Keys.Count == 0) {
                await DisplayAlert("Внимание", "Велью, без вопросов невозможно запустить тестирование", "OK");
                return;
            }
            var tickets = new List<ExamPage.Ticket>();
            int idx = 1;
            foreach (var x in dict) {
                // With two groups, this loop yields tickets titled "Билет 1" and "Билет 2", each
                // with its own type's limits.
                var type = config.cfg.itemTypes.Find(y => y.mask == (int)x.Key);
                var t = new ExamPage.Ticket {
                    title = $"Билет {idx}",
                    maxErrors = type.maxErrors,
                    minutes = type.minutes
                };
                idx++;
                t.questions.AddRange(x.Value);
                tickets.Add(t);
            }
            if (tickets.Count == 1) {
                tickets[0].title = "Тестирование";
            }
            // The ad hook is awaited only when a handler is attached, and always before
            // navigation.
            if (ApiManager.InterstitialAdsEvent != null)
                await ApiManager.InterstitialAdsEvent();
            await Navigation.PushAsync(new ExamPage(tickets, true));
            tickets = null;
        }

        /// <summary>
        /// Bindable checkbox row; title and isChecked raise change notifications, while mask is a
        /// plain field set only at construction.
        /// </summary>
        public class CheckboxItem : BaseViewModel {

            private string _title;
            public string title {
                get { return _title; }
                set {
                    _title = value;
                    OnPropertyChanged(nameof(title));
                }
            }

            private bool _isChecked;
            public bool isChecked {
                get { return _isChecked; }
                set {
                    _isChecked = value;
                    OnPropertyChanged(nameof(isChecked));
                }
            }

            public QuestionTypeMask mask;

            public CheckboxItem(BaseContentPage contentPage) : base(contentPage) {
                title = string.Empty;
                isChecked = false;
            }

            public CheckboxItem(BaseContentPage contentPage, string title, bool isChecked, QuestionTypeMask mask) : base(contentPage) {
                this.title = title;
                this.mask = mask;
                this.isChecked = isChecked;
            }
        }
    }
}
