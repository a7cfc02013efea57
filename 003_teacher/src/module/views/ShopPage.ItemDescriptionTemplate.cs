/*
 * Builds the shop popup's item-description row template in code: a tappable three-column grid with
 * a delimiter line under it. Resources are looked up through FindShopResource, which checks the
 * page's dictionary first and then the application's. Each row binds to its item's desc, special,
 * attr, text and contentPage.mainFontSize values. Taps on the grid go to
 * HandleItemDescriptionClick.
 */
using CommunityToolkit.Maui.Views;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;
using System.Runtime.CompilerServices;
using System.Text.Json;
using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.viewModels;


namespace Teacher.module.views;

public partial class ShopPage : BasePopup, INavigationHandler
{
    /// <summary>
    /// Callers cast the result directly, so a key found in neither dictionary gives a null style or
    /// converter.
    /// </summary>
    private object FindShopResource(string key)
    {
        if (Resources != null && Resources.TryGetValue(key, out var value))
            return value;
        if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;
        return null;
    }

    private DataTemplate CreateItemDescriptionTemplate()
    {
        // The factory runs for each row that is created, so every row gets its own controls,
        // behavior and Tapped subscription.
        return new DataTemplate(() =>
        {
            var root = new VerticalStackLayout
            {
                HorizontalOptions = LayoutOptions.Fill
            };

            // The star column takes whatever width the two auto columns leave, so the centered
            // text sits between the spacer and the icon.
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 10,
                ColumnDefinitions = new ColumnDefinitionCollection(
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto))
            };

            var tapBehavior = new AnimatedTapBehavior
            {
                DurationFrom = 0u,
                DurationTo = 0u
            };
            // The handler is attached once for each row's behavior instance and receives taps from
            // anywhere on the grid.
            tapBehavior.Tapped += HandleItemDescriptionClick;
            grid.Behaviors.Add(tapBehavior);

            // Mirrors the info icon: it is 18 wide with a 20 left margin, against the icon's 20
            // right margin. Both are shown only when desc is non-null, so the text column stays
            // centered.
            var leftSpacer = new VerticalStackLayout
            {
                Margin = new Thickness(20, 0, 0, 0),
                WidthRequest = 18,
                HeightRequest = 18,
                VerticalOptions = LayoutOptions.Fill
            };
            Grid.SetColumn(leftSpacer, 0);
            leftSpacer.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("desc", converter: (IValueConverter)FindShopResource("IsNotNullConverter")));
            grid.Children.Add(leftSpacer);

            // mainLabel and specialLabel share column 1 and the same bindings. mainLabel's
            // visibility goes through InvertedBoolConverter on special, while specialLabel binds
            // special directly, so the flag switches between the two styles.
            var mainLabel = new Label();
            Grid.SetColumn(mainLabel, 1);
            mainLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("special", converter: (IValueConverter)FindShopResource("InvertedBoolConverter")));
            mainLabel.Style = (Style)FindShopResource("MainTextLabel");
            mainLabel.SetBinding(Label.FontAttributesProperty, "attr");
            // The path goes through the item's contentPage property, so the font size follows that
            // object rather than this page.
            mainLabel.SetBinding(Label.FontSizeProperty, "contentPage.mainFontSize");
            mainLabel.SetBinding(Label.TextProperty, "text");
            mainLabel.HorizontalOptions = LayoutOptions.Fill;
            mainLabel.VerticalOptions = LayoutOptions.Start;
            mainLabel.HorizontalTextAlignment = TextAlignment.Center;
            mainLabel.VerticalTextAlignment = TextAlignment.Center;
            grid.Children.Add(mainLabel);

            var specialLabel = new Label();
            Grid.SetColumn(specialLabel, 1);
            specialLabel.SetBinding(VisualElement.IsVisibleProperty, "special");
            specialLabel.Style = (Style)FindShopResource("SecondaryTextLabel");
            specialLabel.SetBinding(Label.FontAttributesProperty, "attr");
            specialLabel.SetBinding(Label.FontSizeProperty, "contentPage.mainFontSize");
            specialLabel.SetBinding(Label.TextProperty, "text");
            specialLabel.HorizontalOptions = LayoutOptions.Fill;
            specialLabel.VerticalOptions = LayoutOptions.Start;
            specialLabel.HorizontalTextAlignment = TextAlignment.Center;
            specialLabel.VerticalTextAlignment = TextAlignment.Center;
            grid.Children.Add(specialLabel);

            var infoIcon = new Image
            {
                Margin = new Thickness(0, 0, 20, 0)
            };
            Grid.SetColumn(infoIcon, 2);
            infoIcon.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("desc", converter: (IValueConverter)FindShopResource("IsNotNullConverter")));
            infoIcon.Style = (Style)FindShopResource("LandingButtonIconImage");
            infoIcon.Opacity = 0.25;
            infoIcon.WidthRequest = 18;
            infoIcon.HeightRequest = 18;
            infoIcon.HorizontalOptions = LayoutOptions.End;
            infoIcon.VerticalOptions = LayoutOptions.Center;
            // ProvideValue is called with a null service provider to resolve the image source as
            // the markup extension would in XAML.
            var iconSource = new ImageResourceExtension { Source = "only_answers.png" };
            infoIcon.SetValue(Image.SourceProperty, ((IMarkupExtension)iconSource).ProvideValue(null));
            grid.Children.Add(infoIcon);

            root.Children.Add(grid);

            // Inset 20 horizontally and 10 vertically beneath the grid, and dimmed to match the
            // icon's opacity.
            var delimiter = new BoxView
            {
                Margin = new Thickness(20, 10)
            };
            delimiter.Style = (Style)FindShopResource("DelimiterBoxView");
            delimiter.Opacity = 0.25;
            root.Children.Add(delimiter);

            return root;
        });
    }
}
