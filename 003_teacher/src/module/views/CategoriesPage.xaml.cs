/*
 * Shows the configured item categories as a list, grouped under caption rows with per-category
 * progress, and opens the matching question pages when a row is tapped. RebuildList makes rows
 * only for item types that Prefs marks as selected. OnAppearing rebuilds the list only when that
 * selection no longer matches the rows; otherwise it scrolls back to the last opened row and
 * animates it, then recomputes progress. m_lastMask is the state shared by the navigation methods,
 * RebuildList and OnAppearing. Two handlers are subscribed in pairs: OnAppearing/OnDisappearing
 * for sync results, and OnPushed/OnPopped for the only-answers preference.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Dispatching;
using Newtonsoft.Json;

using Teacher.module.services;
using Teacher.module.viewModels;
using Teacher.module.models;
using Microsoft.Maui.Graphics;

using Teacher.module.extensions;

using System.Collections.Generic;
using System;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Primitives;

namespace Teacher.module.views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CategoriesPage : BaseContentPage, INavigationHandler
{
    /// <summary>
    /// Set by OnAppearing only when every category is selected, the hint was never dismissed and
    /// hasFilter is true.
    /// </summary>
    private bool m_showFilterHint = false;
    public bool showFilterHint { get => m_showFilterHint; set { m_showFilterHint = value; OnPropertyChanged(nameof(showFilterHint)); } }


    /// <summary>
    /// True when the config has more than one item type. It is set once in the constructor and also
    /// gates the filter hint.
    /// </summary>
    private bool m_hasFilter = false;
    public bool hasFilter { get => m_hasFilter; set { m_hasFilter = value; OnPropertyChanged(nameof(hasFilter)); } }

    /// <summary>
    /// GetNextPageForContinue sets this, so the next OnAppearing keeps m_lastMask after animating
    /// the row instead of clearing it. The flag itself is reset to false right after.
    /// </summary>
    private bool m_skipFirstLastItemClear = false; // логика скипа очистки выделения категории когда идёт возврат на эту страницу
    /// <summary>
    /// Mask of the category last opened from this page. Rows are matched against it with == to find
    /// the one to scroll to and animate.
    /// </summary>
    private BitSet m_lastMask = null;
    /// <summary>
    /// RebuildList replaces this collection instead of refilling it, then raises OnPropertyChanged
    /// so the bindings pick up the new instance.
    /// </summary>
    public ObservableCollection<CategorySelectorPageItem> menuItems { get; set; } = new ObservableCollection<CategorySelectorPageItem>();

    private bool m_onlyAnswers = false;
    public bool onlyAnswers { get => m_onlyAnswers; set { m_onlyAnswers = value; OnPropertyChanged(nameof(onlyAnswers)); } }

    public CategoriesPage(bool autoScrollOnlyOneCategory = true, bool showOnlyAnswers = false)
    {
        InitializeComponent();
        // The rows are built in code (CategoryItemTemplate).
        listView.ItemTemplate = new DataTemplate(new CategoryItemTemplate(this).LoadDataTemplate);

        RebuildList();

        showFilterHint = false;
        onlyAnswers = showOnlyAnswers;

        var dataStore = DependencyService.Get<MockDataStore>();
        hasFilter = dataStore.config.cfg.itemTypes.Count > 1;

        // скипаем активность если только одна категория
        if (autoScrollOnlyOneCategory && dataStore.config.cfg.itemTypes.Count == 1)
        {
            // When only one item type exists, the page opens that category at once and removes
            // itself from the stack. BindingContext is never set on this path.
            SwitchNext(menuItems.First(x => !x.isGroupCaption), true);
            return;
        }

        BindingContext = this;
    }

    /// <summary>
    /// Only clears onlyAnswers when the preference turns off. A preference turning on does not
    /// switch this page into only-answers mode.
    /// </summary>
    void HandleShowOnlyAnswerChanded(object sender, EventArgs e)
    {
        if (!Prefs.showOnlyAnswers)
        {
            onlyAnswers = false;
        }
    }

    /// <summary>
    /// Rebuilds the rows in config order. A caption row is inserted each time the group changes
    /// between consecutive selected item types. For example, groups A, A, B give caption A, item,
    /// item, caption B, item. An empty group makes no caption but still resets lastGroup.
    /// </summary>
    void RebuildList()
    {
        menuItems.Clear();

        var lst = new List<CategorySelectorPageItem>();

        var dataStore = DependencyService.Get<MockDataStore>();

        string lastGroup = "xxx-1";
        bool first = true;
        dataStore.config.cfg.itemTypes.ForEach(x =>
        {
            // Categories count as selected unless Prefs says otherwise, since the default passed
            // is true.
            if (Prefs.GetCategorySelected(x.bitMask, true))
            {
                CategorySelectorPageItem item;
                if (lastGroup != x.group)
                {
                    if (!string.IsNullOrEmpty(x.group)) // category-group
                    {
                        // Caption rows carry an empty BitSet mask. UpdateProgress and OnAppearing
                        // compare against new BitSet() to skip them.
                        var gitem = new CategorySelectorPageItem(this) { isGroupCaption = true, title = x.group, mask = new BitSet(), desc = "", progressColor = "TextGrey".GetColor() };
                        // isFirst marks the very first row in the list, whether it is a caption or
                        // an item.
                        if (first) { gitem.isFirst = true; first = false; }
                        lst.Add(gitem);
                    }
                    lastGroup = x.group;
                }

                item = new CategorySelectorPageItem(this) { title = x.name, mask = x.bitMask, desc = x.description };
                if (first) { item.isFirst = true; first = false; }

                lst.Add(item);

                // A newly built row that matches the last opened category gets scrolled to and
                // animated once the rebuilt list is displayed.
                if (item.mask == m_lastMask)
                {
                    var ni = item; // thread safe
                    Dispatcher.Dispatch(async () =>
                    {
                        await Task.Yield(); // delay for view loaded
                        await Task.Yield(); // delay for view loaded
                        listView.ScrollTo(ni, position: ScrollToPosition.MakeVisible, animate: false);
                        await ni.AnimateBack();
                    });
                    // Cleared right away so that at most one row triggers the scroll and animation
                    // per rebuild.
                    m_lastMask = null;
                }
            }
        });

        menuItems = new ObservableCollection<CategorySelectorPageItem>(lst);


        OnPropertyChanged(nameof(menuItems));
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Progress refreshes after a successful sync only while the page is visible; the handler
        // is removed in OnDisappearing.
        AccountService.onSyncFinished += SyncFinishedHandler;

        this.Dispatcher.DispatchAsync(async () =>
        {
            var dataStore = DependencyService.Get<MockDataStore>();

            bool allCats = dataStore.config.cfg.itemTypes.All(e => Prefs.GetCategorySelected(e.bitMask, true));

            bool needRebuild = false;
            // Stops at the first mismatch in either direction: a selected type with no row, or a
            // deselected type that still has one.
            foreach (var it in dataStore.config.cfg.itemTypes)
            {
                if (Prefs.GetCategorySelected(it.bitMask, true) && menuItems.FirstOrDefault(g => g.mask == it.bitMask) == null)
                {
                    needRebuild = true;
                    break;
                }
                else if (!Prefs.GetCategorySelected(it.bitMask, true) && menuItems.FirstOrDefault(i => i.mask == it.bitMask) != null)
                {
                    needRebuild = true;
                    break;
                }
            }

            if (needRebuild)
            {
                RebuildList();
            }
            else
            {
                foreach (var x in menuItems)
                {
                    // Caption rows have an empty mask and are not animated.
                    if (x.mask == new BitSet()) continue;

                    if (x.mask == m_lastMask)
                    {
                        await Task.Yield(); // delay for view loaded
                        await Task.Yield(); // delay for view loaded
                        // The row can leave the collection during the yields above, so the scroll
                        // is skipped in that case.
                        if (menuItems.IndexOf(x) > -1)
                        {
                            listView.ScrollTo(x, position: ScrollToPosition.MakeVisible, animate: false);
                        }
                        await x.AnimateBack();

                        if (!m_skipFirstLastItemClear)
                        {
                            m_lastMask = null;
                        }
                        m_skipFirstLastItemClear = false;
                    }
                }
            }

            UpdateProgress();

            // The hint about filtering is offered only while nothing is filtered out yet.
            showFilterHint = allCats && !Prefs.filterHintShown && hasFilter;
        });
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        AccountService.onSyncFinished -= SyncFinishedHandler;
    }

    void SyncFinishedHandler(object sender, AccountService.BoolEventArgs e)
    {
        if (e.boolValue)
        {
            UpdateProgress();
        }
    }

    /// <summary>
    /// Derives each row's progress from per-item Prefs counters. Example: with 3 of 8 items
    /// counted, rightProgress is Math.Round(300/8 = 37.5) = 38%, progress is 0.375 and the row is
    /// not finished. A category with no items shows progress 1, no percentage, and counts as
    /// finished because 0 == 0.
    /// </summary>
    void UpdateProgress()
    {
        this.Dispatcher.Dispatch(() =>
        {
            var dataStore = DependencyService.Get<MockDataStore>();

            var ws = onlyAnswers ? localization.Locales.generic_watched : localization.Locales.generic_passed;

            foreach (var x in menuItems)
            {
                if (x.mask == new BitSet()) continue; // skip caption

                int prog = 0;
                // Items are matched to the row's mask with IsFlagsEquils, the same test that
                // SwitchNext uses to build the page's item list.
                var found = dataStore.config.items.FindAll(z => x.mask.IsFlagsEquils(z.bitMask));
                found.ForEach(d =>
                {
                    // In only-answers mode an item counts once it has any tries. Otherwise it
                    // counts once it has been done or has errors.
                    if (onlyAnswers)
                    {
                        if (Prefs.GetItemTries(d) > 0) { prog++; }
                    }
                    else
                    {
                        if ((Prefs.GetItemDone(d) > 0) || (Prefs.GetItemErrors(d) > 0)) { prog++; }
                    }
                });

                x.leftProgress = $"{ws}: {prog}{localization.Locales.carousel_number_of_number}{found.Count}";
                x.rightProgress = found.Count > 0 ? $"{(int)Math.Round((float)(100 * prog) / (float)found.Count)}%" : "";
                x.progress = found.Count > 0 ? (float)prog / (float)found.Count : 1f;

                x.finished = prog == found.Count;
                x.progressColor = (x.finished ? (isDark ? (Color)Application.Current.Resources["dark_Green"] : Color.FromArgb("#00A000")) : "TextGrey".GetColor());
            }
        });

    }

    async void ItemTapped(object sender, EventArgs args)
    {
        // Each row's BindingContext is its CategorySelectorPageItem.
        var item = (CategorySelectorPageItem)((BindableObject)sender).BindingContext;

        await CallFilter.Call(this, 1, async () =>
        {
            await Dispatcher.DispatchAsync(async () =>
            {
                await SwitchNext(item);
            });
        });
    }

    /// <summary>
    /// Opens the page for a category. It records the category in m_lastMask and Prefs, and reports
    /// a select_category event before navigating.
    /// </summary>
    async Task SwitchNext(CategorySelectorPageItem item, bool removeFromNaviStack = false)
    {
        await Task.Yield(); // убираем проблему с первой кнопкой

        m_lastMask = item.mask;

        var dataStore = DependencyService.Get<MockDataStore>();

        Prefs.lastCategoryPreservedId = item.mask; // запоминАем последнюю тему (не обязательно открытую)

        ApiManager.ReportEventWithJson?.Invoke("select_category", JsonConvert.SerializeObject(new { category = dataStore.config.ItemTypeToString(item.mask) }));


        // When at most one category matches the mask, the items are opened directly. Otherwise
        // ThemesPage lets the user pick a subcategory.
        if (dataStore.config.categories.Count(x => item.mask.IsFlagsEquils(x.mask)) <= 1) // subcategories
        {
            var page = null as Page;

            var found = dataStore.config.items.FindAll(x => item.mask.IsFlagsEquils(x.bitMask));

            // A questionBlockSize of -1 disables blocking. Example: with a block size of 20, 15
            // items open in a CarouselPage and 35 items open in a QuestionBlocksPage.
            if (Prefs.questionBlockSize == -1 || found.Count <= Prefs.questionBlockSize)
            {
                page = new CarouselPage(found, item.title, -1, false, false, false, onlyAnswers);
            }
            else
            {
                page = new QuestionBlocksPage(found, item.title, onlyAnswers);
            }

            await MainPage.PushAsync(page, false);
        }
        else
        {
            await MainPage.PushAsync(new ThemesPage(item.mask, item.title, onlyAnswers), false);
        }

        // The page is removed only after the push, so the stack is never left without a page on
        // top.
        if (removeFromNaviStack)
        {
            await Task.Yield();
            MainPage.RemovePage(this);
        }
    }

    /// <summary>
    /// Builds the same page SwitchNext would, without pushing it, and starts the carousel at the
    /// selected item. It marks this category so the next OnAppearing keeps m_lastMask.
    /// </summary>
    public Page GetNextPageForContinue(CategorySelectorPageItem item, string selectedItemId, bool fromContinue = false)
    {
        m_skipFirstLastItemClear = true;
        m_lastMask = item.mask;

        var dataStore = DependencyService.Get<MockDataStore>();
        if (dataStore.config.categories.Count(x => item.mask.IsFlagsEquils(x.mask)) <= 1) // subcategories
        {
            var found = dataStore.config.items.FindAll(x => item.mask.IsFlagsEquils(x.bitMask));

            if (Prefs.questionBlockSize == -1 || found.Count <= Prefs.questionBlockSize)
            {
                // If the id is not among the found questions, the index passed on is -1.
                int idx = found.FindIndex(x => x.id == selectedItemId);
                return new CarouselPage(found, item.title, idx, false, fromContinue, false, onlyAnswers);
            }
            else
            {
                return new QuestionBlocksPage(found, item.title, onlyAnswers);
            }
        }
        else
        {
            return new ThemesPage(item.mask, item.title, onlyAnswers);
        }
    }

    void HandleFilterCategories(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () =>
        {
            Dispatcher.Dispatch(() =>
            {
                CategoryFilterPage.OpenFilterPage(Navigation);
            });
        });
    }

    void HandleCloseFilterHint(object sender, EventArgs e)
    {
        Dispatcher.Dispatch(() =>
        {
            // Storing the dismissal keeps OnAppearing from showing the hint again.
            Prefs.filterHintShown = true;
            showFilterHint = false;
        });
    }

    void HandleDisableOnlyAsnwers(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () =>
        {
            Dispatcher.Dispatch(async () =>
            {
                // Only-answers mode is turned off only after the user confirms. Both the page flag
                // and the preference are cleared, then progress is recomputed with the normal
                // counters.
                if (await DisplayAlert(null, localization.Locales.generic_ask_disable_only_answers, localization.Locales.generic_disable, localization.Locales.generic_cancel))
                {
                    onlyAnswers = false;
                    Prefs.showOnlyAnswers = false;
                    UpdateProgress();
                }
            });
        });
    }

    public void OnPushed()
    {
        Prefs.onShowOnlyAnswerChanded -= HandleShowOnlyAnswerChanded; // чтобы не было дубликации по возвращении назад
        Prefs.onShowOnlyAnswerChanded += HandleShowOnlyAnswerChanded;
    }

    /// <summary>
    /// Pairs with OnPushed, so the handler is no longer subscribed once the page leaves navigation.
    /// </summary>
    public void OnPopped()
    {
        Prefs.onShowOnlyAnswerChanded -= HandleShowOnlyAnswerChanded;
    }

}
