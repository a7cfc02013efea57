/*
 * Builds the view for each answer option on the exam page and looks up named styles for it. Each
 * item is a grid holding a tappable stack with two nested frames, whose backgrounds bind to the
 * item's BorderColor and BackgroundColor, and taps on it are sent to OnOptionTapped.
 */
using teacher.module.Views;
using Xamarin.Forms;

namespace teacher.Views
{
    public partial class ExamPage : BaseContentPage
    {
        private DataTemplate CreateOptionTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = new Label();
                label.SetBinding(Label.TextProperty, "Text");
                label.SetBinding(Label.FontSizeProperty, "FontSize");
                // The style is looked up each time the template creates an item, not once per
                // page.
                label.Style = FindStyle("OptionLabelStyle");

                var innerFrame = new Frame
                {
                    Padding = new Thickness(5),
                    BorderColor = Color.Transparent,
                    CornerRadius = 2f,
                    HasShadow = false,
                    Content = label
                };
                innerFrame.SetBinding(VisualElement.BackgroundColorProperty, "BackgroundColor");

                var outerFrame = new Frame
                {
                    Padding = new Thickness(3),
                    BorderColor = Color.Transparent,
                    CornerRadius = 4f,
                    HasShadow = false,
                    Content = innerFrame
                };
                // Only the outer frame's 3-unit padding shows around the inner frame, so this
                // bound colour appears as a border; the frames' own BorderColor stays transparent.
                outerFrame.SetBinding(VisualElement.BackgroundColorProperty, "BorderColor");

                var tapGesture = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                tapGesture.Tapped += OnOptionTapped;

                var stack = new StackLayout
                {
                    Padding = new Thickness(0),
                    Margin = new Thickness(0),
                    Spacing = 0
                };
                stack.GestureRecognizers.Add(tapGesture);
                stack.Children.Add(outerFrame);

                var grid = new Grid
                {
                    Padding = new Thickness(0),
                    Margin = new Thickness(0)
                };
                grid.Children.Add(stack);
                return grid;
            });
        }

        private Style FindStyle(string key)
        {
            // Page resources are checked first; otherwise the application dictionary is used, and
            // either way the entry is cast to Style.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Style)value;
            return (Style)Application.Current.Resources[key];
        }
    }
}
