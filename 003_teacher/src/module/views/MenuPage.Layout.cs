/*
 * Builds the menu's visual tree in code: a tappable header with version and premium status, a
 * database switcher shown only with several databases, a service row for the license and
 * starter-pack offers, and a bound category list, all inside a vertical scroll view. Styles and
 * sizes come from StaticResource.
 */
using CommunityToolkit.Maui.Views;
using localization;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Storage;
using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.viewModels;
using app = Microsoft.Maui.Controls.Application;
using File = System.IO.File;
using Path = System.IO.Path;

namespace Teacher.module.views
{
    public partial class MenuPage : BaseContentView
    {
        private readonly SearchPage _searchPage;

        private MenuPage MenuPageInstance;
        private CustomLabel versionLabel;
        private Label dbVersion;
        private Label buyButton;

        private object StaticResource(string key)
        {
            // Page resources win over application resources; a key found in neither yields null.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (app.Current != null && app.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

        private static object MenuImage(string source)
        {
            return ((IMarkupExtension)new ImageResourceExtension { Source = source }).ProvideValue(null);
        }

        private void InitializeComponent()
        {
            MenuPageInstance = this;
            Style = (Style)StaticResource("Menu");
            SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.PrefersHomeIndicatorAutoHiddenProperty, true);

            // Header
            var androidSpacer = new Grid
            {
                MinimumHeightRequest = 20,
                HorizontalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(androidSpacer, 0);
            androidSpacer.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("isAndroid", converter: (IValueConverter)StaticResource("InvertedBoolConverter")));

            versionLabel = new CustomLabel
            {
                Padding = new Thickness(18, 10, 18, 0),
                Style = (Style)StaticResource("MenuAppNameLabel"),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                autoSize = true,
                MinFontSize = 12,
                MaxFontSize = 18,
                MaxLines = 1,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.End
            };
            Grid.SetRow(versionLabel, 1);
            versionLabel.SetBinding(Label.FontSizeProperty, new Binding("macroFontSize"));

            var premiumStatusLabel = new Label
            {
                Style = (Style)StaticResource("MenuAppNameLabel"),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Fill,
                VerticalTextAlignment = TextAlignment.End
            };
            premiumStatusLabel.SetBinding(Label.FontSizeProperty, new Binding("microFontSize"));
            premiumStatusLabel.SetBinding(Label.TextProperty, new Binding("premiumStatus"));

            var premiumStatusGrid = new Grid
            {
                Padding = new Thickness(18, 0, 18, 4),
                HorizontalOptions = LayoutOptions.Fill,
                RowDefinitions = { new RowDefinition(GridLength.Auto) }
            };
            Grid.SetRow(premiumStatusGrid, 2);
            premiumStatusGrid.Children.Add(premiumStatusLabel);

            var headerBottomGrid = new Grid
            {
                Padding = new Thickness(18, 0, 18, 8),
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetRow(headerBottomGrid, 3);

            var headerButton = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.End,
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)
                },
                AutomationId = "buttonHome"
            };
            Grid.SetRow(headerButton, 0);
            var headerTap = new AnimatedTapBehavior { PressedOpacity = 0.9 };
            headerTap.Tapped += HandleOpenLanding;
            headerButton.Behaviors.Add(headerTap);
            headerButton.Children.Add(androidSpacer);
            headerButton.Children.Add(versionLabel);
            headerButton.Children.Add(premiumStatusGrid);
            headerButton.Children.Add(headerBottomGrid);

            var headerGrid = new Grid
            {
                Style = (Style)StaticResource("PrimaryColorGrid"),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.End,
                RowDefinitions = { new RowDefinition(GridLength.Auto) },
                Padding = DeviceInfo.Platform == DevicePlatform.Android
                    ? new Thickness(0, 10, 0, 0)
                    : new Thickness(0)
            };
            Grid.SetRow(headerGrid, 0);
            headerGrid.Children.Add(headerButton);

