/*
 * Lets managed code use three Java types through JNI: a rewarded ad, its event listener and its
 * load listener. It also lets Java call managed implementations of them. Each invoker wraps a Java
 * reference, and its methods look up a Java method by name and JNI signature in the class's static
 * member cache. They pass any argument in a stack-allocated slot and invoke the method. In the
 * other direction, each Get...Handler builds a delegate over an n_ callback on first request and
 * caches it. The callback finds the managed object behind the Java receiver, wraps Java arguments
 * without taking ownership and forwards the call.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Rewarded {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.rewarded']/interface[@name='RewardedAd']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/rewarded/RewardedAd", DoNotGenerateAcw=true)]
	internal partial class IRewardedAdInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAd {
		/// <summary>
		/// Static cache for the Java rewarded-ad interface, created once at type initialization;
		/// every outbound call in this class goes through it.
		/// </summary>
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_rewarded_RewardedAd = new XAPeerMembers ("com/yandex/mobile/ads/rewarded/RewardedAd", typeof (IRewardedAdInvoker));

		/// <summary>
		/// JNI class handle of the rewarded-ad interface, the same value ThresholdClass returns.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members_com_yandex_mobile_ads_rewarded_RewardedAd.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Makes the base class use this interface's cache; the attributes only hide the member
		/// from debugger views and IntelliSense.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members_com_yandex_mobile_ads_rewarded_RewardedAd; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_yandex_mobile_ads_rewarded_RewardedAd.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports IRewardedAdInvoker, the type the cache was built for.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_yandex_mobile_ads_rewarded_RewardedAd.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that implements the rewarded-ad interface; transfer says whether
		/// ownership of handle moves to the wrapper.
		/// </summary>
		public IRewardedAdInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Null until GetGetAdAttributesHandler first runs; after that, the static field keeps the
		/// delegate reachable.
		/// </summary>
		static Delegate? cb_getAdAttributes_GetAdAttributes__Ljava_util_List_;
#pragma warning disable 0169
		/// <summary>
		/// Wraps n_GetAdAttributes with JNINativeWrapper.CreateDelegate on the first request; later
		/// requests get the cached delegate.
		/// </summary>
		static Delegate GetGetAdAttributesHandler ()
		{
			if (cb_getAdAttributes_GetAdAttributes__Ljava_util_List_ == null)
				cb_getAdAttributes_GetAdAttributes__Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAdAttributes);
			return cb_getAdAttributes_GetAdAttributes__Ljava_util_List_;
		}

		/// <summary>
		/// Entry point for Java calling getAdAttributes on a managed implementation. The receiver
		/// handle is borrowed (DoNotTransfer), and the managed list goes back as a new local Java
		/// list reference.
		/// </summary>
		static IntPtr n_GetAdAttributes (IntPtr jnienv, IntPtr native__this)
		{
			return JavaList<global::Com.Yandex.Mobile.Ads.Common.IAdAttributes>.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.AdAttributes);
		}
#pragma warning restore 0169

		/// <summary>
		/// Each read makes a new JNI call; no result is kept in the wrapper.
		/// </summary>
		public unsafe global::System.Collections.Generic.IList<global::Com.Yandex.Mobile.Ads.Common.IAdAttributes> AdAttributes {
			get {
				const string __id = "getAdAttributes.()Ljava/util/List;";
				// The argument pointer is null because getAdAttributes.()Ljava/util/List; has an
				// empty parameter list.
				var __rm = _members_com_yandex_mobile_ads_rewarded_RewardedAd.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The list wrapper takes over the returned local reference; the ! asserts a
				// non-null result without checking it.
				return global::Android.Runtime.JavaList<global::Com.Yandex.Mobile.Ads.Common.IAdAttributes>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate? cb_getInfo_GetInfo__Lcom_yandex_mobile_ads_common_AdInfo_;
#pragma warning disable 0169
		static Delegate GetGetInfoHandler ()
		{
			if (cb_getInfo_GetInfo__Lcom_yandex_mobile_ads_common_AdInfo_ == null)
				cb_getInfo_GetInfo__Lcom_yandex_mobile_ads_common_AdInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetInfo);
			return cb_getInfo_GetInfo__Lcom_yandex_mobile_ads_common_AdInfo_;
		}

		/// <summary>
		/// Inbound getInfo: converts the managed AdInfo result into a local JNI reference for Java.
		/// </summary>
		static IntPtr n_GetInfo (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Info);
		}
#pragma warning restore 0169

		/// <summary>
		/// Outbound getInfo, fetched from Java again on every read.
		/// </summary>
		public unsafe global::Com.Yandex.Mobile.Ads.Common.AdInfo Info {
			get {
				const string __id = "getInfo.()Lcom/yandex/mobile/ads/common/AdInfo;";
				var __rm = _members_com_yandex_mobile_ads_rewarded_RewardedAd.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// Wraps the returned AdInfo and takes ownership of the call's local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Delegate slot for inbound setAdEventListener, filled on the first handler request.
		/// </summary>
		static Delegate? cb_setAdEventListener_SetAdEventListener_Lcom_yandex_mobile_ads_rewarded_RewardedAdEventListener__V;
#pragma warning disable 0169
		static Delegate GetSetAdEventListener_Lcom_yandex_mobile_ads_rewarded_RewardedAdEventListener_Handler ()
		{
			if (cb_setAdEventListener_SetAdEventListener_Lcom_yandex_mobile_ads_rewarded_RewardedAdEventListener__V == null)
				cb_setAdEventListener_SetAdEventListener_Lcom_yandex_mobile_ads_rewarded_RewardedAdEventListener__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetAdEventListener_Lcom_yandex_mobile_ads_rewarded_RewardedAdEventListener_);
			return cb_setAdEventListener_SetAdEventListener_Lcom_yandex_mobile_ads_rewarded_RewardedAdEventListener__V;
		}

		/// <summary>
		/// Java passes its own references for the ad and the listener. Both are wrapped with
		/// DoNotTransfer, so the managed side never deletes references it doesn't own.
		/// </summary>
		static void n_SetAdEventListener_Lcom_yandex_mobile_ads_rewarded_RewardedAdEventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_rewardedAdEventListener)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var rewardedAdEventListener = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdEventListener> (native_rewardedAdEventListener, JniHandleOwnership.DoNotTransfer);
			__this.SetAdEventListener (rewardedAdEventListener!);
		}
#pragma warning restore 0169

		/// <summary>
		/// A listener that isn't a Java.Lang.Object makes the cast below throw InvalidCastException
		/// before any JNI call.
		/// </summary>
		public unsafe void SetAdEventListener (global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdEventListener rewardedAdEventListener)
		{
			// The id (Lcom/yandex/mobile/ads/rewarded/RewardedAdEventListener;)V means one
			// listener argument and a void return.
			const string __id = "setAdEventListener.(Lcom/yandex/mobile/ads/rewarded/RewardedAdEventListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null listener maps to IntPtr.Zero; otherwise the listener's own Java handle is
				// passed.
				__args [0] = new JniArgumentValue ((rewardedAdEventListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) rewardedAdEventListener).Handle);
				_members_com_yandex_mobile_ads_rewarded_RewardedAd.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Holds the listener reachable through the whole JNI call, including when it
				// throws, so its Java peer isn't collected while the handle is in use.
				global::System.GC.KeepAlive (rewardedAdEventListener);
			}
		}

		/// <summary>
		/// Delegate slot for inbound show(Activity).
		/// </summary>
		static Delegate? cb_show_Show_Landroid_app_Activity__V;
#pragma warning disable 0169
		static Delegate GetShow_Landroid_app_Activity_Handler ()
		{
			if (cb_show_Show_Landroid_app_Activity__V == null)
				cb_show_Show_Landroid_app_Activity__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Show_Landroid_app_Activity_);
			return cb_show_Show_Landroid_app_Activity__V;
		}

		/// <summary>
		/// Inbound show: borrows both handles and calls Show on the managed ad.
		/// </summary>
		static void n_Show_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_activity)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
			__this.Show (activity!);
		}
#pragma warning restore 0169

		/// <summary>
		/// Outbound show; the Activity goes by handle, or as null when activity is null.
		/// </summary>
		public unsafe void Show (global::Android.App.Activity activity)
		{
			const string __id = "show.(Landroid/app/Activity;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A single stack slot holds the Activity handle.
				__args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				_members_com_yandex_mobile_ads_rewarded_RewardedAd.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the Activity wrapper alive until show returns.
				global::System.GC.KeepAlive (activity);
			}
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.rewarded']/interface[@name='RewardedAdEventListener']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/rewarded/RewardedAdEventListener", DoNotGenerateAcw=true)]
	internal partial class IRewardedAdEventListenerInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdEventListener {
		/// <summary>
		/// Member cache for the Java event-listener interface. Its six callbacks below are each
		/// resolved by name and JNI signature through this cache.
		/// </summary>
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_rewarded_RewardedAdEventListener = new XAPeerMembers ("com/yandex/mobile/ads/rewarded/RewardedAdEventListener", typeof (IRewardedAdEventListenerInvoker));

		/// <summary>
		/// Class handle of the listener interface, read from the cache.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members_com_yandex_mobile_ads_rewarded_RewardedAdEventListener.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members_com_yandex_mobile_ads_rewarded_RewardedAdEventListener; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_yandex_mobile_ads_rewarded_RewardedAdEventListener.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_yandex_mobile_ads_rewarded_RewardedAdEventListener.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java listener object so managed code can fire its callbacks.
		/// </summary>
		public IRewardedAdEventListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Cached delegate for the no-argument onAdClicked callback.
		/// </summary>
		static Delegate? cb_onAdClicked_OnAdClicked__V;
#pragma warning disable 0169
		/// <summary>
		/// Uses the _JniMarshal_PP_V shape: env and this only, with a void result.
		/// </summary>
		static Delegate GetOnAdClickedHandler ()
		{
			if (cb_onAdClicked_OnAdClicked__V == null)
				cb_onAdClicked_OnAdClicked__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnAdClicked);
			return cb_onAdClicked_OnAdClicked__V;
		}

		/// <summary>
		/// Java-to-managed path for onAdClicked: finds the managed listener behind native__this and
		/// calls it; there are no arguments to convert.
		/// </summary>
		static void n_OnAdClicked (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnAdClicked ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Managed-to-Java path that invokes the Java listener's onAdClicked.
		/// </summary>
		public unsafe void OnAdClicked ()
		{
			// onAdClicked.()V reads as method onAdClicked, an empty parameter list and a void
			// return.
			const string __id = "onAdClicked.()V";
			// The argument pointer is null because nothing is passed, so no KeepAlive is needed
			// either.
			_members_com_yandex_mobile_ads_rewarded_RewardedAdEventListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Delegate slot for onAdDismissed, filled on the first handler request.
		/// </summary>
		static Delegate? cb_onAdDismissed_OnAdDismissed__V;
#pragma warning disable 0169
		static Delegate GetOnAdDismissedHandler ()
		{
			if (cb_onAdDismissed_OnAdDismissed__V == null)
				cb_onAdDismissed_OnAdDismissed__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnAdDismissed);
			return cb_onAdDismissed_OnAdDismissed__V;
		}

		/// <summary>
		/// Inbound onAdDismissed, with the same shape as onAdClicked.
		/// </summary>
		static void n_OnAdDismissed (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnAdDismissed ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Outbound onAdDismissed, with no arguments.
		/// </summary>
		public unsafe void OnAdDismissed ()
		{
			const string __id = "onAdDismissed.()V";
			_members_com_yandex_mobile_ads_rewarded_RewardedAdEventListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Delegate slot for onAdFailedToShow, which carries one AdError reference.
		/// </summary>
		static Delegate? cb_onAdFailedToShow_OnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError__V;
#pragma warning disable 0169
		static Delegate GetOnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError_Handler ()
		{
			if (cb_onAdFailedToShow_OnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError__V == null)
				cb_onAdFailedToShow_OnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError_);
			return cb_onAdFailedToShow_OnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError__V;
		}

		/// <summary>
		/// Inbound onAdFailedToShow: the error handle stays owned by Java, so it is wrapped with
		/// DoNotTransfer before it reaches the managed listener.
		/// </summary>
		static void n_OnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_adError)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var adError = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.IAdError> (native_adError, JniHandleOwnership.DoNotTransfer);
			__this.OnAdFailedToShow (adError!);
		}
#pragma warning restore 0169

		/// <summary>
		/// The id (Lcom/yandex/mobile/ads/common/AdError;)V means one AdError argument and no
		/// result.
		/// </summary>
		public unsafe void OnAdFailedToShow (global::Com.Yandex.Mobile.Ads.Common.IAdError adError)
		{
			const string __id = "onAdFailedToShow.(Lcom/yandex/mobile/ads/common/AdError;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A non-null error must be a Java.Lang.Object or the cast throws; null is sent as
				// IntPtr.Zero.
				__args [0] = new JniArgumentValue ((adError == null) ? IntPtr.Zero : ((global::Java.Lang.Object) adError).Handle);
				_members_com_yandex_mobile_ads_rewarded_RewardedAdEventListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps adError reachable until the call returns.
				global::System.GC.KeepAlive (adError);
			}
		}

		/// <summary>
		/// Delegate slot for onAdImpression(ImpressionData).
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
		/// Inbound onAdImpression: wraps the impression data handle without taking ownership and
		/// forwards it.
		/// </summary>
		static void n_OnAdImpression_Lcom_yandex_mobile_ads_common_ImpressionData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_impressionData)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var impressionData = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.IImpressionData> (native_impressionData, JniHandleOwnership.DoNotTransfer);
			__this.OnAdImpression (impressionData!);
		}
#pragma warning restore 0169

		/// <summary>
		/// Outbound onAdImpression, passing the impression data's Java handle.
		/// </summary>
		public unsafe void OnAdImpression (global::Com.Yandex.Mobile.Ads.Common.IImpressionData impressionData)
		{
			const string __id = "onAdImpression.(Lcom/yandex/mobile/ads/common/ImpressionData;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((impressionData == null) ? IntPtr.Zero : ((global::Java.Lang.Object) impressionData).Handle);
				_members_com_yandex_mobile_ads_rewarded_RewardedAdEventListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps impressionData alive across the JNI call.
				global::System.GC.KeepAlive (impressionData);
			}
		}

		/// <summary>
		/// Delegate slot for the no-argument onAdShown callback.
		/// </summary>
		static Delegate? cb_onAdShown_OnAdShown__V;
#pragma warning disable 0169
		static Delegate GetOnAdShownHandler ()
		{
			if (cb_onAdShown_OnAdShown__V == null)
				cb_onAdShown_OnAdShown__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnAdShown);
			return cb_onAdShown_OnAdShown__V;
		}

		/// <summary>
		/// Inbound onAdShown: only the receiver needs resolving.
		/// </summary>
		static void n_OnAdShown (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnAdShown ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Outbound onAdShown; with no arguments there is no stack slot and no KeepAlive.
		/// </summary>
		public unsafe void OnAdShown ()
		{
			const string __id = "onAdShown.()V";
			_members_com_yandex_mobile_ads_rewarded_RewardedAdEventListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Delegate slot for onRewarded(Reward).
		/// </summary>
		static Delegate? cb_onRewarded_OnRewarded_Lcom_yandex_mobile_ads_rewarded_Reward__V;
#pragma warning disable 0169
		static Delegate GetOnRewarded_Lcom_yandex_mobile_ads_rewarded_Reward_Handler ()
		{
			if (cb_onRewarded_OnRewarded_Lcom_yandex_mobile_ads_rewarded_Reward__V == null)
				cb_onRewarded_OnRewarded_Lcom_yandex_mobile_ads_rewarded_Reward__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnRewarded_Lcom_yandex_mobile_ads_rewarded_Reward_);
			return cb_onRewarded_OnRewarded_Lcom_yandex_mobile_ads_rewarded_Reward__V;
		}

		/// <summary>
		/// Inbound onRewarded: the Reward handle is borrowed from Java and wrapped as IReward for
		/// the managed listener.
		/// </summary>
		static void n_OnRewarded_Lcom_yandex_mobile_ads_rewarded_Reward_ (IntPtr jnienv, IntPtr native__this, IntPtr native_reward)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var reward = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Rewarded.IReward> (native_reward, JniHandleOwnership.DoNotTransfer);
			__this.OnRewarded (reward!);
		}
#pragma warning restore 0169

		/// <summary>
		/// The id (Lcom/yandex/mobile/ads/rewarded/Reward;)V means one Reward argument and a void
		/// return.
		/// </summary>
		public unsafe void OnRewarded (global::Com.Yandex.Mobile.Ads.Rewarded.IReward reward)
		{
			const string __id = "onRewarded.(Lcom/yandex/mobile/ads/rewarded/Reward;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passes reward's Java handle, or IntPtr.Zero for null.
				__args [0] = new JniArgumentValue ((reward == null) ? IntPtr.Zero : ((global::Java.Lang.Object) reward).Handle);
				_members_com_yandex_mobile_ads_rewarded_RewardedAdEventListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps reward alive until the Java call returns.
				global::System.GC.KeepAlive (reward);
			}
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.rewarded']/interface[@name='RewardedAdLoadListener']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/rewarded/RewardedAdLoadListener", DoNotGenerateAcw=true)]
	internal partial class IRewardedAdLoadListenerInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdLoadListener {
		/// <summary>
		/// Member cache for the Java load-listener interface and its two callbacks,
		/// onAdFailedToLoad and onAdLoaded.
		/// </summary>
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_rewarded_RewardedAdLoadListener = new XAPeerMembers ("com/yandex/mobile/ads/rewarded/RewardedAdLoadListener", typeof (IRewardedAdLoadListenerInvoker));

		static IntPtr java_class_ref {
			get { return _members_com_yandex_mobile_ads_rewarded_RewardedAdLoadListener.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members_com_yandex_mobile_ads_rewarded_RewardedAdLoadListener; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_yandex_mobile_ads_rewarded_RewardedAdLoadListener.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_yandex_mobile_ads_rewarded_RewardedAdLoadListener.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java load listener so managed code can report load results to it.
		/// </summary>
		public IRewardedAdLoadListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Delegate slot for onAdFailedToLoad(AdRequestError).
		/// </summary>
		static Delegate? cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V;
#pragma warning disable 0169
		static Delegate GetOnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_Handler ()
		{
			if (cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V == null)
				cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_);
			return cb_onAdFailedToLoad_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError__V;
		}

		/// <summary>
		/// Inbound failure callback. The error is wrapped as the AdRequestError class, not as an
		/// interface type like IAdError in the event listener, and Java keeps ownership of its
		/// handle.
		/// </summary>
		static void n_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_error)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdLoadListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var error = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdRequestError> (native_error, JniHandleOwnership.DoNotTransfer);
			__this.OnAdFailedToLoad (error!);
		}
#pragma warning restore 0169

		/// <summary>
		/// Outbound onAdFailedToLoad with one AdRequestError argument.
		/// </summary>
		public unsafe void OnAdFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError error)
		{
			const string __id = "onAdFailedToLoad.(Lcom/yandex/mobile/ads/common/AdRequestError;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Sends the error's handle, or IntPtr.Zero for null.
				__args [0] = new JniArgumentValue ((error == null) ? IntPtr.Zero : ((global::Java.Lang.Object) error).Handle);
				_members_com_yandex_mobile_ads_rewarded_RewardedAdLoadListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps error reachable while Java runs the callback.
				global::System.GC.KeepAlive (error);
			}
		}

		/// <summary>
		/// Delegate slot for onAdLoaded(RewardedAd).
		/// </summary>
		static Delegate? cb_onAdLoaded_OnAdLoaded_Lcom_yandex_mobile_ads_rewarded_RewardedAd__V;
#pragma warning disable 0169
		static Delegate GetOnAdLoaded_Lcom_yandex_mobile_ads_rewarded_RewardedAd_Handler ()
		{
			if (cb_onAdLoaded_OnAdLoaded_Lcom_yandex_mobile_ads_rewarded_RewardedAd__V == null)
				cb_onAdLoaded_OnAdLoaded_Lcom_yandex_mobile_ads_rewarded_RewardedAd__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdLoaded_Lcom_yandex_mobile_ads_rewarded_RewardedAd_);
			return cb_onAdLoaded_OnAdLoaded_Lcom_yandex_mobile_ads_rewarded_RewardedAd__V;
		}

		/// <summary>
		/// Inbound onAdLoaded: the loaded ad arrives as a borrowed handle and is wrapped as
		/// IRewardedAd before the managed listener sees it.
		/// </summary>
		static void n_OnAdLoaded_Lcom_yandex_mobile_ads_rewarded_RewardedAd_ (IntPtr jnienv, IntPtr native__this, IntPtr native_rewarded)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdLoadListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var rewarded = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAd> (native_rewarded, JniHandleOwnership.DoNotTransfer);
			__this.OnAdLoaded (rewarded!);
		}
#pragma warning restore 0169

		/// <summary>
		/// A non-null rewarded must be a Java.Lang.Object; an IRewardedAdInvoker qualifies because
		/// it derives from Java.Lang.Object.
		/// </summary>
		public unsafe void OnAdLoaded (global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAd rewarded)
		{
			const string __id = "onAdLoaded.(Lcom/yandex/mobile/ads/rewarded/RewardedAd;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passes the ad's Java handle, or IntPtr.Zero for null.
				__args [0] = new JniArgumentValue ((rewarded == null) ? IntPtr.Zero : ((global::Java.Lang.Object) rewarded).Handle);
				_members_com_yandex_mobile_ads_rewarded_RewardedAdLoadListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the ad wrapper alive through the call.
				global::System.GC.KeepAlive (rewarded);
			}
		}
	}
}
