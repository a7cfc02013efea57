/*
 * Binds the Java class com/monetization/ads/mediation/base/MediatedAdRequestError to a sealed
 * managed peer. It has no public constructor, so code outside this assembly gets instances by
 * wrapping ones that Java has already created.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Monetization.Ads.Mediation.Base {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.monetization.ads.mediation.base']/class[@name='MediatedAdRequestError']"
	[global::Android.Runtime.Register ("com/monetization/ads/mediation/base/MediatedAdRequestError", DoNotGenerateAcw=true)]
	public sealed partial class MediatedAdRequestError : global::Java.Lang.Object {
		/// <summary>
		/// Shared per-class JNI lookup table, read by the three overrides below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/monetization/ads/mediation/base/MediatedAdRequestError", typeof (MediatedAdRequestError));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal MediatedAdRequestError (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
