using teacher.module.Models;
using teacher.module.Services;
using teacher.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using ContentPage = teacher.module.Views.BaseContentPage;

namespace teacher.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ErrorsPage : ContentPage
    {
        async Task UpdateData()
        {
            try
            {
                var mockDataStore = DependencyService.Get<MockDataStore>();

                var items = new List<ListItem>();

                var data = await mockDataStore.GetItemsAsync(true);

                foreach (var dataItem in data)
                {
                    var errorCount = Prefs.GetItemErrors(dataItem);
                    // Questions never answered wrongly (count zero) are left out entirely.
                    if (errorCount > 0)
                        items.Add(new ListItem(this)
                        {
                            dataItem = dataItem,
                            title = mockDataStore.config.ItemTypeToString(dataItem.itemType),
                            errors = string.Format(StringDictionary.errorsPageErrors[language.code], errorCount),
                            hasRemoveButton = true,
                            order = errorCount,
                        });
                }

                items.Sort(delegate (ListItem left, ListItem right)
                {
                    // Negated difference sorts descending by error count, so the most-missed
                    // questions come first. Counts are error tallies, so the subtraction stays far
                    // from int overflow.
                    return -(left.order - right.order);
                });

                // Cap keeps the page at the 500 highest-error items. Sorting must run before this
                // trim, or arbitrary items would be dropped instead of the least-missed ones.
                var limit = 500;
                if (items.Count > limit)
                {
                    items.RemoveRange(limit, items.Count - limit);
                    // Set only when trimming happens; a list of exactly 500 leaves the flag
                    // untouched.
                    limitReached = true;
                }

                // A new collection replaces the old one, so the property change has to be raised
                // explicitly for the binding to pick it up.
                this.list = new ObservableCollection<ListItem>(items);
                OnPropertyChanged(nameof(this.list));
            }
            catch (Exception) { }
        }

        async void StartMarathon_Clicked(System.Object sender, System.EventArgs e)
        {
            var page = new module.Views.MarathonListPage();
            await MenuPage.rootPage.NavigateFromMenu(page, true);
            // The delay gives the navigation time to settle before the button animation starts on
            // the new page.
            await Task.Delay(500);
            page.AnimateAddButton();
            this.showMarathonHint = false;

            // Persisting the flag keeps the hint from showing again on later visits.
            Prefs.marathonHintShown = true;
        }

        async void ClearFavorites_Clicked(object sender, EventArgs e)
        {
            string phraseFavorites = StringDictionary.clearFavoritesPhases[language.code];
            var action = await DisplayActionSheet(StringDictionary.clearAction[language.code], StringDictionary.cancelAction[language.code], null, phraseFavorites);

            if (action == phraseFavorites)
            {
                // The same button clears errors or favourites depending on page mode, and each
                // path asks for a second confirmation first.
                if (mode == PageMode.Errors)
                {
                    bool confirm = await UserDialogs.Instance.ConfirmAsync(StringDictionary.clearErrorsAttention[language.code], StringDictionary.attentionTitle[language.code], StringDictionary.clearErrorsAttentionYes[language.code], StringDictionary.clearFavoritesAttentionNo[language.code]);
                    if (confirm)
                    {
                        await Prefs.ClearErrors();
                        // Clears the visible list only after stored data has been cleared.
                        this.list.Clear();
                    }
                }
                else
                {
                    bool confirm;
                    confirm = await UserDialogs.Instance.ConfirmAsync(StringDictionary.clearFavoritesAttention[language.code], StringDictionary.attentionTitle[language.code], StringDictionary.clearErrorsAttentionYes[language.code], StringDictionary.clearFavoritesAttentionNo[language.code]);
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
