/*
 * Builds, in code, the row template for the page's list of themes. Each item becomes a padded card
 * holding an icon, a centered title, one of two corner markers, a text line and a thin progress
 * bar. Every changing value comes from bindings to property paths on the row's item, named by the
 * path constants. Look and size come from style keys resolved by FindStyle, and images are made by
 * LoadImage. CreateThemeTemplate ties these together, and each card sends its taps to the page's
 * MenuItem_Tapped handler.
 */
using System;
using System.Collections.Generic;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using CommunityToolkit.Maui.Converters;
using Teacher.module.extensions;
using Teacher.module.viewModels;
using Teacher.module.services;
using Teacher.module.views;

namespace Teacher.Views
{
    public partial class ThemesPage : BaseContentPage
    {
        /// <summary>
        /// Binding paths are resolved against each row's item. The two dotted font-size paths need
        /// the item to expose a themesPage member, and a size change shows only if that object
        /// raises change notification.
        /// </summary>
        private const string OffsetPath = "trX";
        private const string TitlePath = "title";
        private const string TitleFontSizePath = "themesPage.mainFontSize";
        /// <summary>
        /// finished drives four IsVisible bindings, two of them through InvertedBoolConverter, so
        /// it is read as a bool.
        /// </summary>
        private const string StateFlagPath = "finished";
        private const string DescriptionPath = "progress";
        private const string DescriptionFontSizePath = "themesPage.secondaryFontSize";
        private const string DescriptionColorPath = "progressColor";
        /// <summary>
        /// success and errors feed the two separately styled spans of the count label, with the
        /// separators below placed around them.
        /// </summary>
        private const string DoneCountPath = "success";
        private const string TotalCountPath = "errors";
        private const string ProgressPath = "progressValue";

        /// <summary>
        /// FindStyle looks up these keys once per row and assigns the Style object directly.
        /// Replacing one of these resources later does not restyle rows already built; only
        /// IconSizeKey is applied as a dynamic resource and follows changes.
        /// </summary>
        private const string FrameStyleKey = "ThemeFrameStyle";
        private const string IconSizeKey = "ThemeIconSize";
        private const string IconStyleKey = "ThemeIconStyle";
        private const string TitleStyleKey = "ThemeTitleStyle";
        private const string DoneCountStyleKey = "ThemeDoneCountStyle";
        private const string TotalCountStyleKey = "ThemeTotalCountStyle";
        private const string ProgressStyleKey = "ThemeProgressStyle";

        private const string IconSource = "theme_icon.png";
        private const string ClosedMarkerSource = "theme_marker_closed.png";
        private const string OpenMarkerSource = "theme_marker_open.png";

        /// <summary>
        /// The three separators are literal spans placed after the progress text, after the success
        /// count and after the errors count, in that order.
        /// </summary>
        private const string FirstSeparator = " ";
        private const string SecondSeparator = " / ";
        private const string ThirdSeparator = "";

        /// <summary>
        /// Used for both horizontal and vertical text alignment on the title and on both text
        /// labels.
        /// </summary>
        private const TextAlignment ItemTextAlignment = TextAlignment.Center;

        /// <summary>
        /// Both platform paddings are zero. The OnPlatform built for each row picks one of them for
        /// the running platform, and any other platform gets the OnPlatform default.
        /// </summary>
        private static readonly Thickness IosContentPadding = new Thickness(0);
        private static readonly Thickness AndroidContentPadding = new Thickness(0);

