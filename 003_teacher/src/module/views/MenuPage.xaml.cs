/*
 * Builds and maintains the side menu: categories of menu items, bookmark entries, purchase and
 * premium labels, the starter-pack offer and the database caption. The constructor subscribes to
 * static events on Prefs, AppConfig and PriceManager, runs each handler once to set the starting
 * state, builds the default items and then raises onStart so outside code can add its own entries.
 * Each registration finds or creates a category by its text and then replaces both the category
 * list and that category's item list with new ones sorted by order. Bookmark items carry a tag, so
 * the bookmark handler can remove and rebuild them at startup, on bookmark changes and from a
 * three-second loop.
 */
using Microsoft.Maui.Graphics;
using localization;
using Plugin.StoreReview;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Teacher.module.services;
using Teacher.module.viewModels;
using System.Collections.ObjectModel;
using Teacher.module.models;
using System.Linq;
using Color = Microsoft.Maui.Graphics.Color;
using Teacher.module.extensions;
using Newtonsoft.Json;

namespace Teacher.module.views
{
    [DesignTimeVisible(false)]
    public partial class MenuPage : BaseContentView
    {
        /// <summary>
        /// Categories in ascending order; each holds its own sorted item list. The registration
        /// methods replace this reference, so a binding sees a new list only after a change for
        /// this property is raised.
        /// </summary>
        public ObservableCollection<CustomCategoryMenuItem> categoryItems { get; set; } = new ObservableCollection<CustomCategoryMenuItem>();
        /// <summary>
        /// Tag that marks menu items made from bookmarks, so HandleBookmarksChanged can remove
        /// exactly those before adding them again.
        /// </summary>
        private const string BOOKMARK_TAG = "bookmark";
        /// <summary>
        /// Raised at the end of construction, after the default items exist, so subscribers can add
        /// their own entries (for example through RegisterCustomLink).
        /// </summary>
        public static event Action<MenuPage> onStart;

        /// <summary>
        /// Category title used both when registering the learning items and by
        /// CheckLearningVisibility, which finds that category by comparing its text with this
        /// value.
        /// </summary>
        public static string learningMenu = Locales.menu_learning;
        public static string linksMenu = Locales.menu_links;

        private string m_premiumStatus;
        private bool m_rateUsVisible;
        private bool m_showExam;
        private bool m_isFree;
        private bool m_hasMore1Database;
        private string m_starterPackString;
        private string m_starterPackCounter;

        /// <summary>
        /// The page of the first application window as a MainPage; null when there is no
        /// application or window, or when that page is not a MainPage.
        /// </summary>
        public static MainPage rootPage
        {
            get
            {
                return Application.Current?.Windows.FirstOrDefault()?.Page as MainPage;
            }
        }
        public string premiumStatus
        {
            get { return m_premiumStatus; }
            set
            {
                m_premiumStatus = value;
                OnPropertyChanged("premiumStatus");
            }
        }
        public bool rateUsVisible
        {
            get { return m_rateUsVisible; }
            set
            {
                m_rateUsVisible = value;
                OnPropertyChanged("rateUsVisible");
            }
        }
        public bool showExam
        {
            get { return m_showExam; }
            set
            {
                m_showExam = value;
                OnPropertyChanged("showExam");
            }
        }
        public bool isFree
        {
            get { return m_isFree; }
            set
            {
                m_isFree = value;
                OnPropertyChanged("isFree");
            }
        }
        public bool hasMore1Database
        {
            get { return m_hasMore1Database; }
            set
            {
                m_hasMore1Database = value;
                OnPropertyChanged("hasMore1Database");
            }
        }
        public string starterPackString
        {
            get { return m_starterPackString; }
            set
            {
                m_starterPackString = value;
                OnPropertyChanged("starterPackString");
            }
        }
        public string starterPackCounter
        {
            get { return m_starterPackCounter; }
            set
            {
                m_starterPackCounter = value;
                OnPropertyChanged("starterPackCounter");
            }
        }

