using Teacher.module.extensions;
using Teacher.module.viewModels;
using Teacher.module.views;
using Teacher.module.services;
using Teacher.Views;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Teacher.Views
{
    public partial class ThemesPage : BaseContentPage
    {
        /// <summary>
        /// Builds the navigation title view, an icon that runs OnMenuPressed when tapped, and a
        /// collection view whose items come from CreateThemeTemplate. Its texts and keys are those
        /// of the same title view and list in QuestionBlocksPage.xaml.
        /// </summary>
        private void InitializeComponent()
        {
            Style = (Style)Application.Current.Resources["PageStyle"];
            StackLayout stackLayout = new StackLayout();
            stackLayout.Spacing = 10.0;
            stackLayout.Margin = new Thickness(0.0);
            stackLayout.Padding = (Thickness)Application.Current.Resources["TitleViewPadding"];
            stackLayout.Orientation = StackOrientation.Horizontal;
            stackLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            stackLayout.VerticalOptions = LayoutOptions.CenterAndExpand;
            StackLayout stackLayout2 = new StackLayout();
            stackLayout2.Spacing = 10.0;
            stackLayout2.Margin = new Thickness(0.0);
            stackLayout2.Padding = new Thickness(0.0, 0.0, 10.0, 0.0);
            stackLayout2.Orientation = StackOrientation.Horizontal;
            stackLayout2.HorizontalOptions = LayoutOptions.FillAndExpand;
            stackLayout2.VerticalOptions = LayoutOptions.CenterAndExpand;
            Label label = new Label();
            label.SetBinding(Label.TextProperty, new Binding("Title"));
            label.SetValue(Label.FontSizeProperty, new FontSizeConverter().ConvertFromInvariantString("Medium"));
            label.Style = (Style)Application.Current.Resources["TitleLabelStyle"];
            label.SetValue(Label.VerticalTextAlignmentProperty, new TextAlignmentConverter().ConvertFromInvariantString("Center"));
            label.SetValue(Label.HorizontalTextAlignmentProperty, new TextAlignmentConverter().ConvertFromInvariantString("Center"));
            label.HorizontalOptions = LayoutOptions.CenterAndExpand;
            label.VerticalOptions = LayoutOptions.Center;
            label.MaxLines = 2;
            label.LineBreakMode = LineBreakMode.TailTruncation;
            stackLayout2.Children.Add(label);
            stackLayout.Children.Add(stackLayout2);
            StackLayout stackLayout3 = new StackLayout();
            stackLayout3.Orientation = StackOrientation.Horizontal;
            stackLayout3.VerticalOptions = LayoutOptions.Center;
            stackLayout3.HorizontalOptions = LayoutOptions.End;
            stackLayout3.Spacing = 10.0;
            stackLayout3.Margin = new Thickness(0.0);
            stackLayout3.Padding = new Thickness(0.0);
            Image image = new Image();
            ImageResourceExtension imageResourceExtension = new ImageResourceExtension();
            imageResourceExtension.Source = "teacher.Images.menu.png";
            image.Source = (ImageSource)((IMarkupExtension)imageResourceExtension).ProvideValue(null);
            image.SetDynamicResource(VisualElement.WidthRequestProperty, "ToolbarIconWidth");
            image.SetDynamicResource(VisualElement.HeightRequestProperty, "ToolbarIconHeight");
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnMenuPressed;
            image.GestureRecognizers.Add(tapGestureRecognizer);
            stackLayout3.Children.Add(image);
            stackLayout.Children.Add(stackLayout3);
            Shell.SetTitleView(this, stackLayout);
            CollectionView collectionView = new CollectionView();
            collectionView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("menuItems"));
            collectionView.VerticalOptions = LayoutOptions.FillAndExpand;
            collectionView.HorizontalOptions = LayoutOptions.FillAndExpand;
            collectionView.Margin = new Thickness(0.0, 5.0);
            DataTemplate dataTemplate = CreateThemeTemplate();
            collectionView.ItemTemplate = dataTemplate;
            Content = collectionView;
        }
    }
}
