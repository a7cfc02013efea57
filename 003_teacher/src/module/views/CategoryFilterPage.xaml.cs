/*
 * Builds and runs a page where the user picks which item categories to filter by, then saves those
 * choices to Prefs. The constructor reads the configured item types from the data store and turns
 * them into a flat list of rows, adding a caption row each time the group changes. Each
 * non-caption row starts checked or unchecked from Prefs, keyed by its bit mask. The tap,
 * select-all and accept handlers run on the dispatcher and share the items list and isAllChecked.
 * Accept saves each row's state and pops the page, but only if at least one row is checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using localization;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.views;
using Teacher.module.viewModels;
using Teacher.module.extensions;

namespace Teacher.module.views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CategoryFilterPage : BaseContentPage
    {
        /// <summary>
        /// Backing field for isAllChecked; the setter raises a change notification on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        private bool m_isAllChecked;
        public bool isAllChecked
        {
            get { return m_isAllChecked; }
            set
            {
                m_isAllChecked = value;
                OnPropertyChanged(nameof(isAllChecked));
            }
        }

        /// <summary>
        /// When set, OpenFilterPage calls this delegate instead of pushing a new page; being
        /// static, it affects every caller.
        /// </summary>
        public static Func<INavigation, Task>? clickOverride = null;

        public static async Task OpenFilterPage(INavigation nav)
        {
            // Handle override.
            if (clickOverride == null)
            {
                await nav.PushAsync(new CategoryFilterPage());
            }
            else
            {
                await clickOverride(nav);
            }
        }

        public List<CategoryFilterPageItem> items { get; set; } = new List<CategoryFilterPageItem>();

        public CategoryFilterPage()
        {
            // Set properties before InitializeComponent.
            correctSafeArea = true;

            InitializeComponent();

            // Get data store.
            var l_local = DependencyService.Get<MockDataStore>();

            // Create groups dynamically.
            var lastGroup = "xxx-1";
            var first = true;

            // Mark the filter hint as shown.
            Prefs.filterHintShown = true;

            // Clear list.
            items.Clear();

            // Fill
            l_local.config.cfg.itemTypes.ForEach(x =>
            // Split into groups
            {
                // The starting lastGroup value differs from real group names, so the first type
                // counts as a group change. For example, with types in groups g1, g1, "", g2, the
                // rows are caption g1, item, item, item, caption g2, item; an empty group gets no
                // caption.
                if (lastGroup != x.group)
                {
                    if (!string.IsNullOrEmpty(x.group))
                    {
                        var item = new CategoryFilterPageItem(this)
                        {
                            isGroupCaption = true,
                            title = x.group,
                            mask = new BitSet(),
                            desc = ""
                        };
                        // isFirst goes only on the very first row added, whether that row is a
                        // caption or an item.
                        if (first)
                        {
                            item.isFirst = true;
                            first = false;
                        }
                        items.Add(item);
                    }
                    lastGroup = x.group;
                }

                // Checked state comes from Prefs for this mask, with true passed as the second
                // argument.
                var newItem = new CategoryFilterPageItem(this)
                {
                    title = x.name,
                    mask = x.bitMask,
                    desc = x.description,
                    isChecked = Prefs.GetCategorySelected(x.bitMask, true),
                };
                if (first)
                {
                    newItem.isFirst = true;
                    first = false;
                }
                items.Add(newItem);
            });
            OnPropertyChanged(nameof(items));

            BindingContext = this;
            // Caption rows are skipped, so the page counts as all checked when every real category
            // row is checked.
            isAllChecked = items.All(x => x.isGroupCaption || x.isChecked);
        }

        void HandleCategoryClick(System.Object? sender, System.EventArgs e)
        {
            Dispatcher.Dispatch(() =>
            {
                // Assumes the tapped element's BindingContext is a CategoryFilterPageItem; any
                // other context makes this cast throw.
                var binding = (CategoryFilterPageItem)((BindableObject)sender!).BindingContext;
                binding.isChecked = !binding.isChecked;
                isAllChecked = items.All(x => x.isGroupCaption || x.isChecked);
            });
        }

        void HandleAccept(System.Object? sender, System.EventArgs e)
        {
            CallFilter.Call(this, 1, () =>
            {
                Dispatcher.Dispatch(async () =>
                {
                    // Check if no category selected, if none, do not continue.
                    if (items.Count(x => x.isChecked) == 0)
                    {
                        await DisplayAlert(Locales.generic_error, Locales.category_filter_please_select_category, "OK");
                        return;
                    }

                    // Save preferences.
                    foreach (var item in items)
                    {
                        // Every row is written back, so categories the user left unchecked are
                        // stored as unselected as well.
                        Prefs.SetCategorySelected(item.mask, item.isChecked);
                    }

                    // Pop back one page.
                    await MainPage.PopAsync(true);
                });
            });
        }

        void HandleSelectAll(System.Object? sender, System.EventArgs e)
        {
            Dispatcher.Dispatch(() =>
            {
                // The flag is flipped first and then applied to every row. Caption rows always end
                // up unchecked, whichever way it flips.
                isAllChecked = !isAllChecked;
                foreach (var item in items)
                {
                    item.isChecked = isAllChecked && !item.isGroupCaption;
                }
            });
        }
    }
}
