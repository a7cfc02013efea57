/*
 * Builds a popup page entirely in code: a translucent full-screen background with a centred card
 * that holds two alternative contents. Bindings with list converters on IsVisible show one content
 * while the bound list has items and the other while it is null or empty. Both close buttons pop
 * the popup, and both terms links open an external page. Static helpers turn strings into styles,
 * font sizes and text options through Xamarin.Forms converters.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using teacher.module.Model;
using teacher.module.Services;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.module.Views
{
    public partial class WelcomePage : PopupPage
    {
        public WelcomePage()
        {
            this.InitializeComponent();

            // Entry scales in from 1.1 over 400 ms and exit scales to 0.9 over 300 ms, with the
            // background animated too.
            var animation = new ScaleAnimation();
            animation.PositionIn = MoveAnimationOptions.Center;
            animation.PositionOut = MoveAnimationOptions.Center;
            animation.ScaleIn = 1.1;
            animation.ScaleOut = 0.9;
            animation.DurationIn = 400;
            animation.DurationOut = 300;
            animation.EasingIn = Easing.SinOut;
            animation.EasingOut = Easing.SinIn;
            animation.HasBackgroundAnimation = true;
            this.Animation = animation;
        }

        void InitializeComponent()
        {
            Style = StaticStyle("");

            var background = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Style = StaticStyle(""),
                Opacity = 0.95
            };
            AbsoluteLayout.SetLayoutBounds(background, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(background, AbsoluteLayoutFlags.All);

            // Content shown while the list has items
            var title = new Label
            {
                Text = "",
                TextTransform = TextTransform.Uppercase,
                HorizontalTextAlignment = ParseAlignment(""),
                VerticalTextAlignment = ParseAlignment(""),
                Margin = new Thickness(0),
                Padding = new Thickness(0, 0, 0, 20),
                FontSize = NamedFontSize(""),
                Style = StaticStyle(""),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontAttributes = ParseAttributes("")
            };

            var message = new Label
            {
                FontSize = NamedFontSize(""),
                Margin = new Thickness(5, 0, 5, 10),
                Style = StaticStyle(""),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = ParseAlignment("")
            };
            message.SetBinding(Label.TextProperty, "");

            var itemsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 5, 0, 5)
            };
            itemsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "");
            BindableLayout.SetItemTemplate(itemsLayout, new DataTemplate(LoadDataTemplate));

            var messageLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                Children = { message, itemsLayout }
            };

            var termsLink = new Span
            {
                Text = "",
                Style = StaticStyle(""),
                TextDecorations = ParseDecorations("")
            };
            var termsTap = new TapGestureRecognizer();
            termsTap.Tapped += TermsClickHandler;
            termsLink.GestureRecognizers.Add(termsTap);

            var termsLabel = new Label
            {
                FontSize = NamedFontSize(""),
                Margin = new Thickness(5, 30, 5, 10),
                Style = StaticStyle(""),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = ParseAlignment(""),
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { Text = "", Style = StaticStyle("") },
                        termsLink,
                        new Span { Text = "", Style = StaticStyle("") }
                    }
                }
            };

            var closeButton = new Frame
            {
                CornerRadius = 4,
                Style = StaticStyle(""),
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = new Label
                {
                    FontSize = NamedFontSize(""),
                    HorizontalTextAlignment = ParseAlignment(""),
                    VerticalTextAlignment = ParseAlignment(""),
                    Style = StaticStyle(""),
                    Padding = new Thickness(10),
                    Margin = new Thickness(0),
                    Text = ""
                }
            };
            var closeTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            closeTap.Tapped += CloseClickHandler;
            closeButton.GestureRecognizers.Add(closeTap);

            var buttonLayout = new StackLayout
            {
                Margin = new Thickness(0, 10, 0, 0),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                Children = { closeButton }
            };

            var listContent = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                Children = { title, messageLayout, termsLabel, buttonLayout }
            };
            listContent.SetBinding(IsVisibleProperty, new Binding("", converter: new ListIsNotNullOrEmptyConverter()));

            // Content shown while the list is empty
            var emptyTitle = new Label
            {
                Text = "",
                TextTransform = TextTransform.Uppercase,
                HorizontalTextAlignment = ParseAlignment(""),
                VerticalTextAlignment = ParseAlignment(""),
                Margin = new Thickness(0),
                Padding = new Thickness(0, 0, 0, 25),
                FontSize = NamedFontSize(""),
                Style = StaticStyle(""),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontAttributes = ParseAttributes("")
            };

            var emptyTermsLink = new Span
            {
                Text = "",
                Style = StaticStyle(""),
                TextDecorations = ParseDecorations("")
            };
            var emptyTermsTap = new TapGestureRecognizer();
            emptyTermsTap.Tapped += TermsClickHandler;
            emptyTermsLink.GestureRecognizers.Add(emptyTermsTap);

            var emptyTermsLabel = new Label
            {
                FontSize = NamedFontSize(""),
                Style = StaticStyle(""),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = ParseAlignment(""),
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { Text = "" },
                        emptyTermsLink,
                        new Span { Text = "" }
                    }
                }
            };

            var emptyNote = new Label
            {
                FontSize = NamedFontSize(""),
                Margin = new Thickness(0, 10, 0, 0),
                Padding = new Thickness(0),
                Text = "",
                Style = StaticStyle(""),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = ParseAlignment("")
            };

            var emptyTextLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 10, 5, 30),
                Margin = new Thickness(0),
                Spacing = 0,
                Children = { emptyTitle, emptyTermsLabel, emptyNote }
            };

            var emptyCloseButton = new Frame
            {
                CornerRadius = 4,
                Style = StaticStyle(""),
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = new Label
                {
                    FontSize = NamedFontSize(""),
                    HorizontalTextAlignment = ParseAlignment(""),
                    VerticalTextAlignment = ParseAlignment(""),
                    Style = StaticStyle(""),
                    Padding = new Thickness(10),
                    Margin = new Thickness(0),
                    Text = ""
                }
            };
            var emptyCloseTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            emptyCloseTap.Tapped += CloseClickHandler;
            emptyCloseButton.GestureRecognizers.Add(emptyCloseTap);

            var emptyButtonLayout = new StackLayout
            {
                Margin = new Thickness(0, 10, 0, 0),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                Children = { emptyCloseButton }
            };

            var emptyContent = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                Children = { emptyTextLayout, emptyButtonLayout }
            };
            emptyContent.SetBinding(IsVisibleProperty, new Binding("", converter: new ListIsNullOrEmptyConverter()));

            var panel = new StackLayout
            {
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Children = { listContent, emptyContent }
            };

            var card = new Frame
            {
                Padding = new Thickness(10),
                WidthRequest = 340,
                Style = StaticStyle(""),
                CornerRadius = 10,
                Margin = new Thickness(20),
                Content = panel
            };

            var centerLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 10,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                Children = { card }
            };
            AbsoluteLayout.SetLayoutBounds(centerLayout, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(centerLayout, AbsoluteLayoutFlags.All);

            var root = new AbsoluteLayout();
            root.Children.Add(background);
            root.Children.Add(centerLayout);
            Content = root;
        }

        static Style StaticStyle(string key)
        {
            // The cast fails if the resource entry is not a Style.
            return (Style)Application.Current.Resources[key];
        }

        static double NamedFontSize(string value)
        {
            return (double)new FontSizeConverter().ConvertFromInvariantString(value);
        }

        static TextAlignment ParseAlignment(string value)
        {
            return (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString(value);
        }

        static FontAttributes ParseAttributes(string value)
        {
            return (FontAttributes)new FontAttributesConverter().ConvertFromInvariantString(value);
        }

        static TextDecorations ParseDecorations(string value)
        {
            return (TextDecorations)new TextDecorationConverter().ConvertFromInvariantString(value);
        }

        void TermsClickHandler(object sender, System.EventArgs e)
        {
            // The task is not awaited, so the handler returns as soon as the launch starts.
            Launcher.OpenAsync("https://legal.example/terms");
        }

        public async void CloseClickHandler(object sender, EventArgs e)
        {
            // Pops the topmost popup, which is this page while it is shown on top.
            await PopupNavigation.Instance.PopAsync();
        }
    }
}
