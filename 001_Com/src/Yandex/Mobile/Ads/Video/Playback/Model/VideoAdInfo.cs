/*
 * Managed peer of the sealed Java class VideoAdInfo, which carries six strings. The public
 * constructor turns each argument into a Java string and creates the Java object in two steps. It
 * binds this instance to the new reference between those steps and then frees the temporary
 * strings. Each property calls the matching Java getter non-virtually through _members and copies
 * the returned Java string into a managed string. The internal constructor instead wraps a Java
 * object that already exists.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Video.Playback.Model {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.video.playback.model']/class[@name='VideoAdInfo']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/video/playback/model/VideoAdInfo", DoNotGenerateAcw=true)]
	public sealed class VideoAdInfo : global::Java.Lang.Object {

		/// <summary>
		/// Shared table of method IDs and the class handle, used by the constructor and by every
		/// getter.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/video/playback/model/VideoAdInfo", typeof (VideoAdInfo));

		/// <summary>
		/// Handle of the Java class, exposed to other code in this assembly.
		/// </summary>
		internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType => _members.ManagedPeerType;

		/// <summary>
		/// Wraps an existing Java reference without creating a new Java object; transfer decides
		/// who owns that reference.
		/// </summary>
		internal VideoAdInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.video.playback.model']/class[@name='VideoAdInfo']/constructor[@name='VideoAdInfo' and count(parameter)=6 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='java.lang.String']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe VideoAdInfo (string? adId, string? creativeId, string? bannerId, string? data, string? advertiserInfo, string? adParameters) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call starts with no handle. If a handle is set anyway, this instance is
			// already bound to a Java object, and returning here prevents a second one from being
			// created.
			if (Handle != IntPtr.Zero)
				return;

			// Six local references are created in parameter order; any null argument becomes a
			// null reference.
			IntPtr native_adId = JNIEnv.NewString (adId);
			IntPtr native_creativeId = JNIEnv.NewString (creativeId);
			IntPtr native_bannerId = JNIEnv.NewString (bannerId);
			IntPtr native_data = JNIEnv.NewString (data);
			IntPtr native_advertiserInfo = JNIEnv.NewString (advertiserInfo);
			IntPtr native_adParameters = JNIEnv.NewString (adParameters);
			try {
				// Slot i holds parameter i of the Java constructor, so the order must follow the
				// signature string: adId, creativeId, bannerId, data, advertiserInfo,
				// adParameters.
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_adId);
				__args [1] = new JniArgumentValue (native_creativeId);
				__args [2] = new JniArgumentValue (native_bannerId);
				__args [3] = new JniArgumentValue (native_data);
				__args [4] = new JniArgumentValue (native_advertiserInfo);
				__args [5] = new JniArgumentValue (native_adParameters);
				// GetType() here is the runtime type of this instance, and VideoAdInfo is sealed,
				// so it is always VideoAdInfo.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", GetType (), __args);
				// SetHandle comes between the two creation calls, so this instance owns the new
				// Java reference before FinishCreateInstance runs with the same arguments.
				// TransferLocalRef hands the local reference returned by StartCreateInstance to
				// this instance.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Both calls must use the same signature string, and it must match the Register
				// attribute on this constructor.
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// Releases only this thread's temporary handles to the argument strings. This
				// happens whether or not creation throws.
				JNIEnv.DeleteLocalRef (native_adId);
				JNIEnv.DeleteLocalRef (native_creativeId);
				JNIEnv.DeleteLocalRef (native_bannerId);
				JNIEnv.DeleteLocalRef (native_data);
				JNIEnv.DeleteLocalRef (native_advertiserInfo);
				JNIEnv.DeleteLocalRef (native_adParameters);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.video.playback.model']/class[@name='VideoAdInfo']/method[@name='getAdId' and count(parameter)=0]"
		public unsafe string? AdId {
			// Each getter is called non-virtually, so it binds to VideoAdInfo's own method.
			[Register ("getAdId", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getAdId.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// A null Java result comes back as null. TransferLocalRef frees the returned
				// reference after it is copied.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.video.playback.model']/class[@name='VideoAdInfo']/method[@name='getAdParameters' and count(parameter)=0]"
		public unsafe string? AdParameters {
			[Register ("getAdParameters", "()Ljava/lang/String;", "")]
			get {
				// Same pattern as AdId: "()Ljava/lang/String;" means no arguments and a String
				// result, so null is passed for arguments.
				const string __id = "getAdParameters.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.video.playback.model']/class[@name='VideoAdInfo']/method[@name='getAdvertiserInfo' and count(parameter)=0]"
		public unsafe string? AdvertiserInfo {
			[Register ("getAdvertiserInfo", "()Ljava/lang/String;", "")]
			get {
				// Each read makes a new JNI call and a new managed copy; nothing is cached on the
				// managed side.
				const string __id = "getAdvertiserInfo.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.video.playback.model']/class[@name='VideoAdInfo']/method[@name='getBannerId' and count(parameter)=0]"
		public unsafe string? BannerId {
			[Register ("getBannerId", "()Ljava/lang/String;", "")]
			get {
				// Reads the bannerId value held by the Java object, whether it was set by the
				// public constructor or on the Java side.
				const string __id = "getBannerId.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.video.playback.model']/class[@name='VideoAdInfo']/method[@name='getCreativeId' and count(parameter)=0]"
		public unsafe string? CreativeId {
			[Register ("getCreativeId", "()Ljava/lang/String;", "")]
			get {
				// The method name before the dot has to match the Java getter exactly, or the
				// lookup through _members fails.
				const string __id = "getCreativeId.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.video.playback.model']/class[@name='VideoAdInfo']/method[@name='getData' and count(parameter)=0]"
		public unsafe string? Data {
			[Register ("getData", "()Ljava/lang/String;", "")]
			get {
				// Like the other getters, this returns null when the Java object holds a null data
				// string.
				const string __id = "getData.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
