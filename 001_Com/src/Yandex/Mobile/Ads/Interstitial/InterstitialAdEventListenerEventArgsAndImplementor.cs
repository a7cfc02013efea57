/*
 * Turns the interstitial ad event callbacks into .NET events. The two EventArgs classes each carry
 * the single argument of the failed-to-show and impression callbacks. The implementor is a
 * Java-visible listener whose interface methods raise the matching public handler field, passing
 * the stored sender. Callbacks without an argument raise a fresh plain EventArgs, and __IsEmpty
 * reports whether any handler is still attached.
 */
using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.Yandex.Mobile.Ads.Common;
using Com.Yandex.Mobile.Ads.Interstitial;

namespace Com.Yandex.Mobile.Ads.Interstitial
{
	public class AdFailedToShowEventArgs : global::System.EventArgs {
		public AdFailedToShowEventArgs (global::Com.Yandex.Mobile.Ads.Common.IAdError adError)
		{
			this.adError = adError;
		}

		global::Com.Yandex.Mobile.Ads.Common.IAdError adError;
		public global::Com.Yandex.Mobile.Ads.Common.IAdError AdError {
			get { return adError; }
		}
	}

	public class AdImpressionEventArgs : global::System.EventArgs {
		public AdImpressionEventArgs (global::Com.Yandex.Mobile.Ads.Common.IImpressionData impressionData)
		{
			this.impressionData = impressionData;
		}

		global::Com.Yandex.Mobile.Ads.Common.IImpressionData impressionData;
		public global::Com.Yandex.Mobile.Ads.Common.IImpressionData ImpressionData {
			get { return impressionData; }
		}
	}

	/// <summary>
	/// Registered under its own mono/ Java name, so a Java class exists for it and calls made on
	/// that class reach this object.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/yandex/mobile/ads/interstitial/InterstitialAdEventListenerImplementor")]
	internal sealed class IInterstitialAdEventListenerImplementor : global::Java.Lang.Object, IInterstitialAdEventListener {

		object sender;

		/// <summary>
		/// If the base constructor already produced a handle, the method returns at once and sender
		/// stays null. Otherwise it creates the Java instance through its no-argument constructor
		/// and takes over the returned local reference.
		/// </summary>
		public unsafe IInterstitialAdEventListenerImplementor (object sender) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var __r = JniPeerMembers.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			JniPeerMembers.InstanceMethods.FinishCreateInstance ("()V", this, null);
			// sender is stored only on the path that creates the Java peer, and every raised event
			// passes it as the source.
			this.sender = sender;
		}

		public void OnAdClicked ()
		{
			// The handler is copied to a local first, so one removed on another thread between the
			// check and the call cannot lead to invoking null.
			var __h = OnAdClickedHandler;
			if (__h != null)
				__h (sender, new EventArgs (				));
		}

		public void OnAdDismissed ()
		{
			var __h = OnAdDismissedHandler;
			if (__h != null)
				__h (sender, new EventArgs (				));
		}

		public void OnAdFailedToShow (global::Com.Yandex.Mobile.Ads.Common.IAdError adError)
		{
			// Wraps the Java error in AdFailedToShowEventArgs, so subscribers read it through the
			// AdError property.
			var __h = OnAdFailedToShowHandler;
			if (__h != null)
				__h (sender, new global::Com.Yandex.Mobile.Ads.Interstitial.AdFailedToShowEventArgs (adError));
		}

		public void OnAdImpression (global::Com.Yandex.Mobile.Ads.Common.IImpressionData impressionData)
		{
			var __h = OnAdImpressionHandler;
			if (__h != null)
				__h (sender, new global::Com.Yandex.Mobile.Ads.Interstitial.AdImpressionEventArgs (impressionData));
		}

		public void OnAdShown ()
		{
			var __h = OnAdShownHandler;
			if (__h != null)
				__h (sender, new EventArgs (				));
		}
		/// <summary>
		/// True only when all five handler fields are null, meaning no subscriber remains on any
		/// callback.
		/// </summary>
		internal static bool __IsEmpty (IInterstitialAdEventListenerImplementor value)
		{
			return value.OnAdClickedHandler == null && value.OnAdDismissedHandler == null && value.OnAdFailedToShowHandler == null && value.OnAdImpressionHandler == null && value.OnAdShownHandler == null;
		}
		public EventHandler OnAdClickedHandler;
		public EventHandler OnAdDismissedHandler;
		public EventHandler<global::Com.Yandex.Mobile.Ads.Interstitial.AdFailedToShowEventArgs> OnAdFailedToShowHandler;
		public EventHandler<global::Com.Yandex.Mobile.Ads.Interstitial.AdImpressionEventArgs> OnAdImpressionHandler;
		public EventHandler OnAdShownHandler;
	}
}
