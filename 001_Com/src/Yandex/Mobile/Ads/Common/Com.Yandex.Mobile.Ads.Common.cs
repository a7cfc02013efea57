/*
 * Binds the Java classes AdRequestError and AdInfo as sealed managed peers and declares IAdObject
 * for the Java interface AdObject. IAdObject adds no members beyond IJavaObject and IJavaPeerable,
 * so it only marks an object as a Java-backed ad object. AdRequestError is the error type that the
 * app-open load listener and AdFailedToLoadEventArgs carry.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Common {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequestError']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/common/AdRequestError", DoNotGenerateAcw=true)]
	public sealed partial class AdRequestError : global::Java.Lang.Object {
		/// <summary>
		/// Member table for AdRequestError; its overrides report this Java class to the base.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/common/AdRequestError", typeof (AdRequestError));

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
		/// The load listener reaches this through GetObject when Java reports a failed request.
		/// </summary>
		internal AdRequestError (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdInfo']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/common/AdInfo", DoNotGenerateAcw=true)]
	public sealed partial class AdInfo : global::Java.Lang.Object {
		/// <summary>
		/// Member table for AdInfo, separate from AdRequestError's table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/common/AdInfo", typeof (AdInfo));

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
		/// Wraps a Java AdInfo; transfer says whether this peer owns the reference.
		/// </summary>
		internal AdInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.common']/interface[@name='AdObject']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/common/AdObject", "", "")]
	public partial interface IAdObject : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {
	}
}
