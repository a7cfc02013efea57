using System.Text.Json;
using Microcharts;
using Microcharts.Maui;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Networking;
using Teacher.module.models;
using Teacher.module.viewModels;
using Color = Microsoft.Maui.Graphics.Color;
using View = Microsoft.Maui.Controls.View;
#if ANDROID
using Android.Content;
using Microsoft.Maui.ApplicationModel;
#endif

namespace Teacher.module.views;

/*
    Страница работы в уже созданном экзамене
*/
public partial class ExamPage : BaseContentPage, INavigationHandler
{
    // Шаблон варианта ответа: номер в порядке ответа и текст варианта
    private DataTemplate CreateAnswerItemTemplate()
    {
        object FindResource(string key)
        {
            if (Resources.TryGetValue(key, out var local))
                return local;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var global))
                return global;
            return null;
        }

        return new DataTemplate(() =>
        {
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star)
                },
                ColumnSpacing = 1.5,
                RowSpacing = 5
            };

            var tapBehavior = new AnimatedTapBehavior
            {
                PressedOpacity = 0.8,
                PressedScale = 0.98
            };
            tapBehavior.Tapped += ItemClickHandler;
            grid.Behaviors.Add(tapBehavior);

            // Номер варианта в порядке ответа
            var orderBorder = new Border
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0, 10, 0, 10),
                Style = (Style)FindResource("AnswerOrderBorder"),
                WidthRequest = 40,
                HorizontalOptions = LayoutOptions.Fill
            };
            Grid.SetColumn(orderBorder, 0);
            orderBorder.SetBinding(VisualElement.IsVisibleProperty, "owner.considerAnswersOrder");

            var orderStack = new VerticalStackLayout
            {
                Spacing = 5,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };

            var markedOrderStack = new VerticalStackLayout
            {
                HorizontalOptions = LayoutOptions.Fill
            };
            markedOrderStack.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("markedOrderStr", converter: (IValueConverter)FindResource("IsNotNullOrEmptyConverter")));

            var markedOrderLabel = new Label
            {
                Style = (Style)FindResource("MainTextLabel"),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start
            };
            markedOrderLabel.SetBinding(Label.FontSizeProperty, "contentPage.mainFontSize");
            markedOrderLabel.SetBinding(Label.TextProperty, "markedOrderStr");
            markedOrderStack.Children.Add(markedOrderLabel);
            orderStack.Children.Add(markedOrderStack);

            var emptyOrderLabel = new Label
            {
                Style = (Style)FindResource("GreyLabel"),
                Text = " ",
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start
            };
            emptyOrderLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("markedOrderStr", converter: (IValueConverter)FindResource("IsNullOrEmptyConverter")));
            emptyOrderLabel.SetBinding(Label.FontSizeProperty, "contentPage.mainFontSize");
            orderStack.Children.Add(emptyOrderLabel);

            orderBorder.Content = orderStack;
            grid.Children.Add(orderBorder);

            // Текст варианта ответа
            var outerBorder = new Border
            {
                Padding = new Thickness(3),
                HorizontalOptions = LayoutOptions.Fill,
                StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(4) }
            };
            Grid.SetColumn(outerBorder, 1);
            outerBorder.SetBinding(VisualElement.BackgroundColorProperty, "color");

            var innerBorder = new Border
            {
                Padding = new Thickness(2),
                HorizontalOptions = LayoutOptions.Fill,
                StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(2) }
            };
            innerBorder.SetBinding(VisualElement.BackgroundColorProperty, "color");

            var answerLabel = new Label
            {
                Style = (Style)FindResource("MainTextLabel"),
                HorizontalOptions = LayoutOptions.Fill
            };
            answerLabel.SetBinding(Label.FontSizeProperty, "contentPage.mainFontSize");
            answerLabel.SetBinding(Label.TextProperty, "text");

            innerBorder.Content = answerLabel;
            outerBorder.Content = innerBorder;
            grid.Children.Add(outerBorder);

            return grid;
        });
    }
}
