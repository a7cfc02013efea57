/*
 * Bridges a Java video player listener to .NET events: the constructor creates the matching Java
 * peer object, and each callback from Java raises the matching EventHandler field with the stored
 * sender and empty EventArgs. __IsEmpty reports whether no handler is attached.
 */
using Java.Interop;
using System;
using Android.Runtime;
namespace Com.Yandex.Mobile.Ads.Instream.Player.Content {
    //Implementatio for IVideoPlayerListener
    [Register("mono/com/yandex/mobile/ads/instream/player/content/VideoPlayerListenerImplementor")]
    internal sealed class IVideoPlayerListenerImplementor : global::Java.Lang.Object, IVideoPlayerListener {
        /// <summary>
        /// Passed as the sender of every raised event; it stays null if the constructor returns
        /// early.
        /// </summary>
        object sender;
        public System.EventHandler OnVideoCompletedHandler; 
        public System.EventHandler OnVideoErrorHandler; 
        public System.EventHandler OnVideoPausedHandler; 
        public System.EventHandler OnVideoPreparedHandler; 
        public System.EventHandler OnVideoResumedHandler; 
		public unsafe IVideoPlayerListenerImplementor (object sender)
			: base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
            // A nonzero handle means a peer already exists, so creation is skipped.
            if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
                return;
            // SetHandle takes over the new object's local reference between starting and finishing
            // the no-argument constructor call.
            var handle = JniPeerMembers.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
            SetHandle (handle.Handle, JniHandleOwnership.TransferLocalRef);
            JniPeerMembers.InstanceMethods.FinishCreateInstance ("()V", this, null);
            this.sender = sender;
        }

        /// <summary>
        /// A null handler is skipped, so an unsubscribed callback does nothing.
        /// </summary>
        public void OnVideoCompleted() => OnVideoCompletedHandler?.Invoke(sender, new EventArgs());

        public void OnVideoError() => OnVideoErrorHandler?.Invoke(sender, new EventArgs());
		public void OnVideoPaused() => OnVideoPausedHandler?.Invoke(sender, new EventArgs());
        public void OnVideoPrepared() => OnVideoPreparedHandler?.Invoke(sender, new EventArgs());

        public void OnVideoResumed() => OnVideoResumedHandler?.Invoke(sender, new EventArgs());

        /// <summary>
        /// True only when all five handlers are null.
        /// </summary>
        internal static bool __IsEmpty (global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListenerImplementor value)
		{
            return value.OnVideoCompletedHandler == null &&
                value.OnVideoErrorHandler == null &&
                value.OnVideoPausedHandler == null &&
                value.OnVideoPreparedHandler == null &&
                value.OnVideoResumedHandler == null;
        }
	}
}
