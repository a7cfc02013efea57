/*
 * Builds, in code, the visual tree for one entry of the category selector and returns it for use
 * as a data template. Each call to LoadDataTemplate creates a new vertical stack with two parts.
 * The first is a "select category" row. The second is a tappable card with the item's name,
 * comment, price, extra info and progress. Almost all values come from bindings without an
 * explicit source, so they resolve against whatever binding context the host list gives each
 * returned tree. Styles are looked up through FindStyle and icons through LoadImage, and taps are
 * routed to handlers on root.
 */
using System.Collections.Generic;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.Views {

    public partial class CategorySelectorPage : teacher.module.Views.BaseContentPage {

        private sealed partial class CategoryItemTemplate {

            /// <summary>
            /// Creates a new, unshared tree on every call, so no element is reused between items.
            /// Children are added in the order they should be stacked, because StackLayout lays
            /// them out in insertion order.
            /// </summary>
            internal object LoadDataTemplate() {
                StackLayout templateRoot = new StackLayout();
                templateRoot.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
                templateRoot.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
                // Thickness(10, 5) means 10 on the left and right and 5 on the top and bottom.
                templateRoot.SetValue(Layout.PaddingProperty, new Thickness(10d, 5d));
                templateRoot.SetValue(View.MarginProperty, new Thickness(0d));
                templateRoot.SetValue(StackLayout.SpacingProperty, 0d);

                // Whether this whole upper section shows depends on the bound Category.ParentId
                // value; the card below is a sibling and is not affected by it.
                StackLayout parentCategoryLayout = new StackLayout();
                parentCategoryLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("Category.ParentId"));
                parentCategoryLayout.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
                parentCategoryLayout.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
                parentCategoryLayout.SetValue(Layout.PaddingProperty, new Thickness(0d));
                // Leaves 10 above and 40 below this section, separating it from the card.
                parentCategoryLayout.SetValue(View.MarginProperty, new Thickness(0d, 10d, 0d, 40d));
                parentCategoryLayout.SetValue(StackLayout.SpacingProperty, 0d);

                StackLayout childrenLayout = new StackLayout();
                // Visibility of the select row's container follows the bound Children.Count value.
                childrenLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("Children.Count"));
                childrenLayout.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
                childrenLayout.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
                childrenLayout.SetValue(StackLayout.SpacingProperty, 0d);
                childrenLayout.SetValue(View.MarginProperty, new Thickness(0d));
                childrenLayout.SetValue(Layout.PaddingProperty, new Thickness(0d));

                StackLayout selectCategoryLayout = new StackLayout();
                selectCategoryLayout.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
                selectCategoryLayout.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
                selectCategoryLayout.SetValue(StackLayout.SpacingProperty, 5d);
                selectCategoryLayout.SetValue(View.MarginProperty, new Thickness(0d));
                selectCategoryLayout.SetValue(Layout.PaddingProperty, new Thickness(30d, 0d));
                // With the toolkit's TouchEffect the row fades to 70% opacity while pressed,
                // giving touch feedback for the tap recognizer below.
                selectCategoryLayout.SetValue(TouchEffect.PressedOpacityProperty, 0.7);
                TapGestureRecognizer selectCategoryTap = new TapGestureRecognizer();
                // Each created tree subscribes its own recognizer to root's handler, so the
                // handler receives the tapped layout as sender and can read that element's binding
                // context.
                selectCategoryTap.Tapped += root.OnSelectCategoryTapped;
                selectCategoryLayout.GestureRecognizers.Add(selectCategoryTap);

                Label selectCategoryLabel = new Label();
                selectCategoryLabel.SetValue(Label.TextProperty, ".............");
                selectCategoryLabel.Style = FindStyle("LabelWhiteNormalStyle");
                selectCategoryLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
                selectCategoryLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
                // Font size is bound rather than fixed, so the item data controls the size of this
                // label.
                selectCategoryLabel.SetBinding(Label.FontSizeProperty, new Binding("SelectCategoryFontSize"));
                selectCategoryLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
                selectCategoryLabel.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
                selectCategoryLayout.Children.Add(selectCategoryLabel);

                Image selectCategoryIcon = new Image();
                // The chevron and the label sit side by side in the centred row, with 5 units of
                // spacing set above.
                selectCategoryIcon.Source = LoadImage("right_chevron");
                selectCategoryIcon.Style = FindStyle("ImageWhiteStyle");
                selectCategoryIcon.SetValue(VisualElement.WidthRequestProperty, 20d);
                selectCategoryIcon.SetValue(VisualElement.HeightRequestProperty, 20d);
                selectCategoryLayout.Children.Add(selectCategoryIcon);

                // Nesting is select row inside childrenLayout inside parentCategoryLayout, so
                // hiding either outer layout also hides the row.
                childrenLayout.Children.Add(selectCategoryLayout);
                parentCategoryLayout.Children.Add(childrenLayout);
                templateRoot.Children.Add(parentCategoryLayout);

                Frame categoryFrame = new Frame();
                // InvertedBoolConverter flips the bound flag, so the card is shown only while
                // ShowBackBtn is false.
                categoryFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowBackBtn", converter: new InvertedBoolConverter()));
                // TranslationX moves the card sideways after layout without changing how much
                // space it takes in the stack.
                categoryFrame.SetBinding(VisualElement.TranslationXProperty, new Binding("TranslationX"));
                categoryFrame.Style = FindStyle("CategoryFrameStyle");
                categoryFrame.SetValue(VisualElement.MinimumHeightRequestProperty, 40d);
                categoryFrame.SetValue(Layout.PaddingProperty, new Thickness(5d));
                categoryFrame.SetValue(View.MarginProperty, new Thickness(0d));
                // While pressed, the card shrinks to 99% of its size, a slight press effect.
                categoryFrame.SetValue(TouchEffect.PressedScaleProperty, 0.99);
                TapGestureRecognizer categoryTap = new TapGestureRecognizer();
                categoryTap.SetValue(TapGestureRecognizer.NumberOfTapsRequiredProperty, 1);
                categoryTap.Tapped += root.OnCategoryTapped;
                categoryFrame.GestureRecognizers.Add(categoryTap);

                StackLayout categoryContent = new StackLayout();
                categoryContent.SetValue(StackLayout.OrientationProperty, StackOrientation.Vertical);
                categoryContent.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
                categoryContent.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
                categoryContent.SetValue(View.MarginProperty, new Thickness(0d));
                categoryContent.SetValue(StackLayout.SpacingProperty, 0d);
                // The padding depends on the platform. Casting OnPlatform to Thickness picks the
                // entry for the running platform, so iOS gets 10 horizontal and 16 vertical, and
                // Android gets 10 horizontal and 22 vertical. Any other platform gets the
                // OnPlatform default, which is not set here.
                OnPlatform<Thickness> contentPadding = new OnPlatform<Thickness>();
                contentPadding.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = new Thickness(10d, 16d) });
                contentPadding.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = new Thickness(10d, 22d) });
                categoryContent.SetValue(Layout.PaddingProperty, (Thickness)contentPadding);

                StackLayout headerLayout = new StackLayout();
                headerLayout.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
                headerLayout.SetValue(Layout.PaddingProperty, new Thickness(0d));
                headerLayout.SetValue(StackLayout.SpacingProperty, 10d);
                headerLayout.SetValue(View.MarginProperty, new Thickness(0d));
                headerLayout.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);

                Image categoryIcon = new Image();
                // Width and height come from dynamic resources, so the icon is resized if those
                // resource keys are replaced at runtime.
                categoryIcon.SetDynamicResource(VisualElement.WidthRequestProperty, "DeviceWidth");
                categoryIcon.SetDynamicResource(VisualElement.HeightRequestProperty, "DeviceHeight");
                categoryIcon.Style = FindStyle("ImageGreyStyle");
                categoryIcon.Source = LoadImage("user");
                // A negative left margin of -2 shifts the icon slightly left of the header's edge.
                categoryIcon.SetValue(View.MarginProperty, new Thickness(-2d, 0d, 0d, 0d));
                categoryIcon.SetValue(VisualElement.OpacityProperty, 0.7);
                categoryIcon.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
                headerLayout.Children.Add(categoryIcon);

                StackLayout titleLayout = new StackLayout();
                titleLayout.SetValue(StackLayout.OrientationProperty, StackOrientation.Vertical);
                titleLayout.SetValue(Layout.PaddingProperty, new Thickness(0d));
                titleLayout.SetValue(StackLayout.SpacingProperty, 0d);
                titleLayout.SetValue(View.MarginProperty, new Thickness(0d));
                titleLayout.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);

                StackLayout titleRow = new StackLayout();
                titleRow.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
                titleRow.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
                titleRow.SetValue(Layout.PaddingProperty, new Thickness(0d));
                titleRow.SetValue(View.MarginProperty, new Thickness(0d));
                titleRow.SetValue(StackLayout.SpacingProperty, 0d);

                Label titleLabel = new Label();
                titleLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
                titleLabel.SetBinding(Label.TextProperty, new Binding("Item.Name"));
                titleLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
                titleLabel.Style = FindStyle("LabelCategoryInfoLanguageStyle");
                titleLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
                titleLabel.SetBinding(Label.FontSizeProperty, new Binding("TextFontSize"));
                titleLabel.SetValue(Label.PaddingProperty, new Thickness(0d));
                // The -4 top margin pulls the title up toward the top of the icon beside it.
                titleLabel.SetValue(View.MarginProperty, new Thickness(0d, -4d, 0d, 0d));
                titleRow.Children.Add(titleLabel);

                // This is the left chevron image rotated 180 degrees, so it points the other way.
                // It is shown when IsPremium is false, and the unrotated copy below is shown when
                // IsPremium is true. For a true or false value exactly one of the two is visible.
                Image rotatedChevron = new Image();
                rotatedChevron.Style = FindStyle("ImageWhiteStyle");
                rotatedChevron.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPremium", converter: new InvertedBoolConverter()));
                rotatedChevron.SetValue(View.MarginProperty, new Thickness(0d, 0d, 1d, 0d));
                rotatedChevron.SetValue(VisualElement.RotationProperty, 180d);
                rotatedChevron.Source = LoadImage("left_chevron");
                rotatedChevron.SetValue(VisualElement.HeightRequestProperty, 16d);
                rotatedChevron.SetValue(VisualElement.WidthRequestProperty, 16d);
                rotatedChevron.SetValue(VisualElement.OpacityProperty, 0.25);
                rotatedChevron.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
                rotatedChevron.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
                titleRow.Children.Add(rotatedChevron);

                Image chevron = new Image();
                chevron.Style = FindStyle("ImageWhiteStyle");
                chevron.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPremium"));
                chevron.SetValue(View.MarginProperty, new Thickness(0d, 0d, 1d, 0d));
                chevron.Source = LoadImage("left_chevron");
                chevron.SetValue(VisualElement.HeightRequestProperty, 16d);
                chevron.SetValue(VisualElement.WidthRequestProperty, 16d);
                chevron.SetValue(VisualElement.OpacityProperty, 0.25);
                chevron.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
                chevron.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
                titleRow.Children.Add(chevron);

                titleLayout.Children.Add(titleRow);

                Label commentLabel = new Label();
                commentLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
                commentLabel.SetBinding(Label.TextProperty, new Binding("Item.CategoryComment"));
                // The comment label is hidden when Item.CategoryComment is null or empty, so a
                // missing comment does not leave an empty gap in the title block.
                commentLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Item.CategoryComment", converter: new IsNotNullOrEmptyConverter()));
                commentLabel.Style = FindStyle("LabelGreyNormalStyle");
                commentLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
                commentLabel.SetBinding(Label.FontSizeProperty, new Binding("TextFontSize"));
                titleLayout.Children.Add(commentLabel);

                headerLayout.Children.Add(titleLayout);
                categoryContent.Children.Add(headerLayout);

                StackLayout infoLayout = new StackLayout();
                infoLayout.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
                infoLayout.SetValue(Layout.PaddingProperty, new Thickness(0d, 10d, 0d, 0d));
                infoLayout.SetValue(StackLayout.SpacingProperty, 10d);
                infoLayout.SetValue(View.MarginProperty, new Thickness(0d));
                infoLayout.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);

                Label priceLabel = new Label();
                // StartAndExpand on price and EndAndExpand on extra info push the two labels to
                // opposite ends of the row.
                priceLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.StartAndExpand);
                priceLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
                priceLabel.SetBinding(Label.TextProperty, new Binding("Item.Price"));
                priceLabel.Style = FindStyle("LabelCategoryPriceStyle");
                priceLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
                priceLabel.SetBinding(Label.FontSizeProperty, new Binding("ExtraInfoFontSize"));
                infoLayout.Children.Add(priceLabel);

                Label extraInfoLabel = new Label();
                extraInfoLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.EndAndExpand);
                extraInfoLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.End);
                extraInfoLabel.SetBinding(Label.TextProperty, new Binding("Item.ExtraInfo"));
                extraInfoLabel.Style = FindStyle("LabelCategoryPriceStyle");
                extraInfoLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
                extraInfoLabel.SetBinding(Label.FontSizeProperty, new Binding("ExtraInfoFontSize"));
                infoLayout.Children.Add(extraInfoLabel);

                categoryContent.Children.Add(infoLayout);

                // The bar fills the card's width under the info row. Its Progress follows
                // RecordProgress, and ProgressBar expects a fraction from 0 to 1.
                ProgressBar recordProgressBar = new ProgressBar();
                recordProgressBar.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
                recordProgressBar.SetValue(VisualElement.HeightRequestProperty, 5d);
                recordProgressBar.SetValue(View.MarginProperty, new Thickness(0d, 3d, 0d, 0d));
                recordProgressBar.SetBinding(ProgressBar.ProgressProperty, new Binding("RecordProgress"));
                recordProgressBar.Style = FindStyle("AppTintProgressBarStyle");
                categoryContent.Children.Add(recordProgressBar);

                // Setting ContentProperty through SetValue makes categoryContent the frame's
                // single child.
                categoryFrame.SetValue(ContentView.ContentProperty, categoryContent);
                templateRoot.Children.Add(categoryFrame);
                return templateRoot;
            }

            /// <summary>
            /// Looks up a resource by key and returns it as a Style. It checks each entry of
            /// parentValues in order, skipping any that are not VisualElements or have no
            /// resources, and returns on the first hit. Only if none has the key does it check the
            /// application resources, and it returns null if the key is nowhere. If the first match
            /// is not a Style, the as-cast yields null and the search does not continue to later
            /// sources. For example, a key held by both a page and the application resolves to the
            /// page's value.
            /// </summary>
            private Style FindStyle(string key) {
                object value;
                if (parentValues != null) {
                    foreach (object parent in parentValues) {
                        VisualElement element = parent as VisualElement;
                        if (element != null && element.Resources != null && element.Resources.TryGetValue(key, out value)) {
                            return value as Style;
                        }
                    }
                }
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value)) {
                    return value as Style;
                }
                return null;
            }

            /// <summary>
            /// Static, so it shares no state with the template. It passes the image name to
            /// ImageResourceExtension and calls ProvideValue with a null service provider. The
            /// result is cast to ImageSource, so a non-null result of another type throws
            /// InvalidCastException.
            /// </summary>
            private static ImageSource LoadImage(string source) {
                ImageResourceExtension extension = new ImageResourceExtension();
                extension.Source = source;
                return (ImageSource)((IMarkupExtension)extension).ProvideValue(null);
            }
        }
    }
}
