// Stand-in for the Android-only members of MAUI (in the real Microsoft.Maui for net*-android, on top
// of Mono.Android) that the Android parts call: the current activity and the Android start classes.
// No Android runs here: there is no activity, and nothing starts these classes.
using Android.Runtime;

namespace Microsoft.Maui.ApplicationModel
{
	public static class PlatformAndroidExtensions
	{
		extension (Platform)
		{
			public static Android.App.Activity? CurrentActivity => null;
		}
	}
}

namespace Microsoft.Maui
{
	public abstract class MauiApplication : Android.App.Application
	{
		protected MauiApplication (IntPtr handle, JniHandleOwnership ownership) : base (handle, ownership) { }
		protected abstract MauiApp CreateMauiApp ();
	}

	public class MauiAppCompatActivity : Android.App.Activity { }
}
