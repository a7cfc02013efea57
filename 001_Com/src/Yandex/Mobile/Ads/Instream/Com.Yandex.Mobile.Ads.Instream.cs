/*
 * Binds the Java classes InstreamAdBreakPosition and InstreamAdRequestConfiguration as sealed
 * managed peers and defines the payloads for instream ad load events. The peers are created only
 * by wrapping existing Java references through their internal constructors. The load-failure event
 * carries a plain string reason instead of an error object, and the loaded event carries the
 * IInstreamAd. Both event argument classes store their constructor value as it is, with no null
 * check, and expose it read-only.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBreakPosition']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/instream/InstreamAdBreakPosition", DoNotGenerateAcw=true)]
	public sealed partial class InstreamAdBreakPosition : global::Java.Lang.Object {
		/// <summary>
		/// Member table for the ad break position class, used by the three overrides.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/instream/InstreamAdBreakPosition", typeof (InstreamAdBreakPosition));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java break position; transfer decides reference ownership.
		/// </summary>
		internal InstreamAdBreakPosition (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdRequestConfiguration']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/instream/InstreamAdRequestConfiguration", DoNotGenerateAcw=true)]
	public sealed partial class InstreamAdRequestConfiguration : global::Java.Lang.Object {
		/// <summary>
		/// Separate table so the request configuration peer reports its own Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/instream/InstreamAdRequestConfiguration", typeof (InstreamAdRequestConfiguration));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wrapping constructor with no public alternative, so instances come from Java.
		/// </summary>
		internal InstreamAdRequestConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	public partial class InstreamAdFailedToLoadEventArgs : global::System.EventArgs {
		/// <summary>
		/// Stores the failure reason as a string. Unlike AdFailedToLoadEventArgs, it does not keep
		/// an error object.
		/// </summary>
		public InstreamAdFailedToLoadEventArgs (string reason)
		{
			this.reason = reason;
		}

		string reason;
		public string Reason {
			get { return reason; }
		}
	}

	public partial class InstreamAdLoadedEventArgs : global::System.EventArgs {
		/// <summary>
		/// Stores the loaded instream ad as it is; a null argument stays null in InstreamAd.
		/// </summary>
		public InstreamAdLoadedEventArgs (global::Com.Yandex.Mobile.Ads.Instream.IInstreamAd instreamAd)
		{
			this.instreamAd = instreamAd;
		}

		global::Com.Yandex.Mobile.Ads.Instream.IInstreamAd instreamAd;
		public global::Com.Yandex.Mobile.Ads.Instream.IInstreamAd InstreamAd {
			get { return instreamAd; }
		}
	}
}
