/*
 * Builds the data template for the exam page's small numbered question icons. Each item becomes a
 * label inside a rounded border, which sits inside two nested grids. The item's number, color and
 * scale drive the text, the background and the size, and the font size is read through the item's
 * contentPage. Taps on the border go to SmallIconClickHandler.
 */
using Teacher.module.viewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microcharts;
using Color = Microsoft.Maui.Graphics.Color;
using Colors = Microsoft.Maui.Graphics.Colors;
using Debug = System.Diagnostics.Debug;
using SkiaSharp;
using System.Timers;
using Teacher.module.models;
using Teacher.module.views;
using Label = Microsoft.Maui.Controls.Label;

namespace Teacher.module.views;

public partial class ExamPage : INavigationHandler
{
    /// <summary>
    /// Шаблон маленькой иконки с номером вопроса
    /// </summary>
    private DataTemplate CreateSmallIconTemplate()
    {
        // The factory runs for every item view created, so each icon gets its own label, behavior,
        // border and grids.
        return new DataTemplate(() =>
        {
            var label = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                MaxLines = 1,
                LineBreakMode = LineBreakMode.NoWrap,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            // Page resources are checked before application resources. If neither has
            // "MainTextLabel", the label keeps its default style, and a resource that is not a
            // Style sets the style to null.
            if (Resources.TryGetValue("MainTextLabel", out var style)
                || Application.Current?.Resources.TryGetValue("MainTextLabel", out style) == true)
            {
                label.Style = style as Style;
            }
            // Both paths resolve against the item's BindingContext, so each item must expose
            // contentPage with a mainFontSize.
            label.SetBinding(Label.FontSizeProperty, new Binding("contentPage.mainFontSize"));
            label.SetBinding(Label.TextProperty, new Binding("number"));

            var tapBehavior = new AnimatedTapBehavior
            {
                DurationFrom = 0,
                DurationTo = 0
            };
            // Every icon subscribes the same page handler.
            tapBehavior.Tapped += SmallIconClickHandler;

            var border = new Border
            {
                Padding = new Thickness(5),
                MinimumWidthRequest = 30,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                StrokeShape = new RoundRectangle
                {
                    CornerRadius = new CornerRadius(4)
                },
                Content = label
            };
            // The item's color property alone decides the background.
            border.SetBinding(VisualElement.BackgroundColorProperty, new Binding("color"));
            border.Behaviors.Add(tapBehavior);

            var iconGrid = new Grid
            {
                Margin = new Thickness(3, 4),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto)),
                ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Auto))
            };
            // Scale is bound on the grid wrapped around the border, so the border and label scale
            // together.
            iconGrid.SetBinding(VisualElement.ScaleProperty, new Binding("scale"));
            iconGrid.Children.Add(border);

            // The star column lets this grid take the cell's width while the icon stays centered
            // in it.
            var rootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto)),
                ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star))
            };
            rootGrid.Children.Add(iconGrid);

            return rootGrid;
        });
    }
}
