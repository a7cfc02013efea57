/*
 * Builds the list of ways to create a marathon and runs the chosen one when the user taps an item.
 * The first item depends on the category count: it either makes a single marathon at once or opens
 * the category selector. The other three build a marathon from questions with recorded errors,
 * from favorites, or from both. Those three first pass the same free-version gate, then save the
 * new marathon to Prefs and pop the page. HandleClick reads the tapped element's binding context
 * and calls that item's action on the page's dispatcher, reporting any exception it throws.
 */
using Microsoft.Maui.Dispatching;
using System.Collections.ObjectModel;
using localization;
using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.viewModels;
using Teacher.module.views;

namespace Teacher.module.views;

public partial class MarathonCreationModeSelectorPage : BaseContentPage
{
    /// <summary>
    /// Collection the page binds to; LoadDefault fills it once during construction, and each entry
    /// carries its own action.
    /// </summary>
    public ObservableCollection<MarathonCreationModeSelectorPageItem> items { get; set; } = new();
    /// <summary>
    /// Static, so it is shared by every instance; any handler set here runs at the end of
    /// LoadDefault for each page built, after all items are added.
    /// </summary>
    public static Action<MarathonCreationModeSelectorPage>? onModesLoaded;

    public MarathonCreationModeSelectorPage()
    {
        InitializeComponent();
        // Items are added before BindingContext is set, so the binding first sees the full list.
        LoadDefault();
        BindingContext = this;
    }

