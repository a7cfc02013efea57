/*
 * Drives a cargo search page: typed text is debounced by half a second, then matched against the
 * global App.cargo collection by name or numeric UNID. Matches are wrapped in ListItem view
 * models, sorted, capped at 100 and published through the bindable list property, which the page
 * binds to itself. Tapping a result can first await an interstitial ad hook, then opens a
 * CargoSinglePage for that item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Teacher.module.services;
using Teacher.module.views;
using Teacher.Views;
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls.Xaml;
using Teacher.module.viewModels;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace Teacher.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CargoPage : BaseContentPage
    {
        private ObservableCollection<ListItem> _list;

        /// <summary>
        /// Replacing the whole collection raises a change notification so the bound view refreshes.
        /// </summary>
        public ObservableCollection<ListItem> list
        {
            get => _list;
            set
            {
                _list = value;
                OnPropertyChanged("list");
            }
        }

        /// <summary>
        /// Holds at most 100 sorted matches, and is the list that ItemTapped looks items up in.
        /// </summary>
        List<ListItem> listData { get; set; }
        /// <summary>
        /// Holds every match of the current search before the 100-item cap is applied.
        /// </summary>
        List<ListItem> cacheListData;
        int removeIndex;

        public class ListItem : BaseViewModel
        {
            private CargoItem _dataItem;
            private string _group;
            public int order;

            public CargoItem dataItem
            {
                get => _dataItem;
                set
                {
                    SetProperty(ref _dataItem, value);
                }
            }
            public string group
            {
                get => _group;
                set
                {
                    SetProperty(ref _group, value);
                }
            }
            public ListItem(BaseContentPage content) : base(content)
            {

            }
        }
        public class FilterItem : BaseViewModel
        {
            private string _name;

            public string name
            {
                get => _name;
                set
                {
                    SetProperty(ref _name, value);
                }
            }
            public FilterItem(string n, BaseContentPage content) : base(content)
            {
                name = n;
            }
        }

        public CargoPage()
        {
            _list = new ObservableCollection<ListItem>();
            listData = new List<ListItem>();
            cacheListData = new List<ListItem>();
            InitializeComponent();

            removeIndex = -1;
            BindingContext = this;
        }

        /// <summary>
        /// Pushes and pops a CargoSinglePage for each cargo item in turn, yielding twice after each
        /// navigation step. A failure on one item is logged with its UNID and the loop moves on to
        /// the next.
        /// </summary>
        async void LoadData()
        {
            foreach (CargoItem e in App.cargo)
            {
                try
                {
                    await Navigation.PushAsync(new CargoSinglePage(e));
                    await Task.Yield();
                    await Task.Yield();
                    await Navigation.PopAsync();
                    await Task.Yield();
                    await Task.Yield();
                }
                catch (Exception)
                {
                    System.Console.WriteLine("Error while loading CargoItem " + e.UNID.ToString());
                }
            }
        }

        bool isSearchScheduled = false;
        DateTime lastTextChange;
        /// <summary>
        /// Each keystroke stamps the time and waits 500 ms, and only a call that finds no newer
        /// keystroke runs the search. For example, with keys at 0 ms and 300 ms, the first call
        /// wakes at 500 ms with only 200 ms elapsed and skips, and the second wakes at 800 ms and
        /// searches.
        /// </summary>
        async void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            lastTextChange = DateTime.Now;
            isSearchScheduled = true;
            await Task.Delay(500);
            if (isSearchScheduled && (DateTime.Now - lastTextChange).TotalSeconds >= 0.5)
            {
                isSearchScheduled = false;
                SearchBar_SearchButtonPressed(sender, null);
            }
        }

        void SearchBar_SearchButtonPressed(object sender, EventArgs e)
        {
            try
            {
                string s = (sender as SearchBar).Text;
                listData.Clear();
                cacheListData.Clear();

                // Empty text leaves both lists cleared, so the page shows an empty collection.
                if (!string.IsNullOrEmpty(s))
                {
                    var dataStore = DependencyService.Get<MockDataStore>();

                    foreach (CargoItem i in App.cargo)
                    {
                        //text matching in name and code
                        if (!i.name.ToLower().Contains(s.ToLower()) && !i.UNID.ToString().Contains(s) &&
                        !(int.TryParse(s, out int SearchIntResult) && i.UNID == SearchIntResult)
                        )
                            continue;

                        ListItem item = new ListItem(this) { dataItem = i };

                        if (i.parameters.TryGetValue("category", out string category))
                            item.group = category;

                        cacheListData.Add(item);
                    }

                    //order by the weights
                    cacheListData.Sort((left, right) => -left.order + right.order);
                    listData = new List<ListItem>(cacheListData);

                    // Only the first 100 sorted matches are kept for display.
                    if (listData.Count > 100)
                        listData.RemoveRange(100, listData.Count - 100);
                }

                list = new ObservableCollection<ListItem>(listData);
                OnPropertyChanged(nameof(list));
            }
            catch (Exception) { }
        }

        async void ItemTapped(object sender, EventArgs e)
        {
            if (ApiManager.InterstitialAdsEvent != null)
                await ApiManager.InterstitialAdsEvent.Invoke();
            ListItem item = (ListItem)((BindableObject)sender).BindingContext;
            // Matching is by the CargoItem reference, so the tapped row maps back to its own entry
            // in listData.
            int index = listData.FindIndex(x => x.dataItem == item.dataItem);
            await Navigation.PushAsync(new CargoSinglePage(listData[index].dataItem));
        }

        private void ChangeSettingsButton_Tapped(object sender, EventArgs e)
        {
            // Hands navigation over to the root menu page instead of pushing a page from here.
            MenuPage.rootPage.NavigateFromMenu(9);
        }
    }
}
