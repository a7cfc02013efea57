/*
 * Builds the page's title bar, tappable icon, bound picker and templated list in code.
 */
using System.Collections.Generic;
using teacher.module.Views;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace teacher.Views
{
    public partial class ExamErrorsPage : BaseContentPage
    {
        /// <summary>
        /// An existing name scope is reused, so registering the frame adds to names already there.
        /// </summary>
        private void InitializeComponent()
        {
            object FindResource(string key) =>
                Resources != null && Resources.TryGetValue(key, out var value) ? value : Application.Current.Resources[key];

            var titleBar = new StackLayout();
            var titleTextLayout = new StackLayout();
            var titleLabel = new Label();
            var titleIconLayout = new StackLayout();
            var titleImage = new Image();
            var titleImageTap = new TapGestureRecognizer();
            var content = new StackLayout();
            var pickerFrame = new Frame();
            var picker = new Picker();
            var errorList = new CollectionView();
            var itemTemplate = new DataTemplate();

            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName(StringTable.Get(54378), pickerFrame);
            if (pickerFrame.StyleId == null)
            {
                pickerFrame.StyleId = StringTable.Get(54378);
            }
            PickerFrame = pickerFrame;

            Title = StringTable.Get(55388);
            Style = (Style)FindResource(StringTable.Get(3972));

            titleBar.Spacing = 10d;
            titleBar.Margin = new Thickness(0d);
            titleBar.Padding = (Thickness)FindResource(StringTable.Get(11792));
            titleBar.Orientation = StackOrientation.Horizontal;
            titleBar.HorizontalOptions = LayoutOptions.FillAndExpand;
            titleBar.VerticalOptions = LayoutOptions.CenterAndExpand;

            titleTextLayout.Spacing = 10d;
            titleTextLayout.Margin = new Thickness(0d);
            titleTextLayout.Padding = new Thickness(0d, 0d, 10d, 0d);
            titleTextLayout.Orientation = StackOrientation.Horizontal;
            titleTextLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            titleTextLayout.VerticalOptions = LayoutOptions.CenterAndExpand;

            titleLabel.SetBinding(Label.TextProperty, StringTable.Get(11702));
            titleLabel.FontSize = (double)new FontSizeConverter().ConvertFromInvariantString(StringTable.Get(1310));
            titleLabel.Style = (Style)FindResource(StringTable.Get(4662));
            titleLabel.VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString(StringTable.Get(1318));
            titleLabel.HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString(StringTable.Get(1318));
            titleLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            titleLabel.VerticalOptions = LayoutOptions.Center;
            titleLabel.MaxLines = 2;
            titleLabel.LineBreakMode = LineBreakMode.TailTruncation;
            titleTextLayout.Children.Add(titleLabel);
            titleBar.Children.Add(titleTextLayout);

            titleIconLayout.Orientation = StackOrientation.Horizontal;
            titleIconLayout.VerticalOptions = LayoutOptions.Center;
            titleIconLayout.HorizontalOptions = LayoutOptions.End;
            titleIconLayout.Spacing = 10d;
            titleIconLayout.Margin = new Thickness(0d);
            titleIconLayout.Padding = new Thickness(0d);

            titleImage.Source = (ImageSource)new ImageResourceExtension { Source = StringTable.Get(11832) }.ProvideValue(null);
            titleImage.SetValue(TouchEffect.PressedScaleProperty, 0.9);
            titleImage.SetDynamicResource(VisualElement.WidthRequestProperty, StringTable.Get(11912));
            titleImage.SetDynamicResource(VisualElement.HeightRequestProperty, StringTable.Get(11912));
            titleImageTap.Tapped += OnTitleImageTapped;
            titleImage.GestureRecognizers.Add(titleImageTap);
            titleIconLayout.Children.Add(titleImage);
            titleBar.Children.Add(titleIconLayout);
            NavigationPage.SetTitleView(this, titleBar);

            content.VerticalOptions = LayoutOptions.FillAndExpand;

            pickerFrame.Style = (Style)FindResource(StringTable.Get(1044));
            var frameMargin = new OnPlatform<Thickness>();
            frameMargin.Platforms.Add(new On { Platform = new List<string> { StringTable.Get(2000) }, Value = StringTable.Get(45440) });
            frameMargin.Platforms.Add(new On { Platform = new List<string> { StringTable.Get(8102) }, Value = StringTable.Get(54732) });
            pickerFrame.Margin = frameMargin;
            var framePadding = new OnPlatform<Thickness>();
            framePadding.Platforms.Add(new On { Platform = new List<string> { StringTable.Get(2000) }, Value = StringTable.Get(45440) });
            framePadding.Platforms.Add(new On { Platform = new List<string> { StringTable.Get(8102) }, Value = StringTable.Get(54664) });
            pickerFrame.Padding = framePadding;

            picker.FontAttributes = (FontAttributes)new FontAttributesConverter().ConvertFromInvariantString(StringTable.Get(46066));
            picker.Title = StringTable.Get(54686);
            picker.Style = (Style)FindResource(StringTable.Get(54702));
            picker.SetBinding(Picker.ItemsSourceProperty, StringTable.Get(53876));
            picker.ItemDisplayBinding = new Binding(StringTable.Get(9430));
            picker.Margin = new Thickness(10d, 10d, 10d, 0d);
            picker.SelectedIndexChanged += OnPickerSelectedIndexChanged;
            picker.SetBinding(Picker.FontSizeProperty, StringTable.Get(4274));
            var pickerMargin = new OnPlatform<Thickness>();
            pickerMargin.Platforms.Add(new On { Platform = new List<string> { StringTable.Get(2000) }, Value = StringTable.Get(54732) });
            pickerMargin.Platforms.Add(new On { Platform = new List<string> { StringTable.Get(8102) }, Value = StringTable.Get(45440) });
            picker.Margin = pickerMargin;
            pickerFrame.Content = picker;
            content.Children.Add(pickerFrame);

            errorList.SetBinding(ItemsView.ItemsSourceProperty, StringTable.Get(45850));
            errorList.VerticalOptions = LayoutOptions.FillAndExpand;
            errorList.HorizontalOptions = LayoutOptions.FillAndExpand;
            errorList.Margin = new Thickness(0d, 0d, 0d, 10d);
            var itemTemplateLoader = new ItemTemplateLoader
            {
                parentValues = new object[] { itemTemplate, errorList, content, this },
                root = this
            };
            ((IDataTemplate)itemTemplate).LoadTemplate = itemTemplateLoader.LoadDataTemplate;
            errorList.ItemTemplate = itemTemplate;
            content.Children.Add(errorList);

            Content = content;
        }
    }
}
