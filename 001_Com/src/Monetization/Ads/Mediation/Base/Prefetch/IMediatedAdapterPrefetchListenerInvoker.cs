/*
 * Wraps an existing Java object that implements MediatedAdapterPrefetchListener so managed code
 * can call it as IMediatedAdapterPrefetchListener. Calls go in two directions. Managed calls to
 * OnPrefetchFailed or OnPrefetched marshal their arguments and invoke the Java method, found by
 * name and signature through _members. Calls from Java reach the static n_ methods, which get the
 * managed object for the receiver and call its interface method. The Get…Handler methods supply
 * those n_ methods as delegates.
 */
using System;
using System.Text;
using Android.Runtime;
using Com.Monetization.Ads.Mediation.Base.Prefetch.Model;
using Java.Interop;
using Java.Lang;


namespace Com.Monetization.Ads.Mediation.Base.Prefetch {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch']/interface[@name='MediatedAdapterPrefetchListener']"
	[Register ("com/monetization/ads/mediation/base/prefetch/MediatedAdapterPrefetchListener", DoNotGenerateAcw=true)]
	internal class IMediatedAdapterPrefetchListenerInvoker : Java.Lang.Object, IMediatedAdapterPrefetchListener {
		/// <summary>
		/// Stays null until the first handler request, then keeps the same delegate for later
		/// requests.
		/// </summary>
		static Delegate? cb_onPrefetchFailed_OnPrefetchFailed_Ljava_lang_Integer_Ljava_lang_String__V;
		#pragma warning disable 0169
		/// <summary>
		/// Casts the static method to a delegate type whose parameters are the JNI environment, the
		/// receiver and two object references, then wraps it with JNINativeWrapper.
		/// </summary>
		static Delegate GetOnPrefetchFailed_Ljava_lang_Integer_Ljava_lang_String_Handler ()
		{
			if (cb_onPrefetchFailed_OnPrefetchFailed_Ljava_lang_Integer_Ljava_lang_String__V == null)
				cb_onPrefetchFailed_OnPrefetchFailed_Ljava_lang_Integer_Ljava_lang_String__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnPrefetchFailed_Ljava_lang_Integer_Ljava_lang_String_);
			return cb_onPrefetchFailed_OnPrefetchFailed_Ljava_lang_Integer_Ljava_lang_String__V;
		}

		/// <summary>
		/// DoNotTransfer is used because the references belong to the JVM for the duration of the
		/// call. The ! operators only silence nullability warnings and check nothing.
		/// </summary>
		static void n_OnPrefetchFailed_Ljava_lang_Integer_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_errorMessage)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Monetization.Ads.Mediation.Base.Prefetch.IMediatedAdapterPrefetchListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<Java.Lang.Integer> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// Converts the Java string reference to a managed string, giving null for a null
			// reference.
			string? errorMessage = JNIEnv.GetString (native_errorMessage, JniHandleOwnership.DoNotTransfer);
			__this.OnPrefetchFailed (p0, errorMessage);
		}
		#pragma warning restore 0169

		static Delegate? cb_onPrefetched_OnPrefetched_Lcom_monetization_ads_mediation_base_prefetch_model_MediatedPrefetchAdapterData__V;
		#pragma warning disable 0169
		static Delegate GetOnPrefetched_Lcom_monetization_ads_mediation_base_prefetch_model_MediatedPrefetchAdapterData_Handler ()
		{
			if (cb_onPrefetched_OnPrefetched_Lcom_monetization_ads_mediation_base_prefetch_model_MediatedPrefetchAdapterData__V == null)
				cb_onPrefetched_OnPrefetched_Lcom_monetization_ads_mediation_base_prefetch_model_MediatedPrefetchAdapterData__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnPrefetched_Lcom_monetization_ads_mediation_base_prefetch_model_MediatedPrefetchAdapterData_);
			return cb_onPrefetched_OnPrefetched_Lcom_monetization_ads_mediation_base_prefetch_model_MediatedPrefetchAdapterData__V;
		}

		/// <summary>
		/// Same steps as the failure callback, with one object argument instead of an Integer and a
		/// string.
		/// </summary>
		static void n_OnPrefetched_Lcom_monetization_ads_mediation_base_prefetch_model_MediatedPrefetchAdapterData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_mediatedPrefetchAdapterData)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Monetization.Ads.Mediation.Base.Prefetch.IMediatedAdapterPrefetchListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var mediatedPrefetchAdapterData = global::Java.Lang.Object.GetObject<Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchAdapterData> (native_mediatedPrefetchAdapterData, JniHandleOwnership.DoNotTransfer)!;
			__this.OnPrefetched (mediatedPrefetchAdapterData);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Builds a new Java string and a two-slot argument array on the stack, then calls the Java
		/// interface method virtually.
		/// </summary>
		public unsafe void OnPrefetchFailed (Java.Lang.Integer? p0, string? errorMessage)
		{
			const string __id = "onPrefetchFailed.(Ljava/lang/Integer;Ljava/lang/String;)V";
			var native_errorMessage = JNIEnv.NewString (errorMessage);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null Integer is passed as IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_errorMessage);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_errorMessage);
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// No string is converted here, so there is no local reference to free, and the finally
		/// block only keeps the argument alive.
		/// </summary>
		public unsafe void OnPrefetched (Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchAdapterData? mediatedPrefetchAdapterData)
		{
			const string __id = "onPrefetched.(Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchAdapterData;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (mediatedPrefetchAdapterData == null ? IntPtr.Zero : mediatedPrefetchAdapterData.Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (mediatedPrefetchAdapterData);
			}
		}

		/// <summary>
		/// Binds method lookups to the Java interface name. The invocations and the overrides below
		/// all read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/monetization/ads/mediation/base/prefetch/MediatedAdapterPrefetchListener", typeof (IMediatedAdapterPrefetchListenerInvoker));

		/// <summary>
		/// The JNI class reference of the Java interface, as held by _members.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Gives the base class this interface's members rather than those of Java.Lang.Object.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1501:Avoid excessive inheritance", Justification = "This is generated code")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Interoperability", "SYSLIB1096", Justification = "This is generated code")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Reliability", "EPS02", Justification = "This is generated code")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The interface's class reference, taken from the same _members as JniPeerMembers.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1501:Avoid excessive inheritance", Justification = "This is generated code")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Interoperability", "SYSLIB1096", Justification = "This is generated code")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Reliability", "EPS02", Justification = "This is generated code")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type registered with _members, which is this invoker type.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1501:Avoid excessive inheritance", Justification = "This is generated code")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Interoperability", "SYSLIB1096", Justification = "This is generated code")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Reliability", "EPS02", Justification = "This is generated code")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer states whether this wrapper takes over
		/// the given reference.
		/// </summary>
		public IMediatedAdapterPrefetchListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

	}
}
