/*
 * Gives managed code an IAdBreakRequestData view of a Java object that carries two string
 * identifiers, ImpId and PageId. Each getter calls the matching Java getter through the shared
 * peer-member table and converts the result with GetString, which takes over the returned local
 * reference. The n_ callbacks serve the reverse direction: Java hands in its this handle, and the
 * managed implementation is looked up without taking ownership. Its string is then copied into a
 * new Java string. Handler delegates are created on first use and kept in static fields.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream.Newapi.Adbreak {
	/// <summary>
	/// Binds the wrapper to the Java interface name without emitting a Java-side class for it.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/yandex/mobile/ads/instream/newapi/adbreak/AdBreakRequestData", DoNotGenerateAcw=true)]
	internal class IAdBreakRequestDataInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Instream.Newapi.Adbreak.IAdBreakRequestData {
		static IntPtr java_class_ref {
			get {
				return _members_com_yandex_mobile_ads_instream_newapi_adbreak_AdBreakRequestData.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members_com_yandex_mobile_ads_instream_newapi_adbreak_AdBreakRequestData; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_yandex_mobile_ads_instream_newapi_adbreak_AdBreakRequestData.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_yandex_mobile_ads_instream_newapi_adbreak_AdBreakRequestData.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java reference that already exists; transfer says whether this wrapper now owns
		/// it.
		/// </summary>
		public IAdBreakRequestDataInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		static Delegate? cb_getImpId_GetImpId_Ljava_lang_String_;

		/// <summary>
		/// Returns the cached delegate, building it once; GetGetPageIdHandler follows the same
		/// pattern for PageId.
		/// </summary>
		static Delegate GetGetImpIdHandler ()
		{
			if (cb_getImpId_GetImpId_Ljava_lang_String_ is null)
				cb_getImpId_GetImpId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetImpId);
			return cb_getImpId_GetImpId_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed entry: the managed object is found from native__this without taking
		/// ownership, and its ImpId is returned as a new Java string.
		/// </summary>
		static IntPtr n_GetImpId (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Com.Yandex.Mobile.Ads.Instream.Newapi.Adbreak.IAdBreakRequestData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.ImpId);
		}

		public unsafe string? ImpId {
			get {
				const string __id = "getImpId.()Ljava/lang/String;";
				// Invoked as abstract since the Java type is an interface.
				var __rm = _members_com_yandex_mobile_ads_instream_newapi_adbreak_AdBreakRequestData.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// A null Java result becomes null here, which the string? return type allows.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getPageId_GetPageId_Ljava_lang_String_;

		static Delegate GetGetPageIdHandler ()
		{
			if (cb_getPageId_GetPageId_Ljava_lang_String_ is null)
				cb_getPageId_GetPageId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPageId);
			return cb_getPageId_GetPageId_Ljava_lang_String_;
		}

		static IntPtr n_GetPageId (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Com.Yandex.Mobile.Ads.Instream.Newapi.Adbreak.IAdBreakRequestData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.PageId);
		}

		public unsafe string? PageId {
			get {
				const string __id = "getPageId.()Ljava/lang/String;";
				var __rm = _members_com_yandex_mobile_ads_instream_newapi_adbreak_AdBreakRequestData.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Lookup table for the Java interface; the getters, java_class_ref and both Threshold
		/// members all read it.
		/// </summary>
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_instream_newapi_adbreak_AdBreakRequestData = new XAPeerMembers ("com/yandex/mobile/ads/instream/newapi/adbreak/AdBreakRequestData", typeof (IAdBreakRequestDataInvoker));
	}
}
