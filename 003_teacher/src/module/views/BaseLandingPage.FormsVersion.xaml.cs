/*
 * Runs a landing screen that binds to itself and exposes its state as notifying properties:
 * continue-learning card, usage stats, favorites and errors counts, price texts, hints and pinned
 * bookmarks. The constructor reads the initial state from Prefs, AppConfig and the MockDataStore
 * service and subscribes to static change events from AppConfig, PriceManager and Prefs, whose
 * handlers update single properties. OnAppearing recomputes everything that depends on stored
 * progress each time the page is shown. Click handlers route navigation through MenuPage.rootPage
 * or MainPage.mainPage. ContinueClickHandler rebuilds a whole navigation stack down to the last
 * opened question before handing it to the menu.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Acr.UserDialogs;
using FFImageLoading;
using Ionic.Zip;
using teacher.Services;
using teacher.ViewModels;
using teacher.module.Models;
using teacher.module.Services;
using teacher.Views;
using Device = Xamarin.Forms.Device;
using Frame = Xamarin.Forms.Frame;
using DependencyService = Xamarin.Forms.DependencyService;
using Xamarin.Forms.Xaml;

namespace teacher.module.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseLandingPage : BaseContentPage
    {
        /// <summary>
        /// Static, so it is shared by every instance: it stays true after any landing page has
        /// appeared once, which OnAppearing uses to end the first-run state on a later appearance.
        /// </summary>
        private static bool IsAppearedOnce;

        /// <summary>
        /// Set while ContinueClickHandler is running so that repeated taps during its awaits are
        /// ignored; it is cleared in that handler's finally block.
        /// </summary>
        private bool isWaitClickBusy;

        private string m_databaseName;
        public string databaseName {
            get { return m_databaseName; }
            set
            {
                m_databaseName = value;
                OnPropertyChanged(nameof(databaseName));
            }
        }

        /// <summary>
        /// Computed on each read and never announced through OnPropertyChanged, so a binding sees
        /// the value taken when it reads the property.
        /// </summary>
        public bool showDatabaseSelector => DependencyService.Get<MockDataStore>().configList.Count > 1;

        private QuestionItem m_continueQuestion;
        public QuestionItem continueQuestion
        {
            get { return m_continueQuestion; }
            set
            {
                m_continueQuestion = value;
                OnPropertyChanged(nameof(continueQuestion));
            }
        }

        private string m_continueMode;
        public string continueMode
        {
            get { return m_continueMode; }
            set
            {
                m_continueMode = value;
                OnPropertyChanged(nameof(continueMode));
            }
        }

        private string m_continueProgress;
        public string continueProgress {
            get { return m_continueProgress; }
            set
            {
                m_continueProgress = value;
                OnPropertyChanged(nameof(continueProgress));
            }
        }

        /// <summary>
        /// Fraction from 0 to 1 for the progress bar, set in OnAppearing as answered or tried items
        /// divided by the total.
        /// </summary>
        private double m_continueProgressValue = 0;
        public double continueProgressValue
        {
            get { return m_continueProgressValue; }
            set
            {
                m_continueProgressValue = value;
                OnPropertyChanged(nameof(continueProgressValue));
            }
        }

        private string m_continueCaption;
        public string continueCaption
        {
            get { return m_continueCaption; }
            set
            {
                m_continueCaption = value;
                OnPropertyChanged(nameof(continueCaption));
            }
        }

        /// <summary>
        /// Starts from Prefs.IsFirstStart() in the constructor and is cleared in OnAppearing; while
        /// true, the buy button is hidden.
        /// </summary>
        private bool m_isFirstRun = false;
        public bool isFirstRun
        {
            get { return m_isFirstRun; }
            set
            {
                m_isFirstRun = value;
                OnPropertyChanged(nameof(isFirstRun));
            }
        }

        /// <summary>
        /// Backed by Prefs instead of a field, so the value persists and every instance reads the
        /// same setting.
        /// </summary>
        public bool showHints
        {
            get { return Prefs.showLandingHints; }
            set
            {
                Prefs.showLandingHints = value;
                OnPropertyChanged(nameof(showHints));
            }
        }

        private string m_hintText;
        public string hintText
        {
            get { return m_hintText; }
            set
            {
                m_hintText = value;
                OnPropertyChanged(nameof(hintText));
            }
        }

        private string m_hintAuthor;
        public string hintAuthor
        {
            get { return m_hintAuthor; }
            set
            {
                m_hintAuthor = value;
                OnPropertyChanged(nameof(hintAuthor));
            }
        }


        private string m_buyProductName;
        public string buyProductName
        {
            get { return m_buyProductName; }
            set
            {
                m_buyProductName = value;
                OnPropertyChanged(nameof(buyProductName));
            }
        }

        private string m_buyProductCategory;
        public string buyProductCategory
        {
            get { return m_buyProductCategory; }
            set
            {
                m_buyProductCategory = value;
                OnPropertyChanged(nameof(buyProductCategory));
            }
        }

        private string m_starterPackString;
        public string starterPackString
        {
            get { return m_starterPackString; }
            set
            {
                m_starterPackString = value;
                OnPropertyChanged(nameof(starterPackString));
            }
        }

        private string m_starterPackShortString;
        public string starterPackShortString
        {
            get { return m_starterPackShortString; }
            set
            {
                m_starterPackShortString = value;
                OnPropertyChanged(nameof(starterPackShortString));
            }
        }

        private string m_starterPackCounter;
        public string starterPackCounter
        {
            get { return m_starterPackCounter; }
            set
            {
                m_starterPackCounter = value;
                OnPropertyChanged(nameof(starterPackCounter));
            }
        }


        private string m_userStats;
        public string userStats
        {
            get { return m_userStats; }
            set
            {
                m_userStats = value;
                OnPropertyChanged(nameof(userStats));
            }
        }


        private string m_priceString;
        public string priceString
        {
            get { return m_priceString; }
            set
            {
                m_priceString = value;
                OnPropertyChanged(nameof(priceString));
            }
        }

        private string m_priceString2;
        public string priceString2
        {
            get { return m_priceString2; }
            set
            {
                m_priceString2 = value;
                OnPropertyChanged(nameof(priceString2));
            }
        }

        private string m_priceString3;
        public string priceString3
        {
            get { return m_priceString3; }
            set
            {
                m_priceString3 = value;
                OnPropertyChanged(nameof(priceString3));
            }
        }

        private bool m_showBuyButton;
        public bool showBuyButton
        {
            get { return m_showBuyButton; }
            set
            {
                m_showBuyButton = value;
                OnPropertyChanged(nameof(showBuyButton));
            }
        }

        private bool m_useFastBuy;
        public bool useFastBuy
        {
            get { return m_useFastBuy; }
            set
            {
                m_useFastBuy = value;
                OnPropertyChanged(nameof(useFastBuy));
            }
        }

        private bool m_priceLoaderVisible;
        public bool priceLoaderVisible
        {
            get { return m_priceLoaderVisible; }
            set
            {
                m_priceLoaderVisible = value;
                OnPropertyChanged(nameof(priceLoaderVisible));
            }
        }

        /// <summary>
        /// Also stored in Prefs; Prefs_onLearningInMenuChanged re-raises this property when the
        /// setting changes elsewhere.
        /// </summary>
        public bool showLearningInMenu
        {
            get { return Prefs.showLearningInMenu; }
            set
            {
                Prefs.showLearningInMenu = value;
                OnPropertyChanged(nameof(showLearningInMenu));
            }
        }

        private string m_favoritesString;
        public string favoritesString
        {
            get { return m_favoritesString; }
            set
            {
                m_favoritesString = value;
                OnPropertyChanged(nameof(favoritesString));
            }
        }

        private string m_errorsString;
        public string errorsString
        {
            get { return m_errorsString; }
            set 
            {
                m_errorsString = value;
                OnPropertyChanged(nameof(errorsString));
            }
        }

        /// <summary>
        /// True on iOS, and on Android only when the RuStore build flag is off.
        /// </summary>
        public bool showMoreApps => !isAndroid || !ProjectSettings.isRuStore;


        /// <summary>
        /// Binding wrapper for a pinned bookmark, holding the stored Bookmark so that
        /// BookmarkClickHandler can read its page id and position.
        /// </summary>
        public class BookmarkItem : BaseViewModel
        {
            public BookmarkItem(BaseContentPage p) : base(p)
            {

            }

            public Bookmark bookmark;

            public string name { get; set; }
        }


        /// <summary>
        /// The setter raises no notification; Prefs_onBookmarksChanged edits this same collection
        /// in place and then raises the property itself.
        /// </summary>
        private ObservableCollection<BookmarkItem> m_bookmarks = new ObservableCollection<BookmarkItem>();
        public ObservableCollection<BookmarkItem> bookmarks
        {
            get { return m_bookmarks; }
            set { m_bookmarks = value;  }
        }

        private void AppConfig_onChanged(AppConfig config)
        {
            // On iOS fast buy is always on; on Android it follows the config value. The
            // constructor uses the same rule with AppConfig.current.
            useFastBuy = !isAndroid || config.useFastBuy;
        }

        private void Prefs_onSessionChanged(string session)
        {
            // The argument is ignored: the buy button shows only when the full version is not
            // owned and the first run has ended.
            showBuyButton = !Prefs.IsFullVersion() && !isFirstRun;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // First run ends on the second appearance, counting across all instances: the first
            // OnAppearing only sets the static flag, and a later one clears isFirstRun and
            // recomputes showBuyButton so that the buy button can appear.
            if (isFirstRun)
            {
                if (IsAppearedOnce)
                {
                    isFirstRun = false;
                    Prefs_onSessionChanged(null);
                }
            }

            if (!IsAppearedOnce)
                IsAppearedOnce = true;

            // Integer division splits the stored seconds, for example 3725 s gives h = 1 and m =
            // 2; when h is 0 the hours part of the format becomes an empty string.
            var h = Prefs.timeSpentInSec / 3600;
            var m = Prefs.timeSpentInSec / 60 % 60;

            if (Prefs.tapsSpent == 0)
                userStats = null;
            else
            {
                var integerPart = Prefs.tapsSpent;
                var tapsString = Strings.rTaps4;

                // Picks one of four plural strings from the last digits. For example 21 gives
                // rTaps2, 23 gives rTaps3 and 25 gives rTaps4. Because the 10..20 range check runs
                // afterwards, 11, 111 and 20 all end up with rTaps1.
                if (integerPart % 10 == 1) 
                    tapsString = Strings.rTaps2;

                if (integerPart % 100 >= 10 && integerPart % 100 <= 20)
                    tapsString = Strings.rTaps1;
                else if (integerPart % 10 == 2 || integerPart % 10 == 3 || integerPart % 10 == 4)
                    tapsString = Strings.rTaps3;

                userStats = string.Format(Strings.userStats, h > 0 ? h + Strings.rHours : "", m, Prefs.tapsSpent, tapsString);
            }

            UpdateDatabaseName();
           
            // The whole continue card is computed inside a try block, and any exception, such as
            // SingleOrDefault finding several types with one mask, clears continueQuestion and
            // hides the card.
            var data = DependencyService.Get<MockDataStore>();

            try
            {
                // A lastMarathonId of -1 means no marathon is in progress, so the card resumes a
                // single question instead.
                continueMode = Prefs.lastMarathonId == -1 ? Strings.continueModeQuestion : Strings.continueModeMarathon;
                    
                // The question is looked up first. In marathon mode it is cleared only when the
                // marathon itself is no longer stored, and the caption and progress come from the
                // marathon.
                continueQuestion = data.config.items.FirstOrDefault(x => x.id == Prefs.lastQuestionId);

                if (Prefs.lastMarathonId > -1)
                {
                    var marathon = Prefs.GetMarathonList().list.FirstOrDefault(x => x.dateCreated == Prefs.lastMarathonId);

                    if (marathon == null)
                        continueQuestion = null;
                    else
                    {
                        continueCaption = marathon.name;
                        // Progress counts marathon questions that have at least one answer, for
                        // example 12 of 40 gives 0.3. With an empty question list the double
                        // division yields NaN rather than throwing.
                        var integerPart = marathon.questions.Count(x => x.answers.Count > 0);
                        continueProgress = string.Format(Strings.progressLearningFormatMarathon, integerPart, marathon.questions.Count);
                        continueProgressValue = (double)integerPart / (double)marathon.questions.Count;
                    }
                }
                else if (continueQuestion != null)
                {
                    var questionType = data.config.cfg.itemTypes.SingleOrDefault(x => x.mask == Prefs.lastCategoryId);

                    // The card is hidden when the stored category is no longer selected; the
                    // second argument is passed as true to GetCategorySelected.
                    if (!Prefs.GetCategorySelected((QuestionTypeMask)questionType.mask, true))
                        continueQuestion = null;
                    else
                    {
                        // With several item types the caption is the type name; with a single type
                        // it is the question's own category. Either way it falls back to the
                        // question text when no type matched.
                        if (data.config.cfg.itemTypes.Count > 1)
                        {
                            if (questionType != null)
                                continueCaption = questionType.name;
                            else
                                continueCaption = continueQuestion.question;
                        }
                        else
                        {
                            if (questionType != null)
                                continueCaption = continueQuestion.category;
                            else
                                continueCaption = continueQuestion.question;
                        }

                        // The pack is every item whose type bit is set in the category mask, so a
                        // mask that combines two types counts items of both. Progress is the share
                        // of those items tried at least once.
                        var packList = data.config.items.FindAll(x => ((QuestionTypeMask)questionType.mask).HasFlag(x.itemType));
                        var integerPart = packList.Count(x => Prefs.GetItemTries(x) > 0);
                        continueProgress = string.Format(Strings.progressLearningFormatQuestion, integerPart, packList.Count);
                        continueProgressValue = (double)integerPart / (double)packList.Count;
                    }
                }
            }
            catch
            {
                continueQuestion = null;
            }

            // The menu setting overrides everything above: when learning is hidden, the card is
            // cleared even if a valid last question exists.
            if (!Prefs.showLearningInMenu)
                continueQuestion = null;

            // If counting fails, the empty catch leaves favoritesString and errorsString at their
            // previous values.
            try
            {
                var count = data.config.items.Count(x => Prefs.GetItemFavorite(x));
                var name = Strings.favoriteEyesEmpty;

                // Same plural selection as the taps count. A count of 0 or 5 to 9 keeps the Empty
                // string, 10 to 20 (after mod 100) uses favoriteEyes, 1 uses the Record form and 2
                // to 4 uses the Eye form.
                if (count % 100 >= 10 && count % 100 <= 20)
                    name = Strings.favoriteEyes;
                else if (count % 10 == 1)
                    name = Strings.favoriteEyesEyeRecord;
                else if (count % 10 == 2 || count % 10 == 3 || count % 10 == 4)
                    name = Strings.favoriteEyesEye;

                favoritesString = string.Format(Strings.favoriteInfoEditsFormat, count, name);

                // Counts items with at least one recorded error and then applies the same plural
                // rules.
                count = data.config.items.Count(x => Prefs.GetItemErrors(x) > 0);

                name = Strings.errorsInfoEditsEmpty;

                if (count % 100 >= 10 && count % 100 <= 20)
                    name = Strings.errorsInfoEditsEdits;
                else if (count % 10 == 1)
                    name = Strings.errorsInfoEditsErrors;
                else if (count % 10 == 2 || count % 10 == 3 || count % 10 == 4)
                    name = Strings.errorsInfoEditsError;

                errorsString = string.Format(Strings.errorsInfoEditsFormat, count, name);
            }
            catch
            {

            }
        }
      
        /// <summary>
        /// Rebuilds the list from stored bookmarks in their stored order, keeping only pinned ones;
        /// Clear and Add raise collection notifications for an attached view.
        /// </summary>
        private void Prefs_onBookmarksChanged()
        {
            bookmarks.Clear();

            Prefs.GetBookmarks().list.ForEach(x =>
            {
                if (x.pinned)
                {
                    var page = DependencyService.Get<MockDataStore>().config.allPages.FirstOrDefault(y => y.id == x.pageId);

                    bookmarks.Add(new BookmarkItem(this) 
                    { 
                        name = x.name,
                        bookmark = x
                    });
                }
            });

            OnPropertyChanged(nameof(bookmarks));
        }

        /// <summary>
        /// Sets the initial state before BindingContext is assigned at the end, so bindings read
        /// values that are already filled when they attach.
        /// </summary>
        public BaseLandingPage()
        {
            this.InitializeComponent();

            isFirstRun = Prefs.IsFirstStart();

            
            // Computes showBuyButton only after isFirstRun is known, since the result depends on
            // it.
            Prefs_onSessionChanged(null);

            Prefs_onBookmarksChanged();

            // The loader stays visible until PriceManager raises its first price event.
            priceLoaderVisible = true;


            // Removing a handler before adding it keeps each handler of this instance attached at
            // most once.
            AppConfig.onChanged -= AppConfig_onChanged;
            AppConfig.onChanged += AppConfig_onChanged;
            PriceManager.onPriceChanged -= PriceManager_onPriceChanged;
            PriceManager.onPriceChanged += PriceManager_onPriceChanged;
            Prefs.onSessionChanged -= Prefs_onSessionChanged;
            Prefs.onSessionChanged += Prefs_onSessionChanged;
            Prefs.onBookmarksChanged -= Prefs_onBookmarksChanged;
            Prefs.onBookmarksChanged += Prefs_onBookmarksChanged;
            Prefs.onLearningInMenuChanged -= Prefs_onLearningInMenuChanged;
            Prefs.onLearningInMenuChanged += Prefs_onLearningInMenuChanged;
            Prefs.onShowLandingHintsChanged -= Prefs_onShowLandingHintsChanged;
            Prefs.onShowLandingHintsChanged += Prefs_onShowLandingHintsChanged;
            Prefs.onDatabaseChanged -= UpdateDatabaseName;
            Prefs.onDatabaseChanged += UpdateDatabaseName;
            Prefs.onLastQuestionIdChanged -= OnLastQuestionChanged;
            Prefs.onLastQuestionIdChanged += OnLastQuestionChanged;

            buyProductName = ProjectSettings.menuBuyCategory;
            buyProductCategory = ProjectSettings.menuBuyButton;
            // Placeholder shown until PriceManager_onPriceChanged replaces the price strings.
            priceString = Strings.calculating;
            priceString2 = null;
            priceString3 = null;

            useFastBuy = !isAndroid || AppConfig.current.useFastBuy;

            if (Device.RuntimePlatform == Device.iOS)
                Title = ProjectSettings.menuProductName;

            var config = DependencyService.Get<MockDataStore>();

            try
            {
                // Hints come from a password-protected zip entry whose password is
                // ProjectSettings.uniKey written twice. The entry is read into memory, rewound and
                // parsed as UTF-8 JSON into a HintsPackage.
                if (config.files.TryGetValue("hints.json", out ZipEntry entry))
                {
                    var ms = new System.IO.MemoryStream();
                    entry.ExtractWithPassword(ms, ProjectSettings.uniKey + ProjectSettings.uniKey);
                    ms.Position = 0;
                    var data = Newtonsoft.Json.JsonConvert.DeserializeObject(System.Text.Encoding.UTF8.GetString(ms.ToArray()), typeof(HintsPackage)) as HintsPackage;

                    if (data.items.Count > 0)
                    {
                        // Random.Next has an exclusive upper bound, so any index from 0 to Count-1
                        // can be picked. If the entry is missing, both hint fields stay null; if
                        // reading fails, both become empty strings.
                        var randomItem = data.items[new System.Random().Next(0, data.items.Count)];
                        hintAuthor = randomItem.author;
                        hintText = randomItem.text;
                    }
                }

            }
            catch
            {
                hintText = "";
                hintAuthor = "";
            }

            BindingContext = this;
        }

        /// <summary>
        /// Also serves as the Prefs.onDatabaseChanged handler, so the caption follows a switch of
        /// the active database.
        /// </summary>
        private void UpdateDatabaseName()
        {
            databaseName = DependencyService.Get<MockDataStore>().config.cfg.dbDescription;
        }

        /// <summary>
        /// Detaches every handler the constructor attached to the static events.
        /// </summary>
        ~BaseLandingPage()
        {
            AppConfig.onChanged -= AppConfig_onChanged;
            Prefs.onSessionChanged -= Prefs_onSessionChanged;
            Prefs.onBookmarksChanged -= Prefs_onBookmarksChanged;
            Prefs.onLearningInMenuChanged -= Prefs_onLearningInMenuChanged;
            PriceManager.onPriceChanged -= PriceManager_onPriceChanged;
            Prefs.onShowLandingHintsChanged -= Prefs_onShowLandingHintsChanged;
            Prefs.onDatabaseChanged -= UpdateDatabaseName;
            Prefs.onLastQuestionIdChanged -= OnLastQuestionChanged;
        }

        private void Prefs_onShowLandingHintsChanged()
        {
            OnPropertyChanged(nameof(showHints));
        }

        /// <summary>
        /// Called with a price, a starter-pack text and a counter. The loader is hidden both at the
        /// start and in finally, whatever the outcome.
        /// </summary>
        private void PriceManager_onPriceChanged(AppPrice price, string starterPack, string counter)
        {
            priceLoaderVisible = false;
            starterPackCounter = counter;
            starterPackString = starterPack;
            starterPackShortString = AppConfig.current.starterPackString;

            try
            {
                // With no price or an empty base price, the price strings keep their earlier
                // values, possibly the calculating placeholder.
                if (price != null && !string.IsNullOrEmpty(price.basePrice))
                {
                    // Android strings get a ruble sign appended, while iOS uses the price strings
                    // as given. Example with an active starter pack: base "299" and discount "199"
                    // give "299 ₽" and "199 ₽" on Android.
                    if (Device.RuntimePlatform == Device.Android)
                    {
                        // The two-price layout needs a non-empty starter pack and a discount that
                        // differs from the base price. If the discount is null in that case,
                        // nothing is changed; otherwise the single-price layout is used.
                        if (!string.IsNullOrEmpty(starterPack) && price.discontPrice != price.basePrice)
                        {
                            if (price.discontPrice != null)
                            {
                                priceString = Strings.ratesPriceAndroid;
                                priceString2 = price.basePrice + " ₽";
                                priceString3 = price.discontPrice + " ₽";
                            }
                        }
                        else
                        {
                            priceString = Strings.ratesPriceOnceAndroid;
                            priceString2 = price.basePrice + " ₽";
                            priceString3 = null;
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(starterPack) && price.discontPrice != price.basePrice)
                        {
                            if (price.discontPrice != null)
                            {
                                priceString = Strings.ratesPriceIos;
                                priceString2 = price.basePrice;
                                priceString3 = price.discontPrice;
                            }
                        }
                        else
                        {
                            priceString = Strings.ratesPriceOnceIos;
                            priceString2 = price.basePrice;
                            priceString3 = null;
                        }
                    }
                }
            }
            catch
            {
                priceString = null;
                priceString2 = null;
                priceString3 = null;
            }
            finally
            {
                priceLoaderVisible = false;
            }
        }

        /// <summary>
        /// Only clears the card when learning is hidden; turning it back on leaves the card empty
        /// until the next OnAppearing recomputes it.
        /// </summary>
        private void Prefs_onLearningInMenuChanged()
        {
            OnPropertyChanged(nameof(showLearningInMenu));

            if (!Prefs.showLearningInMenu)
                continueQuestion = null;
        }

        /// <summary>
        /// async void event handler: every failure is caught here, reported through ApiManager and
        /// shown as an alert, and each early return still runs the finally that clears the busy
        /// flag.
        /// </summary>
        public async void ContinueClickHandler(object sender, System.EventArgs args)
        {
            if (isWaitClickBusy)
                return;

            isWaitClickBusy = true;

            try
            {
                var questionItem = (QuestionItem)null;

                // Checks in order that a last question exists, that its marathon is still stored
                // and that the question is in the current data, and shows a separate alert for
                // each failure.
                if (string.IsNullOrEmpty(Prefs.lastQuestionId))
                {
                    UserDialogs.Instance.Alert(teacher.module.Strings.continueIsEmptyText);
                    return;
                }

                var marathon = (Marathon)null;

                if (Prefs.lastMarathonId > -1)
                {
                    marathon = Prefs.GetMarathonList().list.FirstOrDefault(x => x != null && x.dateCreated == Prefs.lastMarathonId);

                    if (marathon == null)
                    {
                        UserDialogs.Instance.Alert(teacher.module.Strings.marathonListIsEmptyText);
                        return;
                    }
                }


                var dataStore = DependencyService.Get<MockDataStore>();
                questionItem = dataStore.config?.items.FirstOrDefault(x => x.id == Prefs.lastQuestionId);

                if (questionItem == null)
                {
                    UserDialogs.Instance.Alert(teacher.module.Strings.continueIsNotFoundText);
                    return;
                }

                // The navigation stack is built off screen and handed to the menu only at the end.
                // On any early return after pages are pushed, that stack is dropped and the
                // current screen stays.
                Xamarin.Forms.NavigationPage nav;

                if (marathon == null)
                {
                    // A lastCategoryId of -1 means no category was stored, so there is nowhere to
                    // resume.
                    if (Prefs.lastCategoryId == -1)
                    {
                        UserDialogs.Instance.Alert(teacher.module.Strings.categoryIsEmptyText);
                        return;
                    }

                    var page = new CategorySelectorPage(false);
                    var categoryMask = page.menuItems.FirstOrDefault(x => (int)x.mask == Prefs.lastCategoryId);

                    if (categoryMask == null)
                    {
                        UserDialogs.Instance.Alert(teacher.module.Strings.categoryIsIncorrectText);
                        return;
                    }

                    var nextPage = page.GetNextPage(categoryMask);
                    var isMultimode = dataStore.config.cfg.itemTypes.Count > 1;

                    // With several item types, the category selector is the root and the next page
                    // is pushed above it, so Back returns to the selector; with one type, the next
                    // page is the root.
                    nav = isMultimode ? new Xamarin.Forms.NavigationPage(page) : new Xamarin.Forms.NavigationPage(nextPage);

                    if (isMultimode)
                        await nav.Navigation.PushAsync(nextPage, false);

                    if (nextPage is ThemesPage themesPage)
                    {
                        // SingleOrDefault expects the question to belong to exactly one theme; no
                        // theme gives an alert, and more than one throws into the general catch.
                        var theme = themesPage.menuItems.SingleOrDefault(x => x.items.Contains(questionItem));

                        if (theme == null)
                        {
                            UserDialogs.Instance.Alert(teacher.module.Strings.themeIsEmptyText);
                            return;
                        }

                        themesPage.SetLastTheme(theme);

                        // Small themes open directly in the carousel at the question's index. For
                        // example, with a block size of 20, a 15-item theme opens the carousel,
                        // and a 35-item theme opens the blocks page instead; a block size of -1
                        // always opens the carousel.
                        if (theme.items.Count <= Prefs.questionBlockSize || Prefs.questionBlockSize == -1)
                        {
                            await nav.Navigation.PushAsync(new CarouselPage(theme.items, theme.fullName, theme.items.IndexOf(questionItem), false), false);
                        }
                        else
                        {
                            var groupPage = new QuestionBlocksPage(theme.items, theme.fullName);

                            // The blocks page fills filteredList asynchronously, so the loop
                            // yields until at least one block exists before searching for the
                            // question.
                            while (groupPage.filteredList.Count == 0)
                                await Task.Yield();

                            await nav.Navigation.PushAsync(groupPage, false);

                            if (groupPage.filteredList.FirstOrDefault(x => x.itemsPack.Exists(y => y.id == questionItem.id)) == null)
                            {
                                UserDialogs.Instance.Alert(teacher.module.Strings.questionIsEmptyText);
                                return;
                            }


                            groupPage.Select(questionItem);
                        }
                    }
                    else if (nextPage is QuestionBlocksPage qbPage)
                    {
                        while (qbPage.filteredList.Count == 0)
                            await Task.Yield();

                        if (qbPage.filteredList.FirstOrDefault(x => x.itemsPack.Exists(y => y.id == questionItem.id)) == null)
                        {
                            UserDialogs.Instance.Alert(teacher.module.Strings.questionIsEmptyText);
                            return;
                        }


                        qbPage.Select(questionItem);
                    }
                    else if (nextPage is CarouselPage cPage)
                    {
                        // A single yield gives the carousel a chance to build its list before the
                        // question is searched for.
                        await Task.Yield();

                        var item = cPage.list.FirstOrDefault(x => x.dataItem.id == questionItem.id);

                        if (item == null)
                        {
                            UserDialogs.Instance.Alert(teacher.module.Strings.carouselIsIncorrectText);
                            return;
                        }


                         cPage.ScrollTo(cPage.list.IndexOf(item), false, false);
                    }

                    await MenuPage.rootPage.NavigateFromMenu(nav);
                }
                else
                {
                    // Marathon stack: the marathon list is the root, with the marathon's block
                    // page pushed above it and the saved question selected in it.
                    var page = new MarathonListPage();
                    nav = new Xamarin.Forms.NavigationPage(page);

                    var groupPage = new QuestionBlocksPage(marathon);

                    await nav.Navigation.PushAsync(groupPage, false);

                    // The list is awaited after the push here, unlike the theme branch, which
                    // waits before pushing.
                    while (groupPage.filteredList.Count == 0)
                        await Task.Yield();

                    if (groupPage.filteredList.FirstOrDefault(x => x.itemsPack.Exists(y => y.id == questionItem.id)) == null)
                    {
                        UserDialogs.Instance.Alert(teacher.module.Strings.marathonIncorrectText);
                        return;
                    }


                    groupPage.Select(questionItem);

                    await MenuPage.rootPage.NavigateFromMenu(nav);
                }
            }
            catch (System.Exception e)
            {
                UserDialogs.Instance.Alert(teacher.module.Strings.unexpectedErrorText);

                // Reports the failure under this method's name via reflection; because the method
                // is async, that name can be the generated state machine method rather than
                // ContinueClickHandler.
                ApiManager.ReportError(System.Reflection.MethodBase.GetCurrentMethod().Name, e);
            }
            finally
            {
                isWaitClickBusy = false;
            }
        }

        public void OpenMenuClickHandler(object sender, System.EventArgs args)
        {
            MenuPage.rootPage.IsPresented = true;
        }

        public void HandleSettingsToolbar(object sender, System.EventArgs e)
        {
            // The returned task is discarded, so navigation runs without being awaited here.
            _ = MenuPage.rootPage.NavigateFromMenu((int)MenuItems.Config);
        }

        public void ContactUsClickHandler(object sender, System.EventArgs e)
        {
            ClientExtensions.OpenContactsUs();
        }

        public void TermsClickHandler(object sender, System.EventArgs e)
        {
            ClientExtensions.OpenURL(ProjectSettings.publicOfferURL);
        }

        public void BuyFullVersionHandler(object sender, System.EventArgs e)
        {
            MainPage.mainPage.NavigateFromMenu((int)MenuItems.Buy);
        }

        public void AllQuestionsClickHandler(object sender, System.EventArgs e)
        {
            MainPage.mainPage.NavigateFromMenu((int)MenuItems.MainMenu);
        }

        public async void MarathonClickHandler(object sender, System.EventArgs e)
        {
            var nav = new Xamarin.Forms.NavigationPage(new MarathonListPage());
            await MenuPage.rootPage.NavigateFromMenu(nav);
        }

        public void RateUsClickHandler(object sender, System.EventArgs e)
        {
            MenuPage.OpenRateUs();
        }

        public void ExamClickHandler(object sender, System.EventArgs e)
        {
            MainPage.mainPage.NavigateFromMenu((int)MenuItems.Exam);
        }

        public void FavoriteClickHandler(object sender, System.EventArgs e)
        {
            MainPage.mainPage.NavigateFromMenu((int)MenuItems.Favorite);
        }

        public void TopErrorsClickHandler(object sender, System.EventArgs e)
        {
            MainPage.mainPage.NavigateFromMenu((int)MenuItems.TopErrors);
        }

        public void MoreAppsClickHandler(object sender, System.EventArgs e)
        {
            MenuPage.OpenDevPage();
        }

        public async void BookmarkClickHandler(object sender, System.EventArgs e)
        {
            // The tapped Frame carries a BookmarkItem as its binding context; any other context
            // returns without action.
            var item = (sender as Frame).BindingContext as BookmarkItem;

            if (item == null)
                return;

            var bookmark = item.bookmark;
            var pageItem = DependencyService.Get<MockDataStore>().config.allPages.FirstOrDefault(y => y.id == bookmark.pageId);

            var page = new WebPage(pageItem);
            // The bookmark position is applied only after navigation to the page has completed.
            await MainPage.mainPage.NavigateFromMenu(page);
            page.OpenBookmark(bookmark.position);
        }

        public void RegulationsClickHandler(object sender, System.EventArgs e)
        {
            // Unlike the other handlers, this pushes onto this page's own navigation stack rather
            // than going through the menu.
            Navigation.PushAsync(new WebPage(DependencyService.Get<MockDataStore>().config.allPages.Find(x => x.id == "110")));
        }

        public async void HandleHideHint(object sender, System.EventArgs e)
        {
            // Hints are hidden only after the user confirms; the showHints setter stores the
            // choice in Prefs.
            if(await UserDialogs.Instance.ConfirmAsync(Strings.landingHideHint, Strings.landingHints, Strings.yes, Strings.no))
            {
                showHints = false;
            }
        }

        public void HandleSearchClick(object sender, System.EventArgs e)
        {
            MainPage.mainPage.NavigateFromMenu((int)MenuItems.Search);
        }

        public void HandleChangeDatabase(object sender, System.EventArgs e)
        {
            MainPage.mainPage.NavigateFromMenu((int)MenuItems.DatabaseSelect);
        }
  
        /// <summary>
        /// Only a cleared last-question id updates the card right away; a new id is picked up at
        /// the next OnAppearing.
        /// </summary>
        private void OnLastQuestionChanged(string value)
        {
            if (value == null)
                continueQuestion = null;
        }
    }
}
