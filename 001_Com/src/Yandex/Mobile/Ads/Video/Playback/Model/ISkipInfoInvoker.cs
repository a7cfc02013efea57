/*
 * Bridges the Java SkipInfo interface and ISkipInfo for one long getter, SkipOffset. Managed reads
 * call the Java method "getSkipOffset" with the signature "()J" through _members. Java calls come
 * in through n_GetSkipOffset, whose wrapping delegate GetGetSkipOffsetHandler creates on first use
 * and caches.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Video.Playback.Model {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.video.playback.model']/interface[@name='SkipInfo']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/video/playback/model/SkipInfo", DoNotGenerateAcw=true)]
	internal class ISkipInfoInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Video.Playback.Model.ISkipInfo {

		/// <summary>
		/// Handle of the Java class, from the same entry as ThresholdClass.
		/// </summary>
		static IntPtr java_class_ref => _members_com_yandex_mobile_ads_video_playback_model_SkipInfo.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members_com_yandex_mobile_ads_video_playback_model_SkipInfo;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass => _members_com_yandex_mobile_ads_video_playback_model_SkipInfo.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType => _members_com_yandex_mobile_ads_video_playback_model_SkipInfo.ManagedPeerType;

		public ISkipInfoInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
		/// <summary>
		/// The _J suffix and the _JniMarshal_PP_J cast match the 64-bit return type.
		/// </summary>
		static Delegate? cb_getSkipOffset_GetSkipOffset_J;
		static Delegate GetGetSkipOffsetHandler ()
		{
			if (cb_getSkipOffset_GetSkipOffset_J is null)
				cb_getSkipOffset_GetSkipOffset_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetSkipOffset);
			return cb_getSkipOffset_GetSkipOffset_J;
		}

		static long n_GetSkipOffset (IntPtr jnienv, IntPtr native__this)
		{
			// Borrows native__this without taking ownership; the Java caller keeps it.
			global::Com.Yandex.Mobile.Ads.Video.Playback.Model.ISkipInfo __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Video.Playback.Model.ISkipInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.SkipOffset;
		}

		public unsafe long SkipOffset {
			get {
				const string __id = "getSkipOffset.()J";
				// "J" is JNI's code for long, so the result is read with the Int64 call and
				// returned without any unit conversion.
				return _members_com_yandex_mobile_ads_video_playback_model_SkipInfo.InstanceMethods.InvokeAbstractInt64Method (__id, this, null);
			}
		}

		/// <summary>
		/// Binds the Java name "com/yandex/mobile/ads/video/playback/model/SkipInfo" to this
		/// invoker type.
		/// </summary>
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_video_playback_model_SkipInfo = new XAPeerMembers ("com/yandex/mobile/ads/video/playback/model/SkipInfo", typeof (ISkipInfoInvoker));
	}
}
