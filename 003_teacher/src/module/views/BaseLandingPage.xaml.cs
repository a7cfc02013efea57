/*
 * Runs the app's home screen. The page is its own binding context and exposes change-notifying
 * properties for the continue-learning card, the info box, rotating hints, the buy button and
 * price, user stats and pinned bookmarks. The constructor reads preferences, loads a random hint
 * from the /data.hints file, and subscribes to static events on Prefs, AppConfig, PriceManager and
 * AccountService; the finalizer removes the same handlers. UpdateValues is the central refresh. It
 * runs on the dispatcher from OnAppearing, premium changes and sync completion, and recomputes
 * state from Prefs and the MockDataStore config. ContinueClickHandler rebuilds the navigation
 * stack down to the last studied question.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using localization;
using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.viewModels;
using Newtonsoft.Json;
using Microsoft.Maui.ApplicationModel;

namespace Teacher.module.views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class BaseLandingPage : BaseContentPage
{
    private string m_databaseName;
    /// <summary>
    /// Question shown on the continue card; UpdateValues and several handlers set it to null to
    /// hide the card.
    /// </summary>
    private QuestionItem m_continueQuestion;
    private string m_continueMode;
    private string m_continueProgress;
    private double m_continueProgressValue;
    /// <summary>
    /// Starts fully visible; HandleHintsClick fades it to 0 and back to 1 around a hint change.
    /// </summary>
    private double m_hintsLabelOpacity = 1;
    string m_continueCaption;
    string m_versionString;
    bool m_isFirstRun;
    /// <summary>
    /// Run when the info box is tapped; it is null for boxes that only inform, such as the sync
    /// warning.
    /// </summary>
    Action m_infoBoxAction;
    string m_infoBoxCaption;
    string m_infoBoxText;
    string m_hintText;
    string m_hintAuthor;
    string m_buyProductName;
    string m_buyProductCategory;
    string m_starterPackString;
    string m_starterPackShortString;
    string m_starterPackCounter;
    string m_userStats;
    string m_priceString;
    string m_priceString2;
    string m_priceString3;
    bool m_showBuyButton;
    bool m_useFastBuy;
    bool m_priceLoaderVisible;
    string m_favoritesString;
    string m_errorsString;
    /// <summary>
    /// Parsed once in the constructor and kept so HandleHintsClick can pick new hints without
    /// reading the file again.
    /// </summary>
    HintsPackage hintsPackage;
    /// <summary>
    /// Once set, UpdateValues no longer shows the premium expiring or expired reminder. It is set
    /// when the user follows the reminder's action or closes the info box. Nothing in this class
    /// resets it, so it lasts for the page instance.
    /// </summary>
    bool m_premiumResumeHintShown;
    /// <summary>
    /// Holds only pinned bookmarks whose page still exists in the current config;
    /// HandleBookmarksChanged rebuilds it.
    /// </summary>
    public ObservableCollection<BookmarkItem> bookmarks { get; set; } = new ObservableCollection<BookmarkItem>();

    /// <summary>
    /// Set after the first OnAppearing refresh and never cleared here, so it means "has appeared at
    /// least once".
    /// </summary>
    public bool IsAppeared { get; private set; } = false;

    public string databaseName 
    { 
        get => m_databaseName;
        set { m_databaseName = value; OnPropertyChanged(nameof(databaseName)); }
    }
    public bool showDatabaseSelector
    {
        // The database selector is offered only when more than one config is loaded.
        get => DependencyService.Get<MockDataStore>().configList.Count > 1;
    }
    public QuestionItem continueQuestion
    {
        get => m_continueQuestion;
        set { m_continueQuestion = value; OnPropertyChanged(nameof(continueQuestion)); }
    }
    public string continueMode
    {
        get => m_continueMode;
        set { m_continueMode = value; OnPropertyChanged(nameof(continueMode)); }
    }
    public string continueProgress
    {
        get => m_continueProgress;
        set { m_continueProgress = value; OnPropertyChanged(nameof(continueProgress)); }
    }
    public double continueProgressValue
    {
        get => m_continueProgressValue;
        set { m_continueProgressValue = value; OnPropertyChanged(nameof(continueProgressValue)); }
    }
    public double hintsLabelOpacity
    {
        get => m_hintsLabelOpacity;
        set { m_hintsLabelOpacity = value; OnPropertyChanged(nameof(hintsLabelOpacity)); }
    }
    public string continueCaption 
    {
        get => m_continueCaption; 
        set { m_continueCaption = value; OnPropertyChanged(nameof(continueCaption)); } 
    }
    public string versionString 
    {
        get => m_versionString;
        set { m_versionString = value; OnPropertyChanged(nameof(versionString)); }
    }
    public bool isFirstRun 
    {
        get => m_isFirstRun;
        set { m_isFirstRun = value; OnPropertyChanged(nameof(isFirstRun)); }
    }
    public Action infoBoxAction 
    {
        get => m_infoBoxAction;
        set { m_infoBoxAction = value; OnPropertyChanged(nameof(infoBoxAction)); }
    }
    public string infoBoxCaption 
    {
        get => m_infoBoxCaption;
        set { m_infoBoxCaption = value; OnPropertyChanged(nameof(infoBoxCaption)); }
    }
    public string infoBoxText 
    {
        get => m_infoBoxText;
        set { m_infoBoxText = value; OnPropertyChanged(nameof(infoBoxText)); }
    }
    public bool showHints 
    {
        // Hints show only if the user has not hidden them and the loaded data contains a
        // /data.hints file. Both conditions are read live on every get.
        get => Prefs.showLandingHints && DependencyService.Get<MockDataStore>().files.ContainsKey("/data.hints");
        // The setter writes the preference itself, so setting this property to false hides hints
        // in later sessions as well.
        set { Prefs.showLandingHints = value; OnPropertyChanged(nameof(showHints)); }
    }
    public string hintText {
        get => m_hintText;
        set { m_hintText = value; OnPropertyChanged(nameof(hintText)); }
    }
    public string hintAuthor {
        get => m_hintAuthor;
        set { m_hintAuthor = value; OnPropertyChanged(nameof(hintAuthor)); }
    }
    public string buyProductName {
        get => m_buyProductName;
        set { m_buyProductName = value; OnPropertyChanged(nameof(buyProductName)); }
    }
    public string buyProductCategory {
        get => m_buyProductCategory;
        set { m_buyProductCategory = value; OnPropertyChanged(nameof(buyProductCategory)); }
    }
    public string starterPackString
    {
        get => m_starterPackString;
        set { m_starterPackString = value; OnPropertyChanged(nameof(starterPackString)); }
    }
    public string starterPackShortString
    {
        get => m_starterPackShortString;
        set { m_starterPackShortString = value; OnPropertyChanged(nameof(starterPackShortString)); }
    }
    public string starterPackCounter
    {
        get => m_starterPackCounter;
        set { m_starterPackCounter = value; OnPropertyChanged(nameof(starterPackCounter)); }
    }
    public string userStats
    {
        get => m_userStats;
        set { m_userStats = value; OnPropertyChanged(nameof(userStats)); }
    }
    public string priceString
    {
        get => m_priceString;
        set { m_priceString = value; OnPropertyChanged(nameof(priceString)); }
    }
    public string priceString2
    {
        get => m_priceString2;
        set { m_priceString2 = value; OnPropertyChanged(nameof(priceString2)); }
    }
    public string priceString3
    {
        get => m_priceString3;
        set { m_priceString3 = value; OnPropertyChanged(nameof(priceString3)); }
    }
    public bool showBuyButton
    {
        get => m_showBuyButton;
        set { m_showBuyButton = value; OnPropertyChanged(nameof(showBuyButton)); }
    }
    public bool useFastBuy
    {
        get => m_useFastBuy;
        set { m_useFastBuy = value; OnPropertyChanged(nameof(useFastBuy)); }
    }
    public bool priceLoaderVisible
    {
        get => m_priceLoaderVisible;
        set { m_priceLoaderVisible = value; OnPropertyChanged(nameof(priceLoaderVisible)); }
    }
    public bool showLearningInMenu
    {
        get => Prefs.showLearningInMenu;
        // Backed directly by Prefs, so the value persists. HandleLearningMenuChanged raises the
        // change notification when the preference changes elsewhere.
        set { Prefs.showLearningInMenu = value; OnPropertyChanged(nameof(showLearningInMenu)); }
    }
    public string favoritesString
    {
        get => m_favoritesString;
        set { m_favoritesString = value; OnPropertyChanged(nameof(favoritesString)); }
    }
    public string errorsString
    {
        get => m_errorsString;
        set { m_errorsString = value; OnPropertyChanged(nameof(errorsString)); }
    }
    /// <summary>
    /// The "more apps" entry is hidden only on Android builds with ProjectSettings.isRuStore set.
    /// </summary>
    public bool showMoreApps => !isAndroid || !ProjectSettings.isRuStore;

    /// <summary>
    /// On platforms other than Android fast buy is always on; on Android it follows the remote
    /// config flag.
    /// </summary>
    void HandleAppConfigChanged(AppConfig config)
    {
        useFastBuy = !isAndroid || config.useFastBuy;
    }
    /// <summary>
    /// The buy button shows only when three things hold: the app is not the full version, any
    /// premium from the account has expired, and the user is past the first start or has answered
    /// at least once. On a first run with tapsSpent 0 the button stays hidden.
    /// </summary>
    void HandleSessionChanged(object sender, EventArgs e)
    {
        showBuyButton = !Prefs.IsFullVersion() && Prefs.GetAuthPremiumExpires() < DateTime.Now && (!isFirstRun || Prefs.tapsSpent > 0);
    }
    /// <summary>
    /// Raised from Prefs, possibly off the UI thread, so the refresh is queued on the dispatcher.
    /// </summary>
    void HandlePremiumChanged(object sender, EventArgs e)
    {
        Dispatcher.Dispatch(() => { UpdateValues(); });
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Refreshes on every appearance, so counters and the continue card reflect progress made
        // on pages pushed above this one.
        UpdateValues();
        IsAppeared = true;
    }
    /// <summary>
    /// Recomputes everything derived from preferences and the config in one dispatched pass. The
    /// order is: buy button, then info box, then stats line, then database name, then continue
    /// card, then favorites and errors counters. The showLearningInMenu check runs after the
    /// continue block so it overrides whatever that block chose.
    /// </summary>
    void UpdateValues()
    {
        Dispatcher.Dispatch(() => 
        {
            // The buy button depends on premium expiry, so it is recomputed together with the
            // premium-driven info box.
            HandleSessionChanged(null, EventArgs.Empty);
            if (Prefs.IsPremiumActive())
            {
                DateTime expDate = Prefs.GetAuthPremiumExpires();
                // Within three days of expiry, and unless the reminder was already acted on, the
                // info box becomes a renewal reminder whose tap opens the shop.
                if (!m_premiumResumeHintShown && expDate < DateTime.Now.AddDays(3))
                {
                    infoBoxCaption = "Премиум доступ";
                    infoBoxText = "Ваш Премиум доступ истекает " + expDate.ToString("d") + ". Успейте продлить Премиум со скидкой, чтобы не потерять его преимущества!";
                    infoBoxAction = () =>
                    {
                        // Marks the reminder as handled before opening the shop so the next
                        // refresh does not show it again.
                        m_premiumResumeHintShown = true;
                        new ShopPage(true).Show();
                    };
                }
                else
                {
                    // A reminder left from an earlier refresh is cleared once expiry moves more
                    // than three days out, for example after renewal. The caption literal
                    // identifies boxes owned by the premium logic.
                    if (expDate > DateTime.Now.AddDays(3) && infoBoxCaption == "Премиум доступ")
                    {
                        infoBoxCaption = null;
                        infoBoxText = null;
                        infoBoxAction = null;
                    }

                    // Recent premium users then get a stale-sync warning. If the last sync is
                    // older than syncOutdateInDays the warning replaces the box. If there is no
                    // sync date the box is cleared. If the sync is recent the box keeps its
                    // current content.
                    DateTime? lastSync = Prefs.GetSyncDatetime();
                    if (lastSync != null)
                    {
                        TimeSpan? timeDiff = DateTime.Now - lastSync;
                        if (timeDiff.Value.TotalDays > AppConfig.current.sync.syncOutdateInDays)
                        {
                            infoBoxCaption = "Последняя синхронизация была давно!";
                            infoBoxText = "Для корректной работы синхронизации прогресса обучения необходим доступ в Интернет. Это не обязательно, однако поможет избежать путаницы в прогрессе на разных устройствах.";
                            infoBoxAction = null;
                        }
                    }
                    else
                    {
                        infoBoxCaption = null;
                        infoBoxText = null;
                        infoBoxAction = null;
                    }
                }

            }
            else if (isLoggedIn && !m_premiumResumeHintShown)
            {
                DateTime expDate = Prefs.GetAuthPremiumExpires();
                // For a logged-in user without active premium, the expired reminder shows only
                // while the current time is within idleLogoutDays after the expiry date. For
                // example, with expiry 10 days ago and idleLogoutDays 30 it shows; with expiry 40
                // days ago it does not.
                if (DateTime.Now < expDate.AddDays(AppConfig.current.sync.idleLogoutDays))
                {
                    infoBoxCaption = "Премиум доступ";
                    infoBoxText = "Ваш Премиум доступ истек " + expDate.ToString("d") + ". Продлите его, чтобы вновь получить все преимущества!";
                    infoBoxAction = () => { 
                        m_premiumResumeHintShown = true;
                        new ShopPage(true).Show(); 
                    };
                }
            }
            else if (!isLoggedIn && infoBoxCaption == "Премиум доступ")
            {
                // After logout, only a box carrying the premium caption is cleared; a sync warning
                // stays.
                infoBoxCaption = null;
                infoBoxText = null;
                infoBoxAction = null;
            }

            int timeSec = Prefs.GetTimeSpentInSec();

            // Splits the total seconds into whole hours and leftover minutes. For example, 3725 s
            // gives hours 1 and mins 62 % 60 = 2.
            int hours = timeSec / (60 * 60);
            int mins = timeSec / 60 % 60;
            int taps = Prefs.tapsSpent;
            // Before any answer the stats line is null rather than "0 min | 0 answers".
            if (taps == 0)
            {
                userStats = null;
            }
            else
            {
                // Picks a plural form from the last two digits. The default is counter5, and a
                // final 1 gives counter1. Numbers ending in 10 to 20 are forced back to counter5,
                // and final 2 to 4 give counter2. Traces: 21 → counter1, 11 → counter5, 23 →
                // counter2, 14 → counter5, 5 → counter5.
                string answers = Locales.landing_answers_counter5;
                if (taps % 10 == 1) answers = Locales.landing_answers_counter1;
                if (taps % 100 >= 10 && taps % 100 <= 20)
                    answers = Locales.landing_answers_counter5;
                else if (taps % 10 == 2 || taps % 10 == 3 || taps % 10 == 4)
                    answers = Locales.landing_answers_counter2;

                // The hours part appears only when at least one full hour has been spent; minutes
                // always appear.
                userStats =
                    $"{(hours > 0 ? hours.ToString() + " " + Locales.generic_hours_short + " " : "")}{mins} {Locales.generic_minutes_short} | {string.Format(answers, taps)}";
            }

            // Refreshes the database caption in case the active config changed while the page was
            // hidden.
            HandleDatabaseChanged(null, EventArgs.Empty);

            MockDataStore mock = DependencyService.Get<MockDataStore>();
            try
            {
                // A lastMarathonId of -1 means the last session was normal category learning. In
                // that case the mode label depends on the only-answers preference; any other value
                // selects the marathon label.
                continueMode = Prefs.lastMarathonId == -1 ? (Prefs.showOnlyAnswers ? Locales.generic_learning_mode_only_answers2 : Locales.generic_learning_mode_full_questions) : Locales.generic_learning_mode_marathon;
                string lqid = Prefs.lastQuestionId;
                // Looks the question up in the current config, so an id from another database
                // gives null and hides the card.
                continueQuestion = mock.config.items.FirstOrDefault(x => x.id == lqid);
                if (Prefs.lastMarathonId > -1)
                {
                    long lmid = Prefs.lastMarathonId;
                    // Marathons are identified by their dateCreated value. A deleted marathon
                    // hides the card.
                    Marathon marathon = Prefs.GetMarathonList().list.FirstOrDefault(x => x.dateCreated == lmid);
                    if (marathon == null)
                    {
                        continueQuestion = null;
                    }
                    else
                    {
                        continueCaption = marathon.name;
                        int prog = 0;
                        int maxProg = 0;
                        // Progress counts only questions that still exist in the current config;
                        // one counts as done when it has any recorded answer. For example, with 10
                        // marathon questions, 8 present in the config and 3 answered, the result
                        // is "3" + separator + "8" with value 0.375.
                        marathon.questions.ForEach(sx =>
                        {
                            if (mock.config.items.Exists(my => my.id == sx.id))
                            {
                                if (sx.answers.Count > 0) prog++;
                                maxProg++;
                            }
                        });
                        continueProgress = $"{prog}{Locales.carousel_number_of_number}{maxProg}";
                        continueProgressValue = (double)prog / maxProg;
                    }
                }
                else
                {
                    if (continueQuestion != null)
                    {
                        BitSet lastCategoryId = Prefs.lastCategoryId;
                        // Finds the item type whose mask equals the last category. SingleOrDefault
                        // throws if several types share that mask, and the catch below then hides
                        // the card.
                        TypeItem itemType = mock.config.cfg.itemTypes.SingleOrDefault(x => x.bitMask == lastCategoryId);
                        // The card is hidden when the last category no longer exists or the user
                        // has deselected it.
                        if (itemType == null || !Prefs.GetCategorySelected(itemType.bitMask))
                        {
                            continueQuestion = null;
                        }
                        else
                        {
                            // With several item types the caption is the type name. With a single
                            // type it is the question's own category, since the type name would
                            // add nothing.
                            if (mock.config.cfg.itemTypes.Count > 1)
                            {
                                if (itemType != null)
                                    continueCaption = itemType.name;
                                else
                                    continueCaption = continueQuestion.question;
                            }
                            else
                            {
                                if (itemType != null)
                                    continueCaption = continueQuestion.category;
                                else
                                    continueCaption = continueQuestion.question;
                            }
                            if (itemType != null)
                            {
                                // Progress covers all items whose mask matches the type. In
                                // only-answers mode an item counts once it has been tried;
                                // otherwise it counts once it has been answered correctly or with
                                // an error. For example, 10 of 40 items gives value 0.25.
                                List<QuestionItem> filtered = mock.config.items.FindAll(z => itemType.bitMask.IsFlagsEquils(z.bitMask));
                                int prog;
                                if (Prefs.showOnlyAnswers)
                                    prog = filtered.Count(x => Prefs.GetItemTries(x) > 0);
                                else
                                    prog = filtered.Count(x => Prefs.GetItemDone(x) > 0 || Prefs.GetItemErrors(x) > 0);

                                continueProgress = $"{prog}{Locales.carousel_number_of_number}{filtered.Count}";
                                continueProgressValue = (double)prog / filtered.Count;
                            }
                            else
                            {
                                continueProgress = null;
                                continueProgressValue = 0;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while resolving the continue state hides the card rather than
                // showing partial data.
                continueQuestion = null;
            }

            // When learning is hidden from the menu the card is always suppressed, whatever was
            // resolved above.
            if (!Prefs.showLearningInMenu)
            {
                continueQuestion = null;
            }

            try
            {
                // Favorites and errors are counted over the current config's items only.
                int favCount = mock.config.items.Count(x => Prefs.GetItemFavorite(x));
                // Here the branches form one else-if chain, so the first match wins. 21 and 11
                // take counter1, 12 and 15 take counter5, 23 takes counter2, and 0 and 25 keep
                // counter5.
                string favc = Locales.generic_questions_counter5;
                if (favCount % 10 == 1) 
                    favc = Locales.generic_questions_counter1; 
                else if (favCount % 100 >= 10 && favCount % 100 <= 20) 
                    favc = Locales.generic_questions_counter5;
                else if (favCount % 10 == 2 || favCount % 10 == 3 || favCount % 10 == 4) 
                    favc = Locales.generic_questions_counter2;

                favoritesString = string.Format(favc, favCount);

                int errCount = mock.config.items.Count(x => Prefs.GetItemErrors(x) > 0);
                string errc = Locales.generic_questions_counter5;
                if (errCount % 10 == 1) 
                    errc = Locales.generic_questions_counter1; 
                else if (errCount % 100 >= 10 && errCount % 100 <= 20) 
                    errc = Locales.generic_questions_counter5; 
                else if (errCount % 10 == 2 || errCount % 10 == 3 || errCount % 10 == 4) 
                    errc = Locales.generic_questions_counter2;

                // If anything above throws, the empty catch leaves the previous counter strings in
                // place.
                errorsString = string.Format(errc, errCount);
            }
            catch
            { }
        });
    }

    /// <summary>
    /// Rebuilds the collection from scratch. It keeps only pinned bookmarks whose pageId still
    /// resolves to a page in the current config.
    /// </summary>
    void HandleBookmarksChanged(object sender, EventArgs e)
    {
        bookmarks.Clear();
        MockDataStore mock = DependencyService.Get<MockDataStore>();
        Prefs.GetBookmarks().list.ForEach(x =>
        {
            if (x.pinned)
            {
                if (mock.config.allPages.FirstOrDefault(y => y.id == x.pageId) != null)
                {
                    bookmarks.Add(new BookmarkItem(this) { name = x.name, bookmark = x });
                }
            }
        });
        // Raised explicitly after the rebuild in addition to the collection's own change events.
        OnPropertyChanged(nameof(bookmarks));
    }

    /// <summary>
    /// Only clears the card when the last question is removed. A new id is picked up by the next
    /// UpdateValues.
    /// </summary>
    void HandleLastQuestionChanged(object sender, EventArgs e)
    {
        if (Prefs.lastQuestionId == null)
        {
            continueQuestion = null;
        }
    }

    public BaseLandingPage()
	{
        InitializeComponent();

        // isFirstRun must be set before HandleSessionChanged because the buy button condition
        // reads it.
        isFirstRun = Prefs.IsFirstStart();
        versionString = Locales.generic_version + " " + VersionTracking.CurrentVersion;
        HandleSessionChanged(null, EventArgs.Empty);
        // Schedules the first full refresh on the dispatcher. It therefore runs after the
        // constructor finishes, including after BindingContext is set.
        HandlePremiumChanged(null, EventArgs.Empty);
        HandleBookmarksChanged(null, EventArgs.Empty);

        // The loader stays visible until HandlePriceChanged runs and hides it in its finally
        // block.
        priceLoaderVisible = true;
        // The handlers are attached to static events, so they keep this page reachable; they are
        // detached only in the finalizer.
        AppConfig.onChanged += HandleAppConfigChanged;
        PriceManager.onPriceChanged += HandlePriceChanged;
        Prefs.onPremiumChanged += HandlePremiumChanged;
        Prefs.onSessionChanged += HandleSessionChanged;
        Prefs.onBookmarksChanged += HandleBookmarksChanged;
        Prefs.onLearningInMenuChanged += HandleLearningMenuChanged;
        Prefs.onShowLandingHintsChanged += HandleShowLandingHintsChanged;
        Prefs.onDatabaseChanged += HandleDatabaseChanged;
        Prefs.onLastQuestionIdChanged += HandleLastQuestionChanged;
        AccountService.onSyncFinished += HandleSyncFinished;

        buyProductName = ProjectSettings.menuBuyCategory;
        buyProductCategory = ProjectSettings.menuBuyButton;
        // Default label until a price arrives. It stays in use when the price handler receives no
        // price.
        priceString = Locales.generic_buy.ToUpper();
        priceString2 = null;
        priceString3 = null;
        useFastBuy = !isAndroid || AppConfig.current.useFastBuy;

        // On Android the page title becomes the menu caption.
        if (DeviceInfo.Platform == DevicePlatform.Android)
            base.Title = Locales.generic_menu;

        MockDataStore mock = DependencyService.Get<MockDataStore>();
        try
        {
            // Reads the hints file as UTF-8 JSON and shows one random entry. Random.Next's upper
            // bound is exclusive, so the index stays within the list.
            if (mock.files.TryGetValue("/data.hints", out var hintsFile))
            {
                using MemoryStream ms = hintsFile.ConstructStream();

                if (ms != null)
                {
                    string str = Encoding.UTF8.GetString(ms.ToArray());

                    hintsPackage = JsonConvert.DeserializeObject(str, typeof(HintsPackage)) as HintsPackage;

                    if (hintsPackage != null)
                    {
                        if (hintsPackage.items.Count > 0)
                        {
                            var hd = hintsPackage.items[new Random().Next(0, hintsPackage.items.Count)];
                            hintAuthor = hd.author;
                            hintText = hd.text;
                        }
                    }
                }
            }
        }
        catch
        {
            // Any failure while loading hints blanks the hint. It also turns hints off through the
            // showHints setter, which persists the preference.
            hintText = "";
            hintAuthor = "";
            showHints = false;
        }

        // Set last so the XAML bindings resolve against the page's own properties once they are
        // initialised.
        BindingContext = this;
    }

    /// <summary>
    /// Refreshes only when the event carries true; a false value leaves the page as it is.
    /// </summary>
    void HandleSyncFinished(object sender, AccountService.BoolEventArgs e)
    {
        if (e.boolValue)
        {
            UpdateValues();
        }
    }

    void HandleDatabaseChanged(object sender, EventArgs e)
    {
        // Shows the description of the currently active config.
        databaseName = DependencyService.Get<MockDataStore>().config.cfg.dbDescription;
    }

    /// <summary>
    /// Detaches every handler attached in the constructor, the same ten events, so the static
    /// publishers stop calling into this page.
    /// </summary>
    ~BaseLandingPage()
    {
        AppConfig.onChanged -= HandleAppConfigChanged;
        PriceManager.onPriceChanged -= HandlePriceChanged;
        Prefs.onPremiumChanged -= HandlePremiumChanged;
        Prefs.onSessionChanged -= HandleSessionChanged;
        Prefs.onBookmarksChanged -= HandleBookmarksChanged;
        Prefs.onLearningInMenuChanged -= HandleLearningMenuChanged;
        Prefs.onShowLandingHintsChanged -= HandleShowLandingHintsChanged;
        Prefs.onDatabaseChanged -= HandleDatabaseChanged;
        Prefs.onLastQuestionIdChanged -= HandleLastQuestionChanged;
        AccountService.onSyncFinished -= HandleSyncFinished;
    }


    /// <summary>
    /// showHints has no backing field, so a preference change elsewhere needs an explicit
    /// notification for the UI to re-read it.
    /// </summary>
    void HandleShowLandingHintsChanged(object sender, EventArgs e)
    {
        OnPropertyChanged(nameof(showHints));
    }
    /// <summary>
    /// Receives the store price plus the sale and counter texts. The short starter-pack text is set
    /// only when fast buy is on.
    /// </summary>
    void HandlePriceChanged(AppPrice price, string saleString, string counterString)
    {
        starterPackCounter = counterString;
        starterPackString = saleString;
        starterPackShortString = useFastBuy ? AppConfig.current.starterPackString : null;
        try
        {
            // Without a usable price the buy label keeps its earlier value; only the sale texts
            // and loader change.
            if (price != null && !string.IsNullOrEmpty(price.price))
            {
                // With a sale text and a changed price, priceString2 carries the old price and
                // priceString3 the new one, presumably shown side by side by the view.
                if (!string.IsNullOrEmpty(saleString) && price.price != price.priceBefore)
                {
                    if (price.price == null)
                    {
                        starterPackShortString = Locales.generic_price;
                    }
                    else
                    {
                        priceString = Locales.generic_buy_for + " ";
                        priceString2 = price.priceBefore;
                        priceString3 = price.price;
                    }
                }
                else
                {
                    // Without a sale, or when the price equals priceBefore, one price is shown in
                    // priceString2 and the third part is cleared.
                    priceString = Locales.generic_buy_for + " ";
                    priceString2 = price.price;
                    priceString3 = null;
                    starterPackShortString = Locales.generic_price;
                }
            }
        }
        catch
        {
            // On failure the price parts are cleared and the short text falls back to the generic
            // price label.
            priceString = null;
            priceString2 = null;
            priceString3 = null;
            starterPackShortString = Locales.generic_price;
        }
        finally
        {
            // Runs on every path, so the loader hides even if formatting throws.
            priceLoaderVisible = false;
        }
    }
    void HandleLearningMenuChanged(object sender, EventArgs e)
    {
        OnPropertyChanged(nameof(showLearningInMenu));

        // Turning learning off hides the card at once; turning it back on waits for the next
        // UpdateValues.
        if (Prefs.showLearningInMenu == false) continueQuestion = null;
    }

    /// <summary>
    /// Guards against a second tap starting another continue navigation while one is still running.
    /// It is cleared in the finally block on every exit, early returns included.
    /// </summary>
    bool m_continueClicked = false;
    public void ContinueClickHandler(object sender, EventArgs args)
    {
        if (m_continueClicked) return;
        Dispatcher.Dispatch(async () =>
        {
            m_continueClicked = true;
            try
            {
                try
                {
                    // Each precondition failure shows the same alert and stops before anything is
                    // pushed.
                    if (string.IsNullOrEmpty(Prefs.lastQuestionId))
                    {
                        DisplayAlert(null, Locales.landing_continue_failed, "OK");
                        return;
                    }

                    Marathon marathon = null;
                    if (Prefs.lastMarathonId > -1)
                    {
                        MarathonList list = Prefs.GetMarathonList();
                        // The marathon is matched by dateCreated; null entries in the list are
                        // skipped.
                        marathon = list.list.FirstOrDefault(x => x != null && x.dateCreated == Prefs.lastMarathonId);
                        if (marathon == null)
                        {
                            DisplayAlert(null, Locales.landing_continue_failed, "OK");
                            return;
                        }
                    }

                    MockDataStore mock = DependencyService.Get<MockDataStore>();
                    string lastQId = Prefs.lastQuestionId;
                    // The question must still exist in the current config; an id from another
                    // database fails here.
                    QuestionItem q = mock.config?.items.FirstOrDefault(x => x.id == lastQId);
                    if (q == null)
                    {
                        DisplayAlert(null, Locales.landing_continue_failed, "OK");
                        return;
                    }

                    // If an interstitial handler is registered, it is awaited before navigation
                    // begins.
                    if (ApiManager.InterstitialAdsEvent != null)
                        await ApiManager.InterstitialAdsEvent.Invoke();

                    if (marathon == null)
                    {
                        // An empty BitSet means no category was recorded, so there is nothing to
                        // continue into.
                        if (Prefs.lastCategoryId == new BitSet())
                        {
                            DisplayAlert(null, Locales.landing_continue_failed, "OK");
                            return;
                        }

                        // The categories page fills its items after construction. It is polled
                        // every 100 ms for up to 1000 ms, about ten checks, before the lookup.
                        CategoriesPage categoriesPage = new CategoriesPage(false, Prefs.showOnlyAnswers);
                        int timeOut = 1000;
                        while (categoriesPage.menuItems.Count == 0 && timeOut > 0)
                        {
                            await Task.Delay(100);
                            timeOut -= 100;
                        }

                        BitSet lastCategoryId = Prefs.lastCategoryId;
                        CategorySelectorPageItem cat = categoriesPage.menuItems.FirstOrDefault(x => x.mask == lastCategoryId);
                        if (cat == null)
                        {
                            DisplayAlert(null, Locales.landing_continue_failed2, "OK");
                            return;
                        }
                        // Records the chosen category mask before building the next page.
                        Prefs.lastCategoryPreservedId = cat.mask;

                        // Asks the categories page which page would follow this category, so the
                        // stack matches manual navigation.
                        Page pageAfterCategories = categoriesPage.GetNextPageForContinue(cat, q.id, true);
                        bool needToShowCategoriesPage = mock.config.cfg.itemTypes.Count > 1;
                        // With several item types the categories page goes on the stack first and
                        // the next page on top, so back navigation returns through it. With one
                        // type the next page is pushed alone.
                        await MainPage.PushAsync(needToShowCategoriesPage ? categoriesPage : pageAfterCategories, false);
                        if (needToShowCategoriesPage)
                            await MainPage.PushAsync(pageAfterCategories, false);

                        if (pageAfterCategories is ThemesPage)
                        {
                            ThemesPage themesPage = (ThemesPage)pageAfterCategories;

                            timeOut = 1000;
                            while (themesPage.menuItems.Count == 0 && timeOut > 0)
                            {
                                await Task.Delay(100);
                                timeOut -= 100;
                            }

                            // Finds the theme containing the question. SingleOrDefault throws if
                            // the question belongs to several themes, and the outer catch reports
                            // it.
                            ThemesPageItem themesPageItem = themesPage.menuItems.SingleOrDefault(x => x.items.Contains(q));
                            if (themesPageItem == null)
                            {
                                DisplayAlert(null, Locales.landing_continue_failed, "OK");
                                return;
                            }

                            themesPage.SetLastTheme(themesPageItem);

                            // A theme that fits in one block, or any theme when block size is -1,
                            // opens the carousel directly at the question's index. Larger themes
                            // go through the block list.
                            if (themesPageItem.items.Count <= Prefs.questionBlockSize || Prefs.questionBlockSize == -1)
                            {
                                await MainPage.PushAsync(new CarouselPage(themesPageItem.items, themesPageItem.fullName, themesPageItem.items.IndexOf(q), false, false, false, Prefs.showOnlyAnswers), false);
                            }
                            else
                            {
                                var blockPage = new QuestionBlocksPage(themesPageItem.items, themesPageItem.fullName, Prefs.showOnlyAnswers);
                                // Polls every 100 ms until the block page has built its blocks,
                                // with no time limit.
                                while (blockPage.filteredList.Count == 0)
                                {
                                    await Task.Delay(100);
                                }

                                await MainPage.PushAsync(blockPage, false);

                                // The question must fall inside one of the blocks for
                                // SelectFromContinue to have a target.
                                if (blockPage.filteredList.FirstOrDefault(x => x.itemsPack.Exists(y => y.id == q.id)) == null)
                                {
                                    DisplayAlert(null, Locales.landing_continue_failed, "OK");
                                    return;
                                }
                                await blockPage.SelectFromContinue(q);
                            }
                        }
                        else if (pageAfterCategories is QuestionBlocksPage)
                        {
                            var blockPage = (QuestionBlocksPage)pageAfterCategories;

                            // Here the block page was already pushed above, so only the wait and
                            // selection remain.
                            while (blockPage.filteredList.Count == 0)
                            {
                                await Task.Delay(100);
                            }

                            if (blockPage.filteredList.FirstOrDefault(x => x.itemsPack.Exists(y => y.id == q.id)) == null)
                            {
                                DisplayAlert(null, Locales.landing_continue_failed, "OK");
                                return;
                            }

                            await blockPage.SelectFromContinue(q);
                        }
                    }
                    else
                    {
                        MarathonListPage marathonsPage = new MarathonListPage(true);

                        // The marathon is preselected in the list before the list page is pushed
                        // under the question pages.
                        marathonsPage.FindAndSelect(marathon);

                        await MainPage.PushAsync(marathonsPage, false);

                        // The carousel opens directly in two cases: the marathon fits in one
                        // block, or block size is -1 and it fits within marathonFixedBlockSize.
                        // Otherwise the block list is used.
                        if (marathon.questions.Count <= Prefs.questionBlockSize || (Prefs.questionBlockSize == -1 && marathon.questions.Count <= Prefs.marathonFixedBlockSize))
                        {
                            // Marathon entries are mapped to current config items; an id absent
                            // from the config becomes null in the list.
                            await MainPage.PushAsync(new CarouselPage(marathon.questions.ConvertAll(x => mock.config.items.FirstOrDefault(y => y.id == x.id)), marathon, -1), false);
                        }
                        else
                        {
                            var blockPage = new QuestionBlocksPage(marathon);

                            await MainPage.PushAsync(blockPage, false);

                            // Unlike the themes path, the wait here comes after the push, polling
                            // every 100 ms with no time limit.
                            while (blockPage.filteredList.Count == 0)
                            {
                                await Task.Delay(100);
                            }

                            if (blockPage.filteredList.FirstOrDefault(x => x.itemsPack.Exists(y => y.id == q.id)) == null)
                            {
                                DisplayAlert(null, Locales.landing_continue_failed, "OK");
                                return;
                            }

                            await blockPage.SelectFromContinue(q);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception during the rebuild shows the generic failure alert and is
                    // reported under CONTINUE_ERROR.
                    DisplayAlert(null, Locales.landing_continue_failed, "OK");
                    ApiManager.ReportError?.Invoke("CONTINUE_ERROR", e);
                }
            }
            finally
            {
                m_continueClicked = false;
            }
        });
    }

    public void OpenMenuClickHandler(object sender, EventArgs args)
    {
        // Opens the flyout of the root menu page.
        MenuPage.rootPage.FlyoutIsPresented = true;
    }

    public void ContactUsClickHandler(object sender, EventArgs e)
    {
        // The remaining handlers run their action through CallFilter.Call with this page and a 1f
        // argument.
        CallFilter.Call(this, 1f, () =>
        {
            ClientExtensions.OpenContactsUs();
        });
    }

    public void TermsClickHandler(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () =>
        {
            // The terms page path is appended to the configured site URL.
            ClientExtensions.OpenURL(ApiManager.siteURL + "/terms-of-use/");
        });
    }

    public void BuyFullVersionHandler(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () =>
        {
            // The menu navigations pass fixed index values to NavigateFromMenu.
            Dispatcher.Dispatch(() => { MainPage.mainPage.NavigateFromMenu(10); });
        });
    }

    public void AllQuestionsClickHandler(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () =>
        {
            Dispatcher.Dispatch(() =>
            {
                MainPage.mainPage.NavigateFromMenu(1);
            });
        });
    }

    public void MarathonClickHandler(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () =>
        {
            Dispatcher.Dispatch(async () =>
            {
                // A fresh marathon list page is created on each click.
                MarathonListPage marathonsPage = new MarathonListPage(true);
                await MenuPage.rootPage.NavigateFromMenu(marathonsPage);
            });
        });
    }

    public void RateUsClickHandler(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () =>
        {
            MenuPage.OpenRateUs();
        });
    }

    public void ExamClickHandler(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () =>
        {
            Dispatcher.Dispatch(() => { MainPage.mainPage.NavigateFromMenu(7); });
        });
    }

    public void FavoriteClickHandler(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () =>
        {
            Dispatcher.Dispatch(() => { MainPage.mainPage.NavigateFromMenu(6); });
        });
    }
    public void TopErrorsClickHandler(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () =>
        {
            Dispatcher.Dispatch(() => { MainPage.mainPage.NavigateFromMenu(3); });
        });
    }

    public void MoreAppsClickHandler(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () =>
        {
            MenuPage.OpenDevPage();
        });
    }

    public void BookmarkClickHandler(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () =>
        {
            Dispatcher.Dispatch(async () =>
            {
                // The tapped Border's binding context identifies the bookmark; any other context
                // ends the handler.
                var item = ((sender as Microsoft.Maui.Controls.Border).BindingContext as BookmarkItem);
                if (item == null) return;
                var bookmark = item.bookmark;
                MockDataStore mock = DependencyService.Get<MockDataStore>();
                // The bookmark's page is looked up by id in the current config.
                PageItem pageItem = mock.config.allPages.FirstOrDefault(x => x.id == bookmark.pageId);
                WebPage webPage = new WebPage(pageItem);
                await MainPage.mainPage.NavigateFromMenu(webPage);
                // The bookmark position is opened only after navigation to the web page has been
                // awaited.
                webPage.OpenBookmark(bookmark.position);
            });
        });
    }

    public void RegulationsClickHandler(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () =>
        {
            Dispatcher.Dispatch(() =>
            {
                // The page is pushed only when the config contains a page with the id
                // "regulations".
                PageItem pageItem = DependencyService.Get<MockDataStore>().config.allPages.FirstOrDefault(x => x.id == "regulations");
                if (pageItem != null) MainPage.PushAsync(new WebPage(pageItem));
            });
        });
    }

    public void HandleHideHint(object sender, EventArgs e)
    {
        Dispatcher.Dispatch(async () =>
        {
            // Hints are hidden only after the user confirms; the showHints setter persists the
            // choice.
            if (await DisplayAlert(Locales.landing_hide_hints_caption, Locales.landing_hide_hints_message, Locales.landing_hide_hints_button, Locales.generic_cancel))
            {
                showHints = false;
            }
        });
    }

    public void HandleSearchClick(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () =>
        {
            Dispatcher.Dispatch(() => { MainPage.mainPage.NavigateFromMenu(4); });
        });
    }
    public void HandleChangeDatabase(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () => {
            Dispatcher.Dispatch(() => { MainPage.mainPage.NavigateFromMenu(0); });
        });
    }
    public void HandleHideLearningMenu(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () =>
        {
            Dispatcher.Dispatch(async () =>
            {
                // Hiding learning needs confirmation through a timed dialog, with 5 passed as its
                // last argument. Showing it again happens at once. Either way an analytics event
                // is sent before the preference changes.
                if (Prefs.showLearningInMenu)
                {
                    if (await ConfirmWithTimerDialog.ShowDialog(Locales.landing_hide_learning, "Это удобно, если приложение используется только как справочник.", Locales.landing_hide_learning_message2, "Скрыть", 5))
                    {
                        ApiManager.ReportEventWithJson?.Invoke("hide_learning_mode", JsonConvert.SerializeObject(new { before = false.ToString(), after = false.ToString() }));
                        Prefs.showLearningInMenu = false;
                    }
                }
                else
                {
                    ApiManager.ReportEventWithJson?.Invoke("hide_learning_mode", JsonConvert.SerializeObject(new { before = true.ToString(), after = false.ToString() }));
                    Prefs.showLearningInMenu = true;
                }
            });
        });
    }

    public void ShareAppLinkClicked(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () =>
        {
            MenuPage.ShareAppLink();
        });
    }

    public void StatsClicked(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1f, () =>
        {
            Dispatcher.Dispatch(() => { MainPage.mainPage.NavigateFromMenu(new StatisticsPage()); });
        });
    }

    protected async void HandleHintsClick(object sender, EventArgs e)
    {
        await CallFilter.Call(this, 1f, async () =>
        {
            // With fewer than two hints the do-while below could never find a different text, so
            // the click does nothing in that case.
            if (!showHints || hintsPackage == null || hintsPackage.items.Count < 2) 
                return;

            // Fades out in steps of 0.2 every 50 ms, about a quarter of a second.
            while (hintsLabelOpacity > 0)
            {
                hintsLabelOpacity -= .2;
                await Task.Delay(50);
            }

            // Set to exactly 0 because repeated 0.2 steps may not land exactly on it.
            hintsLabelOpacity = 0;
            string curText = hintText;
            do
            {
                // Picks random hints until the text differs from the one shown, so a click always
                // changes the hint.
                var hd = hintsPackage.items[new Random().Next(0, hintsPackage.items.Count)];
                hintAuthor = hd.author;
                hintText = hd.text;
            } 
            while (hintText == curText);

            // Fades back in with the same step size and then pins the opacity at exactly 1.
            while (hintsLabelOpacity < 1)
            {
                hintsLabelOpacity += .2;
                await Task.Delay(50);
            }

            hintsLabelOpacity = 1;
        });
    }

    protected void HandleSyncOutdatedHintClosed(object sender, EventArgs e)
    {
        infoBoxText = null;
        infoBoxAction = null;
        // Closing the box also stops the premium reminders from returning in later UpdateValues
        // calls for this page instance.
        m_premiumResumeHintShown = true;
    }
}
