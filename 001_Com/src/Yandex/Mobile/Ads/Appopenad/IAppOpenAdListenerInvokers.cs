/*
 * Wraps Java objects that implement the app-open ad listener interfaces AppOpenAdEventListener and
 * AppOpenAdLoadListener, and carries calls both ways across JNI. A managed call to an On method
 * turns its arguments into JNI handles and invokes the abstract Java method, found by its
 * "name.signature" id in the class's static member table. In the other direction, each Java
 * callback enters through a static n_ method: it resolves the Java receiver to its managed peer,
 * wraps any argument, and forwards to the interface method. Each n_ method is reached through a
 * delegate that its Get…Handler creates on the first call and caches in a static cb_ field.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Appopenad {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.appopenad']/interface[@name='AppOpenAdEventListener']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/appopenad/AppOpenAdEventListener", DoNotGenerateAcw=true)]
	internal partial class IAppOpenAdEventListenerInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdEventListener {
		/// <summary>
		/// Member table for the Java interface AppOpenAdEventListener; every
		/// InvokeAbstractVoidMethod call below resolves its Java method through it.
		/// </summary>
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_appopenad_AppOpenAdEventListener = new XAPeerMembers ("com/yandex/mobile/ads/appopenad/AppOpenAdEventListener", typeof (IAppOpenAdEventListenerInvoker));

		/// <summary>
		/// Returns the JNI class handle for the listener interface, the same value ThresholdClass
		/// returns.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members_com_yandex_mobile_ads_appopenad_AppOpenAdEventListener.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members_com_yandex_mobile_ads_appopenad_AppOpenAdEventListener; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_yandex_mobile_ads_appopenad_AppOpenAdEventListener.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_yandex_mobile_ads_appopenad_AppOpenAdEventListener.ManagedPeerType; }
		}

		/// <summary>
		/// Public so the runtime can wrap any Java object that implements the interface; transfer
		/// says whether handle is taken over.
		/// </summary>
		public IAppOpenAdEventListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Null until GetOnAdClickedHandler first runs, then it holds the delegate that wraps
		/// n_OnAdClicked.
		/// </summary>
		static Delegate? cb_onAdClicked_OnAdClicked__V;
#pragma warning disable 0169
		/// <summary>
		/// The cast to _JniMarshal_PP_V fixes the native shape: a JNI environment pointer and a
		/// receiver pointer, with a void return.
		/// </summary>
		static Delegate GetOnAdClickedHandler ()
		{
			if (cb_onAdClicked_OnAdClicked__V == null)
				cb_onAdClicked_OnAdClicked__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnAdClicked);
			return cb_onAdClicked_OnAdClicked__V;
		}

		/// <summary>
		/// The receiver handle belongs to the JNI caller, so DoNotTransfer keeps this lookup from
		/// releasing it. The null-forgiving mark only silences the compiler, and a null peer would
		/// fail at the call.
		/// </summary>
		static void n_OnAdClicked (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnAdClicked ();
		}
#pragma warning restore 0169

		/// <summary>
		/// The Java method takes no parameters, so the argument pointer is null.
		/// </summary>
		public unsafe void OnAdClicked ()
		{
			const string __id = "onAdClicked.()V";
			_members_com_yandex_mobile_ads_appopenad_AppOpenAdEventListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		static Delegate? cb_onAdDismissed_OnAdDismissed__V;
#pragma warning disable 0169
		/// <summary>
		/// Same lazy caching as the clicked handler, but for n_OnAdDismissed.
		/// </summary>
		static Delegate GetOnAdDismissedHandler ()
		{
			if (cb_onAdDismissed_OnAdDismissed__V == null)
				cb_onAdDismissed_OnAdDismissed__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnAdDismissed);
			return cb_onAdDismissed_OnAdDismissed__V;
		}

		static void n_OnAdDismissed (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnAdDismissed ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java onAdDismissed with no arguments.
		/// </summary>
		public unsafe void OnAdDismissed ()
		{
			const string __id = "onAdDismissed.()V";
			_members_com_yandex_mobile_ads_appopenad_AppOpenAdEventListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Cached delegate for the one-argument failed-to-show callback.
		/// </summary>
		static Delegate? cb_onAdFailedToShow_OnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError__V;
#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPL_V adds one object-reference parameter after the environment and receiver
		/// pointers.
		/// </summary>
		static Delegate GetOnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError_Handler ()
		{
			if (cb_onAdFailedToShow_OnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError__V == null)
				cb_onAdFailedToShow_OnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError_);
			return cb_onAdFailedToShow_OnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError__V;
		}

		/// <summary>
		/// native_adError is wrapped without taking ownership. A zero handle yields null, and the
		/// null-forgiving mark passes that null on unchanged.
		/// </summary>
		static void n_OnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_adError)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var adError = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.IAdError> (native_adError, JniHandleOwnership.DoNotTransfer);
			__this.OnAdFailedToShow (adError!);
		}
#pragma warning restore 0169

		/// <summary>
		/// Builds a one-slot argument array on the stack. A null adError is sent as a zero handle,
		/// which is a Java null. The cast to Java.Lang.Object means a non-null adError that is not
		/// such an object throws InvalidCastException.
		/// </summary>
		public unsafe void OnAdFailedToShow (global::Com.Yandex.Mobile.Ads.Common.IAdError adError)
		{
			const string __id = "onAdFailedToShow.(Lcom/yandex/mobile/ads/common/AdError;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((adError == null) ? IntPtr.Zero : ((global::Java.Lang.Object) adError).Handle);
				_members_com_yandex_mobile_ads_appopenad_AppOpenAdEventListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps adError reachable until the Java call returns, so its handle cannot be
				// finalized while Java is still using it.
				global::System.GC.KeepAlive (adError);
			}
		}

		/// <summary>
		/// Cached delegate for the impression callback, built with the same one-reference shape as
		/// the failed-to-show callback.
		/// </summary>
		static Delegate? cb_onAdImpression_OnAdImpression_Lcom_yandex_mobile_ads_common_ImpressionData__V;
#pragma warning disable 0169
		static Delegate GetOnAdImpression_Lcom_yandex_mobile_ads_common_ImpressionData_Handler ()
		{
			if (cb_onAdImpression_OnAdImpression_Lcom_yandex_mobile_ads_common_ImpressionData__V == null)
				cb_onAdImpression_OnAdImpression_Lcom_yandex_mobile_ads_common_ImpressionData__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdImpression_Lcom_yandex_mobile_ads_common_ImpressionData_);
			return cb_onAdImpression_OnAdImpression_Lcom_yandex_mobile_ads_common_ImpressionData__V;
		}

		/// <summary>
		/// Wraps the impression data without ownership and passes a null through if the handle is
		/// zero.
		/// </summary>
		static void n_OnAdImpression_Lcom_yandex_mobile_ads_common_ImpressionData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_impressionData)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var impressionData = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.IImpressionData> (native_impressionData, JniHandleOwnership.DoNotTransfer);
			__this.OnAdImpression (impressionData!);
		}
#pragma warning restore 0169

		/// <summary>
		/// Handles null and non-Java.Lang.Object arguments the same way OnAdFailedToShow does.
		/// </summary>
		public unsafe void OnAdImpression (global::Com.Yandex.Mobile.Ads.Common.IImpressionData impressionData)
		{
			const string __id = "onAdImpression.(Lcom/yandex/mobile/ads/common/ImpressionData;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((impressionData == null) ? IntPtr.Zero : ((global::Java.Lang.Object) impressionData).Handle);
				_members_com_yandex_mobile_ads_appopenad_AppOpenAdEventListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps impressionData alive for the length of the JNI call.
				global::System.GC.KeepAlive (impressionData);
			}
		}

		static Delegate? cb_onAdShown_OnAdShown__V;
#pragma warning disable 0169
		/// <summary>
		/// Lazily creates the delegate for n_OnAdShown and reuses it after that.
		/// </summary>
		static Delegate GetOnAdShownHandler ()
		{
			if (cb_onAdShown_OnAdShown__V == null)
				cb_onAdShown_OnAdShown__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnAdShown);
			return cb_onAdShown_OnAdShown__V;
		}

		static void n_OnAdShown (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnAdShown ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Invokes the Java onAdShown with no arguments.
		/// </summary>
		public unsafe void OnAdShown ()
		{
			const string __id = "onAdShown.()V";
			_members_com_yandex_mobile_ads_appopenad_AppOpenAdEventListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.appopenad']/interface[@name='AppOpenAdLoadListener']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/appopenad/AppOpenAdLoadListener", DoNotGenerateAcw=true)]
	internal partial class IAppOpenAdLoadListenerInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdLoadListener {
		/// <summary>
		/// Member table for AppOpenAdLoadListener. It is separate from the event listener's table,
		/// so method ids resolve against that interface.
		/// </summary>
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_appopenad_AppOpenAdLoadListener = new XAPeerMembers ("com/yandex/mobile/ads/appopenad/AppOpenAdLoadListener", typeof (IAppOpenAdLoadListenerInvoker));

		static IntPtr java_class_ref {
			get { return _members_com_yandex_mobile_ads_appopenad_AppOpenAdLoadListener.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members_com_yandex_mobile_ads_appopenad_AppOpenAdLoadListener; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_yandex_mobile_ads_appopenad_AppOpenAdLoadListener.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_yandex_mobile_ads_appopenad_AppOpenAdLoadListener.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that implements the load listener; transfer decides ownership of
		/// handle.
		/// </summary>
		public IAppOpenAdLoadListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		static Delegate? cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate for n_OnAdFailedToLoad on the first call, using the one-reference
		/// native shape.
		/// </summary>
		static Delegate GetOnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_Handler ()
		{
			if (cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V == null)
				cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_);
			return cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V;
		}

		/// <summary>
		/// Resolves the receiver and the error without taking ownership of either. The error may be
		/// null if Java passed null.
		/// </summary>
		static void n_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_error)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdLoadListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var error = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdRequestError> (native_error, JniHandleOwnership.DoNotTransfer);
			__this.OnAdFailedToLoad (error!);
		}
#pragma warning restore 0169

		/// <summary>
		/// Java-bound half of the load-failure callback: the error is sent as its handle, or as
		/// zero when null.
		/// </summary>
		public unsafe void OnAdFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError error)
		{
			const string __id = "onAdFailedToLoad.(Lcom/yandex/mobile/ads/common/AdRequestError;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Casting to Java.Lang.Object reads the handle. AdRequestError already derives
				// from it, so this cast cannot fail for a non-null error.
				__args [0] = new JniArgumentValue ((error == null) ? IntPtr.Zero : ((global::Java.Lang.Object) error).Handle);
				_members_com_yandex_mobile_ads_appopenad_AppOpenAdLoadListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Stops error from being collected before Java has finished the call.
				global::System.GC.KeepAlive (error);
			}
		}

		static Delegate? cb_onAdLoaded_OnAdLoaded_Lcom_yandex_mobile_ads_appopenad_AppOpenAd__V;
#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate that wraps n_OnAdLoaded.
		/// </summary>
		static Delegate GetOnAdLoaded_Lcom_yandex_mobile_ads_appopenad_AppOpenAd_Handler ()
		{
			if (cb_onAdLoaded_OnAdLoaded_Lcom_yandex_mobile_ads_appopenad_AppOpenAd__V == null)
				cb_onAdLoaded_OnAdLoaded_Lcom_yandex_mobile_ads_appopenad_AppOpenAd__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdLoaded_Lcom_yandex_mobile_ads_appopenad_AppOpenAd_);
			return cb_onAdLoaded_OnAdLoaded_Lcom_yandex_mobile_ads_appopenad_AppOpenAd__V;
		}

		/// <summary>
		/// Wraps the loaded ad as IAppOpenAd and forwards it to the managed listener's OnAdLoaded.
		/// </summary>
		static void n_OnAdLoaded_Lcom_yandex_mobile_ads_appopenad_AppOpenAd_ (IntPtr jnienv, IntPtr native__this, IntPtr native_appOpenAd)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdLoadListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var appOpenAd = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAd> (native_appOpenAd, JniHandleOwnership.DoNotTransfer);
			__this.OnAdLoaded (appOpenAd!);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends appOpenAd to the Java onAdLoaded as a single object argument.
		/// </summary>
		public unsafe void OnAdLoaded (global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAd appOpenAd)
		{
			const string __id = "onAdLoaded.(Lcom/yandex/mobile/ads/appopenad/AppOpenAd;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// An appOpenAd that is not a Java.Lang.Object throws InvalidCastException here,
				// before any JNI call.
				__args [0] = new JniArgumentValue ((appOpenAd == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appOpenAd).Handle);
				_members_com_yandex_mobile_ads_appopenad_AppOpenAdLoadListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps appOpenAd reachable until the invocation has completed.
				global::System.GC.KeepAlive (appOpenAd);
			}
		}
	}
}
