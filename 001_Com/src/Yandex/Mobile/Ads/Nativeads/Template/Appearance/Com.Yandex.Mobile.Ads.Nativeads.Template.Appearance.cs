/*
 * Wraps five Java appearance classes (banner, button, image, rating and text) as sealed managed
 * peers. All five have the same shape. Each has a static JNI member cache built from its Java
 * class name, and overrides that pass the cache, the Java class handle and the managed type to
 * Java.Lang.Object. Each also has an internal constructor that adopts an existing Java reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='BannerAppearance']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance", DoNotGenerateAcw=true)]
	public sealed partial class BannerAppearance : global::Java.Lang.Object {
		/// <summary>
		/// Built once when the type initializes. The string is the JNI class name, with slashes
		/// separating the package parts, and it is used to find the Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance", typeof (BannerAppearance));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Read from the cached peer type on every access; no handle is stored per instance.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// ManagedPeerType is the typeof(BannerAppearance) given when the cache was built.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Only the assembly can call this. With TransferLocalRef the wrapper adopts and later
		/// releases a local reference; with DoNotTransfer it leaves the caller's reference alone.
		/// </summary>
		internal BannerAppearance (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='ButtonAppearance']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/template/appearance/ButtonAppearance", DoNotGenerateAcw=true)]
	public sealed partial class ButtonAppearance : global::Java.Lang.Object {
		/// <summary>
		/// Same layout as the banner wrapper, keyed to the Java button appearance class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/template/appearance/ButtonAppearance", typeof (ButtonAppearance));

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
		/// Because the class is sealed and this constructor is internal, no managed subclass can
		/// chain to it.
		/// </summary>
		internal ButtonAppearance (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='ImageAppearance']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/template/appearance/ImageAppearance", DoNotGenerateAcw=true)]
	public sealed partial class ImageAppearance : global::Java.Lang.Object {
		/// <summary>
		/// Cache for the image appearance class; like the others, it is created once per type, not
		/// per instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/template/appearance/ImageAppearance", typeof (ImageAppearance));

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
		/// Adopts or borrows the Java image appearance reference, depending on transfer.
		/// </summary>
		internal ImageAppearance (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='RatingAppearance']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/template/appearance/RatingAppearance", DoNotGenerateAcw=true)]
	public sealed partial class RatingAppearance : global::Java.Lang.Object {
		/// <summary>
		/// Cache for the rating appearance class, resolved from its JNI name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/template/appearance/RatingAppearance", typeof (RatingAppearance));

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
		/// Internal wrapping constructor for a Java rating appearance reference.
		/// </summary>
		internal RatingAppearance (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='TextAppearance']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/template/appearance/TextAppearance", DoNotGenerateAcw=true)]
	public sealed partial class TextAppearance : global::Java.Lang.Object {
		/// <summary>
		/// Cache for the text appearance class, the last of the five wrappers.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/template/appearance/TextAppearance", typeof (TextAppearance));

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
		/// Internal wrapping constructor for a Java text appearance reference; ownership follows
		/// transfer as in the other four.
		/// </summary>
		internal TextAppearance (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
