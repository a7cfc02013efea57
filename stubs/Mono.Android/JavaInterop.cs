// Stand-in for Java.Interop (the JNI layer of the Android runtime) as the generated binding code of
// 001_Com and 002_MauiYandexMetrica calls it. No Java VM runs here: calls do nothing and return
// null references or zero.
using Android.Runtime;

namespace Java.Interop
{
	public interface IJavaPeerable : IDisposable { }

	public struct JniObjectReference
	{
		public IntPtr Handle => IntPtr.Zero;
	}

	public struct JniArgumentValue
	{
		public JniArgumentValue (bool value) { }
		public JniArgumentValue (double value) { }
		public JniArgumentValue (IntPtr value) { }
	}

	public sealed class JniType
	{
		public JniObjectReference PeerReference => default;
	}

	public class JniPeerMembers
	{
		/// <summary>
		/// jniPeerTypeName is ignored and no Java class is looked up; in Java.Interop this name is
		/// resolved to a JNI class reference.
		/// </summary>
		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType)
		{
			JniPeerType = new JniType ();
			ManagedPeerType = managedPeerType;
		}

		public JniType JniPeerType { get; }
		public Type ManagedPeerType { get; }
		public JniInstanceMethods InstanceMethods { get; } = new JniInstanceMethods ();
		public JniStaticMethods StaticMethods { get; } = new JniStaticMethods ();
		public JniStaticFields StaticFields { get; } = new JniStaticFields ();

		/// <summary>
		/// None of these calls reach Java: voids do nothing, and the others return false, zero or a
		/// null reference, where Java.Interop calls the Java method through JNI.
		/// </summary>
		public sealed unsafe class JniInstanceMethods
		{
			public JniObjectReference StartCreateInstance (string constructorSignature, Type declaringType, JniArgumentValue* parameters) => default;
			public void FinishCreateInstance (string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }
			public void InvokeAbstractVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
			public bool InvokeAbstractBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;
			public int InvokeAbstractInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
			public long InvokeAbstractInt64Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
			public float InvokeAbstractSingleMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
			public JniObjectReference InvokeAbstractObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
			public void InvokeNonvirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
			public int InvokeNonvirtualInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
			public double InvokeNonvirtualDoubleMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
			public JniObjectReference InvokeNonvirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
		}

		public sealed unsafe class JniStaticMethods
		{
			public void InvokeVoidMethod (string encodedMember, JniArgumentValue* parameters) { }
			public JniObjectReference InvokeObjectMethod (string encodedMember, JniArgumentValue* parameters) => default;
		}

		public sealed class JniStaticFields
		{
			public JniObjectReference GetObjectValue (string encodedMember) => default;
		}
	}

	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method)]
	public sealed class JavaTypeParametersAttribute : Attribute
	{
		public JavaTypeParametersAttribute (string[] typeParameters) { }
	}

	public static class EventHelper
	{
		// Would create the implementor once, hand it to the Java setter and add the handler to it.
		public static void AddEventHandler<TInterface, TImplementor> (ref WeakReference? implementor, Func<TImplementor> creator, Action<TInterface> setListener, Action<TImplementor> add)
			where TImplementor : Java.Lang.Object, TInterface
		{
		}

		/// <summary>
		/// Empty here; the runtime helper removes the handler and unsets the Java listener once the
		/// implementor has no handlers left.
		/// </summary>
		public static void RemoveEventHandler<TInterface, TImplementor> (ref WeakReference? implementor, Func<TImplementor, bool> empty, Action<TInterface?> unsetListener, Action<TImplementor> remove)
			where TImplementor : Java.Lang.Object, TInterface
		{
		}
	}
}
