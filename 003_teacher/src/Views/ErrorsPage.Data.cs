/*
 * Builds and manages the list on the errors page. UpdateData reads every item from the
 * MockDataStore and keeps those whose error count from Prefs is positive. It sorts them by that
 * count, largest first, caps the list at 500 and publishes it as a new observable collection. One
 * click handler opens the marathon page. The other, after an action sheet and a confirmation,
 * clears either the stored errors or the favorites, depending on mode, and empties the shown list.
 */
using Teacher.module.models;
using Teacher.module.services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using localization;
using ContentPage = Teacher.module.views.BaseContentPage;

namespace Teacher.Views
{
    public partial class ErrorsPage : ContentPage
    {
        /// <summary>
        /// Set when the list was trimmed to the limit; UpdateData never sets it back to false.
        /// </summary>
        bool limitReached;

        async Task UpdateData()
        {
            try
            {
                var mockDataStore = DependencyService.Get<MockDataStore>();

                var items = new List<ErrorsPageListItem>();

                var data = await mockDataStore.GetItemsAsync(true);

                foreach (var dataItem in data)
                {
                    var errorCount = Prefs.GetItemErrors(dataItem);
                    // Items with zero errors are left out, and the error count doubles as the sort
                    // key.
                    if (errorCount > 0)
                        items.Add(new ErrorsPageListItem(this)
                        {
                            dataItem = dataItem,
                            title = mockDataStore.config.ItemTypeToString(dataItem.bitMask),
                            errors = string.Format(Locales.generic_errors_counter5, errorCount),
                            hasRemoveButton = true,
                            order = errorCount,
                        });
                }

                items.Sort(delegate (ErrorsPageListItem left, ErrorsPageListItem right)
                {
                    // Negating the difference sorts in descending order: with counts 7 and 3, -(7
                    // - 3) is negative, so the item with 7 comes first.
                    return -(left.order - right.order);
                });

                var limit = 500;
                if (items.Count > limit)
                {
                    // With 620 items, 120 are removed starting at index 500, which keeps the 500
                    // items with the most errors.
                    items.RemoveRange(limit, items.Count - limit);
                    limitReached = true;
                }

                this.list = new ObservableCollection<ErrorsPageListItem>(items);
                // A new collection instance replaces the old one, so the change must be raised for
                // bindings to show it.
                OnPropertyChanged(nameof(this.list));
            }
            catch (Exception) { }
        }

        async void StartMarathon_Clicked(System.Object sender, System.EventArgs e)
        {
            var page = new MarathonListPage();
            await MenuPage.rootPage.NavigateFromMenu(page, true);
            await Task.Delay(500);
            page.AnimateAddButton();
            this.showMarathonHint = false;

            // Hides the hint on this page and stores that it was shown.
            Prefs.marathonHintShown = true;
        }

        async void ClearFavorites_Clicked(object sender, EventArgs e)
        {
            string phraseFavorites = Locales.errors_page_reset_list;
            var action = await DisplayActionSheet(Locales.generic_select_action, Locales.generic_cancel, null, phraseFavorites);

            // Cancel or dismissal returns something other than the reset text, so nothing is
            // cleared.
            if (action == phraseFavorites)
            {
                // Any mode other than Errors clears the favorites instead.
                if (mode == ErrorsPageMode.Errors)
                {
                    bool confirm = await MainPage.DisplayAlertStatic(Locales.generic_attension, Locales.errors_page_confirm_errors, Locales.generic_yes, Locales.generic_no);
                    if (confirm)
                    {
                        await Prefs.ClearErrors();
                        // The shown list is emptied only after the stored errors have been
                        // cleared.
                        this.list.Clear();
                    }
                }
                else
                {
                    bool confirm;
                    confirm = await MainPage.DisplayAlertStatic(Locales.generic_attension, Locales.errors_page_confirm_favorites, Locales.generic_yes, Locales.generic_no);
                    if (confirm)
                    {
                        await Prefs.ClearFavorites();
                        this.list.Clear();
                    }
                }
            }
        }
    }
}
