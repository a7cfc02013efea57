/*
 * Builds the shop popup's layout in code: a scrolling column with a bound carousel and link
 * labels, above a back-button row.
 */
using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.viewModels;

namespace Teacher.module.views;

public partial class ShopPage : BasePopup, INavigationHandler
{
    private CarouselView carouselView;

    private void InitializeComponent()
    {
        var backgroundImage = new Image
        {
            Margin = new Thickness(0, -75, 0, 0),
            Style = (Style)GetStaticResource("SaleBackgroundImage"),
            WidthRequest = 500,
            HeightRequest = 700,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Start
        };
        backgroundImage.SetBinding(VisualElement.OpacityProperty, new Binding("bgOpacity"));
        backgroundImage.SetValue(Image.SourceProperty, ((IMarkupExtension)new ImageResourceExtension { Source = "godrays.png" }).ProvideValue(null!));

        var titleLabel = new Label
        {
            Padding = new Thickness(20, 10, 20, 20),
            Style = (Style)GetStaticResource("MainTextLabel"),
            FontAttributes = FontAttributes.Bold,
            Text = "Используйте всю мощь образовательной платформы!",
            HorizontalOptions = LayoutOptions.Fill,
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center
        };
        titleLabel.SetBinding(Label.FontSizeProperty, new Binding("mainFontSize"));

        var titleLayout = new VerticalStackLayout
        {
            Style = (Style)GetStaticResource("WindowBackgroundColorVerticalStackLayout"),
            HorizontalOptions = LayoutOptions.Fill
        };
        titleLayout.Children.Add(titleLabel);

        var topDelimiter = new BoxView
        {
            Margin = new Thickness(20, 0),
            Style = (Style)GetStaticResource("DelimiterBoxView"),
            Opacity = 0.3
        };

        carouselView = new CarouselView
        {
            HeightRequest = 500,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Start,
            ItemsUpdatingScrollMode = ItemsUpdatingScrollMode.KeepScrollOffset,
            PeekAreaInsets = new Thickness(40),
            Loop = false
        };
        carouselView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("items"));
        carouselView.Scrolled += CarouselViewScrolled;
        carouselView.Behaviors.Add(new CarouselViewItemsSimilarHeightBehaviour());
        carouselView.ItemTemplate = new DataTemplate(new ItemTemplateLoader { root = this }.LoadDataTemplate);

        var bottomDelimiter = new BoxView
        {
            Margin = new Thickness(20, 0),
            Style = (Style)GetStaticResource("DelimiterBoxView"),
            Opacity = 0.3
        };

