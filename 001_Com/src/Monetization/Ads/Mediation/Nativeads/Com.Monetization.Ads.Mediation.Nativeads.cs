/*
 * Binds two Java classes from com/monetization/ads/mediation/nativeads, MediatedNativeAdAssets and
 * MediatedNativeAdImage, to sealed managed peers. Each class keeps its own static member table.
 * ThresholdClass and ThresholdType report that class's Java type and managed type to the
 * Java.Lang.Object base. Neither class exposes Java methods, and both are built only from existing
 * Java references.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Monetization.Ads.Mediation.Nativeads {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.monetization.ads.mediation.nativeads']/class[@name='MediatedNativeAdAssets']"
	[global::Android.Runtime.Register ("com/monetization/ads/mediation/nativeads/MediatedNativeAdAssets", DoNotGenerateAcw=true)]
	public sealed partial class MediatedNativeAdAssets : global::Java.Lang.Object {
		/// <summary>
		/// Table keyed to the assets class, separate from the image class's table below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/monetization/ads/mediation/nativeads/MediatedNativeAdAssets", typeof (MediatedNativeAdAssets));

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
		/// Wrapping constructor for a Java-side assets object; transfer governs ownership of
		/// javaReference.
		/// </summary>
		internal MediatedNativeAdAssets (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.monetization.ads.mediation.nativeads']/class[@name='MediatedNativeAdImage']"
	[global::Android.Runtime.Register ("com/monetization/ads/mediation/nativeads/MediatedNativeAdImage", DoNotGenerateAcw=true)]
	public sealed partial class MediatedNativeAdImage : global::Java.Lang.Object {
		/// <summary>
		/// Table keyed to the image class; sharing the assets table would resolve lookups against
		/// the wrong Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/monetization/ads/mediation/nativeads/MediatedNativeAdImage", typeof (MediatedNativeAdImage));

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
		/// Wrapping constructor for a Java-side image object, with the same ownership rule as the
		/// assets peer.
		/// </summary>
		internal MediatedNativeAdImage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