        public MenuPage()
        {
            InitializeComponent();
            // The same label and flag are set again by HandlePremiumChanged whenever the premium
            // or session state changes.
            buyButton.Text = Prefs.IsFullVersionOrPremium() ? "Мои покупки" : ProjectSettings.menuBuyButton;
            versionLabel.Text = ProjectSettings.menuAppName;

            rateUsVisible = Prefs.IsFullVersionOrPremium();
            AppConfig.onChanged += HandleAppConfigChanged;
            Prefs.onDatabaseChanged += HandleDatabaseChanged;
            Prefs.onLearningInMenuChanged += CheckLearningVisibility;
            Prefs.onSessionChanged += HandleSessionChanged;
            Prefs.onPremiumChanged += HandlePremiumChanged;
            Prefs.onColorThemeChanged += HandleColorThemeChanged;
            Prefs.onBookmarksChanged += HandleBookmarksChanged;

            PriceManager.onPriceChanged += HandlePriceChanged;

            // Order matters here: the session and premium labels come first, then the cleared
            // category list is filled by RegisterDefaultPages, and CheckLearningVisibility can
            // only find the learning category once that has run.
            HandleSessionChanged(Prefs.GetSession(), EventArgs.Empty);
            categoryItems.Clear();
            HandleDatabaseChanged(null, EventArgs.Empty);
            HandleAppConfigChanged(AppConfig.current);
            RegisterDefaultPages();
            onStart?.Invoke(this);
            CheckLearningVisibility(null, EventArgs.Empty);
            // True only when the data store holds at least two configurations.
            hasMore1Database = DependencyService.Get<MockDataStore>().configList.Count > 1;
            // BaseContentView has already bound the view to this page, so the finished category
            // list (the string-image registrations above raise no change) is announced here.
            BindingContext = this;
            OnPropertyChanged(nameof(categoryItems));
            // Not awaited: the loop keeps running on its own for as long as the app runs.
            StartRefreshingLoop();
        }

