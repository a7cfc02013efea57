/*
 * Wraps three Java types as managed peers: an enum, a FrameLayout-based view and a configuration
 * object. Each class carries its own static JNI member cache. It reports that cache, its Java
 * class handle and its managed type to the Java.Lang.Object base, and has a constructor that wraps
 * an existing Java reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeAdType']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/NativeAdType", DoNotGenerateAcw=true)]
	public sealed partial class NativeAdType : global::Java.Lang.Enum {
		/// <summary>
		/// Static and shared by all NativeAdType values; it is built once and serves both the Java
		/// class handle and the managed peer type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeAdType", typeof (NativeAdType));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Gives the base the handle of this Java enum class, not the handle of Java.Lang.Enum.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so code outside the assembly can't call this constructor; transfer tells the
		/// base whether the wrapper takes over javaReference.
		/// </summary>
		internal NativeAdType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeAdView']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/NativeAdView", DoNotGenerateAcw=true)]
	public partial class NativeAdView : global::Android.Widget.FrameLayout {
		/// <summary>
		/// Static, so every instance, including instances of managed subclasses that don't override
		/// JniPeerMembers, reads this one cache.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeAdView", typeof (NativeAdView));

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
		/// Protected because the class isn't sealed: a managed subclass can chain to it to wrap an
		/// existing Java view handle.
		/// </summary>
		protected NativeAdView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeAdRequestConfiguration']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration", DoNotGenerateAcw=true)]
	public sealed partial class NativeAdRequestConfiguration : global::Java.Lang.Object {
		/// <summary>
		/// Class-wide cache for the sealed configuration wrapper, keyed by its JNI class name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration", typeof (NativeAdRequestConfiguration));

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
		/// Wraps a Java reference obtained elsewhere; transfer states who owns that reference
		/// afterwards.
		/// </summary>
		internal NativeAdRequestConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
