/*
 * Builds the template for menu items: each item becomes a two-column grid with an icon and a
 * label, bound to the item's opacity, scale, image, text, colour and font size. Taps reach
 * ViewCell_Tapped through an animated tap behaviour. Icon style and size come from
 * FindMenuResource, which prefers the view's own resources over the application's.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Teacher.module.viewModels;

namespace Teacher.module.views;

public partial class MenuPage : BaseContentView
{
    private Microsoft.Maui.Controls.DataTemplate LoadDataTemplate() => new DataTemplate(() =>
            {
                Grid itemGrid = new Grid();
                // Binding paths resolve against each item's BindingContext, so the item object
                // must expose these property names.
                itemGrid.SetBinding(VisualElement.OpacityProperty, "opacity");
                itemGrid.HorizontalOptions = LayoutOptions.Fill;
                itemGrid.RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto));
                // The auto column fits the icon and the star column gives the text all remaining
                // width.
                itemGrid.ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star));
                itemGrid.SetBinding(VisualElement.ScaleProperty, "scale");

                AnimatedTapBehavior tapBehavior = new AnimatedTapBehavior();
                tapBehavior.PressedOpacity = 0.8;
                // Every created item gets its own behaviour instance, and all of them raise the
                // same handler.
                tapBehavior.Tapped += new System.EventHandler(ViewCell_Tapped);
                itemGrid.Behaviors.Add(tapBehavior);

                Image iconImage = new Image();
                iconImage.SetValue(Grid.ColumnProperty, 0);
                iconImage.Margin = new Thickness(10.0, 0.0, 0.0, 0.0);
                iconImage.SetValue(VisualElement.StyleProperty, FindMenuResource("MenuIconImage"));
                // The lookup result is unboxed directly, so MenuIconsSize must resolve to a
                // double. A missing key or another numeric type throws here.
                iconImage.SetValue(VisualElement.WidthRequestProperty, (double)FindMenuResource("MenuIconsSize"));
                iconImage.SetValue(VisualElement.HeightRequestProperty, (double)FindMenuResource("MenuIconsSize"));
                iconImage.HorizontalOptions = LayoutOptions.Center;
                iconImage.VerticalOptions = LayoutOptions.Center;
                iconImage.SetBinding(Image.SourceProperty, "image");
                itemGrid.Children.Add(iconImage);

                Grid textGrid = new Grid();
                textGrid.SetValue(Grid.ColumnProperty, 1);
                textGrid.Padding = new Thickness(10.0, 8.0, 10.0, 8.0);
                textGrid.HorizontalOptions = LayoutOptions.Fill;
                textGrid.RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto));

                Label textLabel = new Label();
                // The item's contentPage supplies the font size through this nested path.
                textLabel.SetBinding(Label.FontSizeProperty, "contentPage.mainFontSize");
                textLabel.SetBinding(Label.TextProperty, "text");
                textLabel.VerticalTextAlignment = TextAlignment.Center;
                textLabel.SetBinding(Label.TextColorProperty, "color");
                textGrid.Children.Add(textLabel);

                itemGrid.Children.Add(textGrid);
                return itemGrid;
            });

    private object FindMenuResource(string key)
    {
        // View-level resources win over application entries with the same key.
        if (Resources != null && Resources.TryGetValue(key, out object value))
            return value;
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;
        // Callers get null when neither dictionary holds the key.
        return null;
    }
}
