/*
 * Builds, in code, the view for one menu category: a delimiter, a header with a title and an
 * optional cross icon, and a list of the category's items. LoadCategoryItemTemplate hands the page
 * to CategoryTemplateLoader, whose LoadDataTemplate returns the finished Grid. The item list gets
 * a DataTemplate whose content is built lazily through ItemTemplateLoader, which calls back into
 * the page. Styles and converters are looked up by key, first on the nearest enclosing elements,
 * then on the page, then on the application.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Teacher.module.extensions;
using Teacher.module.viewModels;

namespace Teacher.module.views;

public partial class MenuPage : BaseContentView
{
    /// <summary>
    /// The category template of the code-built layout (MenuPage.Layout.cs).
    /// </summary>
    private object LoadCategoryItemTemplate() => new CategoryTemplateLoader { root = this }.LoadDataTemplate();

    private sealed partial class CategoryTemplateLoader
    {
        /// <summary>
        /// Page whose resources are searched, whose HandleCategoryCrossTap receives cross taps, and
        /// which is handed on to the item loader.
        /// </summary>
        internal MenuPage root;
        /// <summary>
        /// Enclosing objects, nearest first, searched for resources before the page;
        /// LoadCategoryItemTemplate sets only root, so this stays null there.
        /// </summary>
        internal object[] parentValues;

        /// <summary>
        /// Returns the built Grid itself rather than a DataTemplate; all bindings resolve against
        /// the category object set as binding context.
        /// </summary>
        internal object LoadDataTemplate()
        {
            var categoryGrid = new Grid();
            categoryGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("visibleInMenu"));
            categoryGrid.HorizontalOptions = LayoutOptions.Fill;
            categoryGrid.VerticalOptions = LayoutOptions.Start;
            // Three Auto rows stack the delimiter (row 0), header (row 1) and item list (row 2),
            // each sized to its content.
            categoryGrid.RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto)
            };

            var delimiter = new BoxView();
            Grid.SetRow(delimiter, 0);
            delimiter.SetValue(VisualElement.StyleProperty, FindStaticResource("DelimiterBoxView"));
            categoryGrid.Children.Add(delimiter);

            var headerGrid = new Grid();
            Grid.SetRow(headerGrid, 1);
            headerGrid.SetValue(VisualElement.StyleProperty, FindStaticResource("WindowBackgroundColorGrid"));
            headerGrid.HorizontalOptions = LayoutOptions.Fill;
            headerGrid.VerticalOptions = LayoutOptions.Center;
            headerGrid.RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition(GridLength.Auto)
            };
            // The Star column gives the title all width the cross does not take; the Auto column
            // shrinks to the cross.
            headerGrid.ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto)
            };

            var titleGrid = new Grid();
            Grid.SetColumn(titleGrid, 0);
            titleGrid.Padding = new Thickness(10d, 4d, 10d, 4d);
            titleGrid.HorizontalOptions = LayoutOptions.Fill;
            titleGrid.RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition(GridLength.Auto)
            };

            var titleLabel = new Label();
            titleLabel.SetValue(VisualElement.StyleProperty, FindStaticResource("MainTextLabel"));
            // Nested path: the font size is read from the category's contentPage, so it updates
            // when that page's mainFontSize changes.
            titleLabel.SetBinding(Label.FontSizeProperty, new Binding("contentPage.mainFontSize"));
            titleLabel.SetBinding(Label.TextProperty, new Binding("text"));
            titleLabel.HorizontalOptions = LayoutOptions.Fill;
            titleLabel.HorizontalTextAlignment = TextAlignment.Start;
            titleGrid.Children.Add(titleLabel);
            headerGrid.Children.Add(titleGrid);

            var crossGrid = new Grid();
            Grid.SetColumn(crossGrid, 1);
            crossGrid.Padding = new Thickness(0d, 0d, 10d, 0d);
            // Casting a missing resource gives a null converter; a resource of another type would
            // throw InvalidCastException here.
            var isNotNullOrEmptyConverter = (IValueConverter)FindStaticResource("IsNotNullOrEmptyConverter");
            // The cross area shows only when the category's action passes the converter, so
            // categories without an action get no tap target.
            crossGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("action", converter: isNotNullOrEmptyConverter));
            crossGrid.HorizontalOptions = LayoutOptions.End;
            crossGrid.ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition(GridLength.Auto)
            };
            var crossTapBehavior = new AnimatedTapBehavior { PressedScale = 0.9 };
            // Every category built from this template adds a handler on the same page instance.
            crossTapBehavior.Tapped += root.HandleCategoryCrossTap;
            crossGrid.Behaviors.Add(crossTapBehavior);

            var crossImage = new Image();
            crossImage.SetValue(VisualElement.StyleProperty, FindStaticResource("MenuIconImage"));
            crossImage.Opacity = 0.4;
            crossImage.WidthRequest = 18d;
            crossImage.MinimumHeightRequest = 18d;
            crossImage.HorizontalOptions = LayoutOptions.End;
            crossImage.VerticalOptions = LayoutOptions.Center;
            // The image source is produced by calling the markup extension directly, with no
            // service provider.
            var crossImageSource = ((IMarkupExtension)new ImageResourceExtension { Source = "ico_cross.png" }).ProvideValue(null);
            crossImage.SetValue(Image.SourceProperty, crossImageSource);
            crossGrid.Children.Add(crossImage);
            headerGrid.Children.Add(crossGrid);
            categoryGrid.Children.Add(headerGrid);

            var itemsLayout = new VerticalStackLayout();
            Grid.SetRow(itemsLayout, 2);
            itemsLayout.SetValue(VisualElement.StyleProperty, FindStaticResource("WindowColorVerticalStackLayout"));
            itemsLayout.HorizontalOptions = LayoutOptions.Fill;
            itemsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("items"));

            var itemTemplate = new DataTemplate();
            // Example: parentValues null gives an empty array, so itemParentValues has 3 slots:
            // [itemTemplate, itemsLayout, categoryGrid]; with 2 parents it has 5, the parents at
            // indices 3 and 4.
            var parents = parentValues ?? Array.Empty<object>();
            var itemParentValues = new object[parents.Length + 3];
            Array.Copy(parents, 0, itemParentValues, 3, parents.Length);
            itemParentValues[0] = itemTemplate;
            itemParentValues[1] = itemsLayout;
            itemParentValues[2] = categoryGrid;
            var itemTemplateLoader = new ItemTemplateLoader
            {
                parentValues = itemParentValues,
                root = root
            };
            // LoadTemplate runs once per created item, so item content is built only when the
            // bindable layout materialises items.
            itemTemplate.LoadTemplate = new Func<object>(itemTemplateLoader.LoadDataTemplate);
            BindableLayout.SetItemTemplate(itemsLayout, itemTemplate);
            categoryGrid.Children.Add(itemsLayout);

            return categoryGrid;
        }

        /// <summary>
        /// Returns the first match in order parents, page, application, else null.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (parentValues != null)
            {
                foreach (var parent in parentValues)
                {
                    // Non-VisualElement entries, such as the DataTemplate at index 0, are skipped.
                    if (parent is VisualElement element && element.Resources.TryGetValue(key, out var value))
                        return value;
                }
            }

            if (root != null && root.Resources.TryGetValue(key, out var rootValue))
                return rootValue;

            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                return appValue;

            return null;
        }
    }

    /// <summary>
    /// The item template of one category: the menu row built by LoadDataTemplate (MenuPage.ItemTemplate.cs).
    /// </summary>
    private sealed class ItemTemplateLoader
    {
        internal MenuPage root;
        internal object[] parentValues;

        /// <summary>
        /// Each call builds fresh content from the template the page returns, so every item gets
        /// its own view tree.
        /// </summary>
        internal object LoadDataTemplate() => root.LoadDataTemplate().CreateContent();
    }
}
