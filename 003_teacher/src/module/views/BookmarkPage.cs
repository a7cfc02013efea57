/*
 * Shows the user's saved bookmarks as a list and lets them open, pin, unpin or rename each one.
 * Each time the page appears it reads the bookmarks from Prefs and pairs each with its page from
 * the MockDataStore config, skipping any bookmark whose page is not found. Tapping a row plays a
 * short animation and pushes a WebPage scrolled to the bookmark's position. On return, the same
 * bookmark is found again and slides back into view. Pin, unpin and rename re-read the stored
 * list, find the entry that matches the row on page id, position, name and text, change it, save
 * it, and then update the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using teacher.ViewModels;
using teacher.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using teacher.module.Models;
using teacher.module.Services;
using teacher.Services;
using teacher.Models;
using System.Runtime.CompilerServices;

namespace teacher.module.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BookmarkPage : BaseContentPage
    {

        /// <summary>
        /// Row view model that holds the bookmark, its resolved page and the bindable values that
        /// drive the tap and return animations.
        /// </summary>
        public class ListItem : BaseViewModel
        {
            private bool _pinned;
            private string _name;
            private float _scale;
            private float _opacity;
            /// <summary>
            /// Horizontal offset of the row, which AnimateBack runs down from 20 to 0.
            /// </summary>
            private float _trX;

            public PageItem page { get; set; }

            public Bookmark bookmark { get; set; }

            public bool pinned { get => _pinned; set => SetProperty(ref _pinned, value); }
            public string name { get => _name; set => SetProperty(ref _name, value); }
            public float scale { get => _scale; set => SetProperty(ref _scale, value); }
            public float opacity { get => _opacity; set => SetProperty(ref _opacity, value); }
            public float trX { get => _trX; set => SetProperty(ref _trX, value); }

            public string getText
            {
                get
                {
                    // Wraps the bookmark text in double quotes, so text abc is shown as "abc".
                    return "\"" + bookmark.text + "\"";
                }
            }

            /// <summary>
            /// Starts dimmed at scale 0.98 and opacity 0.5, then adds 0.005 to scale and 0.05 to
            /// opacity every 10 ms until Math.Min clamps scale at 1. That takes about four steps,
            /// after which both values are set back to exactly 1.
            /// </summary>
            public async Task AnimateClick()
            {
                scale = 0.98f;
                opacity = 0.5f;

                while (scale < 1)
                {
                    scale = Math.Min(scale + 0.005f, 1);
                    opacity = opacity + 0.05f;
                    await Task.Delay(10);
                }

                scale = 1;
                opacity = 1;
            }

            /// <summary>
            /// Pushes the row 20 units right and holds it there for 300 ms. It then moves the row
            /// back 1 unit every 10 ms, which is twenty steps back to 0.
            /// </summary>
            public async Task AnimateBack()
            {
                trX = 20;

                await Task.Delay(300);

                while (trX > 0)
                {
                    trX = trX - 1f;
                    await Task.Delay(10);
                }
            }

            /// <summary>
            /// Scale and opacity start at 1 so the row is fully shown before any animation; name
            /// and pinned are set by the caller's initializer.
            /// </summary>
            public ListItem(BaseContentPage content, PageItem pg, Bookmark bm) : base(content)
            {
                scale = 1;
                opacity = 1;

                page = pg;
                bookmark = bm;
            }
        }

        private ObservableCollection<ListItem> _items;
        public ObservableCollection<ListItem> items
        {
            get { return _items; }
            // The setter raises no change notification, so code that changes the list calls
            // OnPropertyChanged(nameof(items)) itself.
            set => _items = value;
        }

        //для анімації повернення на попередню сторінку
        private ListItem idSelected;
        /// <summary>
        /// Blocks a second tap while a click animation is running.
        /// </summary>
        bool isTapped = false;
        /// <summary>
        /// Static, so the first-pin hint is shown once per app run across all instances of this
        /// page.
        /// </summary>
        static bool alertShowed = false;

        public BookmarkPage()
        {
            items = new ObservableCollection<ListItem>();

            InitializeComponent();
            
            // The page is its own binding source, so the XAML binds directly to items.
            BindingContext = this;
        }


        /// <summary>
        /// Rebuilds the rows from scratch in stored order; earlier ListItem instances are
        /// discarded.
        /// </summary>
        void loadList()
        {
            items.Clear();

            var bookmarks = Prefs.GetBookmarks();

            var mockDataStore = DependencyService.Get<MockDataStore>();

            bookmarks.list.ForEach(x =>
            {
                var pg = mockDataStore.config.allPages.FirstOrDefault(y => (y.id == x.pageId));
                if (pg != null)
                {
                    items.Add(new ListItem(this, pg, x)
                    {
                        name = x.name,
                        pinned = x.pinned
                    });
                }
            });

            OnPropertyChanged(nameof(items));
        }

        public async void ItemClickHandler(object sender, EventArgs args)
        {
            if (isTapped) return;

            BindableObject bo = (BindableObject)sender;
            ListItem listItem = (ListItem)bo.BindingContext;

            isTapped = true;
            await listItem.AnimateClick();
            // Cleared before navigation, so the guard covers only the animation and not the page
            // push.
            isTapped = false;

            await ItemClicked(listItem);
        }



        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The list is rebuilt on every appearance, so changes made elsewhere show up here.
            loadList();

            //анімація при поверненні на попередню сторінку
            if (idSelected != null)
            {
                var prev = idSelected.bookmark;
                // The rebuilt rows are new objects, so the previously opened row is found by field
                // values. If it was deleted or renamed, this yields null and no return animation
                // plays.
                idSelected = items.FirstOrDefault(x => x.bookmark.pageId == prev.pageId &&
                     x.bookmark.position == prev.position && x.bookmark.name == prev.name && x.bookmark.text == prev.text);
            }
            if (idSelected != null)
            {
                // Not awaited, so the slide-back runs while the list scrolls to the row.
                idSelected.AnimateBack();
                collView.ScrollTo(idSelected, -1, position: Xamarin.Forms.ScrollToPosition.MakeVisible, animate: true);
                
            } else
            {
                idSelected = null;
            }

            OnPropertyChanged(nameof(items));
        }

        private async Task ItemClicked(ListItem listItem)
        {
            // Remembered before leaving so OnAppearing can animate this row when the user comes
            // back.
            idSelected = listItem;

            var wp = new WebPage(listItem.page, null);
            await Navigation.PushAsync(wp);
            // Runs after PushAsync finishes, so the WebPage is already on the stack when it jumps
            // to the position.
            wp.OpenBookmark(listItem.bookmark.position);
        }

        private void menuItem_Tapped(object sender, EventArgs e)
        {
            MenuPage.rootPage.NavigateFromMenu(9);
        }

        private async void imgUnpin_Tapped(object sender, EventArgs e)
        {
            // Nothing is removed unless the user confirms with OK.
            if (await DisplayAlert("Unpin", "BookmarkIsRemoved", "OK", "Cancel"))
            {
                try
                {
                    BindableObject bo = (BindableObject)sender;
                    ListItem listItem = (ListItem)bo.BindingContext;

                    if (listItem != null)
                    {
                        // Ignores taps from a row that is no longer in the current list.
                        if (items.IndexOf(listItem) > -1)
                        {
                            var bookmarks = Prefs.GetBookmarks();
                            // The stored entry is matched on all four fields rather than by
                            // reference, because this list is read back from Prefs.
                            var cur = bookmarks.list.FirstOrDefault(x => x.pageId == listItem.bookmark.pageId &&
                                 x.position == listItem.bookmark.position && x.name == listItem.bookmark.name && listItem.bookmark.text == x.text);
                            if (cur != null)
                            {
                                // Saves the shortened list first, then drops the row, so the UI
                                // only changes once the stored list has been updated.
                                bookmarks.list.Remove(cur);
                                Prefs.SetBookmarks(bookmarks);

                                items.Remove(listItem);
                                OnPropertyChanged(nameof(items));
                            }
                        }
                    }
                } catch { }
            }
        }

        private async void imgPin_Tapped(object sender, EventArgs e)
        {
            try
            {
                BindableObject bo = (BindableObject)sender;
                ListItem listItem = (ListItem)bo.BindingContext;

                if (listItem != null)
                {
                    if (items.IndexOf(listItem) > -1)
                    {
                        var bookmarks = Prefs.GetBookmarks();
                        var cur = bookmarks.list.FirstOrDefault(x => x.pageId == listItem.bookmark.pageId &&
                             x.position == listItem.bookmark.position && x.name == listItem.bookmark.name && listItem.bookmark.text == x.text);
                        if (cur != null)
                        {
                            // Flips the stored flag, saves it, then copies the result to the row
                            // so the row matches what was saved.
                            cur.pinned = !cur.pinned;
                            Prefs.SetBookmarks(bookmarks);

                            listItem.pinned = cur.pinned;

                            // The hint appears only when a bookmark becomes pinned, not when it is
                            // unpinned.
                            if (listItem.pinned && !alertShowed)
                            {
                                await DisplayAlert("Pin", "Pinned", "OK");
                                alertShowed = true;
                            }

                            OnPropertyChanged(nameof(items));
                        }
                    }
                }
            } catch { }
        }

        private async void imgRename_Tapped(object sender, EventArgs e)
        {

            try
            {
                BindableObject bo = (BindableObject)sender;
                ListItem listItem = (ListItem)bo.BindingContext;

                if (listItem != null)
                {
                    if (items.IndexOf(listItem) > -1)
                    {
                        var bookmarks = Prefs.GetBookmarks();
                        var cur = bookmarks.list.FirstOrDefault(x => x.pageId == listItem.bookmark.pageId &&
                             x.position == listItem.bookmark.position && x.name == listItem.bookmark.name && listItem.bookmark.text == x.text);
                        if (cur != null)
                        {
                            // The prompt is prefilled with the current name and returns null when
                            // cancelled.
                            var newName = await DisplayPromptAsync("Rename", "EnterBookmarkTitle", "OK", "Cancel", cur.name);
                            // A cancelled or empty entry leaves the bookmark unchanged, and an
                            // unchanged name skips the save.
                            if (!String.IsNullOrEmpty(newName))
                            {
                                if (newName != cur.name)
                                {
                                    cur.name = newName;
                                    Prefs.SetBookmarks(bookmarks);

                                    listItem.name = newName;
                                    // The name is one of the lookup fields, so the row must carry
                                    // the updated stored entry. Otherwise later pin, unpin or
                                    // rename lookups would search for the old name and find
                                    // nothing.
                                    listItem.bookmark = cur;

                                    OnPropertyChanged(nameof(items));
                                }
                            }
                        }
                    }
                }
            } catch { }
           
        }

    }



}
