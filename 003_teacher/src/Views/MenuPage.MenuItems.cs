/*
 * Builds the side menu's entries: pinned bookmarks, configured pages and links are each registered
 * as items whose actions navigate through rootPage. Two nested view models hold the state the menu
 * binds to. CustomMenuItem is one entry, with a scale and opacity that can be animated.
 * CustomCategoryMenuItem groups entries under a heading. The handlers ask the user before clearing
 * saved progress or switching the lesson-picker preference.
 */
using System;
using System.IO.Compression;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using teacher.module.Models;
using teacher.module.Services;
using teacher.module.Extensions;
using teacher.module.Views;
using teacher.ViewModels;
using teacher.Services;

using static teacher.module.Models.Config;
using Rg.Plugins.Popup.Services;
using Plugin.InAppBilling;

namespace teacher.Views
{
    [DesignTimeVisible(false)]
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class MenuPage : BaseContentPage, INotifyPropertyChanged
    {
        void RegisterBookmark(Bookmark bookmark)
        {
            // Only pinned bookmarks get a menu entry; unpinned ones are skipped without notice.
            if (bookmark.pinned)
                RegisterCustomInfoPage(() => NavigateToBookmark(bookmark), bookmark.name, "Сохранённые из файлов");
        }
        async Task NavigateToBookmark(Bookmark bookmark)
        {
            // FirstOrDefault gives null when no configured page has the bookmark's pageId, and
            // that null goes straight into WebPage.
            var _page = DependencyService.Get<MockDataStore>().config.allPages.FirstOrDefault(y => y.id == bookmark.pageId);
            var page = new WebPage(_page);
            // The navigation is awaited, so the bookmark position is applied only after
            // NavigateFromMenu has finished.
            await rootPage.NavigateFromMenu(page);
            page.OpenBookmark(bookmark.position);
        }
        async void OnResetProgress()
        {
            var answer = await DisplayAlert("Сбросить все прогрессы?", "Уроки и игры начнутся заново.", "Да", "Отмена");
            if (!answer)
                return;

            // Clears every stored preference before the layout refresh and the navigation to menu
            // index 5.
            await Prefs.ClearAll();
            UpdateChildrenLayout();
            await rootPage.NavigateFromMenu(5);
        }
        void RegisterPage(MenuElement me)
        {
            // If the folder maps to a configured page, the entry opens its file page. Otherwise
            // each tap builds a new LibraryPage with two tabs: the folder's contents and the
            // bookmarks.
            var page = DependencyService.Get<MockDataStore>().config.GetPage(me.folder);
			if (page != null) RegisterCustomInfoPage(() => rootPage.NavigateFromMenu(MainPage.GetFilePage(page)), me.name, me.category, me.getImage);
            else
            {
                RegisterCustomInfoPage(() =>
                {
                    var tabbedPage = new LibraryPage();
                    tabbedPage.Children.Add(new FolderPage(me.folder, me.name));
                    tabbedPage.Children.Add(new BookmarkPage());
                    rootPage.NavigateFromMenu(tabbedPage);
                }, me.name, me.category, me.getImage);
            }
        }
        /// <summary>
        /// Every link shares the same Panel.png icon, loaded from the assembly that contains
        /// ImageResourceExtension.
        /// </summary>
        void RegisterLink(MenuLink me) => RegisterCustomLink(me.link, me.name, ImageSource.FromResource("teacher.Assets.Panel.png", typeof(ImageResourceExtension).GetTypeInfo().Assembly));

		public class CustomMenuItem : BaseViewModel
		{
            public string url;
			
            float _scale;
			public float scale
			{
				get => _scale;
				set => SetProperty(ref _scale, value, nameof(scale));
			}
			
            float _opacity;
			public float opacity
			{
				get => _opacity;
				set => SetProperty(ref _opacity, value, nameof(opacity));
			}

            /// <summary>
            /// Starts at scale 0.98 and opacity 0.25. Each step adds 0.01 to scale, capped at 1,
            /// and 0.05 to opacity, so scale reaches 1 after two steps. Only steps that leave
            /// opacity below 0.5 wait 10 ms; the remaining steps run without yielding.
            /// </summary>
            public async Task AnimateClick()
            {
                scale = 0.98f;
                opacity = 0.25f;
                while (opacity < 1)
				{
					scale = Math.Min(1, scale + 0.01f);
					opacity += 0.05f;

					if (opacity < 0.5)
						await Task.Delay(10);
				}
				// Float sums can overshoot or undershoot, so both values are set to exactly 1 at
				// the end.
				opacity = 1;
                scale = 1;
            }

            public Action action;
            public Page page;

            public int order;

            public string tag;

            ImageSource _image;
            public ImageSource image
            {
                get => _image;
                set => SetProperty(ref _image, value, nameof(image));
            }

            string _text;
            public string text
            {
                get => _text;
                set => SetProperty(ref _text, value, nameof(text));
            }

            public string colorName;
            Color _color;
			public Color color
			{
				get => _color;
				set => SetProperty(ref _color, value, nameof(color));
			}
            /// <summary>
            /// Leaves color unchanged when colorName is null or empty.
            /// </summary>
            public void UpdateColor()
            {
                if (!String.IsNullOrEmpty(colorName))
                    color = colorName.GetColor();
            }
			public CustomMenuItem(BaseContentPage page) : base(page)
			{
				// Setting the backing fields directly raises no change notifications, and a new
				// item starts at full size and fully opaque.
				_scale = 1.0f;
				_opacity = 1.0f;
			}
		}
		public class CustomCategoryMenuItem : BaseViewModel
		{
            string _text;
            public string text
            {
                get => _text;
                set => SetProperty(ref _text, value, nameof(text));
            }

            bool _visibleInMenu;
            public bool visibleInMenu
			{
				get => _visibleInMenu;
				set => SetProperty(ref _visibleInMenu, value, nameof(visibleInMenu));
			}

			Action _action;
            public Action action
            {
                get => _action;
                set => SetProperty(ref _action, value, nameof(action));
            }

            public ObservableCollection<CustomMenuItem> m_items { get; set; }
            /// <summary>
            /// The setter replaces the whole collection and raises "items"; assigning m_items
            /// directly skips that notification.
            /// </summary>
            public ObservableCollection<CustomMenuItem> items
			{
				get => m_items;
                set
                {
                    m_items = value;
                    OnPropertyChanged("items");
                }
			}

            public int order;
            
			public CustomCategoryMenuItem(BaseContentPage page) : base(page)
			{
                m_items = new ObservableCollection<CustomMenuItem>();
                _visibleInMenu = true;
			}
		}

		async void OnLearningChange()
        {
            var answer = await DisplayAlert("Выбор уроков", "Показать возможность выбора уроков на главной странице?", "Да", "Нет");
            if (!answer)
                return;

            // This alert has a single button and its result is ignored, so the preference always
            // flips once the first question is answered yes.
            await DisplayAlert("Изменить отображение?", "Изменить текущий режим отображения уроков?", "Да");

            Prefs.showLearningInMenu = !Prefs.showLearningInMenu;
            // The event is sent only when ReportEvent is set, and it carries the new value.
            ApiManager.ReportEvent?.Invoke("showLearningInMenu "+ Prefs.showLearningInMenu);
        }

        async void OnClickPage(object sender)
		{
            // Removes the highlight from the previously clicked view before the tap effect plays
            // on the new sender.
            if (LastClickedView != null)
                LastClickedView.BackgroundColor = Color.Transparent;

            LastClickedView = null;

            await SendTap(sender as Layout);
            // The navigation to menu index 10 is not awaited.
            rootPage.NavigateFromMenu(10);
		}
	}
}
