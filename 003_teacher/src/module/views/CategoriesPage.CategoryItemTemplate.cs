/*
 * Builds in code the view tree for one row of the page's category list, with nearly every value
 * coming from bindings on the row's binding context. LoadDataTemplate is the entry point: it
 * stacks two group-caption blocks above one category card, and each helper method returns one
 * nested piece of that tree. Caption content is bound to isGroupCaption directly, while the card
 * is bound to the same flag through InvertedBoolConverter. Styles and sizes come from Resource,
 * which checks the page's dictionary before the application's. Taps on a card go to the page's
 * ItemTapped handler.
 */
namespace Teacher.module.views;

using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

using models;
using viewModels;
using localization;
using Microsoft.Maui.Controls;
using System;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;

using extensions;

public partial class CategoriesPage: BaseContentPage, INavigationHandler
{

        /// <summary>
        /// Settable callback that takes a CategorySelectorPageItem; it starts out null, so any
        /// caller must check it before invoking it.
        /// </summary>
        public Action<CategorySelectorPageItem>? PerformOnItemTap { get; set; }
        
        public CategoriesPage()
        {
                InitializeComponent();
        }


        /// <summary>
        /// Because this class is nested, it can attach the page's ItemTapped handler and read the
        /// page's Resources through the stored root, whatever their access level.
        /// </summary>
        private sealed class CategoryItemTemplate
        {
                private readonly CategoriesPage root;

                /// <summary>
                /// root must not be null, since Resource and CreateCategoryBorder both dereference
                /// it.
                /// </summary>
                internal CategoryItemTemplate(CategoriesPage root) => this.root = root;

                /// <summary>
                /// Every call returns a new tree, so no view instance is shared between rows; the
                /// order of the Add calls sets the vertical order of upper caption, lower caption,
                /// then card.
                /// </summary>
                internal object LoadDataTemplate()
                {
                        var itemLayout = new VerticalStackLayout
                        {
                                HorizontalOptions = LayoutOptions.Fill,
                                VerticalOptions = LayoutOptions.Fill
                        };
                        // Both captions come from the same method and differ only in top margin
                        // (30 versus 0) and in the isFirst converter. For example, with isFirst
                        // true, this block's visibility is whatever InvertedBoolConverter returns
                        // for true, while the next block, bound to the raw value, is visible.
                        itemLayout.Children.Add(CreateGroupCaption(new Thickness(0, 30, 0, 5), Resource("InvertedBoolConverter") as IValueConverter));
                        itemLayout.Children.Add(CreateGroupCaption(new Thickness(0, 0, 0, 5), null));
                        itemLayout.Children.Add(CreateCategoryBorder());
                        return itemLayout;
                }

                /// <summary>
                /// A null isFirstConverter makes the outer container bind isFirst unchanged.
                /// </summary>
                private View CreateGroupCaption(Thickness margin, IValueConverter? isFirstConverter)
                {
                        var container = new VerticalStackLayout { HorizontalOptions = LayoutOptions.Fill };
                        // The outer container gates the whole caption on isFirst, and the inner
                        // layout also requires isGroupCaption, so the text shows only when both
                        // are visible.
                        container.SetBinding(VisualElement.IsVisibleProperty, new Binding("isFirst", converter: isFirstConverter));

                        var caption = new VerticalStackLayout
                        {
                                Margin = margin,
                                Padding = new Thickness(10),
                                Style = Resource("CategoryTitleVerticalStackLayout") as Style,
                                HorizontalOptions = LayoutOptions.Fill
                        };
                        caption.SetBinding(VisualElement.IsVisibleProperty, new Binding("isGroupCaption"));

                        // The heading text is a fixed localized string set once at creation; per
                        // row, only the label below it changes, through its title binding.
                        var groupLabel = new Label
                        {
                                Style = Resource("SecondaryTextLabel") as Style,
                                FontAttributes = FontAttributes.Bold,
                                Text = Locales.category_filter_group,
                                HorizontalOptions = LayoutOptions.Fill
                        };
                        // The path reaches through the row's contentPage object, so a change there
                        // updates every row's font size as long as that object raises
                        // property-change notifications.
                        groupLabel.SetBinding(Label.FontSizeProperty, new Binding("contentPage.secondaryFontSize"));
                        caption.Children.Add(groupLabel);

                        var titleLabel = new Label
                        {
                                Style = Resource("SecondaryTextLabel") as Style,
                                HorizontalOptions = LayoutOptions.Fill
                        };
                        titleLabel.SetBinding(Label.FontSizeProperty, new Binding("contentPage.secondaryFontSize"));
                        titleLabel.SetBinding(Label.TextProperty, new Binding("title"));
                        caption.Children.Add(titleLabel);

                        container.Children.Add(caption);
                        return container;
                }

