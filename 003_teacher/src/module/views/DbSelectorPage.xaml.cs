/*
 * Lists the database configurations held by the shared MockDataStore and lets the user switch
 * between them. The constructor builds one list item per configuration, flags the active one,
 * orders the items and binds the page to itself. Tapping an item records the choice, saves its
 * internal name and navigates away. A wait popup covers this work, and a sync follows when auto
 * sync is on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Newtonsoft.Json;
using localization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.viewModels;

namespace Teacher.module.views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DbSelectorPage : BaseContentPage
{
    public ObservableCollection<DatabaseListItem> menuItems => m_menuItems;
    ObservableCollection<DatabaseListItem> m_menuItems = new ();
    
	public DbSelectorPage()
    {
        InitializeComponent ();
        List<DatabaseListItem> temp = new List<DatabaseListItem>();
        MockDataStore mock = DependencyService.Get<MockDataStore>();
        mock.configList.ForEach(x =>
        {
            temp.Add(new DatabaseListItem(this)
            {
                title = x.cfg.dbDescription,
                name = x.cfg.dbInternalName,
                order = x.cfg.order,
                
                selected = (mock.config == x)
            });
        });
        // Sorts ascending by order, so orders 3, 1, 2 become 1, 2, 3.
        temp.Sort((l, r) => l.order - r.order);
        m_menuItems = new ObservableCollection<DatabaseListItem>(temp);
        
        // This is set after m_menuItems is replaced, so bindings to menuItems see the sorted list
        // rather than the empty initial collection.
        BindingContext = this;
    }

    
    protected override void OnAppearing()
    {
        base.OnAppearing();
        Dispatcher.Dispatch(() =>
        {
            if (Prefs.NeedToShowDbChangeInfo())
            {
                DisplayAlert(Locales.generic_attension, Locales.db_hint, "OK");
            }

        });
    }

    void ItemClickHandler(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1.0f, () =>
        {
            Dispatcher.Dispatch(async () =>
            {
                var sndr = (BindableObject)sender;
                DatabaseListItem item = (DatabaseListItem)sndr.BindingContext;
                // A sender whose binding context is not a DatabaseListItem stops here, before the
                // popup or any sync.
                if (item == null) return;
                ApiManager.ReportEventWithJson?.Invoke("select_database", JsonConvert.SerializeObject(new {name = item.title, desc = item.name}));
                
                PleaseWaitPopup popup = new PleaseWaitPopup(Locales.generic_please_wait);
                try
                {
                    popup.Show();
                    await Task.Delay(1000);
                    MockDataStore mock = DependencyService.Get<MockDataStore>();

                    // If no configuration has this internal name, Find returns null and the next
                    // line throws. The empty catch absorbs that, and finally still closes the
                    // popup.
                    mock.config = DependencyService.Get<MockDataStore>().configList
                        .Find((x) => x.cfg.dbInternalName == item.name);
                    
                    Prefs.SetDbName(mock.config.cfg.dbInternalName);
                    await MenuPage.rootPage.NavigateFromMenu(5, true, true);
                    // The database message is shown only when there is more than one database and
                    // the message is non-empty.
                    if (mock.configList.Count > 1 && !string.IsNullOrEmpty(mock.config.cfg.message))
                        await MessageWebPage.ShowDialog(mock.config.cfg.dbDescription, mock.config.cfg.message);
                }
                catch { }
                finally
                {
                    if (popup != null) popup.Close();
                    // This sits in finally, so it runs even when the switch above threw.
                    if(AppConfig.current.sync.autoEnabled)
                        await AccountService.SyncProgress(AccountService.SyncMode.Merge, true);
                }  
            });
        });
    }
}