    void LoadDefault()
    {
        // With 0 or 1 category the first item makes one marathon directly; with 2 or more it opens
        // MarathonCategorySelectorPage so the user can choose themes.
        if (DependencyService.Get<MockDataStore>().config.categories.Count <= 1)
        {
            items.Add(new MarathonCreationModeSelectorPageItem(this)
            {
                title = Locales.marathon_type_all_questions,
                desc = Locales.marathon_type_all_questions_desc,
                action = async () =>
                {
                    // The page is popped only when CreateSingleMarathon returns true; otherwise
                    // the user stays here.
                    if (await MarathonCategorySelectorPage.CreateSingleMarathon(this))
                        MainPage.PopAsync(true);
                },
                image = ImageSource.FromFile("menu_themes.png"),
            });
        }
        else
        {
            items.Add(new MarathonCreationModeSelectorPageItem(this)
            {
                title = Locales.marathon_type_themes,
                desc = Locales.marathon_type_themes_desc,
                action = () => MainPage.PushAsync(new MarathonCategorySelectorPage(), true),
                image = ImageSource.FromFile("menu_themes.png"),
            });
        }
        items.Add(new MarathonCreationModeSelectorPageItem(this)
        {
            title = Locales.marathon_type_top_errors,
            desc = Locales.marathon_type_top_errors_desc,
            action = async () =>
            {
                // Premium or full-version users skip the gate. Others are blocked if the feature
                // is in paidFeatures, must accept an ad if it is in videoAdsFeatures, and go
                // straight on if it is in neither list.
                if (!Prefs.IsFullVersionOrPremium())
                {
                    //Это недоступно в бесплатной версии.Для этого нужно перейти в полную версию приложения.
                    if (ProjectSettings.paidFeatures.Contains(PaidFeature.MarathonByErrorsAndFavorites))
                    {
                        if (await this.DisplayAlert(Locales.generic_free_version, Locales.generic_full_version_required, Locales.generic_buy, Locales.generic_cancel))
                        {
                            try
                            {
                                // Exceptions from the shop are swallowed, and the return below
                                // runs even after a purchase, so the user must tap the item again.
                                await new ShopPage(true).Show();
                            }
                            catch { }
                        }
                        return;
                    }

                    // Example: the feature is in videoAdsFeatures and AskForAds returns false, so
                    // needSkip becomes true and nothing is created.
                    bool needSkip = ProjectSettings.videoAdsFeatures.Contains(PaidFeature.MarathonByErrorsAndFavorites);
                    if (needSkip)
                        needSkip = !await AskForAds(false);
                    if (needSkip)
                        return;
                }
                // The stored list is loaded, the new marathon is appended, and the whole list is
                // written back before the page closes.
                MarathonList marathons = Prefs.GetMarathonList(null);
                Marathon marathon = new()
                {
                    name = Locales.marathon_type_top_errors_default_name,
                    dateCreated = DateTime.Now.Ticks
                };

                // This local list hides the page's items field inside the lambda; it holds every
                // question with an error count above zero.
                List<QuestionItem> items = DependencyService.Get<MockDataStore>().config.items
                    .FindAll(x => Prefs.GetItemErrors(x) > 0);
                // When nothing matches, only an alert is shown and nothing is saved, so the page
                // stays open.
                if (items.Count == 0)
                {
                    DisplayAlert(Locales.generic_error, Locales.marathon_type_top_errors_is_empty, "OK");
                    return;
                }
                // Each marathon question stores only the source question's id.
                marathon.questions.AddRange(items.ConvertAll(x => new MarathonQuestion { id = x.id }));

                // The question order is passed through ClientExtensions.Shuffle before saving.
                ClientExtensions.Shuffle(marathon.questions);
                marathons.list.Add(marathon);

                Prefs.SetMarathonList(marathons);
                await MainPage.PopAsync(true);
            },
            image = ImageSource.FromFile("menu_mist.png"),
        });
        items.Add(new MarathonCreationModeSelectorPageItem(this)
        {
            title = Locales.marathon_type_top_favorites,
            desc = Locales.marathon_type_top_favorites_desc,
            action = async () =>
            {
                if (!Prefs.IsFullVersionOrPremium())
                {
                    //Это недоступно в бесплатной версии.Для этого нужно перейти в полную версию приложения.
                    if (ProjectSettings.paidFeatures.Contains(PaidFeature.MarathonByErrorsAndFavorites))
                    {
                        if (await this.DisplayAlert(Locales.generic_free_version, Locales.generic_full_version_required, Locales.generic_buy, Locales.generic_cancel))
                        {
                            try
                            {
                                await new ShopPage(true).Show();
                            }
                            catch { }
                        }
                        return;
                    }

                    bool needSkip = ProjectSettings.videoAdsFeatures.Contains(PaidFeature.MarathonByErrorsAndFavorites);
                    if (needSkip)
                        needSkip = !await AskForAds(false);
                    if (needSkip)
                        return;
                }
                MarathonList marathons = Prefs.GetMarathonList(null);
                Marathon marathon = new()
                {
                    name = Locales.marathon_type_top_favorites_default_name,
                    dateCreated = DateTime.Now.Ticks
                };

                List<QuestionItem> items = DependencyService.Get<MockDataStore>().config.items
                    .FindAll(x => Prefs.GetItemFavorite(x));
                if (items.Count == 0)
                {
                    DisplayAlert(Locales.generic_error, Locales.marathon_type_top_favorites_is_empty, "OK");
                    return;
                }
                marathon.questions.AddRange(items.ConvertAll(x => new MarathonQuestion { id = x.id }));

                ClientExtensions.Shuffle(marathon.questions);
                marathons.list.Add(marathon);

                Prefs.SetMarathonList(marathons);
                await MainPage.PopAsync(true);
            },
            image = ImageSource.FromFile("menu_fav.png"),
        });
        items.Add(new MarathonCreationModeSelectorPageItem(this)
        {
            title = Locales.marathon_type_top_fav_and_errors,
            desc = Locales.marathon_type_top_fav_and_errors_desc,
            action = async () =>
            {
                if (!Prefs.IsFullVersionOrPremium())
                {
                    //Это недоступно в бесплатной версии.Для этого нужно перейти в полную версию приложения.
                    if (ProjectSettings.paidFeatures.Contains(PaidFeature.MarathonByErrorsAndFavorites))
                    {
                        if (await this.DisplayAlert(Locales.generic_free_version, Locales.generic_full_version_required, Locales.generic_buy, Locales.generic_cancel))
                        {
                            try
                            {
                                await new ShopPage(true).Show();
                            }
                            catch { }
                        }
                        return;
                    }

                    bool needSkip = ProjectSettings.videoAdsFeatures.Contains(PaidFeature.MarathonByErrorsAndFavorites);
                    if (needSkip)
                        needSkip = !await AskForAds(false);
                    if (needSkip)
                        return;
                }
                MarathonList marathons = Prefs.GetMarathonList(null);
                Marathon marathon = new()
                {
                    name = Locales.marathon_type_top_fav_and_errors_default_name,
                    dateCreated = DateTime.Now.Ticks
                };

                List<QuestionItem> items = DependencyService.Get<MockDataStore>().config.items
                    .FindAll(x => Prefs.GetItemFavorite(x) || Prefs.GetItemErrors(x) > 0);
                if (items.Count == 0)
                {
                    DisplayAlert(Locales.generic_error, Locales.marathon_type_top_fav_and_errors_is_empty, "OK");
                    return;
                }
                marathon.questions.AddRange(items.ConvertAll(x => new MarathonQuestion { id = x.id }));

                ClientExtensions.Shuffle(marathon.questions);
                marathons.list.Add(marathon);

                Prefs.SetMarathonList(marathons);
                await MainPage.PopAsync(true);
            },
            image = ImageSource.FromFile("menu_themes.png"),
        });

        // The hook gets the page with all four items already in place.
        onModesLoaded?.Invoke(this);
    }

    async void HandleClick(object? sender, EventArgs e)
    {
        // The tap's work goes through CallFilter.Call with this page and 1f, then runs on the
        // page's Dispatcher.
        await CallFilter.Call(this, 1f, async () =>
        {
            await Dispatcher.DispatchAsync(() =>
            {
                // The sender must be a bound element whose BindingContext is an item; this cast
                // sits outside the try, so only exceptions from the action itself are reported.
                MarathonCreationModeSelectorPageItem item = (MarathonCreationModeSelectorPageItem)((BindableObject)sender!).BindingContext;
                try
                {
                    item.action?.Invoke();
                }
                catch (Exception ex)
                {
                    // Reported only if ReportError is set; the prefix tags the source of the
                    // error.
                    ApiManager.ReportError?.Invoke("MarathonCreationModeSelector 1: " + ex.ToString(), ex);
                }
            });
        });
    }

    /// <summary>
    /// Adds nothing beyond the base behaviour.
    /// </summary>
    protected override void OnAppearing()
    {
        base.OnAppearing();
    }
}