                private View CreateCategoryBorder()
                {
                        // BorderPadding must exist in one of the dictionaries, because Resource
                        // returns null for a missing key and unboxing null into Thickness throws.
                        var border = new Border
                        {
                                Margin = new Thickness(10, 5),
                                Padding = (Thickness)Resource("BorderPadding")!,
                                Style = Resource("PageBorder") as Style,
                                HorizontalOptions = LayoutOptions.Fill
                        };
                        // This is the counterpart of the caption binding: the card is driven by
                        // isGroupCaption through InvertedBoolConverter, while the caption uses the
                        // raw value.
                        border.SetBinding(VisualElement.IsVisibleProperty, new Binding("isGroupCaption", converter: Resource("InvertedBoolConverter") as IValueConverter));
                        // Each row can shift its card sideways by its own trX value without
                        // affecting layout of neighbours.
                        border.SetBinding(VisualElement.TranslationXProperty, new Binding("trX"));

                        var tapBehavior = new AnimatedTapBehavior { PressedScale = 0.99 };
                        // Each card gets its own behavior instance, but all of them subscribe the
                        // same page handler, so taps from every row arrive at one method.
                        tapBehavior.Tapped += root.ItemTapped;
                        border.Behaviors.Add(tapBehavior);

                        var content = new VerticalStackLayout { HorizontalOptions = LayoutOptions.Fill };
                        content.Children.Add(CreateHeaderGrid());
                        content.Children.Add(CreateProgressTextGrid());

                        var progressBar = new ProgressBar
                        {
                                Margin = new Thickness(0, 3, 0, 0),
                                Style = Resource("GreenProgressBar") as Style,
                                HeightRequest = 5,
                                HorizontalOptions = LayoutOptions.Fill
                        };
                        // ProgressBar.Progress covers 0 to 1, so a progress of 0.4 fills 40% of
                        // the bar's width.
                        progressBar.SetBinding(ProgressBar.ProgressProperty, new Binding("progress"));
                        content.Children.Add(progressBar);

                        border.Content = content;
                        return border;
                }

                private View CreateHeaderGrid()
                {
                        // The Auto column gives the icon its natural width and the Star column
                        // gives the text all the remaining width, with 10 units between them.
                        var headerGrid = new Grid
                        {
                                HorizontalOptions = LayoutOptions.Fill,
                                ColumnDefinitions = { new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star) },
                                ColumnSpacing = 10
                        };

                        // MenuIconsSize must resolve to a boxed double, because a missing key or a
                        // value of another numeric type throws when cast.
                        var menuIcon = new Image
                        {
                                Margin = new Thickness(-2, 2, 0, 0),
                                Style = Resource("MenuIconImage") as Style,
                                Opacity = 0.7,
                                WidthRequest = (double)Resource("MenuIconsSize")!,
                                HeightRequest = (double)Resource("MenuIconsSize")!,
                                VerticalOptions = LayoutOptions.Start
                        };
                        // The source is set directly rather than bound, so every card shows the
                        // same icon.
                        menuIcon.SetValue(Image.SourceProperty, ImageResource("menu_themes.png"));
                        Grid.SetColumn(menuIcon, 0);
                        headerGrid.Children.Add(menuIcon);

                        var textLayout = new VerticalStackLayout { HorizontalOptions = LayoutOptions.Fill };
                        Grid.SetColumn(textLayout, 1);

