/*
 * Bridges the Java AdPodInfo interface and IAdPodInfo in both directions for two int getters,
 * AdPosition and AdsCount. Calls from managed code look up "getAdPosition" or "getAdsCount" with
 * the signature "()I" in the _members table and invoke it virtually on the wrapped Java object.
 * Calls from Java enter through n_GetAdPosition or n_GetAdsCount, which find the managed
 * IAdPodInfo for the Java reference and return its property value. The matching Get…Handler
 * methods each build the wrapping delegate on first use and cache it in a static field.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Video.Playback.Model {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.video.playback.model']/interface[@name='AdPodInfo']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/video/playback/model/AdPodInfo", DoNotGenerateAcw=true)]
	internal class IAdPodInfoInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Video.Playback.Model.IAdPodInfo {

		/// <summary>
		/// Java class handle, read from the same entry as ThresholdClass.
		/// </summary>
		static IntPtr java_class_ref => _members_com_yandex_mobile_ads_video_playback_model_AdPodInfo.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members_com_yandex_mobile_ads_video_playback_model_AdPodInfo;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass => _members_com_yandex_mobile_ads_video_playback_model_AdPodInfo.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType => _members_com_yandex_mobile_ads_video_playback_model_AdPodInfo.ManagedPeerType;

		/// <summary>
		/// The transfer mode decides whether this wrapper owns the given reference or only borrows
		/// it.
		/// </summary>
		public IAdPodInfoInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
		static Delegate? cb_getAdPosition_GetAdPosition_I;
		static Delegate GetGetAdPositionHandler ()
		{
			// Lazily created and kept. A race can build two delegates, which behave the same
			// because both wrap n_GetAdPosition.
			if (cb_getAdPosition_GetAdPosition_I is null)
				cb_getAdPosition_GetAdPosition_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetAdPosition);
			return cb_getAdPosition_GetAdPosition_I;
		}

		static int n_GetAdPosition (IntPtr jnienv, IntPtr native__this)
		{
			// The Java this reference is only borrowed for this call, hence DoNotTransfer. The "!"
			// assumes the lookup finds a managed object.
			global::Com.Yandex.Mobile.Ads.Video.Playback.Model.IAdPodInfo __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Video.Playback.Model.IAdPodInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.AdPosition;
		}

		public unsafe int AdPosition {
			get {
				const string __id = "getAdPosition.()I";
				// InvokeAbstractInt32Method dispatches through the Java interface, so whichever
				// class implements AdPodInfo supplies the value. The int is returned as Java gives
				// it, with no range check.
				return _members_com_yandex_mobile_ads_video_playback_model_AdPodInfo.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			}
		}

		static Delegate? cb_getAdsCount_GetAdsCount_I;
		static Delegate GetGetAdsCountHandler ()
		{
			// Same lazy caching as the AdPosition handler, here wrapping n_GetAdsCount.
			if (cb_getAdsCount_GetAdsCount_I is null)
				cb_getAdsCount_GetAdsCount_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetAdsCount);
			return cb_getAdsCount_GetAdsCount_I;
		}

		static int n_GetAdsCount (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Video.Playback.Model.IAdPodInfo __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Video.Playback.Model.IAdPodInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// An int needs no conversion on its way back to Java, unlike the string results in the
			// other invokers.
			return __this.AdsCount;
		}

		public unsafe int AdsCount {
			get {
				const string __id = "getAdsCount.()I";
				// "()I": no parameters and an int result, so null is passed as the argument
				// buffer.
				return _members_com_yandex_mobile_ads_video_playback_model_AdPodInfo.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			}
		}

		/// <summary>
		/// All JNI lookups in this class resolve method IDs through this one entry, which is keyed
		/// by the Java interface name.
		/// </summary>
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_video_playback_model_AdPodInfo = new XAPeerMembers ("com/yandex/mobile/ads/video/playback/model/AdPodInfo", typeof (IAdPodInfoInvoker));
	}
}
