// Stand-in for Java.Lang of the Android runtime (Mono.Android): the base of every bound Java type.
// No Java VM runs here, so an object has no Java peer (Handle stays as given) and GetObject finds none.
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	public class Object : IJavaObject, IJavaPeerable
	{
		public Object () { }
		public Object (IntPtr handle, JniHandleOwnership transfer) => Handle = handle;

		public IntPtr Handle { get; private set; }
		public virtual JniPeerMembers JniPeerMembers => null!;
		protected virtual IntPtr ThresholdClass => IntPtr.Zero;
		protected virtual Type ThresholdType => GetType ();

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer) => Handle = value;

		public static T? GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => null;
		public static T? GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => null;

		public void Dispose () { }
	}

	// As in the runtime, a Java throwable is a managed exception, not a Java.Lang.Object.
	public class Throwable : Exception
	{
		public Throwable (string? message) : base (message) { }
		public IntPtr Handle => IntPtr.Zero;

		// Wraps a managed exception as a Java throwable (the runtime keeps the managed one inside).
		public static Throwable FromException (System.Exception e) => e as Throwable ?? new Throwable (e.ToString ());
	}

	public abstract class Enum : Object
	{
		protected Enum (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	public sealed class Class : Object { }
	public sealed class Integer : Object { }
	public sealed class Float : Object { }
}
