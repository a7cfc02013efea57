using Teacher.module.models;
using Teacher.module.services;

namespace Teacher.module.views;

/// <summary>
/// The root page: a Shell whose flyout is the side menu (MenuPage) and whose first page is the home
/// screen (LandingPage). Menu ids and pages opened from the menu go through NavigateFromMenu; the
/// static helpers let any page navigate or show an alert on the window's current page.
/// </summary>
public partial class MainPage : Shell
{
    static MainPage m_mainPage;

    /// <summary>
    /// Built on first use, which the preloader makes only after the database is loaded.
    /// </summary>
    public static MainPage mainPage => m_mainPage ??= new MainPage();

    public MainPage()
    {
        FlyoutBehavior = FlyoutBehavior.Flyout;
        FlyoutContent = new MenuPage();
        Items.Add(new ShellContent { Content = new LandingPage() });
    }

    /// <summary>
    /// Whether the menu can be opened; off while a control needs the swipe for itself.
    /// </summary>
    public bool IsGestureEnabled
    {
        get => FlyoutBehavior != FlyoutBehavior.Disabled;
        set => FlyoutBehavior = value ? FlyoutBehavior.Flyout : FlyoutBehavior.Disabled;
    }

    static Page currentPage => Application.Current?.Windows.FirstOrDefault()?.Page ?? m_mainPage;

    public static Task PushAsync(Page page, bool animated = true) => mainPage.Navigation.PushAsync(page, animated);

    public static Task PopAsync(bool animated = true) => mainPage.Navigation.PopAsync(animated);

    public static Task PopModalAsync() => currentPage.Navigation.PopModalAsync();

    public static void RemovePage(Page page) => mainPage.Navigation.RemovePage(page);

    public static Task DisplayAlertStatic(string title, string message, string cancel)
        => currentPage.Dispatcher.DispatchAsync(() => currentPage.DisplayAlert(title, message, cancel));

    public static Task<bool> DisplayAlertStatic(string title, string message, string accept, string cancel)
        => currentPage.Dispatcher.DispatchAsync(() => currentPage.DisplayAlert(title, message, accept, cancel));

    public static Task<string> DisplayPromptAsyncStatic(string title, string message, string accept = "OK", string cancel = "Cancel", string placeholder = null, int maxLength = -1, Keyboard keyboard = null, string initialValue = "")
        => currentPage.Dispatcher.DispatchAsync(() => currentPage.DisplayPromptAsync(title, message, accept, cancel, placeholder, maxLength, keyboard, initialValue));

    /// <summary>
    /// The reader page for one document of the database.
    /// </summary>
    public static Page GetFilePage(PageItem page) => new WebPage(page);

    /// <summary>
    /// Opens a page from the menu: back to the home screen, then the page on top of it.
    /// </summary>
    public async Task NavigateFromMenu(Page page, bool animated = false, bool closeFlyout = true)
    {
        if (closeFlyout)
            FlyoutIsPresented = false;
        await Navigation.PopToRootAsync(false);
        if (page != null)
            await Navigation.PushAsync(page, animated);
    }

    /// <summary>
    /// Menu ids: 0 database, 1 learning mode, 2 regulations, 3 top errors, 4 search, 5 home,
    /// 6 favourites, 7 exam, 9 settings, 10 buy.
    /// </summary>
    public async Task NavigateFromMenu(int id, bool animated = false, bool closeFlyout = true)
    {
        switch (id)
        {
            case 0:
                await NavigateFromMenu(new DbSelectorPage(), animated, closeFlyout);
                break;
            case 1:
                await NavigateFromMenu(new LearnModeSelectorPage(), animated, closeFlyout);
                break;
            case 2:
                var regulations = DependencyService.Get<MockDataStore>().config.allPages.FirstOrDefault(x => x.id == "regulations");
                if (regulations != null)
                    await NavigateFromMenu(GetFilePage(regulations), animated, closeFlyout);
                break;
            case 3:
                await NavigateFromMenu(new ErrorsPage(localization.Locales.generic_top_errors, null, ErrorsPageMode.Errors), animated, closeFlyout);
                break;
            case 4:
                await NavigateFromMenu(new SearchPage(), animated, closeFlyout);
                break;
            case 5:
                await NavigateFromMenu((Page)null, animated, closeFlyout);
                break;
            case 6:
                await NavigateFromMenu(new ErrorsPage(localization.Locales.menu_favorites, null, ErrorsPageMode.Favorites), animated, closeFlyout);
                break;
            case 7:
                await NavigateFromMenu(new CustomExamSelectorPage(), animated, closeFlyout);
                break;
            case 9:
                await NavigateFromMenu(new SettingsPage(), animated, closeFlyout);
                break;
            case 10:
                if (closeFlyout)
                    FlyoutIsPresented = false;
                await new ShopPage(true).Show();
                break;
        }
    }

    static bool m_handlersLoopStarted;

    /// <summary>
    /// Watches the navigation stack, the modal stack and the open popups, and tells each
    /// INavigationHandler when it enters (OnPushed) or leaves (OnPopped).
    /// </summary>
    public static async void StartNavigationHandlersLoop()
    {
        if (m_handlersLoopStarted)
            return;
        m_handlersLoopStarted = true;

        var shown = new List<INavigationHandler>();
        while (true)
        {
            try
            {
                var now = new List<INavigationHandler>();
                var navigation = currentPage?.Navigation;
                if (navigation != null)
                {
                    now.AddRange(navigation.NavigationStack.OfType<INavigationHandler>());
                    now.AddRange(navigation.ModalStack.OfType<INavigationHandler>());
                }
                now.AddRange(BasePopup.PopupStack.OfType<INavigationHandler>());

                foreach (var gone in shown.Except(now).ToList())
                    gone.OnPopped();
                foreach (var added in now.Except(shown).ToList())
                    added.OnPushed();
                shown = now;
            }
            catch (Exception e)
            {
                ApiManager.ReportError?.Invoke("NavigationHandlersLoop EXCEPTION", e);
            }
            await Task.Delay(500);
        }
    }
}
