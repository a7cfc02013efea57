/*
 * Binds the Java class com/monetization/ads/mediation/base/model/MediatedAdObjectInfo to a sealed
 * managed peer that Java instances can be wrapped in. Only the members that connect the peer to
 * its Java class are present.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Monetization.Ads.Mediation.Base.Model {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.monetization.ads.mediation.base.model']/class[@name='MediatedAdObjectInfo']"
	[global::Android.Runtime.Register ("com/monetization/ads/mediation/base/model/MediatedAdObjectInfo", DoNotGenerateAcw=true)]
	public sealed partial class MediatedAdObjectInfo : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/monetization/ads/mediation/base/model/MediatedAdObjectInfo", typeof (MediatedAdObjectInfo));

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
		/// The runtime calls this to wrap a Java handle, and the ownership flag says whether the
		/// handle's reference passes to this object.
		/// </summary>
		internal MediatedAdObjectInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
