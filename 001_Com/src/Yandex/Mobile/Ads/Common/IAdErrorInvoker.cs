/*
 * Bridges the single getter of the Java AdError interface in both directions. Description calls
 * the Java method on a wrapped object. n_GetDescription, reached through the delegate cached by
 * GetGetDescriptionHandler, answers a Java call by reading Description from the managed
 * implementation.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Common;

[global::Android.Runtime.Register ("com/yandex/mobile/ads/common/AdError", DoNotGenerateAcw=true)]
internal class IAdErrorInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Common.IAdError {

	static readonly JniPeerMembers _members_com_yandex_mobile_ads_common_AdError = new XAPeerMembers ("com/yandex/mobile/ads/common/AdError", typeof (IAdErrorInvoker));

	static IntPtr java_class_ref {
		get {
			return _members_com_yandex_mobile_ads_common_AdError.JniPeerType.PeerReference.Handle;
		}
	}

	protected override IntPtr ThresholdClass {
		get {
			return _members_com_yandex_mobile_ads_common_AdError.JniPeerType.PeerReference.Handle;
		}
	}

	protected override global::System.Type ThresholdType {
		get {
			return _members_com_yandex_mobile_ads_common_AdError.ManagedPeerType;
		}
	}

	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get {
			return _members_com_yandex_mobile_ads_common_AdError;
		}
	}

	public IAdErrorInvoker (IntPtr handle, JniHandleOwnership transfer)
		: base (handle, transfer)
	{
	}

#pragma warning disable 0169
	static Delegate? cb_getDescription_GetDescription_Ljava_lang_String_;
	static Delegate GetGetDescriptionHandler ()
	{
		// Created on first use and kept in the static field for every later request.
		if (cb_getDescription_GetDescription_Ljava_lang_String_ == null)
			cb_getDescription_GetDescription_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDescription);
		return cb_getDescription_GetDescription_Ljava_lang_String_;
	}

	static IntPtr n_GetDescription (IntPtr jnienv, IntPtr native__this)
	{
		// The Java this reference stays owned by the caller; the description goes back to Java as
		// a newly created string reference.
		return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.IAdError> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Description);
	}
#pragma warning restore 0169

	public unsafe string? Description {
		get {
			const string __id = "getDescription.()Ljava/lang/String;";

			// Abstract dispatch reaches the Java class that implements the interface. GetString
			// turns the result into a managed string and releases the local reference.
			var __rm = _members_com_yandex_mobile_ads_common_AdError.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}
}
