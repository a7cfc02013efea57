/*
 * Lets the user pick which question types and numbered categories go into a new marathon, then
 * builds and stores it. The rows live in one flat collection: for each item type that has
 * questions, a header row comes first, then five child rows for categories 1 to 5, and each child
 * points back to its header through owner. Toggling a row keeps the header and its children in
 * step. OnAppearing checks the selected questions for shared answers, which decides whether the
 * remove-duplicates option is shown, and then rebuilds the rows. CreateNew turns the checked child
 * rows into a filter, saves the matching question ids in shuffled order as a new marathon, and
 * appends it to the stored list.
 */
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using teacher.module.Models;
using teacher.module.Services;
using teacher.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.module.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MarathonCategorySelectorPage : BaseContentPage
    {

        /// <summary>
        /// Bound option that CreateNew reads to decide whether CheckDuplicates runs on the selected
        /// questions. The string passed to OnPropertyChanged must match the property name, or
        /// bindings in the view won't refresh.
        /// </summary>
        public bool removeDuplicates
        {
            get
            {
                return _removeDuplicates;
            }
            set
            {
                _removeDuplicates = value;
                OnPropertyChanged("removeDuplicates");
            }
        }

        /// <summary>
        /// Set by getDuplicates to true only when at least one selected question shares answers
        /// with another, so the option only shows when it can change the result.
        /// </summary>
        public bool removeDuplicatesVisible
        {
            get
            {
                return _removeDuplicatesVisible;
            }
            set
            {
                _removeDuplicatesVisible = value;
                OnPropertyChanged("removeDuplicatesVisible");
            }
        }

        /// <summary>
        /// True only while the filter hint has not been dismissed, every item type is still
        /// selected and there is more than one type to filter.
        /// </summary>
        public bool showFilterHint
        {
            get
            {
                return _showFilterHint;
            }
            set
            {
                _showFilterHint = value;
                OnPropertyChanged("showFilterHint");
            }
        }

        /// <summary>
        /// True when the configuration defines more than one item type.
        /// </summary>
        public bool hasFilter
        {
            get
            {
                return _hasFilter;
            }
            set
            {
                _hasFilter = value;
                OnPropertyChanged("hasFilter");
            }
        }

        bool _removeDuplicates;
        bool _removeDuplicatesVisible;
        bool _showFilterHint;
        bool _hasFilter;
        ObservableCollection<CheckboxItem> _items;
        public ObservableCollection<CheckboxItem> items { get => _items; set => _items = value; }

        public MarathonCategorySelectorPage()
        {
            InitializeComponent();

            // The collection must exist before createItems runs, because createItems clears it
            // first.
            items = new ObservableCollection<CheckboxItem>();

            createItems();

            this.removeDuplicates = false;
            // Binding to the page itself lets the view bind directly to these properties and to
            // items.
            this.BindingContext = this;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // getDuplicates is async void and is not awaited, so the two properties below are set
            // before its scan finishes. It rebuilds items when the scan ends.
            getDuplicates();
            var store = DependencyService.Get<MockDataStore>();
            this.hasFilter = store.config.cfg.itemTypes.Count > 1;
            // Prefs.GetCategorySelected with a default of true treats a type with no stored choice
            // as selected, so on a fresh install the hint shows whenever hasFilter is true.
            this.showFilterHint = !Prefs.filterHintShown && store.config.cfg.itemTypes.All(x => Prefs.GetCategorySelected(x.mask, true)) && this.hasFilter;
        }

        /// <summary>
        /// One row of the selector, either an item-type header (isCategory) or a numbered category
        /// under it. Child rows carry their category number in type and point to their header
        /// through owner.
        /// </summary>
        public class CheckboxItem : System.ComponentModel.INotifyPropertyChanged
        {
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
            public CheckboxItem owner;

            public bool isCategory;
            public int itemCount;

            public string categoryName;
            public string shortCategoryName;

            public string categoryText
            {
                get
                {
                    // Headers show only their full name. For a child row, shortCategoryName
                    // already holds the type's short name and the category name, so a row might
                    // read "A, Signs ( 12 )".
                    return isCategory ? $"{categoryName}" : $"{shortCategoryName} ( {itemCount} )";
                }
            }

            bool _isChecked;
            public bool isChecked
            {
                get
                {
                    return _isChecked;
                }
                set
                {
                    _isChecked = value;
                    // Raising the change here updates a checkbox when categorySelected changes it
                    // from code, not only when the user taps it.
                    PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("isChecked"));
                }
            }
            public QuestionTypeMask mask;
            public int type;
        }

        async void getDuplicates()
        {
            List<QuestionItem> all = null;
            // Both branches keep the questions whose type mask Prefs marks as selected, with no
            // default, so the result is the same either way.
            if (DependencyService.Get<MockDataStore>().config.cfg.HasTag("distinct"))
            {
                all = DependencyService.Get<MockDataStore>().config.items.FindAll(x => Prefs.GetCategorySelected(x.mask));
            }
            else
            {
                all = DependencyService.Get<MockDataStore>().config.items.FindAll(x => Prefs.GetCategorySelected(x.mask));
            }

            int dup = 0;

            // With nothing selected, the user sees the localized alert, and the method returns
            // before removeDuplicatesVisible or the rows are updated.
            if (all.Count == 0)
            {
                await UserDialogs.Instance.AlertAsync(DependencyService.Get<DataStore>().getString("marathon_error_message"), DependencyService.Get<DataStore>().getString("marathon_error_title"), DependencyService.Get<DataStore>().getString("marathon_ok_button"));
                await Task.Yield();
                return;
            }

            // This compares every pair of questions, so it runs in quadratic time. Awaiting
            // Task.Yield in each pass hands control back between comparisons so the page stays
            // responsive. Every question needs at least one answer, because First() is called on
            // it.
            foreach (var val in all)
            {
                await Task.Yield();
                bool found = false;
                foreach (var val2 in all)
                {
                    await Task.Yield();

                    // This compares references, so a question is never matched with itself.
                    if (val != val2)
                    {
                        // A pair only counts when the first answers match and some answer of val
                        // also appears in val2. dup then goes up once for val and the scan moves
                        // on to the next val. With two such questions A and B, both are counted
                        // and dup ends at 2. Only whether dup is above zero matters.
                        if (val.answer.First() == val2.answer.First())
                        {
                            foreach (var answer in val.answer)
                            {
                                if (val2.answer.Contains(answer))
                                {
                                    foreach (var answer2 in val.answer)
                                    {
                                        if (val2.answer.Contains(answer2))
                                        {
                                            dup++;
                                            found = true;
                                            break;
                                        }
                                    }
                                }

                                if (found)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    if (found)
                    {
                        break;
                    }
                }
            }

            removeDuplicatesVisible = dup > 0;
            createItems();
        }

        /// <summary>
        /// Rebuilds all rows from the configuration and stored choices. It is called from the
        /// constructor, after the duplicate scan and after setDefault.
        /// </summary>
        private void createItems()
        {
            items.Clear();

            var all = DependencyService.Get<MockDataStore>().config.items;

            foreach (var val in DependencyService.Get<MockDataStore>().config.cfg.itemTypes)
            {
                // Types with no questions get no rows at all. Each type that does have questions
                // must have at least one question in every category from 1 to 5, or the First
                // calls below throw.
                if (all.FindAll(f => f.mask == val.mask).Count > 0)
                {
                    // A header's checked state comes from its own type mask, and a missing stored
                    // choice counts as checked.
                    items.Add(new CheckboxItem() { isChecked = teacher.module.Services.Prefs.GetCategorySelected(val.mask, true), categoryName = val.name, shortCategoryName = val.shortName, mask = val.mask, isCategory = true, itemCount = all.FindAll(f => f.mask == val.mask).Count });

                    // A child's initial state is read by its CategoryN mask and does not depend on
                    // val.mask, so rows with the same number under different types start out
                    // alike. owner is the header just added, which items.Last() and Last(x =>
                    // x.isCategory) both return here.
                    items.Add(new CheckboxItem() { isChecked = teacher.module.Services.Prefs.GetCategorySelected(QuestionTypeMask.Category1, true), categoryName = "", shortCategoryName = val.shortName + ", " + all.First(f => f.category == 1 && f.mask == val.mask).categoryName, mask = val.mask, type = 1, owner = items.Last(), isCategory = false, itemCount = all.FindAll(f => f.category == 1 && f.mask == val.mask).Count });
                    items.Add(new CheckboxItem() { isChecked = teacher.module.Services.Prefs.GetCategorySelected(QuestionTypeMask.Category2, true), categoryName = "", shortCategoryName = val.shortName + ", " + all.First(f => f.category == 2 && f.mask == val.mask).categoryName, mask = val.mask, type = 2, owner = items.Last(x => x.isCategory), isCategory = false, itemCount = all.FindAll(f => f.category == 2 && f.mask == val.mask).Count });
                    items.Add(new CheckboxItem() { isChecked = teacher.module.Services.Prefs.GetCategorySelected(QuestionTypeMask.Category3, true), categoryName = "", shortCategoryName = val.shortName + ", " + all.First(f => f.category == 3 && f.mask == val.mask).categoryName, mask = val.mask, type = 3, owner = items.Last(x => x.isCategory), isCategory = false, itemCount = all.FindAll(f => f.category == 3 && f.mask == val.mask).Count });
                    items.Add(new CheckboxItem() { isChecked = teacher.module.Services.Prefs.GetCategorySelected(QuestionTypeMask.Category4, true), categoryName = "", shortCategoryName = val.shortName + ", " + all.First(f => f.category == 4 && f.mask == val.mask).categoryName, mask = val.mask, type = 4, owner = items.Last(x => x.isCategory), isCategory = false, itemCount = all.FindAll(f => f.category == 4 && f.mask == val.mask).Count });
                    items.Add(new CheckboxItem() { isChecked = teacher.module.Services.Prefs.GetCategorySelected(QuestionTypeMask.Category5, true), categoryName = "", shortCategoryName = val.shortName + ", " + all.First(f => f.category == 5 && f.mask == val.mask).categoryName, mask = val.mask, type = 5, owner = items.Last(x => x.isCategory), isCategory = false, itemCount = all.FindAll(f => f.category == 5 && f.mask == val.mask).Count });
                }
            }
        }

        /// <summary>
        /// The sender's BindingContext is the row that was tapped.
        /// </summary>
        private void categorySelected(object s, EventArgs e)
        {
            // Each isChecked change notifies the view, so header and child rows show their new
            // checked states.
            var checkbox = (CheckboxItem)((BindableObject)s).BindingContext;
            checkbox.isChecked = !checkbox.isChecked;

            if (checkbox.isCategory)
            {
                // Setting isChecked directly does not call this handler again, so the change goes
                // down one level and no further.
                foreach (var item in items)
                {
                    if (item.owner == checkbox)
                    {
                        item.isChecked = checkbox.isChecked;
                    }
                }
            }
            else
            {
                if (checkbox.owner != null)
                {
                    // A header is checked only when all child rows of its type are checked. For
                    // example, when four of five are checked and the user checks the fifth, the
                    // header becomes checked. Unchecking any child unchecks the header.
                    checkbox.owner.isChecked = items.ToList().FindAll(x => !x.isCategory && x.mask == checkbox.mask).All(x => x.isChecked);
                }
            }
        }

        async void startMarathon(object s, EventArgs e)
        {
            // The page pops even when CreateNew returned early after its no-questions alert.
            await CreateNew();
            await Navigation.PopAsync();
        }

        public async Task CreateNew()
        {
            // An empty title falls back to the name "marathon".
            var key = title.Text;
            if (string.IsNullOrEmpty(key))
            {
                key = "marathon";
            }

            // The stored list is loaded up front, then saved again with the new marathon appended
            // at the end.
            var mList = Prefs.GetMarathonList();

            List<KeyValuePair<QuestionTypeMask, string>> categories;
            
            // Only child rows add to the filter, so a checked header with no checked children
            // contributes nothing. If no child is checked, mask stays None, categories stays
            // empty, and the alert below is shown.
            var mask = QuestionTypeMask.None;
            categories = new List<KeyValuePair<QuestionTypeMask, string>>();

            foreach (var item in items)
            {
                if (item.isChecked && !item.isCategory)
                {
                    mask |= item.mask;
                    // The pair value is the questions' own categoryName for this row, which the
                    // filter below compares with each question's categoryName.
                    categories.Add(new KeyValuePair<QuestionTypeMask, string>(item.mask, DependencyService.Get<MockDataStore>().config.items.First(f => f.category == item.type && f.mask == item.mask).categoryName));
                }
            }

            var marathon = new Marathon() {name = key, dateCreated = DateTime.Now.Ticks };

            List<QuestionItem> all = null;
            if (DependencyService.Get<MockDataStore>().config.cfg.HasTag("distinct"))
            {
                // A question passes only if its mask is contained in the OR of every checked mask
                // and a checked row names its mask and category.
                all = DependencyService.Get<MockDataStore>().config.items.FindAll(x => ((mask & x.mask) == x.mask && categories.Any(y => y.Key == x.mask && y.Value == x.categoryName)));
            }
            else
            {
                all = DependencyService.Get<MockDataStore>().config.items.FindAll(x => ((mask & x.mask) == x.mask && categories.Any(y => y.Key == x.mask && y.Value == x.categoryName)));
            }

            // Unlike getDuplicates, this alert passes its three strings as they are, without
            // looking them up through DataStore.getString.
            if (all.Count == 0)
            {
                await UserDialogs.Instance.AlertAsync("marathon_error_message", "marathon_error_title", "marathon_ok_button");
                await Task.Yield();
                return ;
            }

            if (removeDuplicates)
            {
                // Duplicates are checked on the filtered list before the question ids are copied
                // into the marathon.
                await CheckDuplicates(all);
            }

            // A marathon stores only question ids, and the order is shuffled before saving.
            marathon.questions.AddRange(all.ConvertAll(x => new MarathonQuestion() { id = x.id }));
            marathon.questions.Shuffle();

            mList.list.Add(marathon);

            // The marathon only persists once the whole list is written back.
            Prefs.SetMarathonList(mList);
        }

        void addCategories(object s, EventArgs e)
        {
            teacher.Views.MenuPage.rootPage.NavigateFromMenu(9);
        }

        void Button_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CategoryFilterPage());
        }

        void btnOk_Clicked(object sender, EventArgs e)
        {
            // Persisting the dismissal keeps OnAppearing from showing the hint again.
            Prefs.filterHintShown = true;
            showFilterHint = false;
        }

        async void setDefault(object s, EventArgs e)
        {
            // Marks every category key known to Prefs as selected, then rebuilds the rows so the
            // checkboxes show the new stored state.
            foreach (var val in teacher.module.Services.Prefs.categories)
            {
                teacher.module.Services.Prefs.SetCategorySelected((QuestionTypeMask)val.Key, true);
            }

            createItems();
        }
    }
}
