/*
 * Binds the Java class com/monetization/ads/mediation/banner/MediatedBannerSize to a sealed
 * managed peer so Java instances of it can be held and passed around in C#. Apart from the peer
 * plumbing, no Java methods are exposed here.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Monetization.Ads.Mediation.Banner {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.monetization.ads.mediation.banner']/class[@name='MediatedBannerSize']"
	[global::Android.Runtime.Register ("com/monetization/ads/mediation/banner/MediatedBannerSize", DoNotGenerateAcw=true)]
	public sealed partial class MediatedBannerSize : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/monetization/ads/mediation/banner/MediatedBannerSize", typeof (MediatedBannerSize));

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
		/// Wraps an existing Java reference, and transfer decides whether this peer takes over that
		/// reference.
		/// </summary>
		internal MediatedBannerSize (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
