/*
 * Builds one carousel card in code. A label sits inside two frames, and the outer frame's 3-unit
 * padding, painted with the bound BorderColor, shows as a border around the inner frame's bound
 * BackgroundColor.
 */
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;

namespace teacher.Views
{
    public partial class CarouselPage : teacher.module.Views.BaseContentPage
    {
        object LoadDataTemplate()
        {
            var label = new Label
            {
                Style = (Style)Resources["LabelSmallStyle"],
            };
            // These binding paths are relative, so Text and FontSize come from whatever binding
            // context the card receives.
            label.SetBinding(Label.TextProperty, "Text");
            label.SetBinding(Label.FontSizeProperty, "FontSize");

            var inner_frame = new Frame
            {
                Padding = new Thickness(5),
                BorderColor = Color.Transparent,
                CornerRadius = 2,
                HasShadow = false,
                Content = label,
            };
            inner_frame.SetBinding(VisualElement.BackgroundColorProperty, "BackgroundColor");

            // Only the 3-unit padding ring around inner_frame shows this frame's background, which
            // makes it read as the border.
            var border_frame = new Frame
            {
                Padding = new Thickness(3),
                BorderColor = Color.Transparent,
                CornerRadius = 4,
                HasShadow = false,
                Content = inner_frame,
            };
            border_frame.SetBinding(VisualElement.BackgroundColorProperty, "BorderColor");

            var tap = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
            };
            // Every card built here sends single taps to the page's OnCarouselTap.
            tap.Tapped += OnCarouselTap;

            var view = new StackLayout
            {
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                Spacing = 0,
                GestureRecognizers =
                {
                    tap
                },
                Children =
                {
                    border_frame
                },
            };
            // While pressed, the card shrinks to 97% size and 60% opacity, with an animation
            // duration of 100.
            TouchEffect.SetPressedScale(view, 0.97);
            TouchEffect.SetPressedOpacity(view, 0.6);
            TouchEffect.SetAnimationDuration(view, 100);

            return view;
        }
    }
}
