/*
 * Binds two Java types from com/monetization/ads/quality/base/model to sealed managed peers: the
 * class AdQualityVerificationError and AdQualityVerificationMode. AdQualityVerificationMode
 * derives from Java.Lang.Enum, so its instances stand for values of a Java enum rather than
 * ordinary objects. Both types resolve their Java class through their own static member table and
 * are created only by wrapping existing Java references.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Monetization.Ads.Quality.Base.Model {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.monetization.ads.quality.base.model']/class[@name='AdQualityVerificationError']"
	[global::Android.Runtime.Register ("com/monetization/ads/quality/base/model/AdQualityVerificationError", DoNotGenerateAcw=true)]
	public sealed partial class AdQualityVerificationError : global::Java.Lang.Object {
		/// <summary>
		/// Lookup table for the error class, backing JniPeerMembers, ThresholdClass and
		/// ThresholdType.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/monetization/ads/quality/base/model/AdQualityVerificationError", typeof (AdQualityVerificationError));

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
		/// Wraps an existing Java error object; transfer sets who owns the reference.
		/// </summary>
		internal AdQualityVerificationError (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.monetization.ads.quality.base.model']/class[@name='AdQualityVerificationMode']"
	[global::Android.Runtime.Register ("com/monetization/ads/quality/base/model/AdQualityVerificationMode", DoNotGenerateAcw=true)]
	public sealed partial class AdQualityVerificationMode : global::Java.Lang.Enum {
		/// <summary>
		/// Separate table for the enum class, so its peer reports the enum's own Java type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/monetization/ads/quality/base/model/AdQualityVerificationMode", typeof (AdQualityVerificationMode));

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
		/// Wraps an enum value received from Java, and the ownership flag applies just as it does
		/// for the class above.
		/// </summary>
		internal AdQualityVerificationMode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
