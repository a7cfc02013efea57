/*
 * Gives .NET code access to the Java impression-data interface's single string getter, in both
 * directions. Reading RawData calls getRawData on the wrapped Java object. The returned local
 * reference is converted into a .NET string, and ownership of it is taken so the reference is
 * released. Calls from Java reach n_GetRawData through a delegate that is built on first request
 * and cached in a static field. That callback looks up the managed implementation for the handle
 * and returns a new Java string made from its RawData. Class and method lookups all go through the
 * shared static peer-members field.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Common {
	[global::Android.Runtime.RegisterAttribute ("com/yandex/mobile/ads/common/ImpressionData", DoNotGenerateAcw = true)]
	internal class IImpressionDataInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Common.IImpressionData {
		static nint java_class_ref => _members_com_yandex_mobile_ads_common_ImpressionData.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members_com_yandex_mobile_ads_common_ImpressionData;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass => _members_com_yandex_mobile_ads_common_ImpressionData.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType => _members_com_yandex_mobile_ads_common_ImpressionData.ManagedPeerType;

		/// <summary>
		/// transfer decides whether this wrapper owns the given Java reference.
		/// </summary>
		public IImpressionDataInvoker (nint handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		static Delegate? cb_getRawData_GetRawData_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetRawDataHandler ()
		{
			// The delegate is created once and the cached instance is returned afterwards.
			if (cb_getRawData_GetRawData_Ljava_lang_String_ is null)
				cb_getRawData_GetRawData_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRawData);
			return cb_getRawData_GetRawData_Ljava_lang_String_;
		}

		static nint n_GetRawData (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.IImpressionData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The new Java string handle is returned to the Java caller as the getter's result.
			return JNIEnv.NewString (__this.RawData);
		}
#pragma warning restore 0169

		public unsafe string? RawData {
			get {
				// JNI name and signature: the method takes no arguments and returns a String.
				const string __id = "getRawData.()Ljava/lang/String;";
				// Passes null as the argument pointer because the method has no parameters.
				var __rm = _members_com_yandex_mobile_ads_common_ImpressionData.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// TransferLocalRef tells GetString to take over the returned local reference and
				// release it after copying the text.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static readonly JniPeerMembers _members_com_yandex_mobile_ads_common_ImpressionData = new XAPeerMembers ("com/yandex/mobile/ads/common/ImpressionData", typeof (IImpressionDataInvoker));
	}
}
