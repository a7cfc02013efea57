/*
 * Shows menu links taken from the current app config and rebuilds them whenever the config
 * changes. It also fills the settings menu with three actions: reload the config, open a video,
 * and start a support email. Tap handlers open a library of the open-only folder plus bookmarks, a
 * reload web page, or a tapped link's URL.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using teacher.module.Views;
using teacher.Services;
using System.Threading.Tasks;
using teacher.module.ViewModels;
using teacher.module.Services;
using Xamarin.Essentials;

namespace teacher.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LandingPage : BaseLandingPage
    {
        public ObservableCollection<LinkItem> links { get; set; } = new ObservableCollection<LinkItem>();
        /// <summary>
        /// Clears the list before adding, so each config change replaces the links rather than
        /// appending duplicates.
        /// </summary>
        void _loadLinks(AppConfig c) {
            links.Clear();
            c.menuLinks.ForEach(m =>  links.Add(new LinkItem(this) { name = m.name, link = m.link }));
        }
        public LandingPage()
        {
            InitializeComponent();
            // Names and actions are paired by index, so both arrays must keep the same order and
            // length.
            SettingsPage.settingNameList = new string[] { "Muat Ulang", "Bantuan", "Tentang Kami" };
            SettingsPage.settingActionList = new Action[] { () => {
                // Fetch runs off the calling thread, and new links arrive later through the
                // onChanged handler.
                Task.Factory.StartNew(async () =>
                {
                    await AppConfig.Fetch();
                }
                );
            }, () => {
                "https://youtu.be/WVmHFE3kY-8".OpenURL();
            }, () => {
                "mailto:support@help-desk.example".OpenURL();
            } };
            _loadLinks(AppConfig.current);
            // Removing before adding leaves at most one subscription of this page's handler.
            AppConfig.onChanged -= _loadLinks;
            AppConfig.onChanged += _loadLinks;
            _setBannerForLandingPage();
            BindingContext = this;
        }
        /// <summary>
        /// Detaches the handler from the static config event.
        /// </summary>
        ~LandingPage() {
            AppConfig.onChanged -= _loadLinks;
        }
        void oppen_book_Tapped(object sender, EventArgs e)
        {
            var folderName = "Only Open";
            var folderId = AppConfig.current.openOnlyFolderId;

            var folder = new FolderPage(folderId, folderName);

            var lib = new LibraryPage();
            lib.Children.Add(folder);
            lib.Children.Add(new BookmarkPage());

            MainPage.mainPage.NavigateFromMenu(lib, true);
        }

        void btnReloadClicked(object sender, EventArgs e)
        {
            // Find yields null when no configured page has the id "reloadPage".
            Navigation.PushAsync(new WebPage(DependencyService.Get<MockDataStore>().config.allPages.Find(x=>x.id=="reloadPage")));
        }

        void linkItem_Tap(object sender, EventArgs e)
        {
            var frm = sender as Frame;
            var linkItem = frm.BindingContext as LinkItem;
            // Taps whose frame isn't bound to a LinkItem are ignored.
            if (linkItem == null)
                return;

            Launcher.OpenAsync(new Uri(linkItem.link));
        }

        void btnOpenYoutube(object sender, EventArgs e)
        {
            "https://youtu.be/WVmHFE3kY-8".OpenURL();
        }

        void btwnHelp_Pressed(object sender, EventArgs e)
        {
            "mailto:support@help-desk.example".OpenURL();
        }
    }
}
