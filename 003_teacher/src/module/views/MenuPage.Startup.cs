/*
 * Builds the menu view when it is constructed: it adjusts font sizes, fills the category list from
 * the mock data store, and registers pinned bookmarks as menu entries. Two pieces of background
 * work follow: a short polling task waits for server login to reload the menu online, and a loop
 * that never ends republishes categoryItems whenever m_refreshCategories is set.
 */
using Plugin.InAppBilling;
using System.Collections.ObjectModel;
using localization;
using Teacher.module.database;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.utils;
using Teacher.module.viewModels;
using Teacher.Properties;
using Font = Microsoft.Maui.Font;

namespace Teacher.module.views;

public partial class MenuPage : BaseContentView
{
    /// <summary>
    /// Static initializers run once, so these hold the localized text for the culture that is
    /// active when the type is first used.
    /// </summary>
    public static string learningMenu = Locales.menu_learning;
    public static string linksMenu = Locales.menu_links;
    public MenuPage()
    {
        InitializeComponent();
        InitializeDeviceMeasurements();
        DoApplyFontSize();

        isAndroid = SCore.instance!.service!.currentPlatform() == device.android;
        InitializeContent();
        InitialProcess();

        BindingContext = this;

        if (!SCore.instance.isServerLoggined)
        {
            // Polls every 50 ms for at most 100 attempts, about five seconds in all. If login
            // arrives and the device is online, the menu reloads through initMenu(true); otherwise
            // the task just ends.
            Task.Run(async () =>
            {
                int maxAttempts = 100;
                for (int i = 0; i < maxAttempts; i++)
                {
                    if (SCore.instance.isServerLoggined)
                    {
                        if (!SCore.instance!.service!.checkInternet()) return;
                        MockDataStore mock = App.databaseService!.mock!;
                        if (mock.internetMode != null) await mock.initMenu(true);
                        break;
                    }
                    await Task.Delay(50);
                }
            });
        }

        // Not awaited, because the loop never returns.
        RepeatRefreshDatabaseItemsOnUiThreadAsync();
    }


    /// <summary>
    /// Setting this to true makes the refresh loop raise a change for categoryItems on its next
    /// one-second tick, and the loop then clears it.
    /// </summary>
    private bool m_refreshCategories = false;
    public ObservableCollection<CustomCategoryMenuItem> categoryItems { get; set; }

    void InitialProcess()
    {
        MockDataStore mock = App.databaseService!.mock!;

        categoryItems = new ObservableCollection<CustomCategoryMenuItem>();

        mock.categories.ForEach(x => {
            // When ForgetLearningModeEnabled returns true, items are hidden with zero opacity
            // rather than removed.
            categoryItems.Add(new CustomCategoryMenuItem(x.catName, FolderId(x.catId))
            { Opacity = ForgetLearningModeEnabled() ? 0 : 1 });
        });

        SetName();
        SetLinksMenu(null);
        SetLearningMode();

        SetupUI();

        LoadSettings();

        AddBookmarkByIdForInfoItemPage();

        mock.bookmarks.ForEach(x => {
            // Only pinned bookmarks whose page still exists in allPages get a menu entry.
            if (x.pinned && mock.config.allPages.FirstOrDefault(y => y.id == x.pageId) != null)
            {
                rootPage.RegisterCustomInfoPage(async () => {
                  
                    // The page is looked up again when the entry is used, and the bookmark
                    // position opens only after navigation has completed.
                    PageItem page = mock.config.allPages.FirstOrDefault(y => y.id == x.pageId)!;

                    WebPage webPage = new WebPage(page);

                    await rootPage.NavigateFromMenu(webPage, true, true);
                    webPage.OpenBookmark(x.position);
                    
                }, x.name, Locales.menu_pined_links, "menu_bookmark.png", Colors.Black, 
                null, 1, BOOKMARK_TAG);
            }
        });

        App.updateConfigStoriesMenuAsync();
    }

    void DoApplyFontSize() // for different platform, fonts are weirdly small
    {
        mainFontSize += isAndroid ? 4 : 2; // yes, android's font size is weird, and a little bigger than on ios
        secondaryFontSize += isAndroid ? 4 : 2;
        macroFontSize += isAndroid ? 4 : 2;
        microFontSize += isAndroid ? 4 : 2;
    }

    async void SetupUI()
    {
        go_AllCategories.IsVisible = false;
        go_SearchPage.IsVisible = false;
        premiumStatus = LocalizationResourceManager.Instance["premiumLM"];
    }

    private async void RepeatRefreshDatabaseItemsOnUiThreadAsync()
    {
        while (true)
        {
            if (m_refreshCategories)
            {
                // Raising the change on the whole property makes bindings read the collection
                // again.
                OnPropertyChanged(nameof(categoryItems));
                m_refreshCategories = false;
            }
            await Task.Delay(1000);
        }
    }
}
