/*
 * Forwards Java ad listener callbacks to .NET delegates. Construction creates the backing Java
 * peer, and each of the three callbacks invokes its matching field with the stored sender, doing
 * nothing when that field is null. OnError wraps the reason string in ErrorEventArgs.
 */
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Instream;
using Java.Interop;
using System;

namespace Com.Yandex.Mobile.Ads.Instream
{
	[Register ("mono/com/yandex/mobile/ads/instream/InstreamAdListenerImplementor")]
	internal sealed class IInstreamAdListenerImplementor : Java.Lang.Object, IInstreamAdListener
	{
		object sender;
		public EventHandler<ErrorEventArgs>? OnErrorHandler;
		public EventHandler? OnInstreamAdCompletedHandler;
		public EventHandler? OnInstreamAdPreparedHandler;

		public unsafe IInstreamAdListenerImplementor (object sender) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			var __r = JniPeerMembers.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// This object takes ownership of the local JNI reference returned by
			// StartCreateInstance.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			JniPeerMembers.InstanceMethods.FinishCreateInstance (__id, this, null);

			this.sender = sender;
		}

		public void OnError (string reason)
		{
			// The check and the call use the same delegate, even if the field changes in between.
			var __h = OnErrorHandler;
			if (__h != null)
				__h (sender, new ErrorEventArgs (reason));
		}

		public void OnInstreamAdCompleted ()
		{
			var __h = OnInstreamAdCompletedHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		public void OnInstreamAdPrepared ()
		{
			var __h = OnInstreamAdPreparedHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}
		
		internal static bool __IsEmpty (IInstreamAdListenerImplementor value)
		{
			// True only when none of the three handler fields is set.
			return value.OnErrorHandler == null && value.OnInstreamAdCompletedHandler == null && value.OnInstreamAdPreparedHandler == null;
		}
	}
}