            // Database
            var databaseIcon = new Image
            {
                Margin = new Thickness(10, 0, 0, 0),
                Style = (Style)StaticResource("MenuIconImage"),
                WidthRequest = (double)StaticResource("MenuIconsSize"),
                MinimumHeightRequest = (double)StaticResource("MenuIconsSize"),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(databaseIcon, 0);
            databaseIcon.SetValue(Image.SourceProperty, MenuImage("menu_database.png"));

            var changeDbLabel = new Label
            {
                Style = (Style)StaticResource("MainTextLabel"),
                Text = Locales.db_change_db,
                VerticalTextAlignment = TextAlignment.Center
            };
            changeDbLabel.SetBinding(Label.FontSizeProperty, new Binding("mainFontSize"));

            var changeDbGrid = new Grid
            {
                Padding = new Thickness(15, 8, 10, 0),
                HorizontalOptions = LayoutOptions.Fill,
                RowDefinitions = { new RowDefinition(GridLength.Auto) }
            };
            Grid.SetRow(changeDbGrid, 0);
            changeDbGrid.Children.Add(changeDbLabel);

            dbVersion = new Label
            {
                Style = (Style)StaticResource("GreyLabel"),
                Text = "По-умолчанию",
                VerticalTextAlignment = TextAlignment.Center
            };
            dbVersion.SetBinding(Label.FontSizeProperty, new Binding("secondaryFontSize"));

            var dbVersionGrid = new Grid
            {
                Padding = new Thickness(15, 0, 10, 8),
                HorizontalOptions = LayoutOptions.Fill,
                RowDefinitions = { new RowDefinition(GridLength.Auto) }
            };
            Grid.SetRow(dbVersionGrid, 1);
            dbVersionGrid.Children.Add(dbVersion);

            var databaseTextGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)
                }
            };
            Grid.SetColumn(databaseTextGrid, 1);
            var databaseTap = new AnimatedTapBehavior { PressedOpacity = 0.8 };
            databaseTap.Tapped += ChangeDbClick;
            databaseTextGrid.Behaviors.Add(databaseTap);
            databaseTextGrid.Children.Add(changeDbGrid);
            databaseTextGrid.Children.Add(dbVersionGrid);

            var databaseGrid = new Grid
            {
                Style = (Style)StaticResource("WindowColorGrid"),
                ColumnSpacing = 0,
                RowSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star)
                }
            };
            Grid.SetRow(databaseGrid, 1);
            databaseGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("hasMore1Database"));
            databaseGrid.Children.Add(databaseIcon);
            databaseGrid.Children.Add(databaseTextGrid);

            // Service
            var topDelimiter = new BoxView
            {
                Style = (Style)StaticResource("DelimiterBoxView")
            };
            Grid.SetRow(topDelimiter, 0);

            var serviceLabel = new Label
            {
                Style = (Style)StaticResource("MainTextLabel"),
                Text = "Сервис",
                HorizontalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Start
            };
            serviceLabel.SetBinding(Label.FontSizeProperty, new Binding("mainFontSize"));

            var serviceTitleGrid = new Grid
            {
                Margin = new Thickness(10, 4, 10, 4),
                HorizontalOptions = LayoutOptions.Fill,
                RowDefinitions = { new RowDefinition(GridLength.Auto) }
            };
            Grid.SetRow(serviceTitleGrid, 1);
            serviceTitleGrid.Children.Add(serviceLabel);

            var starterPackDelimiter = new BoxView();
            Grid.SetRow(starterPackDelimiter, 2);
            starterPackDelimiter.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("starterPackCounter", converter: (IValueConverter)StaticResource("IsNotNullOrEmptyConverter")));
            starterPackDelimiter.Style = (Style)StaticResource("DelimiterBoxView");

            var licenseIcon = new Image
            {
                Margin = new Thickness(10, 0, 0, 0),
                Style = (Style)StaticResource("MenuIconImage"),
                WidthRequest = (double)StaticResource("MenuIconsSize"),
                HeightRequest = (double)StaticResource("MenuIconsSize"),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(licenseIcon, 0);
            licenseIcon.SetValue(Image.SourceProperty, MenuImage("menu_key.png"));

            buyButton = new Label
            {
                Style = (Style)StaticResource("MainTextLabel"),
                Text = "Отключить рекламу",
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            buyButton.SetBinding(Label.FontSizeProperty, new Binding("mainFontSize"));

            var buyButtonGrid = new Grid
            {
                Padding = new Thickness(10, 8, 0, 8),
                HorizontalOptions = LayoutOptions.Fill,
                RowDefinitions = { new RowDefinition(GridLength.Auto) }
            };
            Grid.SetColumn(buyButtonGrid, 1);
            buyButtonGrid.Children.Add(buyButton);

            var licenseGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                RowDefinitions = { new RowDefinition(GridLength.Auto) },
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star)
                }
            };
            Grid.SetColumn(licenseGrid, 0);
            var licenseTap = new AnimatedTapBehavior { PressedOpacity = 0.8 };
            licenseTap.Tapped += ActivateLicense;
            licenseGrid.Behaviors.Add(licenseTap);
            licenseGrid.Children.Add(licenseIcon);
            licenseGrid.Children.Add(buyButtonGrid);

            var starterPackTitle = new CustomLabel
            {
                Style = (Style)StaticResource("ButtonTextLabel"),
                FontAttributes = FontAttributes.Bold,
                FontSize = 15,
                VerticalOptions = LayoutOptions.End,
                autoSize = true,
                MinFontSize = 12,
                MaxFontSize = 16,
                MaxLines = 1,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(starterPackTitle, 0);
            starterPackTitle.SetBinding(Label.TextProperty, new Binding("starterPackString"));

            var starterPackCounterLabel = new Label
            {
                Style = (Style)StaticResource("ButtonTextLabel"),
                FontAttributes = FontAttributes.Italic,
                FontSize = 12,
                MinimumWidthRequest = 60,
                VerticalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Start,
                TextColor = (Color)StaticResource("Red")
            };
            Grid.SetRow(starterPackCounterLabel, 1);
            starterPackCounterLabel.SetBinding(Label.TextProperty, new Binding("starterPackCounter"));

            var starterPackTextGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)
                }
            };
            starterPackTextGrid.Children.Add(starterPackTitle);
            starterPackTextGrid.Children.Add(starterPackCounterLabel);

            var starterPackSaleGrid = new Grid
            {
                Padding = new Thickness(20, 0, 8, 2),
                Style = (Style)StaticResource("MenuSaleColorGrid"),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Fill,
                RowDefinitions = { new RowDefinition(GridLength.Star) }
            };
            starterPackSaleGrid.Children.Add(starterPackTextGrid);

            var starterPackInnerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Fill,
                RowDefinitions = { new RowDefinition(GridLength.Star) }
            };
            starterPackInnerGrid.Children.Add(starterPackSaleGrid);

            var starterPackGrid = new Grid();
            Grid.SetColumn(starterPackGrid, 1);
            starterPackGrid.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("starterPackCounter", converter: (IValueConverter)StaticResource("IsNotNullOrEmptyConverter")));
            starterPackGrid.Style = (Style)StaticResource("WindowColorGrid");
            starterPackGrid.HorizontalOptions = LayoutOptions.End;
            starterPackGrid.VerticalOptions = LayoutOptions.Fill;
            starterPackGrid.RowDefinitions.Add(new RowDefinition(GridLength.Star));
            var starterPackTap = new AnimatedTapBehavior { PressedOpacity = 0.8 };
            starterPackTap.Tapped += ActivateLicense;
            starterPackGrid.Behaviors.Add(starterPackTap);
            starterPackGrid.Children.Add(starterPackInnerGrid);

            var serviceRowGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)
                },
                RowDefinitions = { new RowDefinition(GridLength.Auto) }
            };
            serviceRowGrid.Children.Add(licenseGrid);
            serviceRowGrid.Children.Add(starterPackGrid);

            var serviceRowContainer = new Grid
            {
                Style = (Style)StaticResource("WindowColorGrid"),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                RowDefinitions = { new RowDefinition(GridLength.Auto) }
            };
            Grid.SetRow(serviceRowContainer, 3);
            serviceRowContainer.Children.Add(serviceRowGrid);

            var serviceGrid = new Grid
            {
                Style = (Style)StaticResource("WindowBackgroundColorGrid"),
                HorizontalOptions = LayoutOptions.Fill,
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)
                }
            };
            Grid.SetRow(serviceGrid, 2);
            serviceGrid.Children.Add(topDelimiter);
            serviceGrid.Children.Add(serviceTitleGrid);
            serviceGrid.Children.Add(starterPackDelimiter);
            serviceGrid.Children.Add(serviceRowContainer);

            // Categories
            var categoryList = new VerticalStackLayout
            {
                HorizontalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(categoryList, 3);
            categoryList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("categoryItems"));
            BindableLayout.SetItemTemplate(categoryList, new DataTemplate(LoadCategoryItemTemplate));

            var mainGrid = new Grid
            {
                Style = (Style)StaticResource("WindowBackgroundColorGrid"),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)
                }
            };
            mainGrid.Children.Add(headerGrid);
            mainGrid.Children.Add(databaseGrid);
            mainGrid.Children.Add(serviceGrid);
            mainGrid.Children.Add(categoryList);

            var rootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill
            };
            rootGrid.Children.Add(mainGrid);

            Content = new ScrollView
            {
                Orientation = ScrollOrientation.Vertical,
                VerticalScrollBarVisibility = ScrollBarVisibility.Always,
                Content = rootGrid
            };
        }
    }
}
