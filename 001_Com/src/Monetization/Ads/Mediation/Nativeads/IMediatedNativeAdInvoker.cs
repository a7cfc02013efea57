/*
 * Wraps a Java object that implements the MediatedNativeAd interface, so managed code can call it,
 * and supplies static callbacks for calls in the other direction. Outgoing calls (the assets
 * getter, BindNativeAd, UnbindNativeAd and Destroy) look up the Java method by its
 * name-and-signature string in the shared _members table. They then invoke that method on this
 * instance's handle. Incoming calls enter through the n_ methods, which find the managed
 * IMediatedNativeAd behind the Java reference and forward the call to it. Each n_ method is
 * exposed as a delegate that its Get...Handler method builds on first request and stores in a cb_
 * field.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Monetization.Ads.Mediation.Nativeads
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.monetization.ads.mediation.nativeads']/interface[@name='MediatedNativeAd']"
	[global::Android.Runtime.Register ("com/monetization/ads/mediation/nativeads/MediatedNativeAd", DoNotGenerateAcw=true)]
	internal class IMediatedNativeAdInvoker : global::Java.Lang.Object, global::Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAd {

		/// <summary>
		/// One member table is shared by all instances and binds the Java interface name to this
		/// type; every property and method below resolves its Java method through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/monetization/ads/mediation/nativeads/MediatedNativeAd", typeof (IMediatedNativeAdInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// These fields start null and are filled lazily by the matching Get...Handler method, so
		/// each delegate is created on first request and reused afterwards.
		/// </summary>
		static Delegate? cb_getMediatedNativeAdAssets_GetMediatedNativeAdAssets_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAdAssets_;
		static Delegate? cb_bindNativeAd_BindNativeAd_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAdViewProvider__V;
		static Delegate? cb_destroy_Destroy_V;
		static Delegate? cb_unbindNativeAd_UnbindNativeAd_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAdViewProvider__V;

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Takes over an existing Java reference; the transfer value tells the base class whether
		/// this wrapper now owns that reference or only borrows it.
		/// </summary>
		public IMediatedNativeAdInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// On the first call this wraps n_GetMediatedNativeAdAssets in a delegate with the (env,
		/// this) to object-handle shape; later calls return the cached delegate.
		/// </summary>
		static Delegate GetGetMediatedNativeAdAssetsHandler ()
		{
			if (cb_getMediatedNativeAdAssets_GetMediatedNativeAdAssets_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAdAssets_ == null)
				cb_getMediatedNativeAdAssets_GetMediatedNativeAdAssets_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAdAssets_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetMediatedNativeAdAssets);
			return cb_getMediatedNativeAdAssets_GetMediatedNativeAdAssets_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAdAssets_;
		}

		/// <summary>
		/// Runs when Java calls getMediatedNativeAdAssets on a managed implementation. It reads the
		/// managed property and returns a new local JNI reference, so Java receives an owned
		/// handle.
		/// </summary>
		static IntPtr n_GetMediatedNativeAdAssets (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the incoming reference belongs to the Java caller and
			// must not be released here.
			global::Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAd __this = global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.MediatedNativeAdAssets);
		}

		public unsafe global::Com.Monetization.Ads.Mediation.Nativeads.MediatedNativeAdAssets? MediatedNativeAdAssets {
			get {
				const string __id = "getMediatedNativeAdAssets.()Lcom/monetization/ads/mediation/nativeads/MediatedNativeAdAssets;";
				// The call is dispatched virtually on the Java object, so whichever class
				// implements the interface on the Java side handles it.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// TransferLocalRef hands the returned local reference to the managed wrapper,
				// which then owns and releases it; a null Java result gives null.
				return global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Nativeads.MediatedNativeAdAssets> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetBindNativeAd_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAdViewProvider_Handler ()
		{
			if (cb_bindNativeAd_BindNativeAd_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAdViewProvider__V == null)
				cb_bindNativeAd_BindNativeAd_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAdViewProvider__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_BindNativeAd_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAdViewProvider_);
			return cb_bindNativeAd_BindNativeAd_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAdViewProvider__V;
		}

		/// <summary>
		/// Callback entry for bindNativeAd from Java: it converts both handles to managed objects
		/// and forwards the view provider to the managed implementation.
		/// </summary>
		static void n_BindNativeAd_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAdViewProvider_ (IntPtr jnienv, IntPtr native__this, IntPtr native_viewProvider)
		{
			global::Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAd __this = global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A Java null reference here produces a null viewProvider, which is then passed on
			// unchanged.
			global::Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdViewProvider? viewProvider = global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdViewProvider> (native_viewProvider, JniHandleOwnership.DoNotTransfer);
			__this.BindNativeAd (viewProvider!);
		}

		public unsafe void BindNativeAd (global::Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdViewProvider viewProvider)
		{
			const string __id = "bindNativeAd.(Lcom/monetization/ads/mediation/nativeads/MediatedNativeAdViewProvider;)V";
			try {
				// Only one argument is needed, so a single JniArgumentValue is allocated on the
				// stack and lives only for this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null viewProvider is sent to Java as a zero handle, that is, as Java null.
				__args [0] = new JniArgumentValue ((viewProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewProvider).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the managed wrapper reachable until the Java call returns, so its handle
				// cannot be collected and invalidated while Java still uses it.
				GC.KeepAlive (viewProvider);
			}
		}

		static Delegate GetDestroyHandler ()
		{
			if (cb_destroy_Destroy_V == null)
				cb_destroy_Destroy_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Destroy);
			return cb_destroy_Destroy_V;
		}

		/// <summary>
		/// Callback entry for destroy from Java: it resolves the managed implementation and calls
		/// its Destroy.
		/// </summary>
		static void n_Destroy (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAd __this = global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Destroy ();
		}

		public unsafe void Destroy ()
		{
			const string __id = "destroy.()V";
			// There are no arguments, so null is passed in place of an argument array.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Builds and caches the delegate for n_UnbindNativeAd in the same lazy way as the bind
		/// handler.
		/// </summary>
		static Delegate GetUnbindNativeAd_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAdViewProvider_Handler ()
		{
			if (cb_unbindNativeAd_UnbindNativeAd_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAdViewProvider__V == null)
				cb_unbindNativeAd_UnbindNativeAd_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAdViewProvider__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UnbindNativeAd_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAdViewProvider_);
			return cb_unbindNativeAd_UnbindNativeAd_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAdViewProvider__V;
		}

		/// <summary>
		/// Mirrors the bind callback: it resolves both handles without taking ownership and
		/// forwards to the managed UnbindNativeAd.
		/// </summary>
		static void n_UnbindNativeAd_Lcom_monetization_ads_mediation_nativeads_MediatedNativeAdViewProvider_ (IntPtr jnienv, IntPtr native__this, IntPtr native_viewProvider)
		{
			global::Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAd __this = global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdViewProvider? viewProvider = global::Java.Lang.Object.GetObject<global::Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdViewProvider> (native_viewProvider, JniHandleOwnership.DoNotTransfer);
			__this.UnbindNativeAd (viewProvider!);
		}

		/// <summary>
		/// It follows the same marshalling steps as BindNativeAd, but targets the unbindNativeAd
		/// Java method.
		/// </summary>
		public unsafe void UnbindNativeAd (global::Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdViewProvider viewProvider)
		{
			const string __id = "unbindNativeAd.(Lcom/monetization/ads/mediation/nativeads/MediatedNativeAdViewProvider;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((viewProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewProvider).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// As in BindNativeAd, this keeps viewProvider alive until the Java call has
				// finished.
				GC.KeepAlive (viewProvider);
			}
		}

	}
}
