/*
 * Wraps a Java object that implements the ad-break data interface so managed code can read it as
 * IAdBreakData. Reads go from managed code to Java: each property getter calls the Java getter by
 * name and signature through the shared peer-member table. It then turns the returned local
 * reference into a managed wrapper or string that owns that reference. The n_ callbacks run the
 * other way, from Java to managed code: a delegate, created on first use and cached, lets Java
 * reach a managed implementation. That implementation is looked up from the Java this handle and
 * asked for the same property.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream.Newapi.Adbreak {
	/// <summary>
	/// Binds this wrapper to the Java interface name; DoNotGenerateAcw means no Java-side class is
	/// emitted for it, because it only wraps Java objects that already exist.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/yandex/mobile/ads/instream/newapi/adbreak/AdBreakData", DoNotGenerateAcw=true)]
	internal class IAdBreakDataInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Instream.Newapi.Adbreak.IAdBreakData {
		/// <summary>
		/// Handle of the Java class reference, resolved through the peer-member table declared at
		/// the end of the class.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members_com_yandex_mobile_ads_instream_newapi_adbreak_AdBreakData.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members_com_yandex_mobile_ads_instream_newapi_adbreak_AdBreakData; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_yandex_mobile_ads_instream_newapi_adbreak_AdBreakData.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_yandex_mobile_ads_instream_newapi_adbreak_AdBreakData.ManagedPeerType; }
		}

		/// <summary>
		/// Used when a Java reference crosses into managed code; transfer decides whether the
		/// wrapper takes over the reference or leaves it with the caller.
		/// </summary>
		public IAdBreakDataInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		static Delegate? cb_getAdBreakPosition_GetAdBreakPosition_Lcom_yandex_mobile_ads_instream_InstreamAdBreakPosition_;

		/// <summary>
		/// Builds the marshaling delegate for n_GetAdBreakPosition on the first request and returns
		/// the cached one afterwards, so every registration shares one delegate instance.
		/// </summary>
		static Delegate GetGetAdBreakPositionHandler ()
		{
			if (cb_getAdBreakPosition_GetAdBreakPosition_Lcom_yandex_mobile_ads_instream_InstreamAdBreakPosition_ is null)
				cb_getAdBreakPosition_GetAdBreakPosition_Lcom_yandex_mobile_ads_instream_InstreamAdBreakPosition_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAdBreakPosition);
			return cb_getAdBreakPosition_GetAdBreakPosition_Lcom_yandex_mobile_ads_instream_InstreamAdBreakPosition_;
		}

		/// <summary>
		/// Java-to-managed entry: DoNotTransfer leaves native__this owned by the caller, and
		/// ToLocalJniHandle hands back a fresh local reference to the position's Java peer.
		/// </summary>
		static IntPtr n_GetAdBreakPosition (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Com.Yandex.Mobile.Ads.Instream.Newapi.Adbreak.IAdBreakData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.AdBreakPosition);
		}

		public unsafe global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBreakPosition AdBreakPosition {
			get {
				const string __id = "getAdBreakPosition.()Lcom/yandex/mobile/ads/instream/InstreamAdBreakPosition;";
				// Invoked as abstract because the Java type is an interface; the lookup key is the
				// method name joined to its JNI signature.
				var __rm = _members_com_yandex_mobile_ads_instream_newapi_adbreak_AdBreakData.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// TransferLocalRef makes the returned wrapper own the local reference, so nothing
				// here deletes it.
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBreakPosition> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate? cb_getRequestData_GetRequestData_Lcom_yandex_mobile_ads_instream_newapi_adbreak_AdBreakRequestData_;

		static Delegate GetGetRequestDataHandler ()
		{
			if (cb_getRequestData_GetRequestData_Lcom_yandex_mobile_ads_instream_newapi_adbreak_AdBreakRequestData_ is null)
				cb_getRequestData_GetRequestData_Lcom_yandex_mobile_ads_instream_newapi_adbreak_AdBreakRequestData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRequestData);
			return cb_getRequestData_GetRequestData_Lcom_yandex_mobile_ads_instream_newapi_adbreak_AdBreakRequestData_;
		}

		static IntPtr n_GetRequestData (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Com.Yandex.Mobile.Ads.Instream.Newapi.Adbreak.IAdBreakData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.RequestData);
		}

		public unsafe global::Com.Yandex.Mobile.Ads.Instream.Newapi.Adbreak.IAdBreakRequestData RequestData {
			get {
				const string __id = "getRequestData.()Lcom/yandex/mobile/ads/instream/newapi/adbreak/AdBreakRequestData;";
				var __rm = _members_com_yandex_mobile_ads_instream_newapi_adbreak_AdBreakData.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Newapi.Adbreak.IAdBreakRequestData> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate? cb_getType_GetType_Ljava_lang_String_;

		static Delegate GetGetTypeHandler ()
		{
			if (cb_getType_GetType_Ljava_lang_String_ is null)
				cb_getType_GetType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetType);
			return cb_getType_GetType_Ljava_lang_String_;
		}

		static IntPtr n_GetType (IntPtr jnienv, IntPtr native__this)
		{
			// The managed string is copied into a new Java string rather than passed as an object
			// handle.
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Com.Yandex.Mobile.Ads.Instream.Newapi.Adbreak.IAdBreakData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Type);
		}

		public unsafe string? Type {
			get {
				const string __id = "getType.()Ljava/lang/String;";
				var __rm = _members_com_yandex_mobile_ads_instream_newapi_adbreak_AdBreakData.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// GetString reads the Java string and releases the local reference it was handed.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Single table of class and method lookups for the Java interface; every getter and both
		/// Threshold members go through it.
		/// </summary>
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_instream_newapi_adbreak_AdBreakData = new XAPeerMembers ("com/yandex/mobile/ads/instream/newapi/adbreak/AdBreakData", typeof (IAdBreakDataInvoker));
	}
}
