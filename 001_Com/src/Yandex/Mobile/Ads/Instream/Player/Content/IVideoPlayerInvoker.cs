/*
 * Lets managed code drive a Java object that implements the video player interface, and lets Java
 * call into a managed implementation of that interface. Going out, each getter or method passes a
 * JNI name-and-descriptor string to the shared static peer-members table, which looks up the
 * matching Java method and calls it on the wrapped handle. Coming in, each static n_ method turns
 * the raw JNI this pointer back into its managed IVideoPlayer peer and forwards the call. The
 * paired Get...Handler method builds and caches the delegate that the runtime registers for that
 * n_ method. Beyond the Java handle held by the base class, no per-instance state is kept.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream.Player.Content;

[global::Android.Runtime.Register("com/yandex/mobile/ads/instream/player/content/VideoPlayer", DoNotGenerateAcw=true)]
internal class IVideoPlayerInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer {

	/// <summary>
	/// Built once for the type and shared by all instances, this binds the Java interface name to
	/// this class, and every outbound call below resolves its Java method through it.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/instream/player/content/VideoPlayer", typeof (IVideoPlayerInvoker));

	/// <summary>
	/// Raw JNI reference to the resolved Java class, read from the same shared peer-members table.
	/// </summary>
	static IntPtr java_class_ref {
		get => _members.JniPeerType.PeerReference.Handle;
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get => _members;
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get => _members.JniPeerType.PeerReference.Handle;
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get => _members.ManagedPeerType;
	}

	/// <summary>
	/// Wraps an existing Java reference; transfer tells the base class whether to take over the
	/// caller's JNI reference or make its own.
	/// </summary>
	public IVideoPlayerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
	{
	}


	/// <summary>
	/// Holds nothing until a handler is first requested; after that the same delegate is returned
	/// on every later request.
	/// </summary>
	static Delegate? cb_getVideoDuration_GetVideoDuration_J;
#pragma warning disable 0169
	/// <summary>
	/// Wraps n_GetVideoDuration in a _PP_J delegate (env pointer and this pointer in, long out), a
	/// shape that matches the ()J descriptor of the Java getter.
	/// </summary>
	static Delegate GetGetVideoDurationHandler ()
	{
		if (cb_getVideoDuration_GetVideoDuration_J is null)
			cb_getVideoDuration_GetVideoDuration_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetVideoDuration);
		return cb_getVideoDuration_GetVideoDuration_J;
	}

	/// <summary>
	/// Java-to-managed entry point; DoNotTransfer leaves the incoming reference owned by the JNI
	/// caller, so the peer lookup neither deletes it nor keeps it.
	/// </summary>
	static long n_GetVideoDuration (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.VideoDuration;
	}
#pragma warning restore 0169

	public unsafe long VideoDuration {
		get {
			// In the descriptor, ()J means no arguments and a Java long result, which is why the
			// Int64 invoke variant is used below.
			const string __id = "getVideoDuration.()J";
			try {
				// Abstract dispatch makes a virtual call on the Java object, so the class that
				// implements the interface supplies the value; null means no arguments are passed.
				var __rm = _members.InstanceMethods.InvokeAbstractInt64Method (__id, this, null);
				return __rm;
			} finally {
			}
		}
	}

	static Delegate? cb_getVideoPosition_GetVideoPosition_J;
#pragma warning disable 0169
	/// <summary>
	/// Same pattern as the duration handler: created lazily, then cached in the field above.
	/// </summary>
	static Delegate GetGetVideoPositionHandler ()
	{
		if (cb_getVideoPosition_GetVideoPosition_J is null)
			cb_getVideoPosition_GetVideoPosition_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetVideoPosition);
		return cb_getVideoPosition_GetVideoPosition_J;
	}

	/// <summary>
	/// Resolves the managed player behind native__this and returns its position to Java unchanged.
	/// </summary>
	static long n_GetVideoPosition (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.VideoPosition;
	}
#pragma warning restore 0169

	public unsafe long VideoPosition {
		get {
			const string __id = "getVideoPosition.()J";
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractInt64Method (__id, this, null);
				return __rm;
			} finally {
			}
		}
	}

	static Delegate? cb_getVolume_GetVolume_F;
#pragma warning disable 0169
	static Delegate GetGetVolumeHandler ()
	{
		if (cb_getVolume_GetVolume_F is null)
			cb_getVolume_GetVolume_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetVolume);
		return cb_getVolume_GetVolume_F;
	}

	static float n_GetVolume (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.Volume;
	}
#pragma warning restore 0169

	public unsafe float Volume {
		get {
			// The ()F descriptor means no arguments and a Java float result, so the Single variant
			// is used and the value maps to a C# float.
			const string __id = "getVolume.()F";
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractSingleMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}
	}

	static Delegate? cb_pauseVideo_PauseVideo_V;
#pragma warning disable 0169
	static Delegate GetPauseVideoHandler ()
	{
		if (cb_pauseVideo_PauseVideo_V is null)
			cb_pauseVideo_PauseVideo_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PauseVideo);
		return cb_pauseVideo_PauseVideo_V;
	}

	static void n_PauseVideo (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.PauseVideo ();
	}
#pragma warning restore 0169

	public unsafe void PauseVideo ()
	{
		// Every ()V method returns nothing, so the Void variant is used and no result is read
		// back.
		const string __id = "pauseVideo.()V";
		try {
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		} finally {
		}
	}

	static Delegate? cb_prepareVideo_PrepareVideo_V;
#pragma warning disable 0169
	static Delegate GetPrepareVideoHandler ()
	{
		if (cb_prepareVideo_PrepareVideo_V is null)
			cb_prepareVideo_PrepareVideo_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PrepareVideo);
		return cb_prepareVideo_PrepareVideo_V;
	}

	static void n_PrepareVideo (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.PrepareVideo ();
	}
#pragma warning restore 0169

	public unsafe void PrepareVideo ()
	{
		const string __id = "prepareVideo.()V";
		try {
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		} finally {
		}
	}

	static Delegate? cb_resumeVideo_ResumeVideo_V;
#pragma warning disable 0169
	static Delegate GetResumeVideoHandler ()
	{
		if (cb_resumeVideo_ResumeVideo_V is null)
			cb_resumeVideo_ResumeVideo_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ResumeVideo);
		return cb_resumeVideo_ResumeVideo_V;
	}

	static void n_ResumeVideo (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.ResumeVideo ();
	}
#pragma warning restore 0169

	public unsafe void ResumeVideo ()
	{
		const string __id = "resumeVideo.()V";
		try {
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		} finally {
		}
	}

	static Delegate? cb_setVideoPlayerListener_SetVideoPlayerListener_Lcom_yandex_mobile_ads_instream_player_content_VideoPlayerListener__V;
#pragma warning disable 0169
	static Delegate GetSetVideoPlayerListener_Lcom_yandex_mobile_ads_instream_player_content_VideoPlayerListener_Handler ()
	{
		if (cb_setVideoPlayerListener_SetVideoPlayerListener_Lcom_yandex_mobile_ads_instream_player_content_VideoPlayerListener__V is null)
			cb_setVideoPlayerListener_SetVideoPlayerListener_Lcom_yandex_mobile_ads_instream_player_content_VideoPlayerListener__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetVideoPlayerListener_Lcom_yandex_mobile_ads_instream_player_content_VideoPlayerListener_);
		return cb_setVideoPlayerListener_SetVideoPlayerListener_Lcom_yandex_mobile_ads_instream_player_content_VideoPlayerListener__V;
	}

	/// <summary>
	/// Unlike __this, the listener is resolved without the env pointer and may be null; a zero
	/// handle from Java becomes a null managed listener and is forwarded as is.
	/// </summary>
	static void n_SetVideoPlayerListener_Lcom_yandex_mobile_ads_instream_player_content_VideoPlayerListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
	{
		global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener? listener = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener> (native_listener, JniHandleOwnership.DoNotTransfer);
		__this.SetVideoPlayerListener (listener);
	}
#pragma warning restore 0169

	public unsafe void SetVideoPlayerListener (global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener? listener)
	{
		// The L...; part of the descriptor names the fully qualified listener interface, so
		// exactly this Java overload is matched.
		const string __id = "setVideoPlayerListener.(Lcom/yandex/mobile/ads/instream/player/content/VideoPlayerListener;)V";
		try {
			// One argument slot on the stack; the pointer only has to stay valid until the JNI
			// call below returns.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null listener becomes IntPtr.Zero, which Java receives as null; a non-null
			// listener must derive from Java.Lang.Object, or the cast throws InvalidCastException.
			__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		} finally {
			// Keeps the listener reachable until the call returns, so the collector cannot release
			// the handle stored in __args while Java is still using it.
			global::System.GC.KeepAlive (listener);
		}
	}

}
