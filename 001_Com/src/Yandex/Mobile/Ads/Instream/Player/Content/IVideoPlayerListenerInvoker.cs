/*
 * Bridges the Java video player listener interface in both directions, so managed code can raise
 * the five playback events (prepared, paused, resumed, completed, error) on a Java listener
 * object, and Java can raise them on a managed listener. Every event follows one pattern: a lazily
 * cached delegate, a static n_ entry that resolves the JNI this pointer to its managed peer and
 * forwards the call, and an instance method that invokes the Java method by name and ()V
 * descriptor through the shared peer-members table. No event carries arguments or a result, so
 * apart from the this pointer, nothing is marshalled either way.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream.Player.Content;

[global::Android.Runtime.Register("com/yandex/mobile/ads/instream/player/content/VideoPlayerListener", DoNotGenerateAcw=true)]
internal class IVideoPlayerListenerInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener {

	/// <summary>
	/// Shared by all instances; every outbound event call below resolves its Java method on the
	/// listener interface through this table.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/instream/player/content/VideoPlayerListener", typeof (IVideoPlayerListenerInvoker));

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
	/// Wraps an existing Java listener reference; transfer decides whether this object takes over
	/// that JNI reference or makes its own.
	/// </summary>
	public IVideoPlayerListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
	{
	}


	/// <summary>
	/// Holds nothing until the handler is first requested; after that the same delegate is reused.
	/// </summary>
	static Delegate? cb_onVideoCompleted_OnVideoCompleted_V;
#pragma warning disable 0169
	/// <summary>
	/// Wraps n_OnVideoCompleted as a _PP_V delegate (env pointer and this pointer in, nothing out),
	/// matching the ()V descriptor of the Java callback.
	/// </summary>
	static Delegate GetOnVideoCompletedHandler ()
	{
		if (cb_onVideoCompleted_OnVideoCompleted_V is null)
			cb_onVideoCompleted_OnVideoCompleted_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnVideoCompleted);
		return cb_onVideoCompleted_OnVideoCompleted_V;
	}

	/// <summary>
	/// Called from Java, this looks up the managed listener behind native__this without taking
	/// ownership of the reference, then raises the event on it.
	/// </summary>
	static void n_OnVideoCompleted (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.OnVideoCompleted ();
	}
#pragma warning restore 0169

	public unsafe void OnVideoCompleted ()
	{
		const string __id = "onVideoCompleted.()V";
		try {
			// Virtual call on the wrapped Java listener, so the implementing Java class handles
			// the event; null means the method takes no arguments.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		} finally {
		}
	}

	static Delegate? cb_onVideoError_OnVideoError_V;
#pragma warning disable 0169
	static Delegate GetOnVideoErrorHandler ()
	{
		if (cb_onVideoError_OnVideoError_V is null)
			cb_onVideoError_OnVideoError_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnVideoError);
		return cb_onVideoError_OnVideoError_V;
	}

	/// <summary>
	/// The error event carries no code or message, because the ()V descriptor passes nothing, so a
	/// listener only learns that an error occurred.
	/// </summary>
	static void n_OnVideoError (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.OnVideoError ();
	}
#pragma warning restore 0169

	public unsafe void OnVideoError ()
	{
		const string __id = "onVideoError.()V";
		try {
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		} finally {
		}
	}

	static Delegate? cb_onVideoPaused_OnVideoPaused_V;
#pragma warning disable 0169
	static Delegate GetOnVideoPausedHandler ()
	{
		if (cb_onVideoPaused_OnVideoPaused_V is null)
			cb_onVideoPaused_OnVideoPaused_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnVideoPaused);
		return cb_onVideoPaused_OnVideoPaused_V;
	}

	static void n_OnVideoPaused (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.OnVideoPaused ();
	}
#pragma warning restore 0169

	/// <summary>
	/// Nothing here tracks playback state, so each event method fires independently whenever it is
	/// called, in whatever order callers choose.
	/// </summary>
	public unsafe void OnVideoPaused ()
	{
		const string __id = "onVideoPaused.()V";
		try {
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		} finally {
		}
	}

	static Delegate? cb_onVideoPrepared_OnVideoPrepared_V;
#pragma warning disable 0169
	static Delegate GetOnVideoPreparedHandler ()
	{
		if (cb_onVideoPrepared_OnVideoPrepared_V is null)
			cb_onVideoPrepared_OnVideoPrepared_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnVideoPrepared);
		return cb_onVideoPrepared_OnVideoPrepared_V;
	}

	/// <summary>
	/// Same forwarding as the other entry points: it resolves the peer with DoNotTransfer, then
	/// calls OnVideoPrepared on it.
	/// </summary>
	static void n_OnVideoPrepared (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.OnVideoPrepared ();
	}
#pragma warning restore 0169

	public unsafe void OnVideoPrepared ()
	{
		const string __id = "onVideoPrepared.()V";
		try {
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		} finally {
		}
	}

	static Delegate? cb_onVideoResumed_OnVideoResumed_V;
#pragma warning disable 0169
	static Delegate GetOnVideoResumedHandler ()
	{
		// Cached like the other handlers, so repeated registration lookups return the delegate
		// built on the first request.
		if (cb_onVideoResumed_OnVideoResumed_V is null)
			cb_onVideoResumed_OnVideoResumed_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnVideoResumed);
		return cb_onVideoResumed_OnVideoResumed_V;
	}

	static void n_OnVideoResumed (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.OnVideoResumed ();
	}
#pragma warning restore 0169

	public unsafe void OnVideoResumed ()
	{
		const string __id = "onVideoResumed.()V";
		try {
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		} finally {
		}
	}

}