        /// <summary>
        /// Every three seconds, rebuilds the bookmark items when bookmarks are shown and
        /// m_refreshCategories is set. Only the action overload that takes an image file name sets
        /// that flag, and RegisterDefaultPages uses that overload, so after construction the
        /// rebuild repeats as long as bookmarks are shown.
        /// </summary>
        private async void StartRefreshingLoop()
        {
            while (true)
            {
                await Task.Delay(3000);
                if (Prefs.ShowBookmarks() && m_refreshCategories)
                {
                    HandleBookmarksChanged(null, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Shows the starter-pack text and counter only when fast buy is enabled and the full
        /// version is not owned; otherwise both become null. The price and sale text arguments are
        /// not read.
        /// </summary>
        private void HandlePriceChanged(AppPrice price, string saleString, string counterString)
        {
            if (AppConfig.current.useFastBuy && !Prefs.IsFullVersion())
            {
                starterPackCounter = counterString;
                starterPackString = AppConfig.current.starterPackString;
            }
            else
            {
                starterPackCounter = null;
                starterPackString = null;
            }
        }

        /// <summary>
        /// Each item re-resolves its color, so items registered with a color name can follow the
        /// new theme.
        /// </summary>
        private void HandleColorThemeChanged(object sender, EventArgs e)
        {
            categoryItems.ForEach(c =>
            {
                c.items.ForEach(x => x.UpdateColor());
            });
        }

        /// <summary>
        /// Removes every bookmark-tagged item, going backwards so RemoveAt does not shift indices
        /// not yet visited. The pass that follows drops every category left empty, not just the
        /// bookmark category. Each stored bookmark then comes back only if its page still exists
        /// and that page's searchable text contains the bookmark's search text in lower case.
        /// </summary>
        private void HandleBookmarksChanged(object sender, EventArgs e)
        {
            categoryItems.ForEach(x =>
            {
                for (int i = x.items.Count - 1; i >= 0; i--)
                {
                    if (x.items[i].tag == BOOKMARK_TAG)
                        x.items.RemoveAt(i);
                }
            });

            for (int i = categoryItems.Count - 1; i >= 0; i--)
            {
                if (categoryItems[i].items.Count == 0)
                    categoryItems.RemoveAt(i);
            }

            var mock = DependencyService.Get<MockDataStore>();
            Prefs.GetBookmarks().list.ForEach(x =>
            {
                PageItem p = mock.config.GetPage(x.entryId);
                // A bookmark with no search text, or whose page has no searchable text, is
                // skipped.
                if (p != null && x.searchText != null && (p.searchableText?.Contains(x.searchText.ToLowerInvariant()) ?? false))
                {
                    string localizedTitle = Prefs.GetLocalizedPageTitle(p);
                    // The title is the localized page title with the bookmark text in brackets
                    // when the two differ. For example, a title Signs with bookmark text Stop
                    // gives Signs (Stop); when both are Stop, it is just Stop. Category order 2
                    // puts bookmarks right after the configured menu items.
                    RegisterCustomInfoPage(MainPage.GetFilePage(p), x.text != localizedTitle ? $"{localizedTitle} ({x.text})" : x.text, mock.config.cfg.bookmarksTitle, mock.config.allPageCategoriesText.GetValueOrDefault(p.folder), null, 0, 2, BOOKMARK_TAG);
                }
            });
        }

        /// <summary>
        /// Does nothing when the learning category has not been registered. Otherwise it is shown
        /// only when the preference allows it and the current configuration has at least one item.
        /// </summary>
        private void CheckLearningVisibility(object sender, EventArgs e)
        {
            var categoryLearning = categoryItems.FirstOrDefault(x => x.text == MenuPage.learningMenu);
            if (categoryLearning != null)
            {
                categoryLearning.visibleInMenu = Prefs.showLearningInMenu && DependencyService.Get<MockDataStore>().config.items.Count > 0;
                // The category's own action asks for confirmation through a dialog passed a timer
                // value of 5; if the dialog returns true, it reports the choice and turns the
                // preference off.
                categoryLearning.action = async () =>
                {
                    if (await ConfirmWithTimerDialog.ShowDialog(Locales.landing_hide_learning, "Это удобно, если приложение используется только как справочник.", Locales.landing_hide_learning_message2, "Скрыть", 5))
                    {
                        ApiManager.ReportEventWithJson?.Invoke("hide_learning_mode", JsonConvert.SerializeObject(new
                        {
                            value = false.ToString(),
                            is_active = true.ToString()
                        }));
                        Prefs.showLearningInMenu = false;
                    }
                };
            }
        }

        /// <summary>
        /// Detaches this instance's handlers from the static events it subscribed to in the
        /// constructor.
        /// </summary>
        ~MenuPage()
        {
            AppConfig.onChanged -= HandleAppConfigChanged;
            Prefs.onDatabaseChanged -= HandleDatabaseChanged;
            Prefs.onLearningInMenuChanged -= CheckLearningVisibility;
            Prefs.onBookmarksChanged -= HandleBookmarksChanged;
            PriceManager.onPriceChanged -= HandlePriceChanged;

            Prefs.onPremiumChanged -= HandlePremiumChanged;
            Prefs.onSessionChanged -= HandleSessionChanged;
        }

        /// <summary>
        /// Fills the menu in fixed category order: configured items 1, bookmarks and library 2,
        /// learning 3, others 5, while links (4) come from RegisterCustomLink. A category keeps the
        /// order given by whichever registration created it first.
        /// </summary>
        private void RegisterDefaultPages()
        {
            // Bookmarks are built first, so the bookmark category is created before the library
            // entry is added to the same category order.
            HandleBookmarksChanged(null, EventArgs.Empty);
            // The library entry appears only when there is some page whose id is neither coop nor
            // regulations.
            if (DependencyService.Get<MockDataStore>().config.allPages.Exists(x => x.id != "coop" && x.id != "regulations"))
            {
                RegisterCustomInfoPage(() =>
                {
                    MainPage.mainPage.NavigateFromMenu(new LibraryPage(true, "all", Locales.generic_library));
                }, Locales.library_bookmarks, Locales.generic_library, "menu_bookmark.png", categoryOrder: 2);
            }

            var redColor = UIExtensions.GetColor("Red");

            // Each learning item has an explicit order from 1 to 8, so their positions do not
            // depend on the order of registration.
            RegisterCustomInfoPage(() =>
            {
                rootPage.NavigateFromMenu(1);
            }, Locales.generic_learning_mode_title, MenuPage.learningMenu, "menu_themes.png", order: 1, categoryOrder: 3);

            RegisterCustomInfoPage(() =>
            {
                rootPage.NavigateFromMenu(7);
            }, Locales.generic_learning_mode_exam, MenuPage.learningMenu, "menu_exam.png", order: 2, categoryOrder: 3);

            RegisterCustomInfoPage(() =>
            {
                rootPage.NavigateFromMenu(3);
            }, Locales.generic_top_errors, MenuPage.learningMenu, "menu_mist.png", order: 3, categoryOrder: 3);

            RegisterCustomInfoPage(() =>
            {
                rootPage.NavigateFromMenu(6);
            }, Locales.menu_favorites, MenuPage.learningMenu, "menu_fav.png", order: 4, categoryOrder: 3);

            RegisterCustomInfoPage(() =>
            {
                rootPage.NavigateFromMenu(4);
            }, Locales.menu_search, MenuPage.learningMenu, "menu_search.png", order: 5, categoryOrder: 3);

            RegisterCustomInfoPage(() =>
            {
                rootPage.NavigateFromMenu(2);
            }, Locales.menu_regulations, MenuPage.learningMenu, "menu_regulations.png", order: 6, categoryOrder: 3);

            RegisterCustomInfoPage(() =>
            {
                rootPage.NavigateFromMenu(new StatisticsPage());
            }, "Статистика", MenuPage.learningMenu, "menu_statistics.png", order: 7, categoryOrder: 3);

            // The reset item asks first. With more than one database, the message adds a note that
            // progress is reset only for the selected question base. After clearing, the layout is
            // refreshed and the menu navigates away.
            RegisterCustomInfoPage(async () =>
            {
                if (await MainPage.DisplayAlertStatic(Locales.generic_confirmation_caption,
                    Locales.menu_reset_all + (DependencyService.Get<MockDataStore>().configList.Count > 1 ? "\n\nПрогресс будет сброшен только в рамках выбранной базы вопросов.": ""),
                    Locales.generic_reset_action, Locales.generic_cancel))
                {
                    await Prefs.ClearAll(true);
                    UpdateChildrenLayout();
                    await rootPage.NavigateFromMenu(5);
                }
            }, Locales.generic_reset, MenuPage.learningMenu, "menu_reset.png", order: 8, categoryOrder: 3, color: redColor);

            RegisterCustomInfoPage(() =>
            {
                rootPage.NavigateFromMenu(9);
            }, Locales.generic_settings, Locales.generic_others, "menu_settings.png", order: 1, categoryOrder: 5);

            // Rate us is offered only when the configuration allows it for free users or the user
            // has the full version or premium, and only when showRateUs is also set.
            if (AppConfig.current.freeRateUs || Prefs.IsFullVersionOrPremium())
            {
                if (AppConfig.current.showRateUs)
                {
                    RegisterCustomInfoPage(() =>
                    {
                        ApiManager.ReportEvent?.Invoke("click_rate_us_from_menu");
                        Prefs.DisableRateUs();
                        OpenRateUs();
                    }, Locales.generic_rateus, Locales.generic_others, "menu_rateus.png", order: 2, categoryOrder: 5);
                }
            }

            RegisterCustomInfoPage(() =>
            {
                ShareAppLink();
            }, Locales.generic_share_app_link, Locales.generic_others, "menu_share.png", order: 3, categoryOrder: 5);

            RegisterCustomInfoPage(() =>
            {
                ClientExtensions.OpenContactsUs();
            }, Locales.generic_feedback, Locales.generic_others, "menu_mail.png", order: 4, categoryOrder: 5);

            // The link to other apps is left out when ProjectSettings.isRuStore is true.
            if (!ProjectSettings.isRuStore)
            {
                RegisterCustomInfoPage(() =>
                {
                    OpenDevPage();
                }, Locales.generic_our_apps, Locales.generic_others, "menu_apps.png", order: 5, categoryOrder: 5);
            }

            // Configured items get order 0, so each is numbered by position as it is added. A
            // folder that resolves to a page opens that page; any other folder opens a LibraryPage
            // filtered to it.
            DependencyService.Get<MockDataStore>().config.cfg.menuItems.ForEach(x =>
            {
                var p = DependencyService.Get<MockDataStore>().config.GetPage(x.folder);

                if (p != null)
                {
                    RegisterCustomInfoPage(() =>
                    {
                        rootPage.NavigateFromMenu(MainPage.GetFilePage(p));
                    }, x.name, x.category, x.getImage, order: 0, categoryOrder: 1);
                }
                else
                {
                    RegisterCustomInfoPage(() =>
                    {
                        rootPage.NavigateFromMenu(new LibraryPage(false, x.folder, x.name));
                    }, x.name, x.category, x.getImage, order: 0, categoryOrder: 1);
                }
            });
        }

        /// <summary>
        /// Adds a link item to the links category (order 4). A null or empty URL gives an item that
        /// does nothing when clicked.
        /// </summary>
        public void RegisterCustomLink(string url, string name, ImageSource img)
        {
            RegisterCustomInfoPage(() =>
            {
                if (!string.IsNullOrEmpty(url))
                {
                    url.OpenURL();
                }
            }, name, MenuPage.linksMenu, img, categoryOrder: 4);
        }

        /// <summary>
        /// A session change is handled exactly like a premium change.
        /// </summary>
        private void HandleSessionChanged(object sender, EventArgs e)
        {
            HandlePremiumChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// isFree is always the opposite of rateUsVisible, since both come from the same check.
        /// </summary>
        private void HandlePremiumChanged(object sender, EventArgs e)
        {
            buyButton.Text = Prefs.IsFullVersionOrPremium() ? "Мои покупки" : ProjectSettings.menuBuyButton;
            rateUsVisible = Prefs.IsFullVersionOrPremium();
            isFree = !Prefs.IsFullVersionOrPremium();

            UpdatePremiumStatus();
        }

        /// <summary>
        /// Starts from the full or free label and then adds premium wording from the expiry date.
        /// More than 30 days away gives a label without a date; within 30 days it adds the date as
        /// dd MMM yyyy. With today as 1 Jan, an expiry on 10 Jan shows the date, while 15 Mar does
        /// not. A date in the past leaves the base label.
        /// </summary>
        private void UpdatePremiumStatus()
        {
            premiumStatus = Prefs.IsFullVersion() ? "Полная версия" : "Бесплатная версия";
            DateTime premiumExpires = Prefs.GetAuthPremiumExpires();

            if (premiumExpires > DateTime.Now + new TimeSpan(30, 0, 0, 0))
            {
                if (Prefs.IsFullVersion())
                    premiumStatus = "Полная версия, Премиум доступ";
                else
                    premiumStatus = "Премиум доступ";
                return;
            }

            if (premiumExpires > DateTime.Now)
            {
                if (Prefs.IsFullVersion())
                    premiumStatus = "Полная версия, Премиум доступ до: " + premiumExpires.ToString("dd MMM yyyy");
                else
                    premiumStatus = "Премиум доступ до: " + premiumExpires.ToString("dd MMM yyyy");
            }
        }


        /// <summary>
        /// Registers an item that opens a Page. A null color becomes the TextMain resource, and the
        /// name is kept in colorName; an explicit color leaves colorName null. An empty category
        /// adds nothing, but the color lookup has already run.
        /// </summary>
        public void RegisterCustomInfoPage(Page p, string name, string category, ImageSource img, Color color = null, int order = 0, int categoryOrder = 0, string tag = null)
        {
            string colorName = null;
            if (color == null)
            {
                colorName = "TextMain";
                color = UIExtensions.GetColor(colorName);
            }

            if (string.IsNullOrEmpty(category))
                return;

            var cat = categoryItems.FirstOrDefault(x => x.text == category);
            if (cat == null)
            {
                cat = new CustomCategoryMenuItem(this)
                {
                    text = category,
                    order = categoryOrder
                };
                categoryItems.Add(cat);
            }

            // The list is rebuilt as a new sorted collection on every call. List.Sort is not
            // stable, so categories or items with equal order have no fixed relative order.
            List<CustomCategoryMenuItem> categoryItemsList = categoryItems.ToList();
            categoryItemsList.Sort((l, r) => (l.order - r.order));
            categoryItems = new ObservableCollection<CustomCategoryMenuItem>(categoryItemsList);

            // Order 0 means append: with three items already present, the new item gets order 4.
            if (order == 0)
                order = cat.items.Count + 1;

            cat.items.Add(new CustomMenuItem(this) { text = name, color = color, colorName = colorName, page = p, image = img, order = order, tag = tag });

            List<CustomMenuItem> items = cat.items.ToList();
            items.Sort((l, r) => (l.order - r.order));
            cat.items = new ObservableCollection<CustomMenuItem>(items);

            OnPropertyChanged("categoryItems");
        }

        /// <summary>
        /// Same steps as the Page overload, but the item stores an action to run on click instead
        /// of a page.
        /// </summary>
        public void RegisterCustomInfoPage(Action p, string name, string category, ImageSource img, Color color = null, int order = 0, int categoryOrder = 0, string tag = null)
        {
            string colorName = null;
            if (color == null)
            {
                colorName = "TextMain";
                color = UIExtensions.GetColor(colorName);
            }

            if (string.IsNullOrEmpty(category))
                return;

            var cat = categoryItems.FirstOrDefault(x => x.text == category);
            if (cat == null)
            {
                cat = new CustomCategoryMenuItem(this)
                {
                    text = category,
                    order = categoryOrder
                };
                categoryItems.Add(cat);
            }

            List<CustomCategoryMenuItem> categoryItemsList = categoryItems.ToList();
            categoryItemsList.Sort((l, r) => (l.order - r.order));
            categoryItems = new ObservableCollection<CustomCategoryMenuItem>(categoryItemsList);


            if (order == 0)
                order = cat.items.Count + 1;

            cat.items.Add(new CustomMenuItem(this) { text = name, color = color, colorName = colorName, action = p, image = img, order = order, tag = tag });

            List<CustomMenuItem> items = cat.items.ToList();
            items.Sort((l, r) => (l.order - r.order));
            cat.items = new ObservableCollection<CustomMenuItem>(items);

            OnPropertyChanged("categoryItems");
        }

        /// <summary>
        /// Set only by the action overload that takes an image file name; it enables the bookmark
        /// rebuild in StartRefreshingLoop.
        /// </summary>
        private bool m_refreshCategories = false;
        /// <summary>
        /// Creates a menu item registered on the current page.
        /// </summary>
        /// <param name="callAction">This method is called when the user clicks on the item.</param>
        public void RegisterCustomInfoPage(Action callAction, string name, string category, string img, Color color = null, int order = 0, int categoryOrder = 0, string tag = null)
        {
            string colorName = null;
            if (color == null)
            {
                colorName = "TextMain";
                color = UIExtensions.GetColor(colorName);
            }

            if (string.IsNullOrEmpty(category))
                return;

            var cat = categoryItems.FirstOrDefault(x => x.text == category);
            if (cat == null)
            {
                cat = new CustomCategoryMenuItem(this)
                {
                    text = category,
                    order = categoryOrder
                };
                categoryItems.Add(cat);
            }

            List<CustomCategoryMenuItem> categoryItemsList = categoryItems.ToList();
            categoryItemsList.Sort((l, r) => (l.order - r.order));
            categoryItems = new ObservableCollection<CustomCategoryMenuItem>(categoryItemsList);


            if (order == 0)
                order = cat.items.Count + 1;

            cat.items.Add(new CustomMenuItem(this)
            {
                tag = tag,
                text = name,
                color = color,
                colorName = colorName,
                action = callAction,
                image = ImageSource.FromFile(img),
                order = order
            });

            List<CustomMenuItem> items = cat.items.ToList();
            items.Sort((l, r) => (l.order - r.order));
            cat.items = new ObservableCollection<CustomMenuItem>(items);

            m_refreshCategories = true;
        }

        /// <summary>
        /// Registers an item that opens a ContentPage, with its image loaded from the given file
        /// name, and raises a change for categoryItems like the Page overload.
        /// </summary>
        public void RegisterCustomInfoPage(ContentPage p, string name, string category, string img, Color color = null, int order = 0, int categoryOrder = 0, string tag = null)
        {
            string colorName = null;
            if (color == null)
            {
                colorName = "TextMain";
                color = UIExtensions.GetColor(colorName);
            }

            if (string.IsNullOrEmpty(category))
                return;

            var cat = categoryItems.FirstOrDefault(x => x.text == category);
            if (cat == null)
            {
                cat = new CustomCategoryMenuItem(this)
                {
                    text = category,
                    order = categoryOrder
                };
                categoryItems.Add(cat);
            }

            List<CustomCategoryMenuItem> categoryItemsList = categoryItems.ToList();
            categoryItemsList.Sort((l, r) => (l.order - r.order));
            categoryItems = new ObservableCollection<CustomCategoryMenuItem>(categoryItemsList);

            if (order == 0)
                order = cat.items.Count + 1;

            cat.items.Add(new CustomMenuItem(this) { tag = tag, text = name, page = p, color = color, colorName = colorName, image = ImageSource.FromFile(img), order = order });

            List<CustomMenuItem> items = cat.items.ToList();
            items.Sort((l, r) => (l.order - r.order));
            cat.items = new ObservableCollection<CustomMenuItem>(items);

            OnPropertyChanged("categoryItems");
        }

        /// <summary>
        /// Puts the current database description into the version caption. The exam option is shown
        /// when the configuration asks for an exam selector or when any item type is checked by
        /// default.
        /// </summary>
        protected void HandleDatabaseChanged(object sender, EventArgs e)
        {
            MockDataStore mock = DependencyService.Get<MockDataStore>();
            dbVersion.Text = Locales.menu_base_prefix + " " + mock.config.cfg.dbDescription;

            showExam = mock.config.cfg.showExamSelector || mock.config.cfg.itemTypes.Exists(x => x.checkedByDefault);
        }
    }
}
