/*
 * Builds and maintains the side menu as a sorted list of categories, each holding sorted menu
 * items that run an action or carry a page when chosen. The constructor subscribes to static
 * change events from Prefs, AppConfig and PriceManager, applies the current session, database and
 * config, then registers the built-in items and the items from the data store's config before
 * setting itself as the binding context. Every item goes through one of the RegisterCustomInfoPage
 * overloads, which find or create the category by its text and re-sort both levels by their order
 * values. Handlers such as the bookmark, color and learning updates later edit the same
 * categoryItems collection in place.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using teacher.module.Extensions;
using teacher.module.Services;
using teacher.module.Views;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace teacher.Views
{
    [DesignTimeVisible(false)]
    public partial class MenuPage : BaseContentPage, INotifyPropertyChanged
    {
        /// <summary>
        /// Same literal that UpdateLearningListInMenu searches for and that InitMenus uses as the
        /// learning category text.
        /// </summary>
        public const string learningMenu = "Обучение";
        public const string linksMenu = "Ссылки";

        /// <summary>
        /// The 'as' cast yields null when the application's main page is not a MainPage, so the
        /// menu actions that navigate through it assume it is one.
        /// </summary>
        public static MainPage rootPage => Application.Current.MainPage as MainPage;
        /// <summary>
        /// Raised at the end of menu construction, after the built-in items exist, so subscribers
        /// can add their own items to this page.
        /// </summary>
        public static event Action<MenuPage> onStart;
        /// <summary>
        /// Replaced by a new sorted collection on each registration rather than edited in place, so
        /// bindings depend on the property change notification to see it.
        /// </summary>
        public ObservableCollection<CustomCategoryMenuItem> categoryItems { get; set; }

        StackLayout menuLayout;
        bool resourceItemsAdded;

        bool _rateUsVisible;
        /// <summary>
        /// Each bindable property below raises PropertyChanged in its setter because the page
        /// itself is the binding context.
        /// </summary>
        public bool rateUsVisible { get => _rateUsVisible; set {
                _rateUsVisible = value;
                OnPropertyChanged(nameof(rateUsVisible));
            } }

        bool _showExam = false;
        public bool showExam { get => _showExam; set {
                _showExam = value;
                OnPropertyChanged(nameof(showExam));
            } }

        bool _isFree;
        public bool isFree { get => _isFree; set {
                _isFree = value;
                OnPropertyChanged(nameof(isFree));
            } }

        bool _hasMore1Database;
        public bool hasMore1Database {
            get => _hasMore1Database;
            set {
                _hasMore1Database = value;
                OnPropertyChanged(nameof(hasMore1Database));
            }
        }

        string _starterPackString;
        public string starterPackString {
            get => _starterPackString;
            set {
                _starterPackString = value;
                OnPropertyChanged(nameof(starterPackString));
            }
        }

        string _starterPackCounter;
        public string starterPackCounter {
            get => _starterPackCounter;
            set {
                _starterPackCounter = value;
                OnPropertyChanged(nameof(starterPackCounter));
            }
        }

        public MenuPage ()
		{
			// Must run first: the named labels and button used next are created by the XAML load.
			InitializeComponent ();

            categoryItems = new ObservableCollection<CustomCategoryMenuItem>();

            menuCategoryLbl.Text = ProjectSettings.menuBuyCategory;
            buyFullVersionButton.Text = ProjectSettings.menuBuyButton;
            menuTitle.Text = ProjectSettings.menuAppName;

            rateUsVisible = teacher.module.Services.Prefs.IsFullVersion();

            // Removing before adding keeps this instance's handler attached at most once per
            // event.
            AppConfig.onChanged -= AppConfigChanged;
            AppConfig.onChanged += AppConfigChanged;

            Prefs.onDatabaseChanged -= HandleDatabaseChanged;
            Prefs.onDatabaseChanged += HandleDatabaseChanged;

            Prefs.onLearningInMenuChanged += UpdateLearningListInMenu;

            Prefs.onSessionChanged -= HandleSessionChanged;
            Prefs.onSessionChanged += HandleSessionChanged;

            Prefs.onColorThemeChanged -= UpdateColorInMenu;
            Prefs.onColorThemeChanged += UpdateColorInMenu;

            Prefs.onBookmarksChanged -= UpdateBookmarksInMenu;
            Prefs.onBookmarksChanged += UpdateBookmarksInMenu;

            PriceManager.onPriceChanged -= PriceManager_onPriceChanged;
            PriceManager.onPriceChanged += PriceManager_onPriceChanged;

            // Steps run in this order: state is applied first, then InitMenus builds the items,
            // then onStart lets others add theirs, then UpdateLearningListInMenu runs, which needs
            // the learning category InitMenus created.
            HandleSessionChanged(Prefs.GetSession());
            categoryItems.Clear();
            HandleDatabaseChanged();
            AppConfigChanged(AppConfig.current);

            InitMenus();
            onStart?.Invoke(this);
            UpdateLearningListInMenu();
            // True only when the data store holds two or more configs.
            hasMore1Database = DependencyService.Get<Services.MockDataStore>().configList.Count > 1;
            
            // Set after all items and flags are in place so the first binding pass reads final
            // values.
            BindingContext = this;

            LoadPrices();
		}

        /// <summary>
        /// Awaits each product's price in turn, so one load finishes before the next starts;
        /// results arrive through onPriceChanged.
        /// </summary>
        async void LoadPrices() {
            foreach (var item in AppConfig.current.purchases)
                await PriceManager.LoadPrice(item.productId);
        }

        /// <summary>
        /// The product and first two arguments are ignored; every price event overwrites the
        /// counter, so with several purchases the last price to arrive is shown.
        /// </summary>
        void PriceManager_onPriceChanged(teacher.module.Models.AppPrice arg1, string arg2, string formattedPrice)
        {
            starterPackCounter = formattedPrice;
            starterPackString = AppConfig.current.starterPackString;
        }

        void UpdateColorInMenu()
        {
            // Asks every item of every category to refresh its color after a theme change.
            categoryItems.ForEach((c) => {
                c.items.ForEach((x) => {
                    x.UpdateColor();
                });
            });
        }

        void UpdateBookmarksInMenu()
        {
            categoryItems.ForEach((x) =>
            {
                 // Walks backwards so RemoveAt does not shift an index that has not been checked
                 // yet.
                 for (int i = x.items.Count - 1; i >= 0; i--) {
                    if (x.items[i].tag == "bookmark") {
                         x.items.RemoveAt(i);
                     }
                 } 
            });
            // Drops every category left empty, not only the bookmark one; categories that still
            // hold items stay.
            for (int i = categoryItems.Count - 1; i >= 0; i--) {
                 if (categoryItems[i].items.Count == 0) {
                     categoryItems.RemoveAt(i);
                 }
             }
            // Adds one item per saved bookmark under the "Сохранено" category with order 50 and
            // category order 2, tagged "bookmark" so the next call can remove them again.
            Prefs.GetBookmarks().list.ForEach((mark) => {
                RegisterCustomInfoPage(() => {
                    rootPage.NavigateFromMenu(0);
                    Prefs.ShowBookmarks();
                }, mark.text, "Сохранено", ImageSource.FromFile("menu_icon_7.png"), Color.Gray, 50, 2, "bookmark");
             });
        }

        void UpdateLearningListInMenu()
        {
            var item = categoryItems.FirstOrDefault(x => x.text == "Обучение");
            if (item != null) {
                // Visible only when the preference is on and the current config has at least one
                // item; if the category is absent nothing happens.
                item.visibleInMenu = Prefs.showLearningInMenu && DependencyService.Get<Services.MockDataStore>().config.items.Count > 0;
                item.action = () => {
                    rootPage.NavigateFromMenu(0);
                    Prefs.ShowLearningItems();
                };
            }
        }
        ~MenuPage()
        {
            AppConfig.onChanged -= AppConfigChanged;
            Prefs.onDatabaseChanged -= HandleDatabaseChanged;
            Prefs.onLearningInMenuChanged -= UpdateLearningListInMenu;
            Prefs.onBookmarksChanged -= UpdateBookmarksInMenu;

            PriceManager.onPriceChanged -= PriceManager_onPriceChanged;
        }
        /// <summary>
        /// Bookmarks go in first, then the learning, developer and link entries. The learning and
        /// "Сохранено" categories both use category order 2, and List.Sort is not stable, so their
        /// relative position is not fixed.
        /// </summary>
        void InitMenus() {
            UpdateBookmarksInMenu();
            var colorName = "attenSki";
            // Resolves the named color "attenSki" once; it is used only for the learning-list
            // entry.
            var color = colorName.GetColor();

            RegisterCustomInfoPage(() => {
                rootPage.NavigateFromMenu(1);
            }, "О вожатском деле", "Обучение", "menu_icon_4.png", null, 1, 2);

                RegisterCustomInfoPage(() => {
                    rootPage.NavigateFromMenu(7);
                }, "Правила игр", "Обучение", "menu_icon_5.png", null, 2, 2);

            RegisterCustomInfoPage(() =>
            {
                rootPage.NavigateFromMenu(3);
            }, "Смена активностей", "Обучение", "session_programm.png", null, 3, 2);

            RegisterCustomInfoPage(() => {
                rootPage.NavigateFromMenu(6);
            }, "Занятию в лагере", "Обучение", "summari.png", null, 4, 2);

            RegisterCustomInfoPage(() => {
                rootPage.NavigateFromMenu(4);
            }, "Защита прав детей", "Обучение", "menu_icon_17.png", null, 5, 2);

                RegisterCustomInfoPage(() => {
                    rootPage.NavigateFromMenu(2);
                }, "Кто такой вожатый?", "Обучение", "menu_icon_19.png", null, 6, 2);

                RegisterCustomInfoPage(ShowLearningPage, "Список обучения", "Обучение", "list.png", color, 7, 2);

            RegisterCustomInfoPage(() => {
                rootPage.NavigateFromMenu(9);
            }, "Результаты теста", "Разработчик", "menu_test.png", null, 0, 5);

                // Rate-us appears only when it is free for everyone or the app is the full
                // version, and the config also enables it.
                if (AppConfig.current.freeRateUs || teacher.module.Services.Prefs.IsFullVersion()) {
                    if (AppConfig.current.showRateUs) {
                        RegisterCustomInfoPage(() =>
                        {
                            // Choosing it disables further rate-us prompts before opening the
                            // store page and reporting the "rate_us" event.
                            Prefs.DisableRateUs();
                            OpenRateUs();
                            ApiManager.ReportEvent?.Invoke("rate_us");
                        }, "Оцените", "Разработчик", "star.png", null, 1, 5);
                    }
                }

                RegisterCustomInfoPage(() =>
                {
                    Services.ClientExtensions.OpenContactsUs();
                }, "Обратная связь", "Разработчик", "letter.png", null, 2, 5);

                if (!ProjectSettings.isRuStore) {
                    RegisterCustomInfoPage(() => {
                        OpenDevPage();
                    }, "Остальные приложения", "Разработчик", "apps.png", null, 5, 5);
                }

            // Each config entry tagged "talentics" becomes a link under "Полезные ссылки"; every
            // other entry pushes an InfoContentPage for that entry, with its color built from the
            // first three values of its color array.
            foreach (var item in DependencyService.Get<Services.MockDataStore>().config.cfg.menuItems)
            {
                if (item.tag == "talentics") {
                    RegisterCustomLink(ApiManager.TalenticsLink, item.text, ImageSource.FromResource($"{myNamespace}.{item.image}", typeof(ImageResourceExtension).GetTypeInfo().Assembly));
                } else {
                    RegisterCustomInfoPage(() => {
                        // The lambda captures the foreach variable, which is fresh on each pass,
                        // so each menu item opens its own config entry.
                        var page = new InfoContentPage(item);
                        Navigation.PushAsync(page);
                    }, item.text, item.category, ImageSource.FromResource($"{myNamespace}.{item.image}", typeof(ImageResourceExtension).GetTypeInfo().Assembly), Color.FromRgb(item.color[0], item.color[1], item.color[2]), item.order, item.categoryOrder);
                }
            }
		}

        public void RegisterCustomLink(string url, string name, ImageSource img)
        {
            // Order 0 means the link is appended after the existing links; the links category gets
            // category order 3.
            RegisterCustomInfoPage(() => {
                url.OpenLink();
            }, name, "Полезные ссылки", img, null, 0, 3);
        }

        void HandleSessionChanged(string session)
        {
            rateUsVisible = teacher.module.Services.Prefs.IsFullVersion();
            // A null or empty session counts as the free state.
            isFree = string.IsNullOrEmpty(session);
        }

        /// <summary>
        /// Takes a page instead of an action and otherwise works like the Action overload below.
        /// </summary>
        public void RegisterCustomInfoPage(Page p, string name, string category, ImageSource img, Color? color = null, int order = 0, int categoryOrder = 0, string tag = null)
        {
            // With no color given, the theme color "menuArea" is used and its name is stored on
            // the item; a given color leaves colorName null.
            string colorName = null;
            if (color == null)
            {
                colorName = "menuArea";
                color = colorName.GetColor();
            }
            // An empty category drops the item silently, after the color has already been
            // resolved.
            if (string.IsNullOrEmpty(category))
            {
                return;
            }

            var cat = categoryItems.FirstOrDefault(c => c.text == category);
            // The category order is applied only when the category is created; later calls passing
            // another category order do not change it.
            if (cat == null)
            {
                cat = new CustomCategoryMenuItem(this){ text = category, order = categoryOrder };
                categoryItems.Add(cat);
            }

            var sorted = categoryItems.ToList();
            // Sorts ascending by order; the comparer subtracts the two values.
            sorted.Sort((l, r) => l.order - r.order);
            categoryItems = new ObservableCollection<CustomCategoryMenuItem>(sorted);

            // Order 0 means append: with three items already present, the new item gets order 4.
            if (order == 0) {
                order = cat.items.Count + 1;
            }
            cat.items.Add(new CustomMenuItem(this) {text = name, color = color.Value, colorName = colorName, page = p, image = img, order = order, tag = tag});

            var items = cat.items.ToList();
            items.Sort((l, r) => l.order - r.order);
            // The sorted copy replaces the category's item collection instead of reordering it.
            cat.items = new ObservableCollection<CustomMenuItem>(items);

            OnPropertyChanged(nameof(categoryItems));
        }

        public void RegisterCustomInfoPage(Action p, string name, string category, ImageSource img, Color? color = null, int order = 0, int categoryOrder = 0, string tag = null)
        {
            string colorName = null;
            if (color == null)
            {
                colorName = "menuArea";
                color = colorName.GetColor();
            }
            if (string.IsNullOrEmpty(category))
            {
                return;
            }

            var cat = categoryItems.FirstOrDefault(c => c.text == category);
            if (cat == null)
            {
                cat = new CustomCategoryMenuItem(this){ text = category, order = categoryOrder };
                categoryItems.Add(cat);
            }

            var sorted = categoryItems.ToList();
            sorted.Sort((l, r) => l.order - r.order);
            categoryItems = new ObservableCollection<CustomCategoryMenuItem>(sorted);

            if (order == 0) {
                order = cat.items.Count + 1;
            }
            cat.items.Add(new CustomMenuItem(this) {text = name, color = color.Value, colorName = colorName, action = p, image = img, order = order, tag = tag});

            var items = cat.items.ToList();
            items.Sort((l, r) => l.order - r.order);
            cat.items = new ObservableCollection<CustomMenuItem>(items);

            OnPropertyChanged(nameof(categoryItems));
        }

        /// <summary>
        /// Same steps as the overloads above, but the image is a resource name loaded from the
        /// assembly holding ImageResourceExtension, prefixed with myNamespace.
        /// </summary>
        public void RegisterCustomInfoPage(Action p, string name, string category, string img, Color? color = null, int order = 0, int categoryOrder = 0, string tag = null)
        {
            string colorName = null;
            if (color == null)
            {
                colorName = "menuArea";
                color = colorName.GetColor();
            }
            if (string.IsNullOrEmpty(category))
            {
                return;
            }

            var cat = categoryItems.FirstOrDefault(c => c.text == category);
            if (cat == null)
            {
                cat = new CustomCategoryMenuItem(this){ text = category, order = categoryOrder };
                categoryItems.Add(cat);
            }

            var sorted = categoryItems.ToList();
            sorted.Sort((l, r) => l.order - r.order);
            categoryItems = new ObservableCollection<CustomCategoryMenuItem>(sorted);

            if (order == 0) {
                order = cat.items.Count + 1;
            }
            // The tag is set here too, so bookmark removal can find items added through this
            // overload.
            cat.items.Add( new CustomMenuItem(this) { tag = tag, text = name, color = color.Value, colorName = colorName, action = p, image = ImageSource.FromResource($"{myNamespace}.{img}", typeof(ImageResourceExtension).GetTypeInfo().Assembly), order = order});

            var items = cat.items.ToList();
            items.Sort((l, r) => l.order - r.order);
            cat.items = new ObservableCollection<CustomMenuItem>(items);
            // Records that at least one item was added through the resource-name overload.
            resourceItemsAdded = true;
        }
	}
}
