/*
 * Builds a selection page from the configured item types, splitting them into region and boat
 * toggle lists by bit mask and starting each toggle from its saved preference. The page binds to
 * itself, so the XAML reads boats, regions and hasPassport directly. On accept it checks the
 * selection against the passport rule, writes every toggle back to Prefs and closes the page.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using CommunityToolkit.Maui.Views;
using localization;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.viewModels;

namespace Teacher.module.views
{
    public partial class MyPlanCategoriesSelectorPage : BaseContentPage
    {
        // The areas of navigation among the question types, as MyPlanPage's areaMask; the other
        // types are the kinds of boat.
        private static readonly BitSet[] regionMasks = [1, 2, 4, 32];

        /// <summary>
        /// Starts false, so the stricter new-licence rule in HandleAccept applies until the user
        /// toggles it.
        /// </summary>
        private bool m_hasPassport;

        public ObservableCollection<MyPlanCategoriesSelectorPageItem> boats { get; } = new ObservableCollection<MyPlanCategoriesSelectorPageItem>();
        public ObservableCollection<MyPlanCategoriesSelectorPageItem> regions { get; } = new ObservableCollection<MyPlanCategoriesSelectorPageItem>();

        public bool hasPassport
        {
            get => m_hasPassport;
            set => SetProperty(ref m_hasPassport, value);
        }

        public MyPlanCategoriesSelectorPage()
        {
            // InitializeComponent builds the XAML tree, so named elements exist only after it runs.
            InitializeComponent();

            // Each configured type becomes exactly one item, and its initial state is read from
            // Prefs by its bit mask.
            foreach (var type in DependencyService.Get<MockDataStore>().config.cfg.itemTypes)
            {
                var item = new MyPlanCategoriesSelectorPageItem(this)
                {
                    text = type.name,
                    mask = type.bitMask,
                    isOn = Prefs.GetCategorySelected(type.bitMask),
                };
                (regionMasks.Contains(type.bitMask) ? regions : boats).Add(item);
            }

            BindingContext = this;
        }

        void HandleIHavePassport(object sender, EventArgs e)
        {
            // Flipping this changes which validation rule HandleAccept uses.
            hasPassport = !hasPassport;
        }

        void HandleAccept(object sender, EventArgs e)
        {
            CallFilter.Call(this, 1, () =>
            {
                Dispatcher.Dispatch(async () =>
                {
                    // A new licence needs a boat category and an area; an extension needs anything to add.
                    bool selected = hasPassport
                        ? boats.Concat(regions).Any(x => x.isOn)
                        : boats.Any(x => x.isOn) && regions.Any(x => x.isOn);
                    // For example, with hasPassport false, one boat on and no region on, the alert
                    // shows and nothing is saved.
                    if (!selected)
                    {
                        await DisplayAlert(Locales.generic_error, Locales.category_filter_please_select_category, "OK");
                        return;
                    }

                    // Every item is written, including those switched off, so cleared choices are
                    // stored as well.
                    foreach (var item in boats.Concat(regions))
                        Prefs.SetCategorySelected(item.mask, item.isOn);

                    await Navigation.PopAsync();
                });
            });
        }
    }
}
