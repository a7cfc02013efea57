using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using teacher.module.Extensions;

namespace teacher.module.Extensions
{
	public static class UIExtensions
	{
		public static Color GetColor(string name)
		{
			var isDark = Application.Current.UserAppTheme == OSAppTheme.Dark || 
			             (Application.Current.UserAppTheme == OSAppTheme.Unspecified && AppInfo.RequestedTheme == AppTheme.Dark);

			// This colour is fixed in code and not looked up in resources.
			if (name == "TeacherTextColor") {
				return isDark ? Color.FromHex("#FFF8BE") : Color.Yellow;
			}
			
			// Dark theme looks up the resource key with "Dark" prepended, so both keys must exist
			// or the lookup fails.
			var x = (Color) Application.Current.Resources[isDark ? "Dark" + name : name];
			return x;
		}

		public static Task<bool> ColorTo(this VisualElement self, Color fromColor, Color toColor, Action<Color> callback, uint length = 250, Easing easing = null)
        {
			// Linear blend per channel: t = 0.5 from black to white gives 0.5 on R, G and B.
			Func<double, Color> transform = (t) =>
				Color.FromRgba(fromColor.R + t * (toColor.R - fromColor.R),
					fromColor.G + t * (toColor.G - fromColor.G),
					fromColor.B + t * (toColor.B - fromColor.B),
					fromColor.A + t * (toColor.A - fromColor.A));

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
