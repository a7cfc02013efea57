// Stand-in for the Android API types of the Android runtime (Mono.Android: Android.App, Content,
// Graphics, OS, Util, Views, Widget) that the Android parts name. No Android runs here: these are
// plain objects without a Java peer, and their members do nothing or return defaults.
using Android.Runtime;

namespace Android.Content
{
	public class Context : Java.Lang.Object
	{
		public Context () { }
		public Context (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}

namespace Android.App
{
	using Android.Content;

	public class Activity : Context { }

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ApplicationAttribute : Attribute { }

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public bool MainLauncher { get; set; }
		public string? Theme { get; set; }
	}

	public class Application : Context
	{
		public Application (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}

namespace Android.Graphics
{
	public sealed class Bitmap : Java.Lang.Object { }
}

namespace Android.OS
{
	public interface IParcelable : IJavaObject { }

	public interface IParcelableCreator : IJavaObject { }

	public sealed class Parcel : Java.Lang.Object { }

	[Flags]
	public enum ParcelableWriteFlags { }
}

namespace Android.Util
{
	public static class Log
	{
		/// <summary>
		/// Nothing is logged here and 0 is returned; Android writes to the system log and returns
		/// the bytes written.
		/// </summary>
		public static int Info (string tag, string msg) => 0;
		public static int Error (string tag, string msg) => 0;
	}
}

namespace Android.Views
{
	public class View : Java.Lang.Object
	{
		public View () { }
		protected View (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public int Width => 0;
		public int Height => 0;

		public interface IOnTouchListener : IJavaObject
		{
			bool OnTouch (View? v, MotionEvent? e);
		}
	}

	public sealed class MotionEvent : Java.Lang.Object
	{
		/// <summary>
		/// Every event here is a Down at (0, 0), unlike Android, which gives the event's real
		/// action and coordinates.
		/// </summary>
		public MotionEventActions Action => default;
		public float GetX () => 0;
		public float GetY () => 0;
	}

	public enum MotionEventActions
	{
		Down = 0,
		Up = 1,
		Move = 2,
		Cancel = 3,
	}
}

namespace Android.Widget
{
	public class TextView : Android.Views.View { }
	public class ImageView : Android.Views.View { }
	public class FrameLayout : Android.Views.View
	{
		protected FrameLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}
