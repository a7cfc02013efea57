/*
 * Bridges the Java VideoAdExtensions interface and IVideoAdExtensions for one method that maps a
 * string argument to a string result. Get turns the managed argument into a Java string and
 * invokes "get" through _members. It then converts the reply back and frees the argument
 * reference. Java calls come in through n_Get_Ljava_lang_String_, which converts the incoming
 * string, calls the managed Get and returns a new Java string; its delegate is cached by the
 * handler method.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Video.Playback.Model {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.video.playback.model']/interface[@name='VideoAdExtensions']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/video/playback/model/VideoAdExtensions", DoNotGenerateAcw=true)]
	internal class IVideoAdExtensionsInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Video.Playback.Model.IVideoAdExtensions {

		/// <summary>
		/// Java class handle from the shared _members entry.
		/// </summary>
		static IntPtr java_class_ref => _members_com_yandex_mobile_ads_video_playback_model_VideoAdExtensions.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members_com_yandex_mobile_ads_video_playback_model_VideoAdExtensions;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass => _members_com_yandex_mobile_ads_video_playback_model_VideoAdExtensions.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType => _members_com_yandex_mobile_ads_video_playback_model_VideoAdExtensions.ManagedPeerType;

		public IVideoAdExtensionsInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
		static Delegate? cb_get_Get_Ljava_lang_String__Ljava_lang_String_;
		static Delegate GetGet_Ljava_lang_String_Handler ()
		{
			if (cb_get_Get_Ljava_lang_String__Ljava_lang_String_ is null)
				cb_get_Get_Ljava_lang_String__Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Get_Ljava_lang_String_);
			return cb_get_Get_Ljava_lang_String__Ljava_lang_String_;
		}

		static IntPtr n_Get_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_type)
		{
			global::Com.Yandex.Mobile.Ads.Video.Playback.Model.IVideoAdExtensions __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Video.Playback.Model.IVideoAdExtensions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// native_type is owned by the Java caller, so it is copied with DoNotTransfer and left
			// for the caller to release; a null reference becomes a null string.
			string? type = global::Android.Runtime.JNIEnv.GetString (native_type, JniHandleOwnership.DoNotTransfer);
			// A null result from the managed Get becomes a null Java reference.
			IntPtr __ret = JNIEnv.NewString (__this.Get (type));
			return __ret;
		}

		public unsafe string? Get (string? type)
		{
			const string __id = "get.(Ljava/lang/String;)Ljava/lang/String;";
			// A null type gives a null Java reference, which is passed to Java as a null argument.
			IntPtr native_type = JNIEnv.NewString (type);
			try {
				// One stack slot, matching the single String parameter in the signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_type);
				var __rm = _members_com_yandex_mobile_ads_video_playback_model_VideoAdExtensions.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The result's local reference is handed to GetString, which releases it after
				// copying.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even when the Java call throws, so the argument's local reference is never
				// left behind.
				JNIEnv.DeleteLocalRef (native_type);
			}
		}

		/// <summary>
		/// Every call in this class resolves its method ID through this entry for the
		/// VideoAdExtensions interface.
		/// </summary>
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_video_playback_model_VideoAdExtensions = new XAPeerMembers ("com/yandex/mobile/ads/video/playback/model/VideoAdExtensions", typeof (IVideoAdExtensionsInvoker));
	}
}
