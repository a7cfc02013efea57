/*
 * Builds the web page's interface in code: a bound title and three tappable icons set as the
 * navigation title view, then an address bar, a web view and a bottom Continue button. Tapping Go
 * and completing the entry both call OnEntryCompleted. Title, visibility and font size come from
 * bindings on the page's BindingContext.
 */
using System;
using Acr.UserDialogs;
using FFImageLoading.Transformations;
using Plugin.StoreReview;
using teacher.models;
using teacher.models.ClassIn;
using teacher.module.PopupViews;
using teacher.module.ViewModels;
using Rg.Plugins.Popup.Services;
using System.Collections.Generic;
using teacher.module.DB;
using Type = teacher.module.ViewModels.WebPageModel.Type;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace teacher.module.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebPage : BaseContentPage
    {
        /// <summary>
        /// Assigned in InitializeComponent, so null before it runs.
        /// </summary>
        private Xamarin.Forms.Entry urlEntry;
        private Label goLabel;
        private Xamarin.Forms.WebView webView;

        private static T FindStaticResource<T>(string key)
        {
            object value;
            // Returns default when there is no application or the key is missing, so a missing
            // Thickness gives zero padding and a missing Style gives null; a value of another type
            // throws on the cast.
            if (Xamarin.Forms.Application.Current != null && Xamarin.Forms.Application.Current.Resources.TryGetValue(key, out value))
                return (T)value;
            return default(T);
        }

        private static ImageSource FromImageResource(string source)
        {
            var extension = new ImageResourceExtension();
            extension.Source = source;
            return (ImageSource)extension.ProvideValue(null);
        }

        private Xamarin.Forms.Image CreateToolbarIcon(string source, EventHandler tapped)
        {
            var icon = new Xamarin.Forms.Image();
            icon.Source = FromImageResource(source);
            icon.SetValue(TouchEffect.PressedScaleProperty, 0.9);
            // A dynamic resource, so the icon size follows later changes to ToolbarIconSize.
            icon.SetDynamicResource(Xamarin.Forms.VisualElement.WidthRequestProperty, "ToolbarIconSize");
            icon.SetDynamicResource(Xamarin.Forms.VisualElement.HeightRequestProperty, "ToolbarIconSize");
            var tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            icon.GestureRecognizers.Add(tap);
            return icon;
        }

        private void InitializeComponent()
        {
            SetBinding(Page.TitleProperty, new Binding("Title"));
            Style = FindStaticResource<Style>("PageStyle");

            // Title bar
            var titleBar = new StackLayout
            {
                Spacing = 10,
                Margin = new Thickness(0),
                Padding = FindStaticResource<Thickness>("TitleViewPadding"),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var titleHolder = new StackLayout
            {
                Spacing = 10,
                Margin = new Thickness(0),
                Padding = new Thickness(0, 0, 10, 0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var titleLabel = new Label();
            titleLabel.SetBinding(Label.TextProperty, new Binding("TitleText"));
            titleLabel.FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("Medium");
            titleLabel.Style = FindStaticResource<Style>("TitleLabelStyle");
            titleLabel.VerticalTextAlignment = TextAlignment.Center;
            titleLabel.HorizontalTextAlignment = TextAlignment.Center;
            titleLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            titleLabel.VerticalOptions = LayoutOptions.Center;
            titleLabel.MaxLines = 2;
            titleLabel.LineBreakMode = LineBreakMode.TailTruncation;
            var titleTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            titleTap.Tapped += OnTitleTapped;
            titleLabel.GestureRecognizers.Add(titleTap);
            titleHolder.Children.Add(titleLabel);
            titleBar.Children.Add(titleHolder);

            var iconBar = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Spacing = 10,
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };
            iconBar.Children.Add(CreateToolbarIcon("icon_first.png", OnFirstToolTapped));
            iconBar.Children.Add(CreateToolbarIcon("icon_second.png", OnSecondToolTapped));
            iconBar.Children.Add(CreateToolbarIcon("icon_third.png", OnThirdToolTapped));
            titleBar.Children.Add(iconBar);

            NavigationPage.SetTitleView(this, titleBar);

            // Page content
            var root = new StackLayout
            {
                Spacing = 0,
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var addressBar = new StackLayout
            {
                Padding = new Thickness(4),
                Margin = new Thickness(0),
                Spacing = 0,
                VerticalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            addressBar.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Binding("IsAddressBarVisible"));
            addressBar.Style = FindStaticResource<Style>("AddressBarStyle");

            urlEntry = new Xamarin.Forms.Entry
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Placeholder = "Enter address",
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            urlEntry.SetBinding(Xamarin.Forms.Entry.FontSizeProperty, new Binding("FontSize"));
            urlEntry.Completed += OnEntryCompleted;
            urlEntry.Style = FindStaticResource<Style>("EntryStyle");
            addressBar.Children.Add(urlEntry);

            var clearFrame = new Frame
            {
                HasShadow = false,
                Margin = new Thickness(0),
                Padding = new Thickness(10, 0, 10, 0),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent
            };
            var clearTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            clearTap.Tapped += OnClearTapped;
            clearFrame.GestureRecognizers.Add(clearTap);
            var clearImage = new Xamarin.Forms.Image();
            clearImage.Style = FindStaticResource<Style>("IconStyle");
            clearImage.Margin = new Thickness(0);
            clearImage.Source = FromImageResource("icon_clear.png");
            clearImage.Opacity = 0.5;
            clearImage.HeightRequest = 20;
            clearImage.WidthRequest = 20;
            clearImage.HorizontalOptions = LayoutOptions.Center;
            clearImage.VerticalOptions = LayoutOptions.Center;
            clearFrame.Content = clearImage;
            addressBar.Children.Add(clearFrame);

            var goFrame = new Frame
            {
                HasShadow = false,
                CornerRadius = 5,
                Margin = new Thickness(0),
                Padding = new Thickness(10, 8, 10, 8),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            goFrame.Style = FindStaticResource<Style>("ButtonFrameStyle");
            goFrame.WidthRequest = -1;
            var goTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            goTap.Tapped += OnEntryCompleted;
            goFrame.GestureRecognizers.Add(goTap);
            goLabel = new Label();
            goLabel.Text = "Go";
            goLabel.Style = FindStaticResource<Style>("ButtonLabelStyle");
            goLabel.FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("Small");
            goFrame.Content = goLabel;
            addressBar.Children.Add(goFrame);
            root.Children.Add(addressBar);

            var separator = new BoxView();
            separator.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Binding("IsAddressBarVisible"));
            separator.HeightRequest = 1;
            separator.Margin = new Thickness(0);
            separator.Style = FindStaticResource<Style>("SeparatorStyle");
            separator.Opacity = 0.2;
            root.Children.Add(separator);

            var body = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                Spacing = 0
            };

            webView = new Xamarin.Forms.WebView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0)
            };
            webView.Navigating += OnWebViewNavigating;
            body.Children.Add(webView);

            var bottomBar = new StackLayout();
            bottomBar.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Binding("IsBottomButtonVisible"));
            bottomBar.Style = FindStaticResource<Style>("BottomBarStyle");
            bottomBar.Margin = new Thickness(0);
            bottomBar.Padding = new Thickness(0);
            bottomBar.VerticalOptions = LayoutOptions.End;
            bottomBar.HorizontalOptions = LayoutOptions.FillAndExpand;

            var bottomFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                CornerRadius = 10,
                Margin = new Thickness(20),
                Padding = new Thickness(15)
            };
            bottomFrame.Style = FindStaticResource<Style>("ButtonFrameStyle");
            var hasShadow = new OnPlatform<bool>();
            hasShadow.Platforms.Add(new On { Platform = new List<string> { Device.Android }, Value = false });
            hasShadow.Platforms.Add(new On { Platform = new List<string> { Device.iOS }, Value = true });
            bottomFrame.HasShadow = hasShadow;
            var bottomTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            bottomTap.Tapped += OnBottomButtonTapped;
            bottomFrame.GestureRecognizers.Add(bottomTap);

            var bottomLabel = new Label
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };
            bottomLabel.FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("Medium");
            bottomLabel.HorizontalTextAlignment = TextAlignment.Center;
            bottomLabel.VerticalTextAlignment = TextAlignment.Center;
            bottomLabel.Style = FindStaticResource<Style>("ButtonLabelStyle");
            bottomLabel.Text = "Continue";
            bottomFrame.Content = bottomLabel;
            bottomBar.Children.Add(bottomFrame);
            body.Children.Add(bottomBar);
            root.Children.Add(body);

            Content = root;
        }
    }
}
