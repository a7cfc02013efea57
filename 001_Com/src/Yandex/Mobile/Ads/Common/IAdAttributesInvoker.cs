/*
 * Lets C# call a Java object that implements the AdAttributes interface, and lets Java call back
 * into a managed implementation. In the C# direction, BannerId, CampaignId and PlaceId each invoke
 * the Java getter through the interface's member table and convert the returned Java string. In
 * the Java direction, each Get...Handler builds one delegate around an n_ method on first use and
 * caches it. That n_ method finds the managed IAdAttributes for the Java object, reads the
 * matching property and returns it as a new Java string.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Common;

[global::Android.Runtime.Register ("com/yandex/mobile/ads/common/AdAttributes", DoNotGenerateAcw=true)]
internal class IAdAttributesInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Common.IAdAttributes {

	static readonly JniPeerMembers _members_com_yandex_mobile_ads_common_AdAttributes = new XAPeerMembers ("com/yandex/mobile/ads/common/AdAttributes", typeof (IAdAttributesInvoker));

	static IntPtr java_class_ref {
		get {
			return _members_com_yandex_mobile_ads_common_AdAttributes.JniPeerType.PeerReference.Handle;
		}
	}

	protected override IntPtr ThresholdClass {
		get {
			return _members_com_yandex_mobile_ads_common_AdAttributes.JniPeerType.PeerReference.Handle;
		}
	}

	protected override global::System.Type ThresholdType {
		get {
			return _members_com_yandex_mobile_ads_common_AdAttributes.ManagedPeerType;
		}
	}

	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get {
			return _members_com_yandex_mobile_ads_common_AdAttributes;
		}
	}

	/// <summary>
	/// Wraps an existing Java reference that implements the interface; transfer decides whether
	/// this wrapper releases handle.
	/// </summary>
	public IAdAttributesInvoker (IntPtr handle, JniHandleOwnership transfer)
		: base (handle, transfer)
	{
	}

#pragma warning disable 0169
	static Delegate? cb_getBannerId_GetBannerId_Ljava_lang_String_;
	static Delegate GetGetBannerIdHandler ()
	{
		// The delegate is created on the first request and kept in the static field, so later
		// requests reuse it; all three handlers follow this pattern.
		if (cb_getBannerId_GetBannerId_Ljava_lang_String_ == null)
			cb_getBannerId_GetBannerId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBannerId);
		return cb_getBannerId_GetBannerId_Ljava_lang_String_;
	}

	static IntPtr n_GetBannerId (IntPtr jnienv, IntPtr native__this)
	{
		// DoNotTransfer leaves native__this owned by the Java caller. NewString creates a fresh
		// Java string reference, which is returned to Java.
		return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.IAdAttributes> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.BannerId);
	}
#pragma warning restore 0169

	public unsafe string? BannerId {
		get {
			const string __id = "getBannerId.()Ljava/lang/String;";

			// Abstract dispatch goes through the Java interface method and so reaches whichever
			// Java class implements it. GetString converts the result and frees its local
			// reference.
			var __rm = _members_com_yandex_mobile_ads_common_AdAttributes.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

#pragma warning disable 0169
	static Delegate? cb_getCampaignId_GetCampaignId_Ljava_lang_String_;
	static Delegate GetGetCampaignIdHandler ()
	{
		if (cb_getCampaignId_GetCampaignId_Ljava_lang_String_ == null)
			cb_getCampaignId_GetCampaignId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCampaignId);
		return cb_getCampaignId_GetCampaignId_Ljava_lang_String_;
	}

	static IntPtr n_GetCampaignId (IntPtr jnienv, IntPtr native__this)
	{
		return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.IAdAttributes> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.CampaignId);
	}
#pragma warning restore 0169

	public unsafe string? CampaignId {
		get {
			const string __id = "getCampaignId.()Ljava/lang/String;";

			var __rm = _members_com_yandex_mobile_ads_common_AdAttributes.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

#pragma warning disable 0169
	static Delegate? cb_getPlaceId_GetPlaceId_Ljava_lang_String_;
	static Delegate GetGetPlaceIdHandler ()
	{
		if (cb_getPlaceId_GetPlaceId_Ljava_lang_String_ == null)
			cb_getPlaceId_GetPlaceId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPlaceId);
		return cb_getPlaceId_GetPlaceId_Ljava_lang_String_;
	}

	static IntPtr n_GetPlaceId (IntPtr jnienv, IntPtr native__this)
	{
		// Same steps as the other callbacks: look up the managed object, read the property, and
		// convert the value to a Java string.
		return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.IAdAttributes> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.PlaceId);
	}
#pragma warning restore 0169

	public unsafe string? PlaceId {
		get {
			const string __id = "getPlaceId.()Ljava/lang/String;";

			var __rm = _members_com_yandex_mobile_ads_common_AdAttributes.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}
}
