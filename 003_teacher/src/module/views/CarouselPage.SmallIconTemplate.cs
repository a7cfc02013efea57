/*
 * Builds the item template for small numbered icons: each item becomes a rounded, colored border
 * holding a one-line centered label, wrapped in two grids. The label's text and font size, the
 * border's background color and the inner grid's scale all come from bindings on the item, so the
 * template holds no per-item state. Taps on the border reach SmallIconClickHandler through a tap
 * behavior. The label style is looked up on the page first, then on the application.
 */
using Microsoft.Maui.Controls;
using Teacher.module.models;
using Teacher.module.viewModels;
using System.Text.Json;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Platform;
using Plugin.StoreReview;

namespace Teacher.module.views;

public partial class CarouselPage : BaseContentPage, INavigationHandler
{
    private DataTemplate CreateSmallIconTemplate()
    {
        // The factory runs for each realized item, so every item gets its own views, its own tap
        // behavior and its own handler subscription.
        return new DataTemplate(() =>
        {
            var label = new Label
            {
                Style = FindPageResource("MainTextLabel") as Style,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                MaxLines = 1,
                LineBreakMode = LineBreakMode.NoWrap,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            // The font size comes through a nested path on the item, so each bound item needs a
            // contentPage holding mainFontSize.
            label.SetBinding(Label.FontSizeProperty, new Binding("contentPage.mainFontSize"));
            label.SetBinding(Label.TextProperty, new Binding("number"));

            var tapBehavior = new AnimatedTapBehavior
            {
                DurationFrom = 0u,
                DurationTo = 0u
            };
            tapBehavior.Tapped += SmallIconClickHandler;

            // With a minimum width of 30 and padding of 5 on each side, at least 20 units remain
            // for the text, so short numbers still get a box of even size.
            var border = new Border
            {
                Padding = new Thickness(5),
                MinimumWidthRequest = 30,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(4) },
                Content = label
            };
            border.SetBinding(VisualElement.BackgroundColorProperty, new Binding("color"));
            // The behavior sits on the border, so only taps on the colored box raise the handler,
            // not taps on the grid margins around it.
            border.Behaviors.Add(tapBehavior);

            var innerGrid = new Grid
            {
                Margin = new Thickness(3, 4),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto)),
                ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Auto))
            };
            // Scale is set on the inner grid, so the border and its 3 by 4 margin grow or shrink
            // together.
            innerGrid.SetBinding(VisualElement.ScaleProperty, new Binding("scale"));
            innerGrid.Children.Add(border);

            var outerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto)),
                ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star))
            };
            outerGrid.Children.Add(innerGrid);

            return outerGrid;
        });
    }

    private object FindPageResource(string key)
    {
        // Page resources win over application ones with the same key.
        if (Resources.TryGetValue(key, out var value))
            return value;
        // If Application.Current is null, or neither dictionary has the key, null is returned and
        // the label is left without a style.
        return Application.Current?.Resources.TryGetValue(key, out value) == true ? value : null;
    }
}
