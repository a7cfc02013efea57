/*
 * Bridges a Java-side ad-break listener into .NET by creating a Java peer for this object and
 * forwarding each Java callback to the matching public delegate field, with the sender captured at
 * construction. A callback whose delegate is null does nothing.
 */
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Instream;
using Java.Interop;
using System;

namespace Com.Yandex.Mobile.Ads.Instream
{
	[Register ("mono/com/yandex/mobile/ads/instream/InstreamAdBreakEventListenerImplementor")]
	internal sealed class IInstreamAdBreakEventListenerImplementor : Java.Lang.Object, IInstreamAdBreakEventListener
	{
		/// <summary>
		/// Passed as the sender to every handler. It stays unassigned when the constructor returns
		/// early.
		/// </summary>
		object sender;
		public EventHandler? OnInstreamAdBreakCompletedHandler;
		public EventHandler<InstreamAdBreakErrorEventArgs>? OnInstreamAdBreakErrorHandler;
		public EventHandler? OnInstreamAdBreakPreparedHandler;
		public EventHandler? OnInstreamAdBreakStartedHandler;

		public unsafe IInstreamAdBreakEventListenerImplementor (object sender) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the peer already exists, so no Java instance is created and
			// sender is not set.
			if (Handle != IntPtr.Zero)
				return;

			// JNI signature of the parameterless void constructor.
			const string __id = "()V";
			var __r = JniPeerMembers.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			JniPeerMembers.InstanceMethods.FinishCreateInstance (__id, this, null);

			this.sender = sender;
		}

		public void OnInstreamAdBreakCompleted ()
		{
			// The null check and the invocation both use this local copy, so a concurrent change
			// to the field cannot make the call hit null.
			var __h = OnInstreamAdBreakCompletedHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		public void OnInstreamAdBreakError (string? reason)
		{
			var __h = OnInstreamAdBreakErrorHandler;
			if (__h != null)
				__h (sender, new InstreamAdBreakErrorEventArgs (reason));
		}

		public void OnInstreamAdBreakPrepared ()
		{
			var __h = OnInstreamAdBreakPreparedHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		public void OnInstreamAdBreakStarted ()
		{
			var __h = OnInstreamAdBreakStartedHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}
		
		/// <summary>
		/// True only when all four handler fields are null.
		/// </summary>
		internal static bool __IsEmpty (IInstreamAdBreakEventListenerImplementor value)
		{
			return value.OnInstreamAdBreakCompletedHandler == null && value.OnInstreamAdBreakErrorHandler == null && value.OnInstreamAdBreakPreparedHandler == null && value.OnInstreamAdBreakStartedHandler == null;
		}
	}
}
