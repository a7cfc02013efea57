/*
 * Backs a Xamarin.Forms page that lists the teacher's marathons, fetched from a remote endpoint,
 * followed by a trailing "new marathon" entry. Each time the page appears, it first asks for an
 * identity check through the weak-reference messenger. Only a positive answer lets Refresh run,
 * which either rebuilds the bound items collection or shows an empty-state image. Tapping an item
 * animates it, then opens either the creation popup or a detail page. Leaving the page clears the
 * collection.
 */
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using teacher.module.Messages;
using teacher.module.Popups;
using teacher.Models;
using teacher.Services;
using teacher.Views;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace teacher.module.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MarathonListPage : BaseContentPage
    {
        /// <summary>
        /// Bound through BindingContext = this; emptied at the start of each Refresh and whenever
        /// the page disappears.
        /// </summary>
        public ObservableCollection<ListItem> items { get; set; } = new ObservableCollection<ListItem>();

        private ListItem currentItem;

        public MarathonListPage()
        {
            OnCreate();

            InitializeComponent();

            // HeaderView comes from the XAML, so this must follow InitializeComponent.
            HeaderView.addButton.HorizontalOptions = LayoutOptions.Start;

            BindingContext = this;
        }

        public async void AnimateAddButton()
        {
            // An empty list has no first row to animate.
            if (items.Count > 0)
                await items[0].AnimateHint();
        }

        private Task ValidateToken()
        {
            // Wraps the callback-based identity message in an awaitable task. True completes it,
            // and false cancels it, so an awaiting caller throws TaskCanceledException and skips
            // its remaining steps.
            TaskCompletionSource<bool> promise = new TaskCompletionSource<bool>();

            WeakReferenceMessenger.Default.Send(new IdentityMessage(false, response =>
            {
                if (response) promise.TrySetResult(response);
                else promise.TrySetCanceled();
            }));

            return promise.Task;
        }
        private async void AddButtonHandler()
        {
            try
            {
                await ValidateToken();

                // Reached only after validation succeeds; a cancelled check or a popup failure is
                // swallowed by the catch.
                await Popup.MarathonMakePopup.OpenAsync();
            }
            catch(Exception ex)
            {

            }
        }

        /// <summary>
        /// Set while a row's click animation plays, so taps arriving during that time are ignored.
        /// </summary>
        private bool lockState = false;

        public async void ItemClickHandler(object sender, EventArgs args)
        {
            if (lockState)
                return;

            var templateItem = (BindableObject)sender;
            // Each row's binding context is the ListItem that Refresh created for it.
            var item = (ListItem)templateItem.BindingContext;

            lockState = true;

            await item.AnimateClick();

            lockState = false;

            // The makeNew row is the synthetic last entry appended by Refresh.
            if (item != null && item.makeNew)
            {
                AddButtonHandler();

                return;
            }

            MarathonOpen(item);
        }

        private async void MarathonOpen(ListItem item)
        {
            // A detail page opens only when the menu's detail navigation is currently showing a
            // RootPage; otherwise the tap does nothing.
            var rooted = ((NavigationPage)MenuPage.rootPage.Detail).CurrentPage as RootPage;

            if (rooted != null)
            {
                // The item keeps its id as a string, so it is parsed to int here.
                MarathonPage page = new MarathonPage(int.Parse(item.id), item.thumbnail, item.title, rooted);

                await CurrentNavigation.PushAsync(page);
            }
        }

        private void MenuNavigateHandler(object sender, EventArgs e)
        {
            MenuPage.rootPage.NavigateFromMenu(9);
        }

        public async Task Refresh()
        {
            try
            {
                items.Clear();

                ObservableCollection<IData> lists = await new Repository().DataList("/teacher/marathon/list");

                // The empty-state image springs up to scale s; when data exists, it shrinks to
                // zero and its source is cleared.
                float s = 4.24f;

                if(lists.Count == 0)
                {
                    photo.Source = ImageSource.FromFile("marathon_empty.png");

                    await photo.ScaleTo(s,250,Easing.SpringOut);

                    return;
                }

                await photo.ScaleTo(0,250,Easing.CubicOut);

                photo.Source = null;

                foreach (dynamic k in lists)
                {
                    // Each entry's Value is indexed by key at runtime through dynamic.
                    dynamic set = k.Value;

                    items.Add(new ListItem
                    {
                        id = set["id"],
                        thumbnail = set["thumbnail"],
                        title = set["title"],
                        number = set["number"],
                        students_count = set["students_count"],
                        students_total = set["students_total"],
                        duration_string = Localized.Get("duration_format")
                        .Replace("{0}", ((string)set["start_date"]).Substring(0, 10))
                        .Replace("{1}", ((string)set["end_date"]).Substring(0, 10)),
                        students_string = Localized.Get("marathon_students_format")
                        .Replace("{0}", set["students_count"].ToString())
                        .Replace("{1}", set["students_total"].ToString())
                    });
                }

                // Appended after the data rows, so it is always last; with an empty list, the
                // early return skips it.
                var makeNew = new ListItem();

                makeNew.makeNew = true;
                makeNew.title = Localized.Get("marathon_new");
                makeNew.number = "";

                items.Add(makeNew);
            }
            catch(Exception e)
            {

            }
        }

        protected override void OnAppearing()
        {
            // Fire-and-forget, so base.OnAppearing runs without waiting for the check or the load.
            OnAppearingAsync();

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            items.Clear();

            base.OnDisappearing();
        }

        private async void OnAppearingAsync()
        {
            try
            {
                // A refused check raises TaskCanceledException here, so Refresh is skipped.
                await ValidateToken();

                await Refresh();
            }
            catch(TaskCanceledException e)
            {
            }
            catch (Exception e)
            {

            }
        }
    }
}
