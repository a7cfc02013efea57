/*
 * Implements a search page: typed text is lowercased, ё is folded to е and й to и, and each config
 * item whose question or any answer contains the text is matched. Each keystroke starts
 * WaitAndRun, a 500 ms debounce that then runs SearchBar_SearchButtonPressed. That method fills
 * _old with all matches, _tmpList with the filtered and capped subset, the bound list, and the
 * type picker's filterList. The picker re-filters _old without searching again. A tap first passes
 * the paid, video-ad or interstitial gate, then opens a carousel over _tmpList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Teacher.module.services;
using Teacher.module.models;
using Teacher.module.views;
using System.Collections.ObjectModel;
using localization;

namespace Teacher.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SearchPage : BaseContentPage
	{
        /// <summary>
        /// Handlers replace this collection rather than editing it, so each replacement raises
        /// OnPropertyChanged("list") for the binding to pick it up.
        /// </summary>
        public ObservableCollection<SearchPageItem> list { get; set; }
        /// <summary>
        /// Every match of the last search, sorted by error count, with no filter applied and no
        /// cap.
        /// </summary>
        List<SearchPageItem> _old;
        /// <summary>
        /// The filtered list, cut to 100 entries; the tap handler uses it as the carousel source
        /// and for the start index.
        /// </summary>
        List<SearchPageItem> _tmpList { get; set; }

        public bool showFilter { get => _showFilter; set { _showFilter = value; OnPropertyChanged("showFilter"); } }
        bool _showFilter;
        public ObservableCollection<FilterItem> filterList { get; set; }

        /// <summary>
        /// -1 means no pick yet, 0 is the "all" entry, and higher values index filterList.
        /// </summary>
        int selectedFilter;

        public SearchPage()
        {
            InitializeComponent();

            list = new ObservableCollection<SearchPageItem>();
            _old = new List<SearchPageItem>();
            _tmpList = new List<SearchPageItem>();
            filterList = new ObservableCollection<FilterItem>();

            selectedFilter = -1;
            showFilter = false;
            // The page is its own binding source, so XAML can bind list, showFilter and filterList
            // directly.
            this.BindingContext = this;

            // The result of AskForAds is discarded here; the tap handler asks again before opening
            // results.
            if (!Prefs.IsFullVersion() && ProjectSettings.videoAdsFeatures.Contains(PaidFeature.Search))
            {
                AskForAds(true);
            }
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            if (!Prefs.IsFullVersion())
            {
                // A paid-only search always returns after the alert, whether or not the shop is
                // opened.
                if (ProjectSettings.paidFeatures.Contains(PaidFeature.Search))
                {
                    if (await DisplayAlert("Full version", "Search is available in the full version.", "More", "Cancel"))
                    {
                        try
                        {
                            await new ShopPage(true).Show();
                        }
                        catch { }
                    }
                    return;
                }
                else if (ProjectSettings.videoAdsFeatures.Contains(PaidFeature.Search))
                {
                    // With video ads, results open only when AskForAds reports true.
                    if (!await AskForAds(true))
                        return;
                }
                else if (ApiManager.InterstitialAdsEvent != null)
                {
                    await ApiManager.InterstitialAdsEvent.Invoke();
                }
            }
            // The fade is tap feedback; opacity is restored only after the carousel push has been
            // awaited.
            await (sender as StackLayout).FadeTo(0.6f, 100);
            var ctx = (sender as BindableObject).BindingContext as SearchPageItem;
            if (ctx != null)
            {
                // Matching by dataItem gives the tapped entry's position in _tmpList, so the
                // carousel opens on it; with no match IndexOf(null) gives -1.
                int idx = _tmpList.IndexOf(_tmpList.Find(x => x != null && x.dataItem == ctx.dataItem));
                await Navigation.PushAsync(new CarouselPage(_tmpList.ConvertAll(i => i.dataItem), null, idx, true));
            }
            (sender as StackLayout).Opacity = 1.0f;
        }

        /// <summary>
        /// Set by each WaitAndRun call and cleared when a search runs; it works with start to
        /// debounce typing.
        /// </summary>
        bool tyme;

        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            _ = WaitAndRun(sender);
        }

        DateTime start;

        /// <summary>
        /// Each call resets start, so only the call made after the last keystroke sees 0.5 s
        /// elapsed. Keys at 0 ms and 300 ms: the first wakes at 500 ms, sees 0.2 s and skips; the
        /// second wakes at 800 ms, sees 0.5 s and searches.
        /// </summary>
        async Task WaitAndRun(object sender)
        {
            start = DateTime.Now;
            tyme = true;
            await Task.Delay(500);
            if (tyme)
            {
                var seconds = (DateTime.Now - start).TotalSeconds;
                if (seconds >= 0.5)
                {
                    tyme = false;
                    SearchBar_SearchButtonPressed(sender, null);
                }
            }
        }

        private void SearchBar_SearchButtonPressed(object sender, EventArgs e)
        {
            try
            {
                // The same lowercasing and letter folding is applied to item text below, so
                // matches ignore these spelling variants.
                var t = ((sender as SearchBar).Text.ToLower().Replace('ё', 'е').Replace('й', 'и'));
                _tmpList.Clear();
                _old.Clear();
                // Whitespace-only text empties the results; filterList and showFilter keep their
                // previous state.
                if (string.IsNullOrEmpty(t.Trim()))
                {
                    list.Clear();
                }
                else
                {
                    var config = DependencyService.Get<MockDataStore>();
                    if (!string.IsNullOrEmpty(t))
                    {
                        foreach (var item in config.config.items)
                        {
                            if (item.question.ToLower().Replace('ё', 'е').Replace('й', 'и').Contains(t) || item.answers.Exists(x => x.ToLower().Replace('ё', 'е').Replace('й', 'и').Contains(t)))
                            {
                                // The saved error count is both the label text and the sort key.
                                var errors = Prefs.GetItemErrors(item);
                                if (errors > 0)
                                {
                                    _old.Add(new SearchPageItem(this)
                                    {
                                        dataItem = item,
                                        errors = string.Format(Locales.generic_errors_counter5, errors),
                                        order = errors
                                    });
                                }
                                else
                                {
                                    _old.Add(new SearchPageItem(this)
                                    {
                                        dataItem = item,
                                        order = 0
                                    });
                                }
                            }
                        }
                        // The comparer is right.order minus left.order, so more errors come first;
                        // with orders 3 and 0, the item with 3 leads.
                        _old.Sort((left, right) => -left.order + right.order);
                        // A selectedFilter at or below 0, or past the end of filterList, is
                        // treated as "all".
                        if (selectedFilter <= 0 || selectedFilter >= filterList.Count)
                        {
                            _tmpList = new List<SearchPageItem>(_old);
                        }
                        else
                        {
                            _tmpList = new List<SearchPageItem>(_old.FindAll(c => filterList[selectedFilter].mask.HasFlag(c.dataItem.bitMask)));
                        }
                        // Results past the first 100 are dropped.
                        if (_tmpList.Count > 100)
                        {
                            _tmpList.RemoveRange(100, _tmpList.Count - 100);
                        }
                    }
                    // With a specific filter chosen, the list is not rebuilt here; that is left to
                    // the picker handler.
                    if (selectedFilter <= 0)
                    {
                        list = new ObservableCollection<SearchPageItem>(_tmpList);
                        OnPropertyChanged("list");
                    }
                    // Index 0 is always "all" with an empty BitSet. After it comes each item type
                    // name, added once, that matches at least one result.
                    var flist = new List<FilterItem>();
                    flist.Add(new FilterItem(this, Locales.generic_all) { mask = new BitSet() });
                    foreach (var cfgitm in config.config.cfg.itemTypes)
                    {
                        if (!flist.Exists(x => x.name == cfgitm.name) && _old.FirstOrDefault(x => cfgitm.bitMask.HasFlag(x.dataItem.bitMask)) != null)
                        {
                            flist.Add(new FilterItem(this, cfgitm.name) { mask = cfgitm.bitMask });
                        }
                    }
                    // The previous choice is kept. If no new entry has its mask, it is appended
                    // again, and the picker is pointed back at it.
                    if (selectedFilter > 0 && selectedFilter < filterList.Count)
                    {
                        var lastResult = filterList[selectedFilter];
                        filterList.Clear();

                        flist.ForEach(x => filterList.Add(x));

                        if (!flist.ToList().Exists(x => x.mask == lastResult.mask))
                            filterList.Add(lastResult);
                        picker.SelectedIndex = filterList.IndexOf(filterList.FirstOrDefault(x => x != null && x.mask == lastResult.mask));
                        // With only the "all" entry, the picker is hidden.
                        showFilter = filterList.Count > 1;
                    }
                    else
                    {
                        filterList.Clear();
                        flist.ForEach(x => filterList.Add(x));
                        showFilter = filterList.Count > 1;
                    }
                }
            }
            catch (Exception) { }
        }

        private void Picker_SelectedIndexChanged(object sender, EventArgs e)
        {
            var p = (sender as Picker);
            // Clearing filterList can leave SelectedIndex at -1; that case is ignored.
            if (p.SelectedIndex == -1)
                return;
            selectedFilter = p.SelectedIndex;
            if (selectedFilter <= 0)
            {
                // Filtering starts from _old, so changing the filter never needs a new search.
                _tmpList = new List<SearchPageItem>(_old);
            }
            else
            {
                _tmpList = new List<SearchPageItem>(_old.FindAll(c => filterList[selectedFilter].mask.HasFlag(c.dataItem.bitMask)));
            }
            if (_tmpList.Count > 100)
            {
                _tmpList.RemoveRange(100, _tmpList.Count - 100);
            }
            list = new ObservableCollection<SearchPageItem>(_tmpList);
            OnPropertyChanged("list");
        }
    }
}