        var restoreLabel = new Label
        {
            Style = (Style)GetStaticResource("GreyLabel"),
            TextTransform = TextTransform.Uppercase,
            Text = "Восстановить покупки",
            HorizontalOptions = LayoutOptions.Fill,
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center
        };
        restoreLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("showRestoreButton"));
        restoreLabel.SetBinding(Label.FontSizeProperty, new Binding("secondaryFontSize"));
        var restoreTap = new AnimatedTapBehavior { PressedScale = 0.99 };
        restoreTap.Tapped += HandleRestorePurchasesClicked;
        restoreLabel.Behaviors.Add(restoreTap);

        var howToBuyLabel = new Label
        {
            Padding = new Thickness(0, 10, 0, 0),
            Style = (Style)GetStaticResource("GreyLabel"),
            TextTransform = TextTransform.Uppercase,
            Text = "Как купить в России?",
            HorizontalOptions = LayoutOptions.Fill,
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center
        };
        howToBuyLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("isAndroid", converter: (IValueConverter)GetStaticResource("InvertedBoolConverter")));
        howToBuyLabel.SetBinding(Label.FontSizeProperty, new Binding("secondaryFontSize"));
        var howToBuyTap = new AnimatedTapBehavior { PressedScale = 0.99 };
        howToBuyTap.Tapped += HandleHowToBuyInRussianClicked;
        howToBuyLabel.Behaviors.Add(howToBuyTap);

        var userTermsLabel = new Label
        {
            Padding = new Thickness(0, 10, 0, 0),
            Style = (Style)GetStaticResource("GreyLabel"),
            TextTransform = TextTransform.Uppercase,
            Text = "Подробнее об услугах",
            HorizontalOptions = LayoutOptions.Fill,
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center
        };
        userTermsLabel.SetBinding(Label.FontSizeProperty, new Binding("secondaryFontSize"));
        var userTermsTap = new AnimatedTapBehavior { PressedScale = 0.99 };
        userTermsTap.Tapped += HandleOpenUserTerms;
        userTermsLabel.Behaviors.Add(userTermsTap);

        var linksLayout = new VerticalStackLayout
        {
            Margin = new Thickness(10, 0, 10, 10),
            Padding = new Thickness(0, 20, 0, 0),
            Spacing = 20,
            Style = (Style)GetStaticResource("WindowBackgroundColorVerticalStackLayout"),
            HorizontalOptions = LayoutOptions.Fill
        };
        linksLayout.Children.Add(restoreLabel);
        linksLayout.Children.Add(howToBuyLabel);
        linksLayout.Children.Add(userTermsLabel);

        var contactUsLabel = new Label
        {
            Style = (Style)GetStaticResource("GreyLabel"),
            TextTransform = TextTransform.Uppercase,
            Text = localization.Locales.generic_contact_us,
            HorizontalOptions = LayoutOptions.Fill,
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center
        };
        contactUsLabel.SetBinding(Label.FontSizeProperty, new Binding("secondaryFontSize"));

        var contactUsLayout = new VerticalStackLayout
        {
            Padding = new Thickness(10, 20, 10, 20),
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.End
        };
        var contactUsTap = new AnimatedTapBehavior { PressedOpacity = 0.8 };
        contactUsTap.Tapped += HandleContactUsClicked;
        contactUsLayout.Behaviors.Add(contactUsTap);
        contactUsLayout.Children.Add(contactUsLabel);

        var contentLayout = new VerticalStackLayout
        {
            HorizontalOptions = LayoutOptions.Fill
        };
        contentLayout.Children.Add(titleLayout);
        contentLayout.Children.Add(topDelimiter);
        contentLayout.Children.Add(carouselView);
        contentLayout.Children.Add(bottomDelimiter);
        contentLayout.Children.Add(linksLayout);
        contentLayout.Children.Add(contactUsLayout);

        var contentGrid = new Grid
        {
            Padding = new Thickness(0, 10),
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Start
        };
        contentGrid.Children.Add(backgroundImage);
        contentGrid.Children.Add(contentLayout);

        var scrollView = new ScrollView
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            VerticalScrollBarVisibility = ScrollBarVisibility.Always,
            Content = contentGrid
        };
        Grid.SetRow(scrollView, 0);

        var backLabel = new Label
        {
            Style = (Style)GetStaticResource("ButtonTextLabel"),
            TextTransform = TextTransform.Uppercase,
            Text = "ВЕРНУТЬСЯ НАЗАД",
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center
        };
        backLabel.SetBinding(Label.FontSizeProperty, new Binding("secondaryFontSize"));

        var backButton = new VerticalStackLayout
        {
            Padding = new Thickness(20),
            Style = (Style)GetStaticResource("PopupBackButtonVerticalStackLayout"),
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.End
        };
        var backTap = new AnimatedTapBehavior { PressedOpacity = 0.8 };
        backTap.Tapped += HandleOpenMenuClicked;
        backButton.Behaviors.Add(backTap);
        backButton.Children.Add(backLabel);

        var backLayout = new VerticalStackLayout
        {
            Style = (Style)GetStaticResource("WindowBackgroundColorVerticalStackLayout"),
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.End,
            Padding = DeviceInfo.Platform == DevicePlatform.iOS ? new Thickness(0, 0, 0, 50) : new Thickness(0)
        };
        backLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("backVisible"));
        backLayout.Children.Add(backButton);
        Grid.SetRow(backLayout, 1);

        var rootGrid = new Grid
        {
            Style = (Style)GetStaticResource("WindowBackgroundColorGrid"),
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Star), new RowDefinition(GridLength.Auto)),
            Padding = DeviceInfo.Platform == DevicePlatform.iOS ? new Thickness(0, 0, 0, -50) : new Thickness(0)
        };
        rootGrid.Children.Add(scrollView);
        rootGrid.Children.Add(backLayout);

        Content = rootGrid;
    }

    private object GetStaticResource(string key)
    {
        // Page resources take precedence; a key missing from both dictionaries makes the
        // application indexer throw.
        if (Resources.TryGetValue(key, out var value))
        {
            return value;
        }
        return Application.Current!.Resources[key];
    }
}
