/*
 * Binds the Java interface AppOpenAd, which adds SetAdEventListener and Show to the members
 * inherited from IAdObject. IAppOpenAdInvoker is the managed proxy named in the Register
 * attribute; it represents a Java object that implements the interface. Its properties and methods
 * call the Java side through InvokeAbstract calls on one static member table. Each static n_
 * method handles the opposite direction. When Java calls into a managed implementation, the
 * matching Get…Handler builds a delegate on first use and caches it in a static field. The n_
 * method then finds the managed object from the JNI handle, calls its member and converts any
 * result back into a local JNI reference.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Appopenad {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.appopenad']/interface[@name='AppOpenAd']"
	[Register ("com/yandex/mobile/ads/appopenad/AppOpenAd", "", "Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdInvoker")]
	public partial interface IAppOpenAd : global::Com.Yandex.Mobile.Ads.Common.IAdObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.appopenad']/interface[@name='AppOpenAd']/method[@name='setAdEventListener' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.appopenad.AppOpenAdEventListener']]"
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Trimming is not enabled for this target, and partial binding projects are not annotated.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "AOT is not enabled for this target, and partial binding projects are not annotated.")]
		[global::Android.Runtime.Register ("setAdEventListener", "(Lcom/yandex/mobile/ads/appopenad/AppOpenAdEventListener;)V", "GetSetAdEventListener_Lcom_yandex_mobile_ads_appopenad_AppOpenAdEventListener_Handler:Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdInvoker, MauiYandexAds")]
		void SetAdEventListener (global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdEventListener appOpenAdEventListener);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.appopenad']/interface[@name='AppOpenAd']/method[@name='show' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Trimming is not enabled for this target, and partial binding projects are not annotated.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "AOT is not enabled for this target, and partial binding projects are not annotated.")]
		[global::Android.Runtime.Register ("show", "(Landroid/app/Activity;)V", "GetShow_Landroid_app_Activity_Handler:Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdInvoker, MauiYandexAds")]
		void Show (global::Android.App.Activity activity);
	}

	/// <summary>
	/// DoNotGenerateAcw stops a Java wrapper class being produced for the invoker; it only wraps
	/// existing Java objects.
	/// </summary>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/appopenad/AppOpenAd", DoNotGenerateAcw=true)]
	internal class IAppOpenAdInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAd {
		/// <summary>
		/// Member table keyed on the Java interface name; every call below resolves its method ID
		/// here.
		/// </summary>
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_appopenad_AppOpenAd = new XAPeerMembers ("com/yandex/mobile/ads/appopenad/AppOpenAd", typeof (IAppOpenAdInvoker));

		static IntPtr java_class_ref {
			get {
				return _members_com_yandex_mobile_ads_appopenad_AppOpenAd.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Trimming is not enabled for this target, and partial binding projects are not annotated.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "AOT is not enabled for this target, and partial binding projects are not annotated.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				// Returns the interface table, so base-class dispatch resolves against AppOpenAd
				// rather than a concrete Java class.
				return _members_com_yandex_mobile_ads_appopenad_AppOpenAd;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Trimming is not enabled for this target, and partial binding projects are not annotated.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "AOT is not enabled for this target, and partial binding projects are not annotated.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_yandex_mobile_ads_appopenad_AppOpenAd.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Trimming is not enabled for this target, and partial binding projects are not annotated.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "AOT is not enabled for this target, and partial binding projects are not annotated.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_yandex_mobile_ads_appopenad_AppOpenAd.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that implements AppOpenAd; transfer decides whether the invoker owns
		/// the reference.
		/// </summary>
		public IAppOpenAdInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Cached delegate for the getAdAttributes callback; it stays null until the first request.
		/// </summary>
		static Delegate cb_getAdAttributes_GetAdAttributes_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetGetAdAttributesHandler ()
		{
			// Builds the wrapped delegate on first request and returns the same instance
			// afterwards.
			if (cb_getAdAttributes_GetAdAttributes_Ljava_util_List_ == null)
				cb_getAdAttributes_GetAdAttributes_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAdAttributes);
			return cb_getAdAttributes_GetAdAttributes_Ljava_util_List_;
		}

		static IntPtr n_GetAdAttributes (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed implementation without taking ownership of the caller's reference
			// and reads AdAttributes. The list is returned to Java as a new local reference. The
			// null-forgiving operator assumes the lookup found a peer.
			return JavaList<global::Com.Yandex.Mobile.Ads.Common.IAdAttributes>.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.AdAttributes);
		}
#pragma warning restore 0169

		public unsafe global::System.Collections.Generic.IList<global::Com.Yandex.Mobile.Ads.Common.IAdAttributes> AdAttributes {
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Trimming is not enabled for this target, and partial binding projects are not annotated.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "AOT is not enabled for this target, and partial binding projects are not annotated.")]
			get  {
				const string __id = "getAdAttributes.()Ljava/util/List;";

				// The abstract variant is used because the target is an interface method with no
				// fixed implementation class.
				var __rm = _members_com_yandex_mobile_ads_appopenad_AppOpenAd.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// Takes over the returned local reference and exposes the Java list as IList of
				// IAdAttributes.
				return global::Android.Runtime.JavaList<global::Com.Yandex.Mobile.Ads.Common.IAdAttributes>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getInfo_GetInfo_Lcom_yandex_mobile_ads_common_AdInfo_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for getInfo, following the same create-once-and-cache pattern as
		/// GetGetAdAttributesHandler.
		/// </summary>
		static Delegate GetGetInfoHandler ()
		{
			if (cb_getInfo_GetInfo_Lcom_yandex_mobile_ads_common_AdInfo_ == null)
				cb_getInfo_GetInfo_Lcom_yandex_mobile_ads_common_AdInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetInfo);
			return cb_getInfo_GetInfo_Lcom_yandex_mobile_ads_common_AdInfo_;
		}

		static IntPtr n_GetInfo (IntPtr jnienv, IntPtr native__this)
		{
			// Converts the managed AdInfo back into a local JNI reference for the Java caller.
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Info);
		}
#pragma warning restore 0169

		public unsafe global::Com.Yandex.Mobile.Ads.Common.AdInfo Info {
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Trimming is not enabled for this target, and partial binding projects are not annotated.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "AOT is not enabled for this target, and partial binding projects are not annotated.")]
			get  {
				const string __id = "getInfo.()Lcom/yandex/mobile/ads/common/AdInfo;";

				var __rm = _members_com_yandex_mobile_ads_appopenad_AppOpenAd.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// Turns the returned local reference into an AdInfo peer, transferring ownership
				// of that reference to the wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_setAdEventListener_SetAdEventListener_Lcom_yandex_mobile_ads_appopenad_AppOpenAdEventListener__V;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the interface's Register attribute for setAdEventListener.
		/// </summary>
		static Delegate GetSetAdEventListener_Lcom_yandex_mobile_ads_appopenad_AppOpenAdEventListener_Handler ()
		{
			if (cb_setAdEventListener_SetAdEventListener_Lcom_yandex_mobile_ads_appopenad_AppOpenAdEventListener__V == null)
				cb_setAdEventListener_SetAdEventListener_Lcom_yandex_mobile_ads_appopenad_AppOpenAdEventListener__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetAdEventListener_Lcom_yandex_mobile_ads_appopenad_AppOpenAdEventListener_);
			return cb_setAdEventListener_SetAdEventListener_Lcom_yandex_mobile_ads_appopenad_AppOpenAdEventListener__V;
		}

		static void n_SetAdEventListener_Lcom_yandex_mobile_ads_appopenad_AppOpenAdEventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_appOpenAdEventListener)
		{
			global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAd __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The listener may be null here even though the interface parameter is non-nullable;
			// it is passed on unchanged.
			global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdEventListener? appOpenAdEventListener = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdEventListener> (native_appOpenAdEventListener, JniHandleOwnership.DoNotTransfer);
			__this.SetAdEventListener (appOpenAdEventListener);
		}
#pragma warning restore 0169

		public unsafe void SetAdEventListener (global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdEventListener appOpenAdEventListener)
		{
			const string __id = "setAdEventListener.(Lcom/yandex/mobile/ads/appopenad/AppOpenAdEventListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A non-null listener must derive from Java.Lang.Object or this cast throws
				// InvalidCastException; null is sent to Java as null.
				__args [0] = new JniArgumentValue ((appOpenAdEventListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appOpenAdEventListener).Handle);
				_members_com_yandex_mobile_ads_appopenad_AppOpenAd.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the listener alive until Java has finished with its handle.
				GC.KeepAlive (appOpenAdEventListener);
			}
		}

		static Delegate cb_show_Show_Landroid_app_Activity__V;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the interface's Register attribute for show.
		/// </summary>
		static Delegate GetShow_Landroid_app_Activity_Handler ()
		{
			if (cb_show_Show_Landroid_app_Activity__V == null)
				cb_show_Show_Landroid_app_Activity__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Show_Landroid_app_Activity_);
			return cb_show_Show_Landroid_app_Activity__V;
		}

		static void n_Show_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_activity)
		{
			global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAd __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the incoming Activity handle without taking ownership; a null handle yields a
			// null activity.
			global::Android.App.Activity? activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
			__this.Show (activity);
		}
#pragma warning restore 0169

		public unsafe void Show (global::Android.App.Activity activity)
		{
			const string __id = "show.(Landroid/app/Activity;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes a Java null; a non-null activity supplies its own JNI handle.
				__args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				_members_com_yandex_mobile_ads_appopenad_AppOpenAd.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Prevents the activity from being collected while the JNI call uses its raw
				// handle.
				GC.KeepAlive (activity);
			}
		}

	}
}
