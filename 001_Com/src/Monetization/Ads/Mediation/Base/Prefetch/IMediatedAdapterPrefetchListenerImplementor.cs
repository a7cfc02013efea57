/*
 * Turns Java calls on a registered Java peer into .NET event-handler calls. Each call to
 * OnPrefetchFailed or OnPrefetched invokes the matching handler field with the stored sender and a
 * new event-args object. If that field is null, the call does nothing.
 */
using Android.Runtime;
using System;
using Com.Monetization.Ads.Mediation.Base.Prefetch.Model;
using Java.Interop;
using Java.Lang;

namespace Com.Monetization.Ads.Mediation.Base.Prefetch
{
	[global::Android.Runtime.Register ("mono/com/monetization/ads/mediation/base/prefetch/MediatedAdapterPrefetchListenerImplementor")]
	sealed internal class IMediatedAdapterPrefetchListenerImplementor : global::Java.Lang.Object, IMediatedAdapterPrefetchListener
	{
        object sender;

		public unsafe IMediatedAdapterPrefetchListenerImplementor (object sender) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already non-zero when the Java side created this peer first, and then no
			// second Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			// Creates the Java object through its no-argument constructor, and this peer takes
			// over the returned local reference.
			var __r = JniPeerMembers.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			JniPeerMembers.InstanceMethods.FinishCreateInstance ("()V", this, null);
            this.sender = sender;
		}

#pragma warning disable 0649
		public EventHandler<Com.Monetization.Ads.Mediation.Base.Prefetch.PrefetchFailedEventArgs> OnPrefetchFailedHandler;
#pragma warning restore 0649

		public void OnPrefetchFailed (Java.Lang.Integer? p0, string? errorMessage)
		{
			// Copying the delegate to a local first means a handler cleared by another thread
			// after the check cannot lead to a null call.
			var __h = OnPrefetchFailedHandler;
			if (__h != null)
				__h (sender, new Com.Monetization.Ads.Mediation.Base.Prefetch.PrefetchFailedEventArgs (p0, errorMessage));
		}

#pragma warning disable 0649
		public EventHandler<Com.Monetization.Ads.Mediation.Base.Prefetch.PrefetchedEventArgs> OnPrefetchedHandler;
#pragma warning restore 0649

		public void OnPrefetched (Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchAdapterData? mediatedPrefetchAdapterData)
		{
			var __h = OnPrefetchedHandler;
			if (__h != null)
				__h (sender, new Com.Monetization.Ads.Mediation.Base.Prefetch.PrefetchedEventArgs (mediatedPrefetchAdapterData));
		}

		/// <summary>
		/// True only when neither handler field is set.
		/// </summary>
		internal static bool __IsEmpty (IMediatedAdapterPrefetchListenerImplementor value)
		{
			return value.OnPrefetchFailedHandler == null && value.OnPrefetchedHandler == null;
		}
	}
}
