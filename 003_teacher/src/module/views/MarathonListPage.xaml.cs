/*
 * Shows the user's saved marathons from Prefs as a bound list, with an "add" entry first.
 * ReloadItems rebuilds that list when the page appears and after a successful account sync,
 * scoring each marathon against the question config from MockDataStore. A tap runs a click
 * animation under a lock and then either starts creating a marathon (at most 10 are allowed) or
 * opens the marathon's questions. Rename and delete actions edit the stored list through Prefs and
 * update the bound items. m_lastItem and m_lastContinueButtonMarathon record which entry to scroll
 * to and animate when the page appears again.
 */
using System.Collections.ObjectModel;
using Microsoft.Maui;
using Microsoft.Maui.Animations;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.LifecycleEvents;
using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.viewModels;
using Color = Microsoft.Maui.Graphics.Color;
using IDispatcher = Microsoft.Maui.Dispatching.IDispatcher;
using Thickness = Microsoft.Maui.Thickness;

namespace Teacher.module.views;

public partial class MarathonListPage: BaseContentPage
{
    /// <summary>
    /// Set by Select and read by PostAppearingAsync to scroll back to the opened entry. It is
    /// cleared after use, when its marathon is deleted, or when creation starts.
    /// </summary>
    private MarathonListPageItem? m_lastItem = null;
    /// <summary>
    /// ReloadItems replaces this collection rather than changing it, so it raises OnPropertyChanged
    /// itself. After a successful reload, index 0 is always the "add" entry.
    /// </summary>
    public ObservableCollection<MarathonListPageItem> items { get; set; } = new ObservableCollection<MarathonListPageItem>();

    /// <summary>
    /// Matched by dateCreated and name, and used only when m_lastItem is null at the next
    /// PostAppearingAsync.
    /// </summary>
    Marathon? m_lastContinueButtonMarathon;

    /// <summary>
    /// True while a click animation runs, so ItemClickHandler ignores other taps until it ends.
    /// </summary>
    private bool m_locked;

    /// <summary>
    /// Records that the automatic jump to creation already happened, so a later empty list pops the
    /// page instead.
    /// </summary>
    private bool m_navigatedForward;
    /// <summary>
    /// While true, ReloadItems returns at once; HandleDeleteMarathon sets it while its action
    /// dialog is open.
    /// </summary>
    private bool m_listUpdateDisabled;
    private bool m_canAutoForward;
    
    public MarathonListPage(bool canAutoForward = true)
    {
        InitializeComponent();
        
        m_canAutoForward = canAutoForward;
        m_listUpdateDisabled = false;
        
        // The XAML binds to this page's own items property.
        BindingContext = this;
    }

    public void FindAndSelect(Marathon? m)
    {
        // Only records the marathon; the selection takes effect on the next PostAppearingAsync.
        m_lastContinueButtonMarathon = m;
    }

    public async void AnimateAddButton()
    {
        // items[0] is the "add" entry, so its hint animation plays only if a reload has filled the
        // list.
        if (items.Count > 0)
        {
            await items[0].AnimateHint();
        }
    }

