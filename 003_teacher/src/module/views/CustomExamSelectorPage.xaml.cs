/*
 * Lets the user choose exam categories and then builds exam tickets from the question pool for the
 * chosen categories. When the config hides the selector, the constructor fills the list, marks
 * every category and starts the exam at once, then removes this page from the navigation stack.
 * Otherwise OnAppearing rebuilds the checkbox list from stored preferences, leaving out categories
 * the category filter excludes. Taps on a category are saved through Prefs. InternalStartExam
 * groups the picked questions by type mask into tickets, awaits an optional interstitial event and
 * pushes an ExamPage.
 */
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls.Xaml;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.viewModels;
using Teacher.module.extensions;
using localization;
using static Teacher.module.services.MockDataStore;

namespace Teacher.module.views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CustomExamSelectorPage : BaseContentPage
{
    /// <summary>
    /// Exam rules text; it is assigned only when the config has exactly one item type, otherwise it
    /// stays null.
    /// </summary>
    public string rulesString {
        get => m_rulesString;
        set {
            m_rulesString = value;
            OnPropertyChanged(nameof(rulesString));
        }
    }
    string m_rulesString;

    /// <summary>
    /// Name of the only item type when there is exactly one, otherwise null.
    /// </summary>
    public string singleCategory {
        get => m_singleCategory;
        set {
            m_singleCategory = value;
            OnPropertyChanged(nameof(singleCategory));
        }
    }
    string m_singleCategory = null;

    /// <summary>
    /// Controls the filter hint; it is recomputed on each appearance and cleared by
    /// HandleCloseFilterHint.
    /// </summary>
    public bool showFilterHint {
        get => m_showFilterHint;
        set {
            m_showFilterHint = value;
            OnPropertyChanged(nameof(showFilterHint));
        }
    }
    bool m_showFilterHint = false;

    /// <summary>
    /// True when more than one item type exists, so filtering makes sense.
    /// </summary>
    public bool hasFilter {
        get => m_hasFilter;
        set {
            m_hasFilter = value;
            OnPropertyChanged(nameof(hasFilter));
        }
    }
    bool m_hasFilter = false;

    /// <summary>
    /// The same collection instance is cleared and refilled, in the constructor when the selector
    /// is hidden and in OnAppearing when it is shown.
    /// </summary>
    public ObservableCollection<CheckboxItem> items { get; set; } = new();

    public CustomExamSelectorPage()
    {
        InitializeComponent();

        var cfg = DependencyService.Get<MockDataStore>().config;

        // With the selector hidden no BindingContext is set, and HardStartExam overrides the
        // stored choices by checking every item.
        if( !cfg.cfg.showExamSelector ) {
            items.Clear();
            foreach (var x in cfg.cfg.itemTypes)
                items.Add(new CheckboxItem(this, x.name, x.checkedByDefault, x.bitMask) {
                    isChecked = Prefs.GetExamCategorySelected(x.bitMask, x.checkedByDefault)
                });

            HardStartExam();
        }
        else {
            BindingContext = this;

            hasFilter = cfg.cfg.itemTypes.Count > 1;
            singleCategory = cfg.cfg.itemTypes.Count == 1 ? cfg.cfg.itemTypes[0].name : null;
        }

        var itemTypes = DependencyService.Get<MockDataStore>().config.cfg.itemTypes;

        // For a single type the pass threshold is questionCount minus maxErrors; for example, 20
        // questions with 2 allowed errors gives 18.
        if( itemTypes.Count == 1 ) {
            var onlyType = itemTypes.First();
            rulesString = AppConfig.CM("exam_rules", $"На экзамене задается {onlyType.questionCount} вопросов в течение {onlyType.minutes} минут. \n\n" + "На каждый вопрос есть только один верный вариант ответа. \n\n" + $"Тестирование считается пройденным, если правильно ответить на {onlyType.questionCount - onlyType.maxErrors} или более вопросов.");
        }
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // The rebuild is queued on the dispatcher instead of running inline in OnAppearing.
        Dispatcher.Dispatch(() => {
            var cfg = DependencyService.Get<MockDataStore>().config;

            if( cfg.cfg.showExamSelector ) {
                items.Clear();

                bool singleUsed = false;
                foreach (var x in cfg.cfg.itemTypes) {
                    // A category the filter has deselected is left out of the list entirely, not
                    // shown unchecked.
                    if( !Prefs.GetCategorySelected(x.bitMask, true) )
                        continue;

                    var selected = Prefs.GetExamCategorySelected(x.bitMask, x.checkedByDefault);
                    // In single-type mode only the first stored selection stays checked; for
                    // example, if A and B are both stored as selected, A is checked and B is shown
                    // unchecked. The stored preference for B is not changed here.
                    if( cfg.cfg.singleExamTypeOnly )
                        if( singleUsed )
                            selected = false;

                    items.Add(new CheckboxItem(this, x.name, x.checkedByDefault, x.bitMask) {
                        isChecked = selected
                    });

                    if( selected )
                        singleUsed = true;
                }

                // The hint appears only until it is dismissed, and only while the filter excludes
                // no category.
                showFilterHint = !Prefs.filterHintShown && cfg.cfg.itemTypes.All(x => Prefs.GetCategorySelected(x.bitMask, true));

                // Also raises a change for the items property itself, beyond the collection's own
                // add and clear notifications.
                OnPropertyChanged(nameof(this.items));

                hasFilter = cfg.cfg.itemTypes.Count > 1;
                singleCategory = cfg.cfg.itemTypes.Count == 1 ? cfg.cfg.itemTypes[0].name : null;
            }
        });
    }

