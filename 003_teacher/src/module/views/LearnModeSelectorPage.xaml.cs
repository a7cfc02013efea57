/*
 * Builds the learning-mode menu: three items for full questions, answers only and marathon, each
 * with a title, description, image and an action that reports an analytics event and opens the
 * next page. The page binds to itself, so the view reads the items collection. A tap goes through
 * HandleClick, which runs the tapped item's action and reports any exception it throws.
 */
using CommunityToolkit.Maui.Behaviors;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using localization;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.viewModels;

namespace Teacher.module.views;

public partial class LearnModeSelectorPage : BaseContentPage
{
    public ObservableCollection<LearnModeSelectorPageItem> items { get; set; } = [];
    /// <summary>
    /// Static, so one subscriber list is shared by every page instance; it is invoked once per
    /// construction.
    /// </summary>
    public static Action<LearnModeSelectorPage> onModesLoaded;

    public LearnModeSelectorPage()
    {
        InitializeComponent();
        LoadDefault();
        BindingContext = this;
    }

    private void LoadDefault()
    {
        items.Add(new LearnModeSelectorPageItem(this)
        {
            title = Locales.generic_learning_mode_full_questions,
            desc = ProjectSettings.questionsDescription ?? Locales.generic_learning_mode_full_questions_default_desc,
            action = () =>
            {
                ApiManager.ReportEventWithJson?.Invoke("select_learning_mode", JsonConvert.SerializeObject(new { mode = "full answers" })); // #analytics
                MainPage.PushAsync(new CategoriesPage(true, false), false);
            },
            image = ImageSource.FromFile("menu_themes.png")
        });

        items.Add(new LearnModeSelectorPageItem(this)
        {
            title = Locales.generic_learning_mode_only_answers2,
            desc = Locales.generic_learning_mode_only_answers_default_desc,
            action = async () =>
            {
                // Blocks free users only when Questions is a paid feature and the spent-tap
                // counter has reached the limit, e.g. with freeTapsCount 10, a count of 10 blocks
                // and 9 lets the user through.
                if (!Prefs.IsFullVersionOrPremium() && ProjectSettings.paidFeatures.Contains(PaidFeature.Questions) && Prefs.tapsSpentOnlyCarousel >= ProjectSettings.freeTapsCount)
                {
                    bool buy = await DisplayAlert(Locales.generic_free_version, Locales.carousel_limited, Locales.generic_buy, Locales.generic_cancel);
                    if (buy)
                    {
                        // Shop errors are swallowed, and the method returns even after a purchase,
                        // so the user taps again to enter the mode.
                        try { await new ShopPage(true).Show(); } catch { }
                    }
                    return;
                }
                ApiManager.ReportEventWithJson?.Invoke("select_learning_mode", JsonConvert.SerializeObject(new { mode = "only answers" })); // #analytics
                await MainPage.PushAsync(new CategoriesPage(true, true), false);
            },
            image = ImageSource.FromFile("only_answers.png")
        });

        items.Add(new LearnModeSelectorPageItem(this)
        {
            title = Locales.generic_learning_mode_marathon_themes,
            desc = DependencyService.Get<MockDataStore>().config.cfg.HasTag("disableDuplicates") ? Locales.generic_learning_mode_marathon_themes_default_desc1 : Locales.generic_learning_mode_marathon_themes_default_desc2,
            action = () =>
            {
                ApiManager.ReportEventWithJson?.Invoke("select_learning_mode", JsonConvert.SerializeObject(new { mode = "marathon" })); // #analytics
                MainPage.PushAsync(new MarathonListPage(true), true);
            },
            image = ImageSource.FromFile("menu_marathon.png")
        });

        // Runs after all three defaults are added but before BindingContext is set, so subscribers
        // see and can change the complete list.
        onModesLoaded?.Invoke(this);
    }

    private async void HandleClick(object sender, EventArgs e)
    {
        await CallFilter.Call(this, 1f, async () =>
        {
            await Dispatcher.DispatchAsync(() =>
            {
                // The cast is outside the try, so a sender whose BindingContext is not an item
                // throws here unreported.
                LearnModeSelectorPageItem item = (LearnModeSelectorPageItem)((VisualElement)sender).BindingContext;
                try
                {
                    item.action?.Invoke();
                }
                catch (Exception exc)
                {
                    ApiManager.ReportError?.Invoke($"LearnModeSelector 1: {exc}", exc);
                }
            }); // for Android change notification
        });
    }
}