    void ReloadItems()
    {
        if (m_listUpdateDisabled)
        {
            return;
        }
        
        try
        {
            List<MarathonListPageItem> newItems = new List<MarathonListPageItem>();
            
            // The "add" entry carries a placeholder Marathon and makeNew = true, which
            // ItemClickHandler uses to start creation.
            newItems.Add(new MarathonListPageItem(this, new Marathon() { name = localization.Locales.marathon_add_btn })
            {
                makeNew = true,
                color = UIExtensions.GetColor("TextGrey"),
                marName = localization.Locales.marathon_add_btn
            });

            MockDataStore.ConfigurationItem questionsConfig = DependencyService.Get<MockDataStore>().config;

            // Caches config questions by id across all marathons, so each id is searched in
            // config.items only once per reload.
            Dictionary<string, QuestionItem> dict = new Dictionary<string, QuestionItem>();
            
            // Null marathons and questions whose id is not in the config are pruned from this list
            // in memory only; nothing here saves it back.
            var m_marathons = Prefs.GetMarathonList().list;
            
            // Walking backwards keeps RemoveAt from shifting entries not yet visited. Entries are
            // therefore added in reverse stored order, so the last stored marathon is listed
            // first.
            for (int i = m_marathons.Count - 1; i >= 0; i--)
            {
                if (m_marathons[i] == null)
                {
                    m_marathons.RemoveAt(i);
                    continue;
                }
                
                // Walks backwards for the same reason, since unknown questions are removed from
                // this marathon.
                for (int j = m_marathons[i].questions.Count - 1; j >= 0; j--)
                {
                    string pid = m_marathons[i].questions[j].id;

                    if (!dict.ContainsKey(pid))
                    {
                        QuestionItem? qu = questionsConfig.items.FirstOrDefault(ix => ix.id == pid);
                        
                        if (qu == null)
                        {
                            m_marathons[i].questions.RemoveAt(j);
                        }
                        else
                        {
                            dict[qu.id] = qu;
                        }
                    }
                }
                
                // With considerAnswerOrder, the answers must equal rightAnswers position by
                // position. Otherwise the counts must match and every right answer must appear.
                // Example: right {2,0}, given [0,2] is correct unordered but wrong ordered.
                int correct = m_marathons[i].questions.Count(x =>
                {
                    if (dict.TryGetValue(x.id, out QuestionItem? v))
                    {
                        if (v!.considerAnswerOrder)
                        {
                            if (x.answers.Count != v.rightAnswers.Count)
                            {
                                return false;
                            }

                            for (int k = 0; k < x.answers.Count; k++)
                            {
                                if (x.answers[k] != v.rightAnswers[k])
                                {
                                    return false;
                                }
                            }

                            return true;
                        }

                        return x.answers.Count == v.rightAnswers.Count && v.rightAnswers.All(y => x.answers.Contains((byte)y));
                    }

                    return false;
                });
                    
                // A question counts as passed once it has at least one answer, right or wrong.
                int passed = m_marathons[i].questions.Count(x => x.answers.Count > 0);
                
                // Example: 5 questions, 3 answered, 2 correct gives progress "3 of 5",
                // progressValue 0.6 and one error. The colour is green only when every question is
                // answered and none is wrong.
                newItems.Add(new MarathonListPageItem(this, m_marathons[i])
                {
                    progress = localization.Locales.generic_passed + ": " + passed + localization.Locales.carousel_number_of_number + m_marathons[i].questions.Count,
                    progressValue = (float)passed / m_marathons[i].questions.Count,
                    errors = passed - correct > 0 ? localization.Locales.errors_page_errors_pre_counter + " " + (passed - correct) : null,
                    marName = m_marathons[i].name,
                    color = passed == m_marathons[i].questions.Count && passed - correct == 0 ? isDark ? Application.Current.Resources["dark_Green"] as Color : Color.FromArgb("#00A000") : UIExtensions.GetColor("TextGrey")
                });
            }

            // A new collection plus OnPropertyChanged makes the bound view pick up the whole
            // rebuilt list.
            items = new ObservableCollection<MarathonListPageItem>(newItems);
            OnPropertyChanged(nameof(items));
        }
        catch (Exception e)
        {
            // On failure the error is reported and the previous items stay shown.
            ApiManager.ReportError?.Invoke("MarathonListPage 1: " + e, e);
        }
    }

    public void ItemClickHandler(object sender, EventArgs args)
    {
        // The tap handling runs through CallFilter.Call and then is dispatched to the page's
        // dispatcher.
        models.CallFilter.Call(MainPage.mainPage, 1.5f, () =>
        {
            Dispatcher.Dispatch(async () =>
            {
                // Taps that arrive during another click animation are dropped. The lock is
                // released before navigation starts.
                if (m_locked)
                {
                    return;
                }
                
                // Each row's BindingContext is its MarathonListPageItem.
                MarathonListPageItem it = (MarathonListPageItem)((BindableObject)sender).BindingContext;

                m_locked = true;
                
                await it.AnimateClick();
                
                m_locked = false;
                
                if (it != null)
                {
                    if (it.makeNew)
                    {
                        HandleCreateNewMarathon();
                    }
                    else
                    {
                        Select(it);
                    }
                }
            });
        });
    }

