/*
 * Shows a list of questions as errors or favorites, built from per-question progress in Prefs. The
 * user can narrow the list by item type and turn the rows shown into a saved marathon. The
 * constructor fills list either from the items passed in or from the data store, then copies it
 * into srcList, the unfiltered source that FilterList rebuilds list from on each picker change.
 * filterList holds an "all" entry at index 0, then the item types found in the list, and
 * FilterList looks up the mask at the picker's selected index.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Teacher.module.services;
using Teacher.module.viewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Teacher.module.models;
using Teacher.module.views;
using Microsoft.Maui.ApplicationModel;
using localization;
using Mode = Teacher.Views.ErrorsPageMode;

namespace Teacher.Views
{
    /// <summary>
    /// Selects which stored flag RefreshDbList reads and whether rows get a remove button, which
    /// they get only in Favorites.
    /// </summary>
    public enum ErrorsPageMode { Errors, Favorites, Queue }

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ErrorsPage : BaseContentPage
    {
        bool _showMarathonHint;
        /// <summary>
        /// Raises a change notification so the bound hint view appears or hides as the value
        /// changes.
        /// </summary>
        public bool showMarathonHint
        {
            get => _showMarathonHint;
            set
            {
                _showMarathonHint = value;
                OnPropertyChanged();
            }
        }
        private Mode mode = Mode.Errors;
        public bool hasMultipleAnswers { get; set; }
        /// <summary>
        /// Unfiltered copy taken once in the constructor; FilterList always starts from it, so
        /// filters do not stack.
        /// </summary>
        public List<ErrorsPageListItem> srcList;

        /// <summary>
        /// Static, so the flag is shared by every instance: once set, no later ErrorsPage shows the
        /// warning again while the process runs.
        /// </summary>
        private static bool warningShown;
        private static bool showReadingWarning;

        ObservableCollection<ErrorsPageListItem> _list;
        public ObservableCollection<ErrorsPageListItem> list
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

        /// <summary>
        /// With items null the list comes from the data store according to mode; otherwise the
        /// given items are used.
        /// </summary>
        public ErrorsPage(string title, List<QuestionItem> items = null, Mode mode = Mode.Errors)
        {
            _list = new ObservableCollection<ErrorsPageListItem>();
            _filterList = new ObservableCollection<FilterItem>();

            InitializeComponent();

            // On Android the segment frame loses its background, border, shadow and rounding.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                frameSegment.BackgroundColor = Colors.Transparent;
                frameSegment.BorderColor = Colors.Transparent;
                frameSegment.HasShadow = false;
                frameSegment.CornerRadius = 0;
            }

            var dataStore = DependencyService.Get<MockDataStore>();

            Title = title;
            this.mode = mode;

            if (items == null)
            {
                // RefreshDbList contains no await, so it finishes before the copy into srcList
                // below even though it is not awaited.
                RefreshDbList();
            }
            else
            {
                UpdateDataList(items);
            }

            // Taken after the list is filled, so it holds every row before any filter is applied.
            srcList = new List<ErrorsPageListItem>(list);

            var allFilter = new FilterItem(this, Locales.generic_all);
            filterList.Add(allFilter);

            // A type name already present is skipped, so duplicate names give one entry, and the
            // first mask under that name wins.
            foreach (var flt in dataStore.config.cfg.itemTypes)
            {
                if (filterList.FirstOrDefault(f => f.name == flt.name) == null)
                {
                    // A type with several categories is offered only when the list holds exactly
                    // as many rows with its mask as it has categories. For example, with 3
                    // categories and 2 matching rows it is left out. A single-category type needs
                    // just one matching row.
                    if ((dataStore.config.ItemTypeHasMultipleCategories(flt.bitMask) && list.Count(l => l.dataItem.bitMask == flt.bitMask) == dataStore.config.GetItemTypeCategoriesCount(flt.bitMask)) ||
                        (!dataStore.config.ItemTypeHasMultipleCategories(flt.bitMask) && list.FirstOrDefault(l => l.dataItem.bitMask == flt.bitMask) != null))
                    {
                        filterList.Add(new FilterItem(this, flt.name) { mask = flt.bitMask });
                    }
                }
            }

            OnPropertyChanged("filterList");

            BindingContext = this;

            // The hint shows only for a non-empty list and only until tapGestureRecognizer_Tapped
            // records that it was seen.
            if (list != null && list.Count > 0)
                showMarathonHint = !Prefs.marathonHintShown;
        }

        private async Task RefreshDbList()
        {
            var dataStore = DependencyService.Get<MockDataStore>();

            // The lists are read from the stored progress of the current database's questions.
            List<QuestionItem> items;
            // Errors keeps questions with a stored error count above zero; Favorites keeps those
            // flagged as favorite.
            if (mode == Mode.Errors)
                items = dataStore.config.items.FindAll(x => Prefs.GetItemErrors(x) > 0);
            else if (mode == Mode.Favorites)
                items = dataStore.config.items.FindAll(x => Prefs.GetItemFavorite(x));
            else
                items = null; // no queue is kept

            // With no stored items the current list is kept as it is.
            if (items == null)
            {
                return;
            }

            UpdateDataList(items);
        }

        private void UpdateDataList(List<QuestionItem> items)
        {
            try
            {
                // Each row's order is its error count, or 0 when there are none, and that count is
                // also shown as text only when positive.
                var tmp = new List<ErrorsPageListItem>();
                foreach (var item in items)
                {
                    var errors = Prefs.GetItemErrors(item);
                    var dataStore = DependencyService.Get<MockDataStore>();

                    if (errors > 0)
                        tmp.Add(new ErrorsPageListItem(this)
                        {
                            dataItem = item,
                            title = dataStore.config.ItemTypeToString(item.bitMask),
                            errors = $"{errors}",
                            order = errors,
                            hasRemoveButton = mode == Mode.Favorites
                        });
                    else
                        tmp.Add(new ErrorsPageListItem(this)
                        {
                            dataItem = item,
                            title = dataStore.config.ItemTypeToString(item.bitMask),
                            order = 0,
                            hasRemoveButton = mode == Mode.Favorites
                        });
                }
                //Sort by error num descending
                tmp.Sort((left, right) => { return -left.order + right.order; });
                // A new collection replaces the old one, so the "list" notification is needed for
                // bindings to pick it up.
                list = new ObservableCollection<ErrorsPageListItem>(tmp);
                OnPropertyChanged("list");
            }
            catch (Exception)
            {
            }
        }

        private void FilterList(object sender, EventArgs e)
        {
            // Index 0 is the "all" entry and -1 means nothing is selected; both restore the full
            // srcList.
            var sel = (sender as Picker).SelectedIndex;

            if (sel <= 0)
            {
                list = new ObservableCollection<ErrorsPageListItem>(srcList);
            }
            else
            {
                // Matches rows whose mask equals the selected type's mask exactly.
                list = new ObservableCollection<ErrorsPageListItem>(srcList.FindAll(l => l.dataItem.bitMask == filterList[sel].mask));
            }
            OnPropertyChanged("list");
        }

        void ItemTapped(object sender, EventArgs e)
        {
            if (sender is ListView lv)
            {
                lv.SelectedItem = null;
            }
        }

        private void RemoveFromList(ErrorsPageListItem item)
        {
            // Clears the stored favorite flag first, then drops the row from the shown collection.
            Prefs.SetItemFavorite(item.dataItem, false);

            list.Remove(item);
        }

        void OnClose(object sender, EventArgs e)
        {
            // Leaves this page for the marathon list page without creating a marathon.
            MenuPage.rootPage.NavigateFromMenu(new MarathonListPage(true));
        }

        async void OnPlay(object sender, EventArgs e)
        {
            // Starts the marathon with the rows currently shown, so an active filter limits the
            // questions: it is saved to the marathon list, which opens it.
            var marathon = new Marathon { name = Title, dateCreated = DateTime.Now.Ticks };
            // Only question ids are stored, in the current display order, which is sorted by error
            // count.
            marathon.questions.AddRange(list.Select(item => new MarathonQuestion { id = item.dataItem.id }));
            // Reads the stored marathon list, appends the new one and writes the whole list back,
            // so the new marathon is saved before the page opens.
            var marathons = Prefs.GetMarathonList(null);
            marathons.list.Add(marathon);
            Prefs.SetMarathonList(marathons);
            var page = new MarathonListPage(true);
            // The new marathon is selected on the page that opens.
            page.FindAndSelect(marathon);
            await MenuPage.rootPage.NavigateFromMenu(page, true);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Shows the fixed alert once, only when showReadingWarning is set and warningShown is
            // still false.
            if (showReadingWarning && !warningShown)
            {
                warningShown = true;
                MainPage.DisplayAlertStatic(null, "Этот вопрос содержит существенные опечатки. Не расстраивайтесь, если не сможете прочесть его. Мы уже работаем над исправлением этой проблемы", "OK");
            }
        }

        void tapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Hides the hint now and saves the flag so later pages created with a non-empty list
            // do not show it.
            showMarathonHint = false;
            Prefs.marathonHintShown = true;
        }

        void OnHintMarathon(object sender, EventArgs e)
        {
            // Shows a fixed informational alert and changes no state.
            MainPage.DisplayAlertStatic("Что такое марафон?", "Интересуетесь, как работает марафон? За несколько минут в день вы сможете повысить оценку, научиться отвечать на вопросы и подготовиться к кабинетному тестированию. Марафон начинается каждый понедельник. В течение 7 дней вы получаете доступ к подборке вопросов. После окончания марафона вопросы становятся недоступны до следующей недели, но вы сможете вернуться к ним после завершения обучения в моменте р'IMAV3KDSTvTRg NTQARD Невозможно'/", "OK");
        }
    }
}
