/*
 * Builds in code the view for one menu group: a container holding a thin separator, a horizontal
 * header with a bound title and a tappable icon, and a list whose rows come from
 * LoadMenuItemTemplate. Each call to LoadMenuGroupTemplate builds a fresh control tree, so every
 * group gets its own controls. FindStyle supplies each element's style, looking in the page's
 * resources before the application's.
 */
using System.ComponentModel;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Converters;
using teacher.module.ViewModels;
using teacher.Assets.Classes;
using teacher.DAL;
using teacher.UserControls;
using teacher.module.Views;
using teacher.Assets.Classes.Enums;

namespace teacher.Views 
{
    public partial class MenuPage : BaseContentPage, INotifyPropertyChanged
    {
        /// <summary>
        /// Returning object matches the Func&lt;object&gt; factory that DataTemplate accepts, as
        /// done for the item template below.
        /// </summary>
        private object LoadMenuGroupTemplate()
        {
            var groupLayout = new StackLayout
            {
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            // The binding sits on the outer layout, so hiding it hides the separator, header and
            // rows together.
            groupLayout.SetBinding(VisualElement.IsVisibleProperty, "");

            // A height of 1 draws this as a single thin rule above the header.
            var separator = new BoxView
            {
                HeightRequest = 1,
                Style = FindStyle("")
            };
            groupLayout.Children.Add(separator);

            var headerLayout = new StackLayout
            {
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Style = FindStyle("")
            };

            var titleLabel = new Label
            {
                Padding = new Thickness(10, 4, 10, 4),
                Style = FindStyle(""),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Both font size and text come from the binding context rather than fixed values.
            titleLabel.SetBinding(Label.FontSizeProperty, "");
            titleLabel.SetBinding(Label.TextProperty, "");
            headerLayout.Children.Add(titleLabel);

            var iconLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0),
                Padding = new Thickness(0, 0, 10, 0)
            };
            // The converter hides the icon area when the bound value is null or an empty string,
            // and its tap target goes with it.
            iconLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("", converter: new IsNotNullOrEmptyConverter()));

            // Attaching the recognizer to iconLayout rather than the image lets taps on its right
            // padding count too.
            var iconTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            iconTap.Tapped += OnHeaderIconTapped;
            iconLayout.GestureRecognizers.Add(iconTap);

            var icon = new Image
            {
                Style = FindStyle(""),
                Margin = new Thickness(0),
                Source = (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = "" }).ProvideValue(null),
                Opacity = 0.4,
                MinimumHeightRequest = 18,
                WidthRequest = 18,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            iconLayout.Children.Add(icon);

            headerLayout.Children.Add(iconLayout);
            groupLayout.Children.Add(headerLayout);

            var itemsLayout = new StackLayout
            {
                Style = FindStyle(""),
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                Padding = new Thickness(0),
                Margin = new Thickness(0)
            };
            // BindableLayout creates one child per item in the bound collection, each built by
            // LoadMenuItemTemplate, with no virtualization.
            itemsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "");
            BindableLayout.SetItemTemplate(itemsLayout, new DataTemplate(LoadMenuItemTemplate));
            groupLayout.Children.Add(itemsLayout);

            return groupLayout;
        }

        /// <summary>
        /// Page resources are checked first so they take precedence over application ones; a
        /// missing key or a non-Style value yields null, leaving the element with no explicit
        /// style.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value as Style;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }
    }
}
