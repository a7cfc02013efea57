/*
 * Builds the category page in code: a title bar with a bound title and two tappable icons, a
 * closable hint panel bound to IsHintVisible, and a list bound to Categories.
 */
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Services;
using teacher.module.Common;
using teacher.module.Views;
using teacher.Resources;
using teacher.Resources.Definitions;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CategorySelectorPage : BaseContentPage
    {
        public CategorySelectorPage()
        {
            // Every binding set here uses a property name as its path, so it resolves against
            // whatever BindingContext the page is given later.
            InitializeComponent();
        }

        /// <summary>
        /// The resources[...] lookups read application resources by key and throw if a key is
        /// missing.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = Application.Current.Resources;

            Title = "Categories";
            Style = (Style)resources["PageStyle"];

            // Title bar
            var titleLayout = new StackLayout
            {
                Spacing = 10d,
                Margin = new Thickness(0d),
                Padding = (Thickness)resources["TitleViewPadding"],
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var titleTextLayout = new StackLayout
            {
                Spacing = 10d,
                Margin = new Thickness(0d),
                Padding = new Thickness(0d, 0d, 10d, 0d),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var titleLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                Style = (Style)resources["TitleLabelStyle"],
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                MaxLines = 2,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            titleLabel.SetBinding(Label.TextProperty, "Title");
            titleTextLayout.Children.Add(titleLabel);
            titleLayout.Children.Add(titleTextLayout);

            var actionsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Spacing = 10d,
                Margin = new Thickness(0d),
                Padding = new Thickness(0d)
            };

            var firstActionImage = new Image
            {
                Source = (ImageSource)new ImageResourceExtension { Source = "teacher.Resources.Images.first_action.png" }.ProvideValue(null)
            };
            firstActionImage.SetBinding(VisualElement.IsVisibleProperty, "IsFirstActionVisible");
            firstActionImage.SetValue(TouchEffect.PressedScaleProperty, 0.9);
            firstActionImage.SetDynamicResource(VisualElement.WidthRequestProperty, "ToolbarIconSize");
            firstActionImage.SetDynamicResource(VisualElement.HeightRequestProperty, "ToolbarIconSize");
            var firstActionTap = new TapGestureRecognizer();
            firstActionTap.Tapped += OnFirstActionTapped;
            firstActionImage.GestureRecognizers.Add(firstActionTap);
            actionsLayout.Children.Add(firstActionImage);

            var secondActionImage = new Image
            {
                Source = (ImageSource)new ImageResourceExtension { Source = "teacher.Resources.Images.second_action.png" }.ProvideValue(null)
            };
            secondActionImage.SetValue(TouchEffect.PressedScaleProperty, 0.9);
            secondActionImage.SetDynamicResource(VisualElement.WidthRequestProperty, "ToolbarIconSize");
            secondActionImage.SetDynamicResource(VisualElement.HeightRequestProperty, "ToolbarIconSize");
            var secondActionTap = new TapGestureRecognizer();
            secondActionTap.Tapped += OnSecondActionTapped;
            secondActionImage.GestureRecognizers.Add(secondActionTap);
            actionsLayout.Children.Add(secondActionImage);

            titleLayout.Children.Add(actionsLayout);
            NavigationPage.SetTitleView(this, titleLayout);

            // Page content
            var rootLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0d),
                Margin = new Thickness(0d),
                Spacing = 0d
            };

            var hintLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(0d),
                Margin = new Thickness(0d),
                Spacing = 0d,
                Style = (Style)resources["HintLayoutStyle"]
            };
            hintLayout.SetBinding(VisualElement.IsVisibleProperty, "IsHintVisible");

            var hintFrame = new Frame
            {
                Style = (Style)resources["HintFrameStyle"],
                Padding = new Thickness(0d),
                Margin = new Thickness(10d),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };

            var hintContent = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(10d),
                Margin = new Thickness(0d),
                Spacing = 5d
            };

            var hintGrid = new Grid
            {
                ColumnSpacing = 10d,
                RowSpacing = 0d,
                Padding = new Thickness(0d),
                Margin = new Thickness(0d),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            hintGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            hintGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            hintGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            hintGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var hintIcon = new Image
            {
                Style = (Style)resources["HintIconStyle"],
                Source = (ImageSource)new ImageResourceExtension { Source = "teacher.Resources.Images.hint.png" }.ProvideValue(null),
                Opacity = 1d,
                HeightRequest = 24d,
                WidthRequest = 24d,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(2d, 2d)
            };
            Grid.SetColumn(hintIcon, 0);
            hintGrid.Children.Add(hintIcon);

            var hintTitleLayout = new StackLayout
            {
                Padding = new Thickness(0d),
                Spacing = 0d,
                Margin = new Thickness(0d),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(hintTitleLayout, 1);

            var hintTitleLabel = new Label
            {
                Text = "Choose a category",
                Style = (Style)resources["HintTitleStyle"],
                FontAttributes = FontAttributes.Bold,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            hintTitleLabel.SetBinding(Label.FontSizeProperty, "FontSize");
            hintTitleLayout.Children.Add(hintTitleLabel);
            hintGrid.Children.Add(hintTitleLayout);

            var hintCloseImage = new Image
            {
                Style = (Style)resources["HintIconStyle"],
                Source = (ImageSource)new ImageResourceExtension { Source = "teacher.Resources.Images.close.png" }.ProvideValue(null),
                Opacity = 1d,
                HeightRequest = 24d,
                WidthRequest = 24d,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(0d)
            };
            Grid.SetColumn(hintCloseImage, 2);
            var hintCloseTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            hintCloseTap.Tapped += OnHintCloseTapped;
            hintCloseImage.GestureRecognizers.Add(hintCloseTap);
            hintGrid.Children.Add(hintCloseImage);

            hintContent.Children.Add(hintGrid);

            var hintTextLabel = new Label
            {
                Text = "Select a category to continue.",
                Style = (Style)resources["HintTextStyle"],
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            hintTextLabel.SetBinding(Label.FontSizeProperty, "FontSize");
            hintContent.Children.Add(hintTextLabel);

            hintFrame.Content = hintContent;
            hintLayout.Children.Add(hintFrame);
            rootLayout.Children.Add(hintLayout);

            var categoriesView = new CollectionView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0d, 5d)
            };
            categoriesView.SetBinding(ItemsView.ItemsSourceProperty, "Categories");
            var itemTemplateLoader = new CategoryItemTemplate { root = this };
            categoriesView.ItemTemplate = new DataTemplate(itemTemplateLoader.LoadDataTemplate);
            rootLayout.Children.Add(categoriesView);

            Content = rootLayout;
        }
    }
}
