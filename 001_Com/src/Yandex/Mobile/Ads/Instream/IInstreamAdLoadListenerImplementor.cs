/*
 * Turns calls from a Java ad-load listener into .NET events. When the Java side reports a loaded
 * ad or a load failure, the matching method wraps the argument in event args and raises its
 * handler field with the sender given at construction.
 */
using Android.Runtime;
using System;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream
{
	[Register("mono/com/yandex/mobile/ads/instream/InstreamAdLoadListenerImplementor")]
	internal sealed class IInstreamAdLoadListenerImplementor : global::Java.Lang.Object, IInstreamAdLoadListener, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

		object sender;

		public unsafe IInstreamAdLoadListenerImplementor (object sender) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When a handle already exists, construction stops here, so no second Java object is
			// made and sender stays null.
			if (Handle != IntPtr.Zero)
				return;

			JniObjectReference o = JniPeerMembers.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
			JniPeerMembers.InstanceMethods.FinishCreateInstance ("()V", this, null);
			this.sender = sender;
		}

		public EventHandler<InstreamAdFailedToLoadEventArgs> OnInstreamAdFailedToLoadHandler;
		public void OnInstreamAdFailedToLoad (string /* java.lang.String */ reason)
		{
			// Reading the field once into a local means Invoke never sees a handler cleared after
			// the null check.
			var __h = OnInstreamAdFailedToLoadHandler;
			__h?.Invoke (sender, new InstreamAdFailedToLoadEventArgs (reason));
		}
		public EventHandler<InstreamAdLoadedEventArgs> OnInstreamAdLoadedHandler;
		public void OnInstreamAdLoaded (global::Com.Yandex.Mobile.Ads.Instream.IInstreamAd instreamAd)
		{
			var __h = OnInstreamAdLoadedHandler;
			__h?.Invoke (sender, new InstreamAdLoadedEventArgs (instreamAd));
		}

		internal static bool __IsEmpty (IInstreamAdLoadListenerImplementor value)
		{
			// Returns true only when both handler fields are null.
			return value.OnInstreamAdFailedToLoadHandler == null && value.OnInstreamAdLoadedHandler == null;
		}
	}
}
