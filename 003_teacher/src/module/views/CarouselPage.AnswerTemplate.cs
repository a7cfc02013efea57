/*
 * Builds, in code, the item template that shows each answer on the carousel page as a two-column
 * grid. The left column shows the answer's order mark, and the right column shows the answer text
 * inside two nested coloured borders. Every binding path is resolved against the item's binding
 * context: the item's own properties, its owner and its contentPage. Styles and converters come
 * from LookupTemplateResource. A tap anywhere on the grid is routed through AnimatedTapBehavior to
 * the page's ItemClickHandler.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Teacher.module.viewModels;

namespace Teacher.module.views;

public partial class CarouselPage : BaseContentPage, Teacher.module.models.INavigationHandler
{
    private DataTemplate CreateAnswerItemTemplate()
    {
        // The factory lambda runs each time the template creates content, so each item gets its
        // own controls, its own tap behavior and its own handler subscription.
        return new DataTemplate(() =>
        {
            // A missing key returns null, and the cast passes that null through without throwing.
            // A resource of another type would throw an InvalidCastException here.
            var notEmptyConverter = (IValueConverter)LookupTemplateResource("IsStringNotNullOrEmptyConverter");
            var emptyConverter = (IValueConverter)LookupTemplateResource("IsStringNullOrEmptyConverter");

            var itemLayout = new StackLayout
            {
                Padding = new Thickness(0),
                Spacing = 3,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start
            };

            var itemGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star)
                },
                ColumnSpacing = 1.5,
                RowSpacing = 5
            };
            // While pressed, the item dims to 80% opacity and shrinks to 98% scale.
            var tapBehavior = new AnimatedTapBehavior
            {
                PressedOpacity = 0.8,
                PressedScale = 0.98
            };
            tapBehavior.Tapped += ItemClickHandler;
            itemGrid.Behaviors.Add(tapBehavior);

            // Left column: the order mark of the answer
            var orderBorder = new Border
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0, 10, 0, 10),
                Style = (Style)LookupTemplateResource("AnswerOrderBorder"),
                WidthRequest = 40,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            Grid.SetColumn(orderBorder, 0);
            // When owner.considerAnswersOrder is false, the whole order column is hidden, and its
            // Auto-width column is left with no visible content.
            orderBorder.SetBinding(VisualElement.IsVisibleProperty, new Binding("owner.considerAnswersOrder"));

            var orderStack = new VerticalStackLayout
            {
                Spacing = 5,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start
            };

            var markedOrderStack = new VerticalStackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start
            };
            // The order marks are driven by markedOrderStr and markedOrderStrExtra. With "2" and
            // an empty extra, only the bold "2" shows. With "2" and "3", a struck-through grey "2"
            // shows above a green "3". With both empty, only the blank placeholder shows. With an
            // empty mark and "3", only the green "3" shows.
            markedOrderStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("markedOrderStr", converter: notEmptyConverter));

            var markedOrderLabel = new Label
            {
                Style = (Style)LookupTemplateResource("MainTextLabel"),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start
            };
            // This label shows the mark plainly only while there is no replacement in
            // markedOrderStrExtra.
            markedOrderLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("markedOrderStrExtra", converter: emptyConverter));
            markedOrderLabel.SetBinding(Label.FontSizeProperty, new Binding("contentPage.mainFontSize"));
            markedOrderLabel.SetBinding(Label.TextProperty, new Binding("markedOrderStr"));
            markedOrderStack.Children.Add(markedOrderLabel);

            var struckOrderLabel = new Label
            {
                Style = (Style)LookupTemplateResource("GreyLabel"),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start,
                TextDecorations = TextDecorations.Strikethrough
            };
            // This label shows the same mark as the plain label, struck through. It is the
            // opposite case of the plain label, so exactly one of the two is visible when
            // markedOrderStack is shown.
            struckOrderLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("markedOrderStrExtra", converter: notEmptyConverter));
            struckOrderLabel.SetBinding(Label.FontSizeProperty, new Binding("contentPage.mainFontSize"));
            struckOrderLabel.SetBinding(Label.TextProperty, new Binding("markedOrderStr"));
            markedOrderStack.Children.Add(struckOrderLabel);

            orderStack.Children.Add(markedOrderStack);

            // The green label shows the replacement order. It is visible under the same condition
            // as the struck label, so the two always appear together.
            var correctedOrderLabel = new Label
            {
                Style = (Style)LookupTemplateResource("GreenLabel"),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start
            };
            correctedOrderLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("markedOrderStrExtra", converter: notEmptyConverter));
            correctedOrderLabel.SetBinding(Label.FontSizeProperty, new Binding("contentPage.mainFontSize"));
            correctedOrderLabel.SetBinding(Label.TextProperty, new Binding("markedOrderStrExtra"));
            orderStack.Children.Add(correctedOrderLabel);

            var emptyOrderStack = new VerticalStackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            // This stack is visible only when there is no replacement. Its label is visible only
            // when there is no mark either.
            emptyOrderStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("markedOrderStrExtra", converter: emptyConverter));

            var emptyOrderLabel = new Label
            {
                Style = (Style)LookupTemplateResource("GreyLabel"),
                Text = "  ",
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start
            };
            emptyOrderLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("markedOrderStr", converter: emptyConverter));
            emptyOrderLabel.SetBinding(Label.FontSizeProperty, new Binding("contentPage.mainFontSize"));
            emptyOrderStack.Children.Add(emptyOrderLabel);

            orderStack.Children.Add(emptyOrderStack);
            orderBorder.Content = orderStack;
            itemGrid.Children.Add(orderBorder);

            // Right column: the answer text
            var answerBorder = new Border
            {
                Padding = new Thickness(3),
                Style = (Style)LookupTemplateResource("AnswerOrderBorder"),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(4) },
                Stroke = new SolidColorBrush(Colors.Transparent),
                Shadow = new Shadow { Opacity = 0f }
            };
            Grid.SetColumn(answerBorder, 1);
            answerBorder.SetBinding(VisualElement.BackgroundColorProperty, new Binding("borderColor"));

            // The inner border's background, bound to color, fills the area behind the text inside
            // the frame. Its smaller corner radius fits inside the outer border's rounding.
            var answerInnerBorder = new Border
            {
                Padding = new Thickness(2),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(2) },
                Stroke = new SolidColorBrush(Colors.Transparent),
                Shadow = new Shadow { Opacity = 0f }
            };
            answerInnerBorder.SetBinding(VisualElement.BackgroundColorProperty, new Binding("color"));

            var answerLabel = new Label
            {
                Style = (Style)LookupTemplateResource("MainTextLabel"),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Start
            };
            answerLabel.SetBinding(Label.FontSizeProperty, new Binding("contentPage.mainFontSize"));
            answerLabel.SetBinding(Label.TextProperty, new Binding("text"));

            answerInnerBorder.Content = answerLabel;
            answerBorder.Content = answerInnerBorder;
            itemGrid.Children.Add(answerBorder);

            // The grid is wrapped in a StackLayout with zero padding, and that StackLayout is the
            // template's root view.
            itemLayout.Children.Add(itemGrid);
            return itemLayout;
        });
    }

    /// <summary>
    /// Looks up a resource by key. The page's own Resources are checked first, so a page-level
    /// entry with the same key as an application-level one takes precedence. Returns null when
    /// neither dictionary has the key.
    /// </summary>
    private object LookupTemplateResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;
        // The null check keeps the lookup from throwing when there is no current Application. In
        // that case the method falls through and returns null.
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;
        return null;
    }
}