        private DataTemplate CreateThemeTemplate()
        {
            // Each row is built on demand by the list; every handler and binding below is attached
            // per row, so all rows share MenuItem_Tapped and rely on its sender to tell them apart.
            return new DataTemplate(() =>
            {
                // Outer row layout with 10 units of horizontal and 5 of vertical padding around
                // the card.
                var root = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(10, 5),
                    Margin = new Thickness(0),
                    Spacing = 0
                };

                var frame = new Frame();
                // The frame is shifted sideways by the item's trX, so the card moves while the
                // row's outer layout keeps its place.
                frame.SetBinding(VisualElement.TranslationXProperty, OffsetPath);
                frame.Style = FindStyle(FrameStyleKey);
                // The card stays at least 40 units tall even when its text lines are short.
                frame.MinimumHeightRequest = 40;
                frame.Padding = new Thickness(5);
                frame.Margin = new Thickness(0);
                // The gesture sits on the frame, so only taps on the card itself reach the
                // handler, not taps on the row's outer padding.
                var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                tap.Tapped += MenuItem_Tapped;
                frame.GestureRecognizers.Add(tap);

                var content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0),
                    Spacing = 0
                };
                // The OnPlatform object converts to a Thickness when it is assigned, so the
                // padding is fixed for the running platform when the row is created.
                var platformPadding = new OnPlatform<Thickness>();
                platformPadding.Platforms.Add(new On { Platform = new List<string> { Device.iOS }, Value = IosContentPadding });
                platformPadding.Platforms.Add(new On { Platform = new List<string> { Device.Android }, Value = AndroidContentPadding });
                content.Padding = platformPadding;

                var header = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(0),
                    Spacing = 10,
                    Margin = new Thickness(0),
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                var icon = new Image();
                // Width and height follow the ThemeIconSize resource by dynamic lookup, so
                // changing that resource resizes icons in rows already on screen.
                icon.SetDynamicResource(VisualElement.WidthRequestProperty, IconSizeKey);
                icon.SetDynamicResource(VisualElement.HeightRequestProperty, IconSizeKey);
                icon.Style = FindStyle(IconStyleKey);
                icon.Source = LoadImage(IconSource);
                // A negative left margin of 2 pulls the icon slightly into the card's padding of
                // 5.
                icon.Margin = new Thickness(-2, 0, 0, 0);
                icon.Opacity = 0.7;
                icon.VerticalOptions = LayoutOptions.Start;
                header.Children.Add(icon);

                var titleColumn = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Padding = new Thickness(0),
                    Spacing = 0,
                    Margin = new Thickness(0),
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                var titleRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                var title = new Label { HorizontalTextAlignment = ItemTextAlignment };
                title.SetBinding(Label.TextProperty, TitlePath);
                title.HorizontalOptions = LayoutOptions.FillAndExpand;
                title.Style = FindStyle(TitleStyleKey);
                title.VerticalTextAlignment = ItemTextAlignment;
                // Font size is bound rather than styled, so the bound value takes precedence over
                // any FontSize the title style sets.
                title.SetBinding(Label.FontSizeProperty, TitleFontSizePath);
                title.Padding = new Thickness(0);
                // The negative top margin lifts the title 4 units toward the top edge, where the
                // icon is anchored.
                title.Margin = new Thickness(0, -4, 0, 0);
                titleRow.Children.Add(title);

                var closedMarker = new Image { Style = FindStyle(IconStyleKey) };
                // The closed marker and the count label both show only when finished is false, while
                // the open marker and the plain description show only when it is true, so each row
                // shows exactly one marker and one text line.
                closedMarker.SetBinding(VisualElement.IsVisibleProperty, new Binding(StateFlagPath, converter: new InvertedBoolConverter()));
                closedMarker.Margin = new Thickness(0, 0, 1, 0);
                // The closed marker reuses the icon style and is turned half a turn. Both markers
                // are 16 by 16 at 0.25 opacity and pushed to the end of the title row.
                closedMarker.Rotation = 180;
                closedMarker.Source = LoadImage(ClosedMarkerSource);
                closedMarker.HeightRequest = 16;
                closedMarker.WidthRequest = 16;
                closedMarker.Opacity = 0.25;
                closedMarker.HorizontalOptions = LayoutOptions.End;
                closedMarker.VerticalOptions = LayoutOptions.Start;
                titleRow.Children.Add(closedMarker);

                var openMarker = new Image { Style = FindStyle(IconStyleKey) };
                openMarker.SetBinding(VisualElement.IsVisibleProperty, StateFlagPath);
                openMarker.Margin = new Thickness(0, 0, 1, 0);
                openMarker.Source = LoadImage(OpenMarkerSource);
                openMarker.HeightRequest = 16;
                openMarker.WidthRequest = 16;
                openMarker.Opacity = 0.25;
                openMarker.HorizontalOptions = LayoutOptions.End;
                openMarker.VerticalOptions = LayoutOptions.Start;
                titleRow.Children.Add(openMarker);

