/*
 * Builds the cards for the learning-mode selector and sends a tapped card to its page. The
 * constructor creates the items collection, fills it with two cards, each with a localized title
 * and description, an embedded image and an action, and then binds the page to itself so the XAML
 * can reach items. A row tap takes the ListItem from the tapped view's binding context and runs
 * its action, which pushes the matching page.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using teacher.Views;
using teacher.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.module.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LearnModeSelectorPage : BaseContentPage
    {
        /// <summary>
        /// Static hook shared by every instance, called with the page once both default cards are
        /// in items, so a subscriber can add to or change the list.
        /// </summary>
        public static Action<LearnModeSelectorPage> onModesLoaded;

        /// <summary>
        /// Each setter raises a property change, so a bound row redraws when its title, description
        /// or image is changed after creation.
        /// </summary>
        public class ListItem : BaseViewModel
        {
            private string _title;
            private string _desc;
            private ImageSource _image;
            public Action action;

            public string title
            {
                get
                {
                    return _title;
                }
                set
                {
                    _title = value;
                    OnPropertyChanged(nameof(title));
                }
            }

            public string desc
            {
                get
                {
                    return _desc;
                }
                set
                {
                    _desc = value;
                    OnPropertyChanged(nameof(desc));
                }
            }

            public ImageSource image
            {
                get
                {
                    return _image;
                }
                set
                {
                    _image = value;
                    OnPropertyChanged(nameof(image));
                }
            }

            public ListItem(BaseContentPage content) : base(content)
            {

            }
        }

        public ObservableCollection<ListItem> items { get; set; }


        public LearnModeSelectorPage()
        {
            items = new ObservableCollection<ListItem>();
            InitializeComponent();
            addData();
            // Set last, after addData has filled items and run onModesLoaded.
            BindingContext = this;
        }

        void addData()
        {
            // Card images are embedded resources in the assembly that holds
            // ImageResourceExtension, so they must be loaded from that assembly.
            var a = typeof(ImageResourceExtension).GetTypeInfo().Assembly;
            items.Add(new ListItem(this)
            {
                title = AppResources.modeLearnSlogan,
                desc = AppResources.modeLearnSloganDesc,
                action = openLearning,
                image = ImageSource.FromResource(ImageHelper.png("learn_1"), a),
            });
            items.Add(new ListItem(this)
            {
                title = AppResources.modeMarathonSlogan,
                desc = AppResources.modeMarathonSlogantDesc,
                action = openMarathon,
                image = ImageSource.FromResource(ImageHelper.png("learn_2"), a),
            });

            onModesLoaded?.Invoke(this);
        }

        private void Tap_RowClick(object sender, EventArgs e)
        {
            var item = sender as BindableObject;
            // Expects the tapped row's binding context to be the ListItem that the row shows.
            var ctx = (ListItem)item.BindingContext;
            ctx.action?.Invoke();
        }

        private void optionsSeleted(object sender, EventArgs e)
        {
            MenuPage.rootPage.NavigateFromMenu(9);
        }
        void openLearning()
        {
            Navigation.PushAsync(new CategorySelectorPage(true));
        }

        void openMarathon()
        {
            Navigation.PushAsync(new MarathonListPage());
        }
    }
}
