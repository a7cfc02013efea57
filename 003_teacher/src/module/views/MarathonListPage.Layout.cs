/*
 * Builds the marathon list page in code: a navigation title view with a bound title and tappable
 * info icon, and a collection view bound to MarathonList whose items come from ItemTemplateLoader.
 */
using Plugin.InAppBilling;
using teacher.module.APIClients;
using teacher.module.Helper;
using teacher.module.Models;
using teacher.module.PopUp;
using teacher.module.Repositories;
using teacher.module.Utilitys;
using teacher.module.ViewModels;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.module.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MarathonListPage : BaseContentPage
    {
        private CollectionView marathonCollectionView;

        /// <summary>
        /// The loader's parentValues is set only after the DataTemplate exists, because that array
        /// includes the template itself.
        /// </summary>
        private void InitializeComponent()
        {
            marathonCollectionView = new CollectionView();

            Title = "Marathons";
            Style = (Style)FindStaticResource("PageStyle");

            var titleLayout = new StackLayout
            {
                Spacing = 10,
                Margin = new Thickness(0),
                Padding = (Thickness)FindStaticResource("TitleViewPadding"),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var titleTextLayout = new StackLayout
            {
                Spacing = 10,
                Margin = new Thickness(0),
                Padding = new Thickness(0, 0, 10, 0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var titleLabel = new Label();
            titleLabel.SetBinding(Label.TextProperty, "Title");
            titleLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            titleLabel.Style = (Style)FindStaticResource("TitleLabelStyle");
            titleLabel.VerticalTextAlignment = TextAlignment.Center;
            titleLabel.HorizontalTextAlignment = TextAlignment.Center;
            titleLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            titleLabel.VerticalOptions = LayoutOptions.Center;
            titleLabel.MaxLines = 2;
            titleLabel.LineBreakMode = LineBreakMode.TailTruncation;
            titleTextLayout.Children.Add(titleLabel);
            titleLayout.Children.Add(titleTextLayout);

            var iconLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Spacing = 10,
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };

            var infoImage = new Image
            {
                Source = (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = "teacher.module.Images.ic_info.png" }).ProvideValue(null)
            };
            TouchEffect.SetPressedScale(infoImage, 0.9);
            infoImage.SetDynamicResource(VisualElement.WidthRequestProperty, "ToolbarIconWidth");
            infoImage.SetDynamicResource(VisualElement.HeightRequestProperty, "ToolbarIconHeight");

            var infoTapGesture = new TapGestureRecognizer();
            infoTapGesture.Tapped += OnInfoImageTapped;
            infoImage.GestureRecognizers.Add(infoTapGesture);
            iconLayout.Children.Add(infoImage);
            titleLayout.Children.Add(iconLayout);

            NavigationPage.SetTitleView(this, titleLayout);

            marathonCollectionView.SetBinding(ItemsView.ItemsSourceProperty, "MarathonList");
            marathonCollectionView.VerticalOptions = LayoutOptions.FillAndExpand;
            marathonCollectionView.Margin = new Thickness(0, 5, 0, 5);

            var itemTemplateLoader = new ItemTemplateLoader { root = this };
            var itemTemplate = new DataTemplate(itemTemplateLoader.LoadDataTemplate);
            itemTemplateLoader.parentValues = new object[] { itemTemplate, marathonCollectionView, this };
            marathonCollectionView.ItemTemplate = itemTemplate;

            Content = marathonCollectionView;
        }

        /// <summary>
        /// Looks in the page's own Resources first, then falls back to the application-wide
        /// dictionary.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
