/*
 * Lets managed code drive a Java object that implements MediatedAdapterPrefetcher, and lets Java
 * reach a managed implementation of it. Managed calls to OnInvalidate and PrefetchAd marshal their
 * arguments and invoke the Java method by name and signature through _members. Java calls arrive
 * at the static n_ methods, which turn the references into managed objects and call the interface
 * method. The Get…Handler methods create those delegates on first use and cache them.
 */
using System;
using System.Collections.Generic;

using Android.Runtime;
using Java.Interop;
using Com.Monetization.Ads.Mediation.Base.Prefetch;

namespace Com.Monetization.Ads.Mediation.Base.Prefetch {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.monetization.ads.mediation.base.prefetch']/interface[@name='MediatedAdapterPrefetcher']"
	[Register ("com/monetization/ads/mediation/base/prefetch/MediatedAdapterPrefetcher", DoNotGenerateAcw=true)]
	internal class IMediatedAdapterPrefetcherInvoker : Java.Lang.Object, IMediatedAdapterPrefetcher {
		/// <summary>
		/// Null until GetOnInvalidateHandler first runs; the same delegate is reused afterwards.
		/// </summary>
		static Delegate? cb_onInvalidate_OnInvalidate_V;
		#pragma warning disable 0169
		static Delegate GetOnInvalidateHandler ()
		{
			if (cb_onInvalidate_OnInvalidate_V == null)
				cb_onInvalidate_OnInvalidate_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnInvalidate);
			return cb_onInvalidate_OnInvalidate_V;
		}

		/// <summary>
		/// Only the receiver is resolved, since onInvalidate takes no arguments.
		/// </summary>
		static void n_OnInvalidate (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Monetization.Ads.Mediation.Base.Prefetch.IMediatedAdapterPrefetcher> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnInvalidate ();
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached the same way as the OnInvalidate delegate.
		/// </summary>
		static Delegate? cb_prefetchAd_PrefetchAd_Landroid_content_Context_Ljava_util_Map_Lcom_monetization_ads_mediation_base_prefetch_MediatedAdapterPrefetchListener__V;
		#pragma warning disable 0169
		/// <summary>
		/// The delegate type carries the JNI environment, the receiver and three object references:
		/// context, extras and listener.
		/// </summary>
		static Delegate GetPrefetchAd_Landroid_content_Context_Ljava_util_Map_Lcom_monetization_ads_mediation_base_prefetch_MediatedAdapterPrefetchListener_Handler ()
		{
			if (cb_prefetchAd_PrefetchAd_Landroid_content_Context_Ljava_util_Map_Lcom_monetization_ads_mediation_base_prefetch_MediatedAdapterPrefetchListener__V == null)
				cb_prefetchAd_PrefetchAd_Landroid_content_Context_Ljava_util_Map_Lcom_monetization_ads_mediation_base_prefetch_MediatedAdapterPrefetchListener__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_PrefetchAd_Landroid_content_Context_Ljava_util_Map_Lcom_monetization_ads_mediation_base_prefetch_MediatedAdapterPrefetchListener_);
			return cb_prefetchAd_PrefetchAd_Landroid_content_Context_Ljava_util_Map_Lcom_monetization_ads_mediation_base_prefetch_MediatedAdapterPrefetchListener__V;
		}

		/// <summary>
		/// Every reference is read with DoNotTransfer because the JVM owns it for this call. The !
		/// operators only silence nullability warnings.
		/// </summary>
		static void n_PrefetchAd_Landroid_content_Context_Ljava_util_Map_Lcom_monetization_ads_mediation_base_prefetch_MediatedAdapterPrefetchListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_extras, IntPtr native_listener)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Monetization.Ads.Mediation.Base.Prefetch.IMediatedAdapterPrefetcher> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the Java Map as a managed dictionary of strings over the same Java object.
			IDictionary<string?, string?>? extras = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_extras, JniHandleOwnership.DoNotTransfer)!;
			var listener = global::Java.Lang.Object.GetObject<Com.Monetization.Ads.Mediation.Base.Prefetch.IMediatedAdapterPrefetchListener> (native_listener, JniHandleOwnership.DoNotTransfer)!;
			__this.PrefetchAd (context, extras, listener);
		}
		#pragma warning restore 0169

		/// <summary>
		/// No arguments, so a null argument pointer is passed and there is nothing to free.
		/// </summary>
		public unsafe void OnInvalidate ()
		{
			const string __id = "onInvalidate.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		public unsafe void PrefetchAd (Android.Content.Context? context, global::System.Collections.Generic.IDictionary<string?, string?>? extras, Com.Monetization.Ads.Mediation.Base.Prefetch.IMediatedAdapterPrefetchListener? listener)
		{
			const string __id = "prefetchAd.(Landroid/content/Context;Ljava/util/Map;Lcom/monetization/ads/mediation/base/prefetch/MediatedAdapterPrefetchListener;)V";
			// Makes a Java Map for the dictionary as a new local reference, which the finally
			// block deletes.
			var native_extras = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (extras);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Each null object argument becomes IntPtr.Zero, which Java sees as null.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_extras);
				__args [2] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Runs even if the call throws, so the Map's local reference is always released.
				// The KeepAlive calls hold every argument until the Java call has returned.
				JNIEnv.DeleteLocalRef (native_extras);
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (extras);
				global::System.GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// Binds lookups to the MediatedAdapterPrefetcher interface for the invocations and the
		/// overrides below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/monetization/ads/mediation/base/prefetch/MediatedAdapterPrefetcher", typeof (IMediatedAdapterPrefetcherInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Gives the base class this interface's members instead of those of Java.Lang.Object.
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
		/// The interface's class reference from _members.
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
		/// The managed type registered with _members.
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
		/// Wraps an existing Java object; transfer decides who owns the handle.
		/// </summary>
		public IMediatedAdapterPrefetcherInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

	}
}
