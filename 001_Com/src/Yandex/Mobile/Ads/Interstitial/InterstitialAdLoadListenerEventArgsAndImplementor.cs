/*
 * Adapts the interstitial ad load callbacks to .NET events. AdFailedToLoadEventArgs carries the
 * request error and AdLoadedEventArgs the loaded ad. The implementor is a Java-visible listener
 * that raises the handler field matching each callback, passing its stored sender.
 * InterstitialAdLoader creates the implementor and uses __IsEmpty to decide when to detach it.
 */
using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.Yandex.Mobile.Ads.Common;
using Com.Yandex.Mobile.Ads.Interstitial;

namespace Com.Yandex.Mobile.Ads.Interstitial
{
	public class AdFailedToLoadEventArgs : global::System.EventArgs {
		public AdFailedToLoadEventArgs (global::Com.Yandex.Mobile.Ads.Common.AdRequestError error)
		{
			this.error = error;
		}

		global::Com.Yandex.Mobile.Ads.Common.AdRequestError error;
		public global::Com.Yandex.Mobile.Ads.Common.AdRequestError Error {
			get { return error; }
		}
	}

	public class AdLoadedEventArgs : global::System.EventArgs {
		public AdLoadedEventArgs (global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAd interstitialAd)
		{
			this.interstitialAd = interstitialAd;
		}

		global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAd interstitialAd;
		public global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAd InterstitialAd {
			get { return interstitialAd; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/yandex/mobile/ads/interstitial/InterstitialAdLoadListenerImplementor")]
	internal sealed class IInterstitialAdLoadListenerImplementor : global::Java.Lang.Object, IInterstitialAdLoadListener {

		object sender;

		/// <summary>
		/// Returns early when a handle already exists, which leaves sender null. Otherwise it
		/// builds the Java peer through its no-argument constructor and adopts the local reference.
		/// </summary>
		public unsafe IInterstitialAdLoadListenerImplementor (object sender) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var __r = JniPeerMembers.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			JniPeerMembers.InstanceMethods.FinishCreateInstance ("()V", this, null);
			this.sender = sender;
		}

		public void OnAdFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError error)
		{
			// Local copy, so the field being cleared between the null check and the call cannot
			// lead to invoking null.
			var __h = OnAdFailedToLoadHandler;
			if (__h != null)
				__h (sender, new global::Com.Yandex.Mobile.Ads.Interstitial.AdFailedToLoadEventArgs (error));
		}

		public void OnAdLoaded (global::Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAd interstitialAd)
		{
			var __h = OnAdLoadedHandler;
			if (__h != null)
				__h (sender, new global::Com.Yandex.Mobile.Ads.Interstitial.AdLoadedEventArgs (interstitialAd));
		}
		/// <summary>
		/// True only when both handler fields are null; the loader's event remove accessors then
		/// call SetAdLoadListener(null).
		/// </summary>
		internal static bool __IsEmpty (IInterstitialAdLoadListenerImplementor value)
		{
			return value.OnAdFailedToLoadHandler == null && value.OnAdLoadedHandler == null;
		}
		public EventHandler<global::Com.Yandex.Mobile.Ads.Interstitial.AdFailedToLoadEventArgs> OnAdFailedToLoadHandler;
		public EventHandler<global::Com.Yandex.Mobile.Ads.Interstitial.AdLoadedEventArgs> OnAdLoadedHandler;
	}
}
