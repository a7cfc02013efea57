/*
 * Provides a Java-visible object that implements IAppOpenAdEventListener and turns each Java
 * callback into a .NET delegate call, using the sender given at construction. Each of the five
 * callbacks raises its own public delegate field, and does nothing when that field is null.
 * __IsEmpty reports whether all five fields are null, so an owner can unregister the object once
 * the last handler is gone.
 */
using System;
using Android.Runtime;

namespace Com.Yandex.Mobile.Ads.Appopenad {
	[global::Android.Runtime.Register ("mono/com/yandex/mobile/ads/appopenad/AppOpenAdEventListenerImplementor")]
	internal sealed class IAppOpenAdEventListenerImplementor : global::Java.Lang.Object, IAppOpenAdEventListener {
		/// <summary>
		/// Object passed as sender to every handler, set once in the constructor.
		/// </summary>
		object sender;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Trimming is not enabled for this target, and partial binding projects are not annotated.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "AOT is not enabled for this target, and partial binding projects are not annotated.")]
		public unsafe IAppOpenAdEventListenerImplementor (object sender)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when already bound; otherwise creates the Java object through its
			// no-argument constructor before storing sender.
			if (Handle != IntPtr.Zero)
				return;

			var __r = JniPeerMembers.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			JniPeerMembers.InstanceMethods.FinishCreateInstance ("()V", this, null);
			this.sender = sender;
		}


		public void OnAdClicked ()
		{
			// Copying the field first means a handler removed between the null check and the call
			// cannot cause a null invocation.
			global::System.EventHandler h = OnAdClickedHandler;
			if (h != null)
				h (sender, new EventArgs ());
		}
		public global::System.EventHandler OnAdClickedHandler;

		public void OnAdDismissed ()
		{
			global::System.EventHandler h = OnAdDismissedHandler;
			if (h != null)
				h (sender, new EventArgs ());
		}
		public global::System.EventHandler OnAdDismissedHandler;

		public void OnAdFailedToShow (global::Com.Yandex.Mobile.Ads.Common.IAdError adError)
		{
			global::System.EventHandler<global::Com.Yandex.Mobile.Ads.Appopenad.AdFailedToShowEventArgs> h = OnAdFailedToShowHandler;
			if (h != null)
				h (sender, new global::Com.Yandex.Mobile.Ads.Appopenad.AdFailedToShowEventArgs (adError));
		}
		public global::System.EventHandler<global::Com.Yandex.Mobile.Ads.Appopenad.AdFailedToShowEventArgs>? OnAdFailedToShowHandler;

		public void OnAdImpression (global::Com.Yandex.Mobile.Ads.Common.IImpressionData impressionData)
		{
			global::System.EventHandler<global::Com.Yandex.Mobile.Ads.Appopenad.AdImpressionEventArgs> h = OnAdImpressionHandler;
			if (h != null)
				h (sender, new global::Com.Yandex.Mobile.Ads.Appopenad.AdImpressionEventArgs (impressionData));
		}
		public global::System.EventHandler<global::Com.Yandex.Mobile.Ads.Appopenad.AdImpressionEventArgs> OnAdImpressionHandler;

		public void OnAdShown ()
		{
			global::System.EventHandler h = OnAdShownHandler;
			if (h != null)
				h (sender, new EventArgs ());
		}
		public global::System.EventHandler OnAdShownHandler;

		internal static bool __IsEmpty (IAppOpenAdEventListenerImplementor value)
		{
			// True only when all five handler fields are null, meaning no subscriber remains for
			// any callback.
			return value.OnAdClickedHandler == null && value.OnAdDismissedHandler == null && value.OnAdFailedToShowHandler == null && value.OnAdImpressionHandler == null && value.OnAdShownHandler == null;
		}
	}
}