                        // The column order is the reverse of the outer grid: the title stretches
                        // on the left and the status icons take only their own width on the right.
                        var titleGrid = new Grid
                        {
                                HorizontalOptions = LayoutOptions.Fill,
                                ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) },
                                ColumnSpacing = 10
                        };

                        var titleLabel = new Label
                        {
                                Style = Resource("MainTextLabel") as Style,
                                HorizontalOptions = LayoutOptions.Fill,
                                HorizontalTextAlignment = TextAlignment.Start,
                                VerticalTextAlignment = TextAlignment.Start
                        };
                        titleLabel.SetBinding(Label.FontSizeProperty, new Binding("contentPage.mainFontSize"));
                        titleLabel.SetBinding(Label.TextProperty, new Binding("title"));
                        Grid.SetColumn(titleLabel, 0);
                        titleGrid.Children.Add(titleLabel);

                        var markLayout = new VerticalStackLayout
                        {
                                HorizontalOptions = LayoutOptions.End,
                                VerticalOptions = LayoutOptions.Start
                        };
                        Grid.SetColumn(markLayout, 1);
                        // This uses the same pairing as the captions: the arrow's visibility goes
                        // through the converter and the mark's uses the raw finished value, so the
                        // two respond differently to the same flag.
                        markLayout.Children.Add(CreateStateIcon("ico_arrow.png", Resource("InvertedBoolConverter") as IValueConverter));
                        markLayout.Children.Add(CreateStateIcon("ico_mark_on.png", null));
                        titleGrid.Children.Add(markLayout);

                        textLayout.Children.Add(titleGrid);

                        var descLabel = new Label
                        {
                                Style = Resource("GreyLabel") as Style,
                                HorizontalOptions = LayoutOptions.Fill,
                                VerticalTextAlignment = TextAlignment.Center
                        };
                        // Visibility and text both come from desc; visibility is derived through
                        // IsNotNullOrEmptyConverter.
                        descLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("desc", converter: Resource("IsNotNullOrEmptyConverter") as IValueConverter));
                        descLabel.SetBinding(Label.FontSizeProperty, new Binding("contentPage.secondaryFontSize"));
                        descLabel.SetBinding(Label.TextProperty, new Binding("desc"));
                        textLayout.Children.Add(descLabel);

                        headerGrid.Children.Add(textLayout);
                        return headerGrid;
                }

                /// <summary>
                /// Icons are a fixed 16 by 16 at 0.25 opacity; a null finishedConverter binds
                /// finished unchanged.
                /// </summary>
                private View CreateStateIcon(string source, IValueConverter? finishedConverter)
                {
                        var icon = new Image
                        {
                                Margin = new Thickness(0, 0, 1, 0),
                                Style = Resource("MenuIconImage") as Style,
                                Opacity = 0.25,
                                WidthRequest = 16,
                                HeightRequest = 16,
                                HorizontalOptions = LayoutOptions.End,
                                VerticalOptions = LayoutOptions.Start
                        };
                        icon.SetBinding(VisualElement.IsVisibleProperty, new Binding("finished", converter: finishedConverter));
                        icon.SetValue(Image.SourceProperty, ImageResource(source));
                        return icon;
                }

                /// <summary>
                /// Left text fills the Star column and right text keeps its natural width at the
                /// end; only the left label's color is bound, to progressColor, while the right
                /// label keeps the color from GreyLabel.
                /// </summary>
                private View CreateProgressTextGrid()
                {
                        var progressGrid = new Grid
                        {
                                Padding = new Thickness(0, 10, 0, 0),
                                HorizontalOptions = LayoutOptions.Fill,
                                ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) },
                                ColumnSpacing = 10
                        };

                        var leftLabel = new Label
                        {
                                Style = Resource("GreyLabel") as Style,
                                HorizontalOptions = LayoutOptions.Fill,
                                HorizontalTextAlignment = TextAlignment.Start,
                                VerticalTextAlignment = TextAlignment.Center
                        };
                        leftLabel.SetBinding(Label.FontSizeProperty, new Binding("contentPage.secondaryFontSize"));
                        leftLabel.SetBinding(Label.TextProperty, new Binding("leftProgress"));
                        leftLabel.SetBinding(Label.TextColorProperty, new Binding("progressColor"));
                        Grid.SetColumn(leftLabel, 0);
                        progressGrid.Children.Add(leftLabel);

                        var rightLabel = new Label
                        {
                                Style = Resource("GreyLabel") as Style,
                                HorizontalOptions = LayoutOptions.Fill,
                                HorizontalTextAlignment = TextAlignment.End,
                                VerticalTextAlignment = TextAlignment.Center
                        };
                        rightLabel.SetBinding(Label.FontSizeProperty, new Binding("contentPage.secondaryFontSize"));
                        rightLabel.SetBinding(Label.TextProperty, new Binding("rightProgress"));
                        Grid.SetColumn(rightLabel, 1);
                        progressGrid.Children.Add(rightLabel);

                        return progressGrid;
                }

                /// <summary>
                /// Page resources are checked first, so a key defined on the page overrides the
                /// same key in the application. If the key is in neither dictionary, or there is no
                /// current Application, the result is null, and callers using as get null while
                /// unboxing casts throw.
                /// </summary>
                private object? Resource(string key)
                {
                        if (root.Resources.TryGetValue(key, out var value))
                                return value;
                        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                                return value;
                        return null;
                }

                /// <summary>
                /// The extension is called through IMarkupExtension with no service provider, and
                /// whatever it produces is used directly as an Image source value.
                /// </summary>
                private static object? ImageResource(string source) =>
                        ((IMarkupExtension)new ImageResourceExtension { Source = source }).ProvideValue(null!);
        }
}
