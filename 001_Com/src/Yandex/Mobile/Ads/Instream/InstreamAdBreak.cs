/*
 * Bridges the Java InstreamAdBreak interface between Java and managed code over JNI; the interface
 * exposes a position object and a type string for an ad break. Reading AdBreakPosition or Type on
 * the wrapper calls the matching Java getter through the shared peer-member table. The returned
 * reference is then turned into a managed object or string. When Java calls these getters on a
 * managed implementation, the runtime gets n_GetAdBreakPosition or n_GetType through their handler
 * methods. Each handler builds its delegate once and caches it in a static field. Each getter's
 * Register attribute ties together the Java name, its JNI descriptor and the handler.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreak']"
	[Android.Runtime.Register("com/yandex/mobile/ads/instream/InstreamAdBreak", DoNotGenerateAcw = true)]
	internal class IInstreamAdBreakInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreak
	{
		/// <summary>
		/// Cached delegate for Java calls to getAdBreakPosition. It is null until
		/// GetGetAdBreakPositionHandler first runs.
		/// </summary>
		static Delegate? cb_getAdBreakPosition_GetAdBreakPosition_Lcom_yandex_mobile_ads_instream_InstreamAdBreakPosition_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register connector on AdBreakPosition. It creates the JNINativeWrapper
		/// delegate for n_GetAdBreakPosition on first use and returns the cached one afterwards.
		/// </summary>
		static Delegate GetGetAdBreakPositionHandler ()
		{
			if (cb_getAdBreakPosition_GetAdBreakPosition_Lcom_yandex_mobile_ads_instream_InstreamAdBreakPosition_ == null)
				cb_getAdBreakPosition_GetAdBreakPosition_Lcom_yandex_mobile_ads_instream_InstreamAdBreakPosition_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAdBreakPosition);
			return cb_getAdBreakPosition_GetAdBreakPosition_Lcom_yandex_mobile_ads_instream_InstreamAdBreakPosition_;
		}

		/// <summary>
		/// Java-to-managed entry for getAdBreakPosition. native__this is the Java receiver, whose
		/// managed implementation supplies the value.
		/// </summary>
		static IntPtr n_GetAdBreakPosition (IntPtr jnienv, IntPtr native__this)
		{
			// The receiver reference stays owned by the JNI caller, hence DoNotTransfer.
			global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreak __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreak> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the Java reference of the managed position object as a new local reference,
			// which becomes the JNI return value.
			return JNIEnv.ToLocalJniHandle (__this.AdBreakPosition);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for Java calls to getType. Like the other cache fields, it is filled
		/// lazily by its handler.
		/// </summary>
		static Delegate? cb_getType_GetType_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register connector on Type. It wraps n_GetType once and reuses that
		/// delegate on later requests.
		/// </summary>
		static Delegate GetGetTypeHandler ()
		{
			if (cb_getType_GetType_Ljava_lang_String_ == null)
				cb_getType_GetType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetType);
			return cb_getType_GetType_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed entry for getType. It reads Type from the managed implementation behind
		/// native__this.
		/// </summary>
		static IntPtr n_GetType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreak __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreak> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Builds a Java string from the managed value. That local reference is what Java
			// receives as the result of getType.
			return JNIEnv.NewString (__this.Type);
		}
#pragma warning restore 0169

		static IntPtr java_class_ref => _members_com_yandex_mobile_ads_instream_InstreamAdBreak.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Naming is consistent with Java.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers =>
			_members_com_yandex_mobile_ads_instream_InstreamAdBreak;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Naming is consistent with Java.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_yandex_mobile_ads_instream_InstreamAdBreak.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Naming is consistent with Java.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_yandex_mobile_ads_instream_InstreamAdBreak.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference to an ad-break object. transfer decides whether this
		/// wrapper owns the handle.
		/// </summary>
		public IInstreamAdBreakInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Shared peer-member table for the InstreamAdBreak interface. Both getters look up their
		/// method IDs here by name and descriptor.
		/// </summary>
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_instream_InstreamAdBreak = new XAPeerMembers ("com/yandex/mobile/ads/instream/InstreamAdBreak", typeof (IInstreamAdBreakInvoker));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreak']/method[@name='getAdBreakPosition' and count(parameter)=0]"
		[Register ("getAdBreakPosition", "()Lcom/yandex/mobile/ads/instream/InstreamAdBreakPosition;", "GetGetAdBreakPositionHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakInvoker, MauiYandexAds")]
		public unsafe global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBreakPosition AdBreakPosition {
			get {
				// Method key in name.descriptor form. The return type is the JNI type name of the
				// position class.
				const string __id = "getAdBreakPosition.()Lcom/yandex/mobile/ads/instream/InstreamAdBreakPosition;";
				
				// Calls the abstract Java method on the wrapped object, passing no arguments.
				var __rm = _members_com_yandex_mobile_ads_instream_InstreamAdBreak.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// Takes ownership of the returned local reference. It returns the registered
				// managed peer of the position object, or creates a wrapper for it.
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBreakPosition> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreak']/method[@name='getType' and count(parameter)=0]"
		[Register ("getType", "()Ljava/lang/String;", "GetGetTypeHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakInvoker, MauiYandexAds")]
		public unsafe string Type {
			get {
				// Method key for getType. The descriptor declares no parameters and a
				// java.lang.String return.
				const string __id = "getType.()Ljava/lang/String;";
				
				// Calls the Java getter on the wrapped ad-break object.
				var __rm = _members_com_yandex_mobile_ads_instream_InstreamAdBreak.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// Converts the Java string to a managed string and frees the local reference
				// because of TransferLocalRef. A null Java result gives null, and the ! only hides
				// that from nullable analysis.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}
	}
}
