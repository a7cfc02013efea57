/*
 * Builds in code the visual tree for one row of the errors list: a padded grid around a styled
 * frame whose vertical stack holds a header row, then the question text with or without an image.
 * Every binding reads a path from the row's inherited binding context. Styles come from
 * FindResource, which searches parentValues in order and then the application-wide resources. Taps
 * go back to the owning ErrorsPage through root, so both parentValues and root must be set before
 * LoadDataTemplate runs.
 */
using System;
using CommunityToolkit.Maui.Converters;
using Teacher.module.extensions;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Teacher.Views
{
    public partial class ErrorsPage : Teacher.module.views.BaseContentPage
    {
        private sealed partial class ItemTemplateLoader
        {
            /// <summary>
            /// Elements whose resource dictionaries FindResource searches, in array order; a null
            /// array makes the foreach throw NullReferenceException on the first style lookup.
            /// </summary>
            internal object[] parentValues;
            /// <summary>
            /// Page that receives the tap handlers; it is dereferenced when ItemTapped is
            /// subscribed, and again inside the remove lambda at tap time.
            /// </summary>
            internal ErrorsPage root;

            /// <summary>
            /// Creates a fresh tree on every call, so each row gets its own controls, bindings and
            /// gesture recognizers; the outer grid is returned as object.
            /// </summary>
            internal object LoadDataTemplate()
            {
                Grid container = new Grid();
                // Five units above and below each row add up to ten units between neighbouring
                // rows, since the grid itself has no margin.
                container.Padding = new Thickness(0.0, 5.0, 0.0, 5.0);
                container.Margin = new Thickness(0.0);
                container.ColumnSpacing = 0.0;
                container.RowSpacing = 0.0;

                Frame frame = new Frame();
                frame.Margin = new Thickness(10.0, 0.0, 10.0, 0.0);
                frame.Padding = new Thickness(10.0, 0.0, 10.0, 0.0);
                // The cast requires the resolved resource to be a Style; a resource of any other
                // type under this key throws InvalidCastException.
                frame.Style = (Style)FindResource("itemFrameStyle");

                StackLayout content = new StackLayout();
                content.VerticalOptions = LayoutOptions.Start;
                content.Spacing = 0.0;
                content.Margin = new Thickness(0.0);
                content.Padding = new Thickness(0.0);
                TapGestureRecognizer itemTap = new TapGestureRecognizer();
                itemTap.NumberOfTapsRequired = 1;
                // The handler is attached while the tree is built, so a null root fails here,
                // before any row is shown.
                itemTap.Tapped += root.ItemTapped;
                content.GestureRecognizers.Add(itemTap);

                Grid header = new Grid();
                header.ColumnSpacing = 0.0;
                header.RowSpacing = 0.0;
                header.Padding = new Thickness(0.0, 10.0, 0.0, 0.0);
                header.Margin = new Thickness(0.0);
                // The header splits into a fixed 80-unit title column and a star column that takes
                // the rest of the width for the errors text.
                header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80.0) });
                header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                Label titleLabel = new Label();
                Grid.SetColumn(titleLabel, 0);
                titleLabel.Margin = new Thickness(0.0);
                titleLabel.Padding = new Thickness(0.0);
                titleLabel.SetBinding(Label.TextProperty, new Binding("title"));
                titleLabel.HorizontalTextAlignment = TextAlignment.Center;
                // Font size is bound per row from _TitleFontSize rather than set in the style, so
                // rows can differ in size.
                titleLabel.SetBinding(Label.FontSizeProperty, new Binding("_TitleFontSize"));
                titleLabel.Style = (Style)FindResource("itemHeaderStyle");
                header.Children.Add(titleLabel);

                Label secondaryTitleLabel = new Label();
                Grid.SetColumn(secondaryTitleLabel, 1);
                secondaryTitleLabel.Margin = new Thickness(0.0);
                secondaryTitleLabel.Padding = new Thickness(0.0);
                // Shown only while hasRemoveButton is false; the subtitle layout below binds the same
                // flag without the converter, so exactly one of the two fills column 1 of the header.
                secondaryTitleLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("hasRemoveButton", converter: new InvertedBoolConverter()));
                secondaryTitleLabel.SetBinding(Label.TextProperty, new Binding("errors"));
                secondaryTitleLabel.HorizontalTextAlignment = TextAlignment.Start;
                secondaryTitleLabel.VerticalTextAlignment = TextAlignment.Start;
                secondaryTitleLabel.SetBinding(Label.FontSizeProperty, new Binding("_TitleFontSize"));
                secondaryTitleLabel.Style = (Style)FindResource("itemErrorsStyle");
                header.Children.Add(secondaryTitleLabel);

                StackLayout subTitleLayout = new StackLayout();
                // Visible only when hasRemoveButton is true, taking column 1 in place of the
                // secondary title; a tap removes the row from the list.
                subTitleLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("hasRemoveButton"));
                subTitleLayout.Orientation = StackOrientation.Horizontal;
                subTitleLayout.HorizontalOptions = LayoutOptions.End;
                Grid.SetColumn(subTitleLayout, 1);
                TapGestureRecognizer subTitleTap = new TapGestureRecognizer();
                subTitleTap.NumberOfTapsRequired = 1;
                // Sender is the tapped view, whose BindingContext is inherited from the row; the
                // cast requires that context to be an ErrorsPageListItem, and any other type
                // throws InvalidCastException.
                subTitleTap.Tapped += (sender, e) => root.RemoveFromList((ErrorsPageListItem)((BindableObject)sender).BindingContext);
                subTitleLayout.GestureRecognizers.Add(subTitleTap);

                Label subTitleLabel = new Label();
                subTitleLabel.Margin = new Thickness(0.0);
                subTitleLabel.Padding = new Thickness(0.0);
                subTitleLabel.SetBinding(Label.TextProperty, new Binding("errors"));
                subTitleLabel.HorizontalTextAlignment = TextAlignment.End;
                subTitleLabel.SetBinding(Label.FontSizeProperty, new Binding("_SubTitleFontSize"));
                subTitleLabel.Style = (Style)FindResource("itemErrorsStyle");
                subTitleLabel.VerticalTextAlignment = TextAlignment.Center;
                subTitleLayout.Children.Add(subTitleLabel);

                Image chevron = new Image();
                chevron.Style = (Style)FindResource("BlockArrowStyle");
                chevron.Margin = new Thickness(0.0);
                ImageResourceExtension chevronSource = new ImageResourceExtension();
                chevronSource.Source = "icon_next_chevron";
                // The chevron source is resolved once while the row is built, not through a
                // binding, so it does not change with the row's data.
                chevron.Source = (ImageSource)((IMarkupExtension)chevronSource).ProvideValue(null);
                chevron.Opacity = 0.5;
                chevron.HeightRequest = 20.0;
                chevron.WidthRequest = 20.0;
                chevron.HorizontalOptions = LayoutOptions.End;
                chevron.VerticalOptions = LayoutOptions.Start;
                subTitleLayout.Children.Add(chevron);

                header.Children.Add(subTitleLayout);
                content.Children.Add(header);

                Grid childrenGrid = new Grid();
                // Shown only when the question has an image; the label below uses the opposite
                // converter on the same path, so exactly one of the two is visible.
                childrenGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("dataItem.image", converter: new IsStringNotNullOrEmptyConverter()));
                childrenGrid.ColumnSpacing = 0.0;
                childrenGrid.RowSpacing = 0.0;
                childrenGrid.Padding = new Thickness(0.0, 2.0, 0.0, 10.0);
                childrenGrid.Margin = new Thickness(0.0);
                // A 100-unit image column leaves room around the 75-unit icon; the star column
                // gives the question text the remaining width.
                childrenGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100.0) });
                childrenGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                Image icon = new Image();
                icon.Aspect = Aspect.AspectFill;
                icon.HeightRequest = 75.0;
                icon.WidthRequest = 75.0;
                icon.VerticalOptions = LayoutOptions.FillAndExpand;
                Grid.SetColumn(icon, 0);
                // The picture comes from dataItem.getImage, while the grid's visibility tests
                // dataItem.image, so the two paths are read separately.
                icon.SetBinding(Image.SourceProperty, new Binding("dataItem.getImage"));
                childrenGrid.Children.Add(icon);

                Label childTitleLabel = new Label();
                childTitleLabel.Padding = new Thickness(10.0, 0.0, 10.0, 0.0);
                Grid.SetColumn(childTitleLabel, 1);
                childTitleLabel.VerticalOptions = LayoutOptions.Center;
                childTitleLabel.SetBinding(Label.TextProperty, new Binding("dataItem.question"));
                childTitleLabel.Style = (Style)FindResource("itemTextStyle");
                childTitleLabel.SetBinding(Label.FontSizeProperty, new Binding("_SubTitleFontSize"));
                childrenGrid.Children.Add(childTitleLabel);

                content.Children.Add(childrenGrid);

                Label emptyLabel = new Label();
                // Shown when the question has no image, so rows without one still get the question
                // text.
                emptyLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("dataItem.image", converter: new IsStringNullOrEmptyConverter()));
                emptyLabel.Padding = new Thickness(0.0, 0.0, 0.0, 10.0);
                Grid.SetColumn(emptyLabel, 1);
                emptyLabel.VerticalOptions = LayoutOptions.Center;
                emptyLabel.SetBinding(Label.TextProperty, new Binding("dataItem.question"));
                emptyLabel.Style = (Style)FindResource("itemTextStyle");
                emptyLabel.SetBinding(Label.FontSizeProperty, new Binding("_SubTitleFontSize"));
                // Added straight to the vertical stack after the image grid, so a row without an
                // image shows this label where the grid would have been.
                content.Children.Add(emptyLabel);

                frame.Content = content;
                container.Children.Add(frame);
                return container;
            }

            /// <summary>
            /// Returns the first match in array order, so an earlier element's dictionary overrides
            /// later ones and the application's. Entries that are not VisualElements, or have null
            /// Resources, are skipped. For example, with parentValues holding a plain object and
            /// then the page, only the page's dictionary is checked. If the page lacks the key, the
            /// lookup falls through to Application.Current.Resources, whose indexer throws
            /// KeyNotFoundException when the key is absent there too.
            /// </summary>
            private object FindResource(string key)
            {
                foreach (object parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out object value))
                    {
                        return value;
                    }
                }
                return Application.Current.Resources[key];
            }
        }
    }
}