    async void HandleCreateNewMarathon()
    {
        // No more than 10 stored marathons are allowed; at the limit the user gets an alert and no
        // page is pushed.
        if (Prefs.GetMarathonList().list.Count >= 10)
        {
            await DisplayAlert(localization.Locales.generic_attension, localization.Locales.marathon_too_much, "OK");
            return;
        }
        
        // Both markers are cleared so that returning from creation does not scroll to an older
        // entry.
        m_lastContinueButtonMarathon = null;
        m_lastItem = null;
        await MainPage.PushAsync(new MarathonCreationModeSelectorPage(), true);
    }

    protected override void OnAppearing()
    {
        // The reload runs through the dispatcher and is skipped while a delete dialog holds
        // m_listUpdateDisabled.
        if (!m_listUpdateDisabled)
        {
            Dispatcher.Dispatch(PostAppearingAsync);
        }
            
        base.OnAppearing();

        // Subscribed on every appearance and removed in OnDisappearing, so sync results reload the
        // list only while the page is shown.
        AccountService.onSyncFinished += HandleOnSyncFinished;
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        
        AccountService.onSyncFinished -= HandleOnSyncFinished;
    }

    void HandleOnSyncFinished(object? sender, AccountService.BoolEventArgs e)
    {
        // Only a sync reporting true triggers a reload.
        if (e.boolValue)
        {
            ReloadItems();
        }
    }

    void PostAppearingAsync()
    {
        ReloadItems();

        // The continue-button marathon is used only when no tapped entry is remembered.
        if (m_lastItem == null && m_lastContinueButtonMarathon != null)
        {
            var v = items.FirstOrDefault(x => x.marathon.dateCreated == m_lastContinueButtonMarathon.dateCreated && x.marathon.name == m_lastContinueButtonMarathon.name);

            if (v != null)
            {
                m_lastItem = v;
            }
        }

        if (m_lastItem != null)
        {
            // ReloadItems made new item objects, so the remembered entry is found again by
            // dateCreated and name.
            var newLastItem = items.FirstOrDefault(x => x.marathon.dateCreated == m_lastItem.marathon.dateCreated && x.marathon.name == m_lastItem.marathon.name);
            
            if (newLastItem != null)
            {
                m_lastItem = newLastItem;
                
                ((BaseContentPage)this).Dispatcher.Dispatch(async () =>
                {
                    // Yields once before ScrollTo, so scrolling and the return animation run after
                    // the current dispatcher work.
                    await Task.Yield();
                    CategoriesView.ScrollTo(newLastItem, null, ScrollToPosition.MakeVisible, false);
                    await newLastItem.AnimateBack();
                });

                // Cleared so the scroll and animation happen once per return.
                m_lastItem = null;
            }
        }
        else
        {
            m_lastItem = null;
        }
        
        // A count of 1 means only the "add" entry exists. The first time, creation opens
        // automatically; on later appearances with no marathons, the page pops itself.
        if (items.Count == 1 && m_canAutoForward)
        {
            if (!m_navigatedForward)
            {
                m_navigatedForward = true;
                HandleCreateNewMarathon();
            }
            else
            {
                MainPage.PopAsync(false);
            }
        }
    }

    async void Select(MarathonListPageItem it)
    {
        await models.CallFilter.Call(this, 1.0f, async () =>
        {
            // A marathon with no questions shows an error and opens nothing.
            if (it.marathon.questions.Count == 0)
            {
                DisplayAlert(localization.Locales.generic_error, localization.Locales.marathon_is_empty, "OK");
                return;
            }
                
            // Remembered so PostAppearingAsync can scroll back to this entry.
            m_lastItem = it;

            // A questionBlockSize of -1 means marathonFixedBlockSize is used. Example: a block
            // size of 20 and 35 questions opens QuestionBlocksPage.
            int blockSize = Prefs.questionBlockSize == -1 ? Prefs.marathonFixedBlockSize : Prefs.questionBlockSize;
            
            if (it.marathon.questions.Count > blockSize)
            {
                await MainPage.PushAsync(new QuestionBlocksPage(it.marathon), true);
            }
            else
            {
                // If an interstitial ad handler is set, it is awaited before the carousel opens.
                if (ApiManager.InterstitialAdsEvent != null)
                {
                    await ApiManager.InterstitialAdsEvent();
                }

                MockDataStore mock = DependencyService.Get<MockDataStore>();
                // Each stored question id is mapped to its config item. ReloadItems has already
                // pruned ids missing from the config in this marathon.
                await MainPage.PushAsync(new CarouselPage(it.marathon.questions.ConvertAll<QuestionItem>(x => mock.config.items.FirstOrDefault(y => y.id == x.id)!), it.marathon), true);
            }
        });
    }

