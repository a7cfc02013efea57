using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;
using Teacher.module.models;
using Teacher.module.extensions;

namespace Teacher.module.extensions
{
	public static class UIExtensions
	{
		public static Color GetColor(this string name)
		{
			var isDark = Application.Current.UserAppTheme == AppTheme.Dark || 
			             (Application.Current.UserAppTheme == AppTheme.Unspecified && AppInfo.RequestedTheme == AppTheme.Dark);

			// This colour is fixed in code and not looked up in resources.
			if (name == "TeacherTextColor") {
				return isDark ? Color.FromArgb("#FFF8BE") : Colors.Yellow;
			}
			
			// Dark theme looks up the resource key with "dark_" prepended, so both keys must exist
			// or the lookup fails.
			var x = (Color) Application.Current.Resources[isDark ? "dark_" + name : name];
			return x;
		}

		/// <summary>
		/// Blends two colours channel by channel; t = 0 gives from, t = 1 gives to.
		/// </summary>
		public static Color Lerp(this Color from, Color to, float t)
		{
			return Color.FromRgba(from.Red + t * (to.Red - from.Red),
				from.Green + t * (to.Green - from.Green),
				from.Blue + t * (to.Blue - from.Blue),
				from.Alpha + t * (to.Alpha - from.Alpha));
		}

		/// <summary>
		/// The mark of an answer's place in an ordered answer: 0 gives "1"; no place (-1) gives null.
		/// </summary>
		public static string GetAnswerOrderText(QuestionItem item, int order)
		{
			return order < 0 ? null : (order + 1).ToString();
		}

		/// <summary>
		/// Size of the shown page; -1 while it is unknown (no window or not laid out yet).
		/// </summary>
		public static double GetPageWidth()
		{
			return Application.Current?.Windows.FirstOrDefault()?.Page?.Width ?? -1;
		}

		public static double GetPageHeight()
		{
			return Application.Current?.Windows.FirstOrDefault()?.Page?.Height ?? -1;
		}

		/// <summary>
		/// On Android the status bar takes the page's background colour; elsewhere there is none to set.
		/// </summary>
		public static void CheckStatusBarColor(Page page)
		{
#if ANDROID
			if (page?.BackgroundColor != null)
				Platform.CurrentActivity?.Window?.SetStatusBarColor(Microsoft.Maui.Platform.ColorExtensions.ToPlatform(page.BackgroundColor));
#endif
		}

		public static Task<bool> ColorTo(this VisualElement self, Color fromColor, Color toColor, Action<Color> callback, uint length = 250, Easing easing = null)
        {
			// Linear blend per channel: t = 0.5 from black to white gives 0.5 on R, G and B.
			Func<double, Color> transform = (t) =>
				Color.FromRgba(fromColor.Red + t * (toColor.Red - fromColor.Red),
					fromColor.Green + t * (toColor.Green - fromColor.Green),
					fromColor.Blue + t * (toColor.Blue - fromColor.Blue),
					fromColor.Alpha + t * (toColor.Alpha - fromColor.Alpha));

			return ColorAnimation(self, "ColorTo", transform, callback, length, easing);
        }

	    public static void CancelAnimation(this VisualElement self)
	    {
		    // Stops only animations started by ColorTo, which all share this name.
		    self.AbortAnimation("ColorTo");
	    }

        static Task<bool> ColorAnimation(VisualElement element, string name, Func<double, Color> transform, Action<Color> callback, uint length, Easing easing)
        {
            easing = easing ?? Easing.Linear;
            var taskCompletionSource = new TaskCompletionSource<bool>();

            // Ticks every 16 ms; the completion result is the finished callback's cancelled flag,
            // true when aborted.
            element.Animate<Color>(name, transform, callback, 16, length, easing, (v, c) => taskCompletionSource.SetResult(c));
            return taskCompletionSource.Task;
        }
	}
}