    protected void HandleFilterCategories(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () => {
            Dispatcher.Dispatch(() => {
                CategoryFilterPage.OpenFilterPage(Navigation);
            });
        });
    }

    protected void HandleCloseFilterHint(object sender, EventArgs e)
    {
        Dispatcher.Dispatch(() => {
            Prefs.filterHintShown = true;
            showFilterHint = false;
        });
    }

    protected void HandleOpenRegulationsPage(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () => {
            Dispatcher.Dispatch(() => {
                var cfg = DependencyService.Get<MockDataStore>().config;

                // Nothing happens unless regulations is set and GetPage returns a page for it.
                if( cfg.cfg.regulations != null ) {
                    var item = cfg.GetPage(cfg.cfg.regulations);
                    if( item != null ) {
                        var page = MainPage.GetFilePage(item);
                        Navigation.PushAsync(page);
                    }
                }
            });
        });
    }

    protected void HandleSettingsToolbar(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () => {
            Dispatcher.Dispatch(() => {
                MenuPage.rootPage.NavigateFromMenu(9);
            });
        });
    }

    protected async void HardStartExam()
    {
        // The first yield lets the constructor return before the exam is built.
        await Task.Yield();

        items.ForEach(x => x.isChecked = true);
        await InternalStartExam();

        await Task.Yield();

        // Once the ExamPage push has been awaited, this page leaves the stack, so going back from
        // the exam does not return here.
        Navigation.RemovePage(this);
    }

    protected async Task InternalStartExam()
    {
        var cfg = DependencyService.Get<MockDataStore>().config;

        var startList = new Dictionary<BitSet, List<QuestionItem>>();

        // With one item type, the user's checkbox state is ignored and that type is always used.
        if( cfg.cfg.itemTypes.Count == 1 )
            items.ForEach(x => x.isChecked = true);

        foreach( var cat in items ) {
            if( cat.isChecked ) {
                // Questions are chosen by whether cat.mask.HasFlag accepts their bitMask, and the
                // type's settings come from the item type with an equal mask.
                var inner = cfg.items.FindAll(x => cat.mask.HasFlag(x.bitMask));
                var typeItem = cfg.cfg.itemTypes.Find(x => x.bitMask == cat.mask);
                var count = typeItem.questionCount;

                var target = inner.GetRandomElements(count, new());
                for( int n = 0; n < target.Count; n++) {
                    var item = target[n];
                    // Keys are created only when a question is actually added, so a checked type
                    // whose selection is empty adds no entry.
                    if( !startList.ContainsKey(typeItem.bitMask) )
                        startList[typeItem.bitMask] = new();

                    startList[typeItem.bitMask].Add(item);
                }
            }
        }

        // This is empty when nothing is checked or when every checked type produced no questions,
        // and the user is asked to select a category.
        if( startList.Keys.Count == 0 ) {
            await DisplayAlert(Locales.generic_error, Locales.category_filter_please_select_category, "OK");
        }
        else {
            var tickets = new List<ExamPage.Ticket>();
            // Tickets are numbered from 1 in the dictionary's enumeration order.
            int ticketIdx = 1;

            foreach( var pair in startList ) {
                var typeItem = cfg.cfg.itemTypes.Find(x => x.bitMask == pair.Key);

                var ticket = new ExamPage.Ticket();
                ticket.title = GetTicketTitle(ticketIdx);
                ticketIdx++;

                ticket.maxErrors = typeItem.maxErrors;
                ticket.minutes = typeItem.minutes;
                ticket.questions.AddRange(pair.Value);

                tickets.Add(ticket);
            }

            // A lone ticket gets the generic title instead of a numbered one.
            if( tickets.Count == 1 )
                tickets[0].title = Locales.generic_ticket;

            // The interstitial handler, if one is attached, finishes before the exam page is
            // pushed.
            if( ApiManager.InterstitialAdsEvent != null )
                await ApiManager.InterstitialAdsEvent.Invoke();

            await Navigation.PushAsync(new ExamPage(tickets, true));
        }
    }

    protected void HandleStartExam(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () => {
            Dispatcher.Dispatch(() => {
                // The returned task is not awaited, so the handler returns before the exam is
                // built.
                InternalStartExam();
            });
        });
    }

    protected string GetTicketTitle(int idx)
    {
        // Indexes 1 to 3 have their own strings; for example, 4 formats exam_n_ticket with "4".
        return idx switch {
            1 => Locales.exam_first_ticket,
            2 => Locales.exam_second_ticket,
            3 => Locales.exam_third_ticket,
            _ => string.Format(Locales.exam_n_ticket,idx.ToString()),
        };
    }

    protected void HandleCategoryClick(object sender, EventArgs e)
    {
        Dispatcher.Dispatch(() => {
            var cfg = DependencyService.Get<MockDataStore>().config;

            var bind = (BindableObject)sender;
            // The tapped element's BindingContext must be a CheckboxItem, or this cast throws.
            var item = (CheckboxItem)bind.BindingContext;

            // In single-type mode a tap works as a radio button: the tapped category becomes the only
            // one checked, and the choice is stored for every listed category.
            if( cfg.cfg.singleExamTypeOnly ) {
                item.isChecked = true;
                Prefs.SetExamCategorySelected(item.mask, true);
                items.ForEach(x => {
                    if( x != item ) {
                        x.isChecked = false;
                        Prefs.SetExamCategorySelected(x.mask, false);
                    }
                });
                return;
            }

            // In multi-select mode a tap toggles only this category and stores the new state.
            item.isChecked = !item.isChecked;
            Prefs.SetExamCategorySelected(item.mask, item.isChecked);
        });
    }
}