                titleColumn.Children.Add(titleRow);
                header.Children.Add(titleColumn);
                content.Children.Add(header);

                var countLabel = new Label();
                // When finished is false this label shows the progress followed by the solved and
                // error counts, for example "5/8 3 / 2" with progress "5/8", success 3 and errors 2.
                countLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(StateFlagPath, converter: new InvertedBoolConverter()));
                countLabel.SetBinding(Label.TextProperty, DescriptionPath);
                countLabel.SetBinding(Label.FontSizeProperty, DescriptionFontSizePath);
                countLabel.SetBinding(Label.TextColorProperty, DescriptionColorPath);
                countLabel.Padding = new Thickness(0);
                countLabel.Margin = new Thickness(0, 10, 0, 0);
                countLabel.VerticalTextAlignment = ItemTextAlignment;
                countLabel.VerticalOptions = LayoutOptions.FillAndExpand;
                countLabel.HorizontalTextAlignment = ItemTextAlignment;

                // The spans take the label's item as binding context, so the composed line updates
                // whenever progress, success or errors changes on that item.
                var counts = new FormattedString();
                var descriptionSpan = new Span();
                descriptionSpan.SetBinding(Span.TextProperty, DescriptionPath);
                counts.Spans.Add(descriptionSpan);
                counts.Spans.Add(new Span { Text = FirstSeparator });
                var doneSpan = new Span();
                doneSpan.SetBinding(Span.TextProperty, DoneCountPath);
                doneSpan.Style = FindStyle(DoneCountStyleKey);
                counts.Spans.Add(doneSpan);
                counts.Spans.Add(new Span { Text = SecondSeparator });
                var totalSpan = new Span();
                totalSpan.SetBinding(Span.TextProperty, TotalCountPath);
                totalSpan.Style = FindStyle(TotalCountStyleKey);
                counts.Spans.Add(totalSpan);
                counts.Spans.Add(new Span { Text = ThirdSeparator });
                countLabel.FormattedText = counts;
                content.Children.Add(countLabel);

                var descriptionLabel = new Label();
                descriptionLabel.SetBinding(VisualElement.IsVisibleProperty, StateFlagPath);
                descriptionLabel.SetBinding(Label.TextProperty, DescriptionPath);
                descriptionLabel.SetBinding(Label.FontSizeProperty, DescriptionFontSizePath);
                descriptionLabel.SetBinding(Label.TextColorProperty, DescriptionColorPath);
                // Unlike the count label, which uses a top margin of 10, this label gets its
                // 10-unit gap from top padding.
                descriptionLabel.Padding = new Thickness(0, 10, 0, 0);
                descriptionLabel.Margin = new Thickness(0);
                descriptionLabel.VerticalTextAlignment = ItemTextAlignment;
                descriptionLabel.VerticalOptions = LayoutOptions.FillAndExpand;
                descriptionLabel.HorizontalTextAlignment = ItemTextAlignment;
                content.Children.Add(descriptionLabel);

                var progress = new ProgressBar
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 5,
                    Margin = new Thickness(0, 3, 0, 0)
                };
                // ProgressBar keeps its value between 0 and 1, so progressValue acts as a
                // fraction. For example, 0.5 fills half the bar and 1.5 shows as full.
                progress.SetBinding(ProgressBar.ProgressProperty, ProgressPath);
                progress.Style = FindStyle(ProgressStyleKey);
                content.Children.Add(progress);

                frame.Content = content;
                root.Children.Add(frame);
                // Each call of the factory returns a new tree. The list then sets that tree's
                // binding context to the item, which every binding above reads.
                return root;
            });
        }

        /// <summary>
        /// Looks in the page's own resources first, then falls back to the application's. A key
        /// found in neither makes the application's indexer throw, and a value that is not a Style
        /// fails the cast.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Style)value;
            return (Style)Application.Current.Resources[key];
        }

        /// <summary>
        /// Turns an image name into an ImageSource by running ImageResourceExtension as a markup
        /// extension outside XAML, with no service provider, and casting what it returns.
        /// </summary>
        private static ImageSource LoadImage(string source)
        {
            return (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = source }).ProvideValue(null);
        }
    }
}