    void HandleRenameMarathon(object sender, EventArgs e)
    {
        Dispatcher.Dispatch(async () =>
        {
            try
            {
                var it = (BindableObject)sender;
                
                MarathonListPageItem item = (MarathonListPageItem)it.BindingContext;

                if (item == null)
                {
                    return;
                }
                
                // Only an entry still in the current list can be renamed.
                if (items.IndexOf(item) > -1)
                {
                    var lst = Prefs.GetMarathonList();
                    // The marathon is found again by dateCreated in a freshly read list, and that
                    // list is saved back.
                    var mar = lst.list.FirstOrDefault(x => x.dateCreated == item.marathon.dateCreated);
                    if (mar != null)
                    {
                        string? name = await DisplayPromptAsync(localization.Locales.generic_rename,
                            localization.Locales.generic_enter_new_name, "OK", localization.Locales.generic_cancel,
                            mar.name);

                        // A cancelled prompt, an empty name or an unchanged name leaves everything
                        // as it was.
                        if (!string.IsNullOrEmpty(name) && name != mar.name)
                        {
                            mar.name = name;
                            Prefs.SetMarathonList(lst);
                        
                            item.marName = name;
                            // The entry is pointed at the reloaded marathon object, and the change
                            // is raised on the same collection.
                            item.marathon = mar;
                        
                            OnPropertyChanged(nameof(items));
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }
        });
    }
    
    void HandleDeleteMarathon(object sender, EventArgs e)
    {
        Dispatcher.Dispatch(async () =>
        {
            var it = (BindableObject)sender;
            MarathonListPageItem item = (MarathonListPageItem)it.BindingContext;

            if (item == null)
            {
                return;
            }

            try
            {
                // Stops reloads while the dialog is open, so a sync or appearance cannot replace
                // items and leave item outside the list.
                m_listUpdateDisabled = true;
                    
                if (items.IndexOf(item) > -1)
                {
                    string resetMarathon = localization.Locales.marathon_reset;
                    string removeMarathon = localization.Locales.marathon_delete;
                        
                    // Returns the chosen label, which is compared with the two action labels
                    // below; cancel matches neither.
                    string? id = await MultiAnswerDialog.ShowDialog(localization.Locales.generic_select_action, null, null, resetMarathon, removeMarathon, localization.Locales.generic_cancel);
                
                    if (id == removeMarathon)
                    {
                        try
                        {
                            // Forgets the entry so PostAppearingAsync does not look for a deleted
                            // marathon.
                            if (m_lastItem == item)
                            {
                                m_lastItem = null;
                            }

                            var lst = Prefs.GetMarathonList();
                            var mar = lst.list.FirstOrDefault(x => x.dateCreated == item.marathon.dateCreated);
                            if (mar != null)
                            {
                                lst.list.Remove(mar);
                                Prefs.SetMarathonList(lst);

                                // After a successful delete, the entry is removed directly from
                                // the bound collection instead of running a full reload.
                                m_listUpdateDisabled = false;
                                items.Remove(item);
                                OnPropertyChanged(nameof(items));
                            }
                        }
                        catch
                        {
                            // ignored
                        }
                    }
                    else if (id == resetMarathon)
                    {
                        try
                        {
                            var lst = Prefs.GetMarathonList();
                            var mar = lst.list.FirstOrDefault(x => x.dateCreated == item.marathon.dateCreated);
                            if (mar != null)
                            {
                                // Reset clears every answer and reshuffles the question order
                                // before saving. The reload then recomputes progress from zero.
                                mar.questions.ForEach(x => x.answers.Clear());
                                mar.questions.Shuffle();
                                Prefs.SetMarathonList(lst);
                            }

                            m_listUpdateDisabled = false;
                            ReloadItems();
                        }
                        catch
                        {
                            // ignored
                        }
                    }
                }
            }
            finally
            {
                // Reloads are re-enabled on every path, including cancel, no match and exceptions.
                m_listUpdateDisabled = false;
            }
        });
    }
}
