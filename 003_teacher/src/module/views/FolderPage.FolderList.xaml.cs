/*
 * Shows the contents of one folder from the shared MockDataStore configuration as a tappable list.
 * The constructor looks up the folder for its path and fills menuItems with subfolders first and
 * then pages; the page binds to itself so the XAML list can read menuItems. Tapping a folder
 * pushes a new FolderPage for the joined path, and tapping a page pushes the page that MainPage
 * builds from the configuration. Folder names lose a leading number prefix before display.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using teacher.module;
using teacher.Services;
using teacher.ViewModels;
using teacher.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.module.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FolderPage : BaseContentPage
    {
        /// <summary>
        /// One list row; its properties are only set in the object initializers below, so no change
        /// notification is raised.
        /// </summary>
        public class Item : BaseViewModel
        {
            public Item(BaseContentPage content) : base(content)
            {
            }
            string _title;
            public string title 
            {
                get { return _title; }
                set { _title = value; }
            }
            bool _isFile;
            public bool isFile
            {
                get { return _isFile; }
                set { _isFile = value; }
            }

            public string path;
            /// <summary>
            /// Picks the icon from the embedded resources of the assembly holding
            /// ImageResourceExtension, based on isFile.
            /// </summary>
            public ImageSource image
            {
                get
                {
                    if (isFile)
                        return ImageSource.FromResource("File_Image", typeof(ImageResourceExtension).GetTypeInfo().Assembly);
                    else
                        return ImageSource.FromResource("FolderRouteIcon_Image", typeof(ImageResourceExtension).GetTypeInfo().Assembly);
                }
            }
        }

        public ObservableCollection<Item> menuItems { get; }
        string currentPath;
        public FolderPage(string path, string title)
        {
            InitializeComponent();

            menuItems = new ObservableCollection<Item>();
            currentPath = path;
            this.Title = title;
            MockDataStore ds = DependencyService.Get<MockDataStore>();
            MockDataStore.TreeBrunch tb = ds.config.GetFolder(path);
            // An unknown path leaves the list empty instead of failing.
            if (tb != null)
            {
                tb.childs.ForEach(c =>
                {
                    menuItems.Add(new Item(this)
                    {
                        title = cleanTitle(c.folder),
                        path = c.folder,
                        isFile = false,
                    });
                });

                tb.pages.ForEach(c =>
                {
                    menuItems.Add(new Item(this)
                    {
                        title = c.shortName,
                        path = c.path + "/" + c.filename,
                        isFile = true,
                    });
                });
            }

            this.BindingContext = this;

            ListViewMenu.ItemTapped += OnItemSelected;
        }

        /// <summary>
        /// Strips a numeric prefix up to the first dash, e.g. "03-Intro" becomes "Intro"; "abc-def"
        /// and "-x" stay unchanged because their prefix does not parse as an int.
        /// </summary>
        string cleanTitle(string v)
        {
            int i = v.IndexOf("-");
            int bro;
            if (i >= 0 && int.TryParse(v.Substring(0, i), out bro))
            {
                v = v.Remove(0, i + 1).Trim();
            }
            return v;
        }

        ~FolderPage()
        {
            ListViewMenu.ItemTapped -= OnItemSelected;
        }
        async void OnItemSelected(object sender, ItemTappedEventArgs e)
        {
            var item = (Item)e.Item;
            // The push is not awaited, so the delay below starts right away.
            if (item.isFile)
                Navigation.PushAsync(MainPage.GetFilePage(DependencyService.Get<MockDataStore>().config.GetPage(item.path)));
            else
                Navigation.PushAsync(new FolderPage(currentPath + "/" + item.path, item.title));
            // Clears the row highlight shortly after navigation starts.
            await Task.Delay(200);
            ListViewMenu.SelectedItem = null;
        }


        void OnBackClicked(object sender, EventArgs e)
        {
            MenuPage.rootPage.NavigateFromMenu(9);
        }
    }
}
