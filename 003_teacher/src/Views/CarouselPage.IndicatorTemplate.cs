/*
 * Builds one tappable indicator view: a 30-by-30 frame holding a centred label that shows the
 * bound item's Key, with the frame's scale and background colour also taken from the item.
 */
namespace teacher.Views
{
	using Xamarin.Forms;

	using teacher.module.Models;

	public partial class CarouselPage : teacher.module.Views.BaseContentPage
	{
		private object LoadIndicatorTemplate()
		{
			var label = new Label {
				FontSize = 16,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center
			};
			label.SetBinding(Label.TextProperty, nameof(IGenericKeyValue.Key));
			// The page's own resources are searched first, then the application's; if neither has
			// the style, the label keeps its default look.
			if (Resources != null && Resources.TryGetValue("IndicatorLabelStyle", out var style)
				|| Application.Current?.Resources != null && Application.Current.Resources.TryGetValue("IndicatorLabelStyle", out style))
			{
				label.Style = (Style)style;
			}

			var tap = new TapGestureRecognizer {
				NumberOfTapsRequired = 1
			};
			tap.Tapped += SmallIconClickHandler;

			var frame = new Frame {
				HasShadow = true,
				CornerRadius = 2,
				WidthRequest = 30,
				HeightRequest = 30,
				Padding = 0,
				MinimumWidthRequest = 30,
				MinimumHeightRequest = 30,
				Content = label
			};
			// These bindings use plain strings, so a renamed property fails silently.
			frame.SetBinding(VisualElement.ScaleProperty, "Scale");
			frame.SetBinding(VisualElement.BackgroundColorProperty, "Color");
			frame.GestureRecognizers.Add(tap);
			return frame;
		}
	}
}
