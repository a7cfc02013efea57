/*
 * Shows each database configuration from the shared MockDataStore as a list row. A tap makes the
 * matching configuration current, stores its internal name in Prefs and navigates through the root
 * page. If more than one configuration exists and the chosen one carries a message, that message
 * is shown afterwards.
 */
using System;
using System.Collections.ObjectModel;
using teacher.module.Views;
using teacher.module.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.Threading.Tasks;
using teacher.Services;
using Acr.UserDialogs;

namespace teacher.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DbSelectorPage : BaseContentPage
    {

        public ObservableCollection<Item> menuItems { get { return _menuItems; } }
        ObservableCollection<Item> _menuItems;

        /// <summary>
        /// Row model: title is displayed, and name holds the dbInternalName used to find the
        /// configuration on tap.
        /// </summary>
        public class Item
        {
            public string title { get; set; }
            public string name { get; set; }
        }

        public DbSelectorPage()
        {
            _menuItems = new ObservableCollection<Item>();
            InitializeComponent();

            _menuItems = new ObservableCollection<Item>();
            DependencyService.Get<MockDataStore>().configList.ForEach(c => _menuItems.Add(new Item { title = c.cfg.dbDescription, name = c.cfg.dbInternalName }));

            BindingContext = this;    // should be after _menuItems = new

            // listViewMenu exists only after InitializeComponent, so the handler is attached here.
            listViewMenu.ItemTapped += OnMenuItemSelecteded;
        }

        ~DbSelectorPage()
        {
            listViewMenu.ItemTapped -= OnMenuItemSelecteded;
        }

        protected override void OnAppearing()
        {
             base.OnAppearing();

            if (Prefs.NeedToShowDbChangeInfo ())
                DisplayAlert("Готово", "Для выбора другой базы - войдите в раздел \"Скачать и обновить данные\"", "OK");

        }


        private async void OnMenuItemSelecteded(object sender, ItemTappedEventArgs e)
        {

            Item info = (Item)e.Item;

            var mds = DependencyService.Get<MockDataStore>();

            // Row names come from configList itself, so the row's own configuration is found; with
            // duplicate names the first match wins.
            mds.config = mds.configList.Find(c => c.cfg.dbInternalName == info.name);

            Prefs.SetDbName(mds.config.cfg.dbInternalName);


            await MenuPage.rootPage.NavigateFromMenu (5);

            // The message appears only after navigation, and only when there was more than one
            // database to choose from.
            if (mds.configList.Count > 1 && !string.IsNullOrEmpty( mds.config.cfg.message))
                await UserDialogs.Instance.AlertAsync(mds.config.cfg.message, mds.config.cfg.dbDescription, "OK");

            await Task.Delay(200);

            // Clearing the selection removes the tapped row's highlight.
            listViewMenu.SelectedItem = null;
        }
    }
}
