/*
 * Builds the page in code: a title bar with two tappable icons, a tappable hint card, a filter
 * picker bound to filterList, and a list bound to list.
 */
using Microsoft.Maui.Controls;
using System.Collections.Generic;
using Microsoft.Maui.Controls.Xaml;
using Teacher.module.views;
using Newtonsoft.Json;
using Teacher.module.models;
using System.Net.Http;
using Teacher.module.extensions;
using CommunityToolkit.Maui.Converters;
using localization;

namespace Teacher.Views
{
    public partial class ErrorsPage : BaseContentPage
    {
        Frame frameSegment;

        private void InitializeComponent()
        {
            Title = "Ошибки приложения";
            Style = (Style)Application.Current.Resources["PageStyle"];

            var titleView = new StackLayout
            {
                Spacing = 10d,
                Margin = new Thickness(0),
                Padding = (Thickness)Application.Current.Resources["TitleViewPadding"],
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var titleTextLayout = new StackLayout
            {
                Spacing = 10d,
                Margin = new Thickness(0),
                Padding = new Thickness(0, 0, 10, 0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var titleLabel = new Label();
            titleLabel.SetBinding(Label.TextProperty, "Title");
            titleLabel.FontSize = 14d;
            titleLabel.Style = (Style)Application.Current.Resources["TitleLabelStyle"];
            titleLabel.VerticalTextAlignment = TextAlignment.Center;
            titleLabel.HorizontalTextAlignment = TextAlignment.Start;
            titleLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            titleLabel.VerticalOptions = LayoutOptions.Center;
            titleLabel.MaxLines = 2;
            titleLabel.LineBreakMode = LineBreakMode.TailTruncation;
            titleTextLayout.Children.Add(titleLabel);
            titleView.Children.Add(titleTextLayout);

            var titleIconsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Spacing = 10d,
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };

            var firstTitleIcon = new Image();
            firstTitleIcon.Source = (ImageSource)((IMarkupExtension)new ImageResourceExtension
            {
                Source = "teacher.Images.play.png"
            }).ProvideValue(null);
            firstTitleIcon.SetDynamicResource(VisualElement.WidthRequestProperty, "ToolbarIconHeight");
            firstTitleIcon.SetDynamicResource(VisualElement.HeightRequestProperty, "ToolbarIconHeight");
            var firstTitleIconTap = new TapGestureRecognizer();
            firstTitleIconTap.Tapped += OnPlay;
            firstTitleIcon.GestureRecognizers.Add(firstTitleIconTap);
            titleIconsLayout.Children.Add(firstTitleIcon);

            var secondTitleIcon = new Image();
            secondTitleIcon.Source = (ImageSource)((IMarkupExtension)new ImageResourceExtension
            {
                Source = "teacher.Images.more.png"
            }).ProvideValue(null);
            secondTitleIcon.Margin = new Thickness(8, 0, 0, 0);
            secondTitleIcon.WidthRequest = 12d;
            secondTitleIcon.SetDynamicResource(VisualElement.HeightRequestProperty, "ToolbarIconHeight");
            var secondTitleIconTap = new TapGestureRecognizer();
            secondTitleIconTap.Tapped += ClearFavorites_Clicked;
            secondTitleIcon.GestureRecognizers.Add(secondTitleIconTap);
            titleIconsLayout.Children.Add(secondTitleIcon);
            titleView.Children.Add(titleIconsLayout);
            Shell.SetTitleView(this, titleView);

            var rootLayout = new StackLayout();
            rootLayout.Style = (Style)Application.Current.Resources["searchPanelStyle"];
            rootLayout.VerticalOptions = LayoutOptions.FillAndExpand;
            rootLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            rootLayout.Margin = new Thickness(0);
            rootLayout.Spacing = 0d;
            rootLayout.Padding = new Thickness(0);

            var infoLayout = new StackLayout();
            infoLayout.SetBinding(VisualElement.IsVisibleProperty, "showMarathonHint");
            infoLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            infoLayout.VerticalOptions = LayoutOptions.Start;
            infoLayout.Padding = new Thickness(0);
            infoLayout.Margin = new Thickness(0);
            infoLayout.Spacing = 0d;
            infoLayout.Style = (Style)Application.Current.Resources["searchPanelStyle"];

            var infoFrame = new Frame();
            infoFrame.Style = (Style)Application.Current.Resources["itemFrameStyle"];
            infoFrame.Padding = new Thickness(0);
            infoFrame.Margin = new Thickness(10);
            infoFrame.HorizontalOptions = LayoutOptions.FillAndExpand;
            infoFrame.VerticalOptions = LayoutOptions.Start;
            var infoFrameTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            infoFrameTap.Tapped += StartMarathon_Clicked;
            infoFrame.GestureRecognizers.Add(infoFrameTap);

            var infoContent = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(10),
                Margin = new Thickness(0),
                Spacing = 5d
            };

            var infoGrid = new Grid
            {
                ColumnSpacing = 10d,
                RowSpacing = 0d,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            infoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var infoIcon = new Image();
            Grid.SetColumn(infoIcon, 0);
            infoIcon.Style = (Style)Application.Current.Resources["BlockArrowStyle"];
            infoIcon.Source = (ImageSource)((IMarkupExtension)new ImageResourceExtension
            {
                Source = "teacher.Images.info.png"
            }).ProvideValue(null);
            infoIcon.Opacity = 1d;
            infoIcon.HeightRequest = 24d;
            infoIcon.WidthRequest = 24d;
            infoIcon.VerticalOptions = LayoutOptions.Start;
            infoIcon.HorizontalOptions = LayoutOptions.Start;
            infoIcon.Margin = new Thickness(2, 2);
            infoGrid.Children.Add(infoIcon);

            var infoHeaderLayout = new StackLayout();
            Grid.SetColumn(infoHeaderLayout, 1);
            infoHeaderLayout.Padding = new Thickness(0);
            infoHeaderLayout.Spacing = 0d;
            infoHeaderLayout.Margin = new Thickness(0);
            infoHeaderLayout.VerticalOptions = LayoutOptions.Start;
            infoHeaderLayout.HorizontalOptions = LayoutOptions.FillAndExpand;

            var infoHeaderLabel = new Label();
            infoHeaderLabel.Text = Locales.generic_landing_marathon;
            infoHeaderLabel.Style = (Style)Application.Current.Resources["itemHeaderStyle"];
            infoHeaderLabel.FontAttributes = FontAttributes.Bold;
            infoHeaderLabel.VerticalTextAlignment = TextAlignment.Center;
            infoHeaderLabel.SetBinding(Label.FontSizeProperty, "mainFontSize");
            infoHeaderLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
            infoHeaderLabel.VerticalOptions = LayoutOptions.Start;
            infoHeaderLayout.Children.Add(infoHeaderLabel);
            infoGrid.Children.Add(infoHeaderLayout);

            var infoActionIcon = new Image();
            Grid.SetColumn(infoActionIcon, 2);
            infoActionIcon.Style = (Style)Application.Current.Resources["BlockArrowStyle"];
            infoActionIcon.Source = (ImageSource)((IMarkupExtension)new ImageResourceExtension
            {
                Source = "teacher.Images.close.png"
            }).ProvideValue(null);
            infoActionIcon.Opacity = 1d;
            infoActionIcon.HeightRequest = 24d;
            infoActionIcon.WidthRequest = 24d;
            infoActionIcon.VerticalOptions = LayoutOptions.Start;
            infoActionIcon.HorizontalOptions = LayoutOptions.Start;
            infoActionIcon.Margin = new Thickness(0);
            var infoActionIconTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            infoActionIconTap.Tapped += tapGestureRecognizer_Tapped;
            infoActionIcon.GestureRecognizers.Add(infoActionIconTap);
            infoGrid.Children.Add(infoActionIcon);
            infoContent.Children.Add(infoGrid);

            var infoTextLabel = new Label();
            infoTextLabel.Text = Locales.generic_landing_marathon_desc;
            infoTextLabel.Style = (Style)Application.Current.Resources["itemTextStyle"];
            infoTextLabel.VerticalTextAlignment = TextAlignment.Center;
            infoTextLabel.SetBinding(Label.FontSizeProperty, "secondaryFontSize");
            infoTextLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
            infoTextLabel.VerticalOptions = LayoutOptions.Start;
            infoContent.Children.Add(infoTextLabel);
            infoFrame.Content = infoContent;
            infoLayout.Children.Add(infoFrame);
            rootLayout.Children.Add(infoLayout);

            var settingsLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                Spacing = 0d
            };

            frameSegment = new Frame();
            frameSegment.Style = (Style)Application.Current.Resources["filterFrameStyle"];
            frameSegment.HorizontalOptions = LayoutOptions.FillAndExpand;
            frameSegment.VerticalOptions = LayoutOptions.Start;

            var settingsMargin = new OnPlatform<Thickness>();
            settingsMargin.Platforms.Add(new On
            {
                Platform = new List<string>(1) { "iOS" },
                Value = "10,5"
            });
            settingsMargin.Platforms.Add(new On
            {
                Platform = new List<string>(1) { "Android" },
                Value = "10,5"
            });
            frameSegment.Margin = (Thickness)settingsMargin;

            var settingsPadding = new OnPlatform<Thickness>();
            settingsPadding.Platforms.Add(new On
            {
                Platform = new List<string>(1) { "iOS" },
                Value = "10,5"
            });
            settingsPadding.Platforms.Add(new On
            {
                Platform = new List<string>(1) { "Android" },
                Value = "5,0"
            });
            frameSegment.Padding = (Thickness)settingsPadding;

            var picker = new Picker();
            picker.FontAttributes = FontAttributes.Bold;
            picker.Title = Locales.generic_filter;
            picker.Style = (Style)Application.Current.Resources["pickerStyle"];
            picker.SetBinding(Picker.ItemsSourceProperty, "filterList");
            picker.ItemDisplayBinding = new Binding("name");
            picker.SelectedIndexChanged += FilterList;
            picker.SetBinding(Picker.FontSizeProperty, "mainFontSize");

            var pickerMargin = new OnPlatform<Thickness>();
            pickerMargin.Platforms.Add(new On
            {
                Platform = new List<string>(1) { "iOS" },
                Value = "0"
            });
            pickerMargin.Platforms.Add(new On
            {
                Platform = new List<string>(1) { "Android" },
                Value = "0"
            });
            picker.Margin = (Thickness)pickerMargin;
            frameSegment.Content = picker;
            settingsLayout.Children.Add(frameSegment);
            rootLayout.Children.Add(settingsLayout);

            var emptyLabel = new Label();
            emptyLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                "list",
                converter: new IsListNullOrEmptyConverter()));
            emptyLabel.Padding = new Thickness(20);
            emptyLabel.Text = Locales.generic_empty_list;
            emptyLabel.VerticalOptions = LayoutOptions.FillAndExpand;
            emptyLabel.VerticalTextAlignment = TextAlignment.Start;
            emptyLabel.HorizontalTextAlignment = TextAlignment.Center;
            emptyLabel.Style = (Style)Application.Current.Resources["emptyLabelStyle"];
            emptyLabel.SetBinding(Label.FontSizeProperty, "mainFontSize");
            rootLayout.Children.Add(emptyLabel);

            var errorsList = new CollectionView();
            errorsList.SetBinding(ItemsView.ItemsSourceProperty, "list");
            errorsList.VerticalOptions = LayoutOptions.FillAndExpand;
            errorsList.HorizontalOptions = LayoutOptions.FillAndExpand;
            errorsList.Margin = new Thickness(0);
            var templateLoader = new ItemTemplateLoader { root = this };
            var itemTemplate = new DataTemplate(templateLoader.LoadDataTemplate);
            templateLoader.parentValues = new object[] { itemTemplate, errorsList, rootLayout, this };
            errorsList.ItemTemplate = itemTemplate;
            rootLayout.Children.Add(errorsList);

            Content = rootLayout;
        }
    }
}
