using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using teacher.Services;
using teacher.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using teacher.CustomRenderers;
using teacher.module.Models;
using teacher.module.Services;
using teacher.module.Views;
using teacher;
using Xamarin.Essentials;

namespace teacher.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ErrorsPage : BaseContentPage
    {
        /// <summary>
        /// One row on the page. It wraps a question with its display title and error count, and
        /// holds the page that created it.
        /// </summary>
        public class ListItem
        {
            public ErrorsPage page;

            public ListItem(ErrorsPage page)
            {
                this.page = page;
            }

            /// <summary>
            /// The question this row stands for; filtering and the marathon read its item type and
            /// data from here.
            /// </summary>
            public QuestionItem dataItem { set; get; }
            public string title { set; get; }
            public string errors { set; get; }
            /// <summary>
            /// Sort key: the stored error count, or 0 when the question has no errors.
            /// </summary>
            public int order = 0;
            public Command command { set; get; }
            public bool hasRemoveButton { set; get; }
        }

        public class FilterItem
        {
            public string title { set; get; }
            public Command command { set; get; }
            public QuestionTypeMask mask { set; get; }
            public FilterItem(string title, Command command)
            {
                this.title = title;
                this.command = command;
            }
        }

        bool _showMarathonHint;
        public bool showMarathonHint
        {
            get => _showMarathonHint;
            set
            {
                _showMarathonHint = value;
                OnPropertyChanged();
            }
        }
        public enum Mode { Errors, Favorites, Queue }
        private Mode mode = Mode.Errors;
        public bool hasMultipleAnswers { get; set; }
        public List<ListItem> srcList;

        private static bool warningShown;
        private static bool showReadingWarning;

        ObservableCollection<ListItem> _list;
        public ObservableCollection<ListItem> list
        {
            get => _list;
            set => _list = value;
        }

        ObservableCollection<FilterItem> _filterList;
        public ObservableCollection<FilterItem> filterList
        {
            get => _filterList;
            set => _filterList = value;
        }

        public ErrorsPage(string title, List<QuestionItem> items = null, Mode mode = Mode.Errors)
        {
            _list = new ObservableCollection<ListItem>();
            _filterList = new ObservableCollection<FilterItem>();

            InitializeComponent();

            // On Android the segment frame is drawn without a background, border, shadow or
            // rounded corners.
            if (Device.RuntimePlatform == Device.Android)
            {
                frameSegment.BackgroundColor = Color.Transparent;
                frameSegment.BorderColor = Color.Transparent;
                frameSegment.HasShadow = false;
                frameSegment.CornerRadius = 0;
            }

            var dataStore = DependencyService.Get<MockDataStore>();

            Title = title;
            this.mode = mode;

            if (items == null)
            {
                RefreshDbList();
            }
            else
            {
                UpdateDataList(items);
            }

            // Snapshot of the unfiltered rows; FilterList always rebuilds the visible list from
            // this copy, so filtering never narrows an already filtered set.
            srcList = new List<ListItem>(list);

            var allFilter = new FilterItem(dataStore.config.cfg.statsFilterAllLabel, null);
            filterList.Add(allFilter);

            foreach (var flt in dataStore.config.cfg.itemTypes)
            {
                // Types sharing a name with an existing filter are skipped, so each title appears
                // once.
                if (filterList.FirstOrDefault(f => f.title == flt.name) == null)
                {
                    // A type with several categories gets a filter only when the list holds
                    // exactly as many of its items as it has categories. A single-category type
                    // needs just one matching item.
                    if ((dataStore.config.ItemTypeHasMultipleCategories((QuestionTypeMask)flt.mask) && list.Count(l => l.dataItem.itemType == (QuestionTypeMask)flt.mask) == dataStore.config.GetItemTypeCategoriesCount((QuestionTypeMask)flt.mask)) ||
                        (!dataStore.config.ItemTypeHasMultipleCategories((QuestionTypeMask)flt.mask) && list.FirstOrDefault(l => l.dataItem.itemType == (QuestionTypeMask)flt.mask) != null))
                    {
                        filterList.Add(new FilterItem(flt.name, null) { mask = (QuestionTypeMask)flt.mask });
                    }
                }
            }

            OnPropertyChanged("filterList");

            BindingContext = this;

            initAsync();

            // The hint appears only when there is something to practise and the learner has not
            // dismissed it before.
            if (list != null && list.Count > 0)
                showMarathonHint = !Prefs.marathonHintShown;
        }

        private async Task RefreshDbList()
        {
            var load = UserDialogs.Instance.Loading("...");

            List<QuestionItem> items;
            if (mode == Mode.Errors)
                items = await Prefs.GetErrors();
            else if (mode == Mode.Favorites)
                items = await Prefs.GetFavorites();
            else
                items = await Prefs.GetQueue();

            // With no stored items the current list is kept as it is, but the loading dialog must
            // still be hidden.
            if (items == null)
            {
                load.Hide();
                return;
            }

            UpdateDataList(items);
            load.Hide();
        }

        private void UpdateDataList(List<QuestionItem> items)
        {
            try
            {
                var tmp = new List<ListItem>();
                foreach (var item in items)
                {
                    var errors = Prefs.GetItemErrors(item);
                    var dataStore = DependencyService.Get<MockDataStore>();

                    // Only rows with errors get an error label; rows with zero errors leave it
                    // null.
                    if (errors > 0)
                        tmp.Add(new ListItem(this)
                        {
                            dataItem = item,
                            title = dataStore.config.ItemTypeToString(item.itemType),
                            errors = $"{errors}",
                            order = errors,
                            hasRemoveButton = mode == Mode.Favorites
                        });
                    else
                        tmp.Add(new ListItem(this)
                        {
                            dataItem = item,
                            title = dataStore.config.ItemTypeToString(item.itemType),
                            order = 0,
                            hasRemoveButton = mode == Mode.Favorites
                        });
                }
                //Sort by error num descending
                tmp.Sort((left, right) => { return -left.order + right.order; });
                // The list is replaced rather than changed in place, and the setter raises
                // nothing, so the explicit OnPropertyChanged below is what refreshes the view.
                list = new ObservableCollection<ListItem>(tmp);
                OnPropertyChanged("list");
            }
            catch (Exception)
            {
            }
        }

        private void FilterList(object sender, EventArgs e)
        {
            var sel = (sender as Picker).SelectedIndex;

            // A negative index (nothing selected) and index 0 (the "all" entry) both show every
            // row.
            if (sel <= 0)
            {
                list = new ObservableCollection<ListItem>(srcList);
            }
            else
            {
                // The picker index is used directly as an index into filterList, so the picker
                // must list filters in the same order, with the "all" entry at index 0.
                list = new ObservableCollection<ListItem>(srcList.FindAll(l => l.dataItem.itemType == filterList[sel].mask));
            }
            OnPropertyChanged("list");
        }

        void ItemTapped(object sender, EventArgs e)
        {
            if (sender is ListView lv)
            {
                // Clearing the selection lets the same row be tapped again and removes the
                // highlight.
                lv.SelectedItem = null;
            }
        }

        private void RemoveFromList(ListItem item)
        {
            // The favourite flag is cleared in Prefs before the row leaves the visible list, so
            // the removal persists.
            Prefs.SetItemFavorite(item.dataItem, false);

            list.Remove(item);
        }

        void OnClose(object sender, EventArgs e)
        {
            MenuPage.rootPage.NavigateFromMenu((int)MenuPage.MenuItemType.Marathons);
        }

        async void OnPlay(object sender, EventArgs e)
        {
            // Starts the marathon with the rows currently shown, so an active filter limits the
            // questions.
            await Marathon.Start(list.Select(item => item.dataItem).ToList());
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // These flags are static, so the warning is shown at most once per process, across all
            // instances of the page.
            if (showReadingWarning && !warningShown)
            {
                warningShown = true;
                UserDialogs.Instance.AlertAsync("Этот вопрос содержит существенные опечатки. Не расстраивайтесь, если не сможете прочесть его. Мы уже работаем над исправлением этой проблемы", null, null);
            }
        }

        void tapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            showMarathonHint = false;
            // Dismissal is stored in Prefs, so the hint stays hidden on later visits.
            Prefs.marathonHintShown = true;
        }

        void OnHintMarathon(object sender, EventArgs e)
        {
            UserDialogs.Instance.Alert("Интересуетесь, как работает марафон? За несколько минут в день вы сможете повысить оценку, научиться отвечать на вопросы и подготовиться к кабинетному тестированию. Марафон начинается каждый понедельник. В течение 7 дней вы получаете доступ к подборке вопросов. После окончания марафона вопросы становятся недоступны до следующей недели, но вы сможете вернуться к ним после завершения обучения в моменте р'IMAV3KDSTvTRg NTQARD Невозможно'/", "Что такое марафон?");
        }
    }
}
