/*
 * Wraps a Java object that implements the experimental-API annotation interface so it can be used
 * as IInstreamExperimentalApi. Besides the interface's own lookup table, the calls shown here
 * (annotationType, equals, hashCode and toString) are each resolved through a separate table for
 * java/lang/annotation/Annotation, because they are declared on that Java interface.
 * Managed-to-Java calls pass their arguments in a stack-allocated JNI array and convert results by
 * ownership transfer. The n_ callbacks, each with a delegate cached after first use, let Java
 * invoke the same four methods on a managed implementation.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream.Newapi {
	/// <summary>
	/// Binds the wrapper to the Java annotation interface name without emitting a Java-side class.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/yandex/mobile/ads/instream/newapi/InstreamExperimentalApi", DoNotGenerateAcw=true)]
	internal class IInstreamExperimentalApiInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Instream.Newapi.IInstreamExperimentalApi {
		static IntPtr java_class_ref {
			get {
				return _members_com_yandex_mobile_ads_instream_newapi_InstreamExperimentalApi.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members_com_yandex_mobile_ads_instream_newapi_InstreamExperimentalApi; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_yandex_mobile_ads_instream_newapi_InstreamExperimentalApi.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_yandex_mobile_ads_instream_newapi_InstreamExperimentalApi.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java reference that already exists; transfer says whether this wrapper takes
		/// ownership of it.
		/// </summary>
		public IInstreamExperimentalApiInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		static Delegate? cb_annotationType_AnnotationType_Ljava_lang_Class_;

		/// <summary>
		/// Builds the marshaling delegate for n_AnnotationType once and returns the same instance
		/// on later calls.
		/// </summary>
		static Delegate GetAnnotationTypeHandler ()
		{
			if (cb_annotationType_AnnotationType_Ljava_lang_Class_ is null)
				cb_annotationType_AnnotationType_Ljava_lang_Class_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AnnotationType);
			return cb_annotationType_AnnotationType_Ljava_lang_Class_;
		}

		/// <summary>
		/// Java-to-managed entry: looks up the managed implementation from native__this, calls
		/// AnnotationType and returns a new local reference to the resulting Class.
		/// </summary>
		static IntPtr n_AnnotationType (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Com.Yandex.Mobile.Ads.Instream.Newapi.IInstreamExperimentalApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.AnnotationType ());
		}

		public unsafe global::Java.Lang.Class AnnotationType ()
		{
			// annotationType is looked up in the Annotation table rather than the interface's own
			// table, because Java declares it on java.lang.annotation.Annotation.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (_members_java_lang_annotation_Annotation.InstanceMethods.InvokeAbstractObjectMethod ("annotationType.()Ljava/lang/Class;", this, null).Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_equals_Equals_Ljava_lang_Object__Z;
#pragma warning disable 0169
		static Delegate GetEquals_Ljava_lang_Object_Handler ()
		{
			if (cb_equals_Equals_Ljava_lang_Object__Z is null)
				cb_equals_Equals_Ljava_lang_Object__Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_Equals_Ljava_lang_Object_);
			return cb_equals_Equals_Ljava_lang_Object__Z;
		}

		/// <summary>
		/// Java-to-managed equals: both handles are resolved to managed objects, and the managed
		/// Equals decides the result.
		/// </summary>
		static bool n_Equals_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_obj)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Yandex.Mobile.Ads.Instream.Newapi.IInstreamExperimentalApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// native_obj stays owned by Java, so the wrapper for it is fetched with DoNotTransfer.
			var obj = global::Java.Lang.Object.GetObject<Java.Lang.Object> (native_obj, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.Equals (obj);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns Java's equals answer for the two Java objects, not managed reference equality.
		/// </summary>
		public unsafe bool Equals (global::Java.Lang.Object? obj)
		{
			const string __id = "equals.(Ljava/lang/Object;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null obj is sent as IntPtr.Zero, which Java sees as null.
				__args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				var __rm = _members_java_lang_annotation_Annotation.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// KeepAlive keeps obj's managed wrapper reachable until the Java call returns, so
				// its handle stays valid during the call.
				global::System.GC.KeepAlive (obj);
			}
		}

		static Delegate? cb_hashCode_GetHashCode_I;
#pragma warning disable 0169
		static Delegate GetGetHashCodeHandler ()
		{
			if (cb_hashCode_GetHashCode_I is null)
				cb_hashCode_GetHashCode_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetHashCode);
			return cb_hashCode_GetHashCode_I;
		}

		/// <summary>
		/// Java-to-managed hashCode: the managed implementation's hash is returned to Java
		/// unchanged.
		/// </summary>
		static int n_GetHashCode (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Yandex.Mobile.Ads.Instream.Newapi.IInstreamExperimentalApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			int __ret = __this.GetHashCode ();
			return __ret;
		}
#pragma warning restore 0169

		public unsafe int GetHashCode ()
		{
			const string __id = "hashCode.()I";
			// The int comes straight from Java hashCode through the Annotation table.
			var __rm = _members_java_lang_annotation_Annotation.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			return __rm;
		}

		static Delegate? cb_toString_ToString_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetToStringHandler ()
		{
			if (cb_toString_ToString_Ljava_lang_String_ is null)
				cb_toString_ToString_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToString);
			return cb_toString_ToString_Ljava_lang_String_;
		}

		/// <summary>
		/// The managed string is copied into a new Java string whose local reference is returned to
		/// Java.
		/// </summary>
		static IntPtr n_ToString (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Yandex.Mobile.Ads.Instream.Newapi.IInstreamExperimentalApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string __ret = __this.ToString ();
			return JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		public unsafe string? ToString ()
		{
			const string __id = "toString.()Ljava/lang/String;";
			var __rm = _members_java_lang_annotation_Annotation.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// GetString copies the Java text and releases the returned local reference.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Each peer table binds a Java or managed interface name to this invoker type for member
		/// lookups.
		/// </summary>
		static readonly JniPeerMembers _members_Android_Runtime_IJavaObject = new XAPeerMembers ("Android/Runtime/IJavaObject", typeof (IInstreamExperimentalApiInvoker));
		/// <summary>
		/// Table for the annotation interface itself; it backs java_class_ref and both Threshold
		/// members.
		/// </summary>
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_instream_newapi_InstreamExperimentalApi = new XAPeerMembers ("com/yandex/mobile/ads/instream/newapi/InstreamExperimentalApi", typeof (IInstreamExperimentalApiInvoker));
		static readonly JniPeerMembers _members_Java_Interop_IJavaPeerable = new XAPeerMembers ("Java/Interop/IJavaPeerable", typeof (IInstreamExperimentalApiInvoker));
		/// <summary>
		/// Table for java/lang/annotation/Annotation, through which annotationType, equals,
		/// hashCode and toString are invoked.
		/// </summary>
		static readonly JniPeerMembers _members_java_lang_annotation_Annotation = new XAPeerMembers ("java/lang/annotation/Annotation", typeof (IInstreamExperimentalApiInvoker));
		static readonly JniPeerMembers _members_System_IDisposable = new XAPeerMembers ("System/IDisposable", typeof (IInstreamExperimentalApiInvoker));
	}
}
