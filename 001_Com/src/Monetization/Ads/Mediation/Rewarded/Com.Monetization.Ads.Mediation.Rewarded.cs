/*
 * Binds the Java class com/monetization/ads/mediation/rewarded/MediatedReward to a sealed managed
 * peer. Instances come from wrapping Java objects through the internal constructor, because no
 * public constructor or Java method is bound.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Monetization.Ads.Mediation.Rewarded {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.monetization.ads.mediation.rewarded']/class[@name='MediatedReward']"
	[global::Android.Runtime.Register ("com/monetization/ads/mediation/rewarded/MediatedReward", DoNotGenerateAcw=true)]
	public sealed partial class MediatedReward : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/monetization/ads/mediation/rewarded/MediatedReward", typeof (MediatedReward));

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
		/// Takes an existing Java handle, and transfer says whether this object now owns its
		/// reference.
		/// </summary>
		internal MediatedReward (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
