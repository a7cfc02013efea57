// Stand-in for the Android runtime (Mono.Android, namespace Android.Runtime): the binding runtime
// that the generated code of 001_Com and 002_MauiYandexMetrica calls. No Android runtime runs here,
// so these parts only compile; the members do nothing or return defaults.
using Java.Interop;

namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
	}

	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Enum | AttributeTargets.Struct)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name) { }
		public RegisterAttribute (string name, string signature, string connector) { }
		public bool DoNotGenerateAcw { get; set; }
	}

	[AttributeUsage (AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class GeneratedEnumAttribute : Attribute { }

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class AnnotationAttribute : Attribute
	{
		public AnnotationAttribute (string javaName) { }
	}

	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	public class XAPeerMembers : JniPeerMembers
	{
		public XAPeerMembers (string jniPeerTypeName, Type managedPeerType) : base (jniPeerTypeName, managedPeerType) { }
	}

	/// <summary>
	/// No strings cross to Java here: NewString gives a zero handle and GetString gives null,
	/// unlike the runtime, which creates and reads Java strings.
	/// </summary>
	public static class JNIEnv
	{
		public static IntPtr NewString (string? text) => IntPtr.Zero;
		public static string? GetString (IntPtr value, JniHandleOwnership transfer) => null;
		public static void DeleteLocalRef (IntPtr handle) { }
		public static IntPtr ToLocalJniHandle (IJavaObject? value) => IntPtr.Zero;
		public static Array? GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type) => null;
	}

	public static class JNINativeWrapper
	{
		/// <summary>
		/// The delegate comes back unwrapped, while the runtime wraps it to marshal exceptions
		/// thrown back into Java.
		/// </summary>
		public static Delegate CreateDelegate (Delegate dlg) => dlg;
	}

	public static class TypeManager
	{
		public static void RegisterPackages (string[] packages, Converter<string, Type?>[] lookups) { }
		public static string? LookupTypeMapping (string[] mappings, string javaType) => null;
	}

	public static class JavaList<T>
	{
		public static IList<T>? FromJniHandle (IntPtr handle, JniHandleOwnership transfer) => null;
		public static IntPtr ToLocalJniHandle (IList<T>? list) => IntPtr.Zero;
	}

	public static class JavaDictionary<K, V>
	{
		public static IDictionary<K, V>? FromJniHandle (IntPtr handle, JniHandleOwnership transfer) => null;
		public static IntPtr ToLocalJniHandle (IDictionary<K, V>? dictionary) => IntPtr.Zero;
	}
}
