/*
 * Exposes a Java enum to C# through JNI. Each static property reads one enum constant from Java
 * and wraps it, and ValueOf and Values call the enum's static valueOf and values methods. All of
 * these calls go through the single _members table, which is keyed by the Java class name and
 * resolves the field and method named by each __id string. Each returned Java local reference is
 * passed to the wrapper with TransferLocalRef, so the wrapper releases it and the caller does not.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Common;

[Register ("com/yandex/mobile/ads/common/AdType", DoNotGenerateAcw=true)]
public sealed class AdType : Java.Lang.Enum {
	/// <summary>
	/// Lookups use strings of the form name.signature; for example, the BANNER id is "BANNER."
	/// followed by the field's type signature. A mismatch with the Java class is found only when
	/// the call runs, not at compile time.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/common/AdType", typeof (AdType));
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// ThresholdClass and ThresholdType give the base Java.Lang.Object the Java class and the
	/// managed type that its JNI calls resolve against for this wrapper.
	/// </summary>
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Wraps an existing Java enum instance; transfer says whether this wrapper takes over
	/// releasing javaReference.
	/// </summary>
	internal AdType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	[Register ("valueOf", "(Ljava/lang/String;)Lcom/yandex/mobile/ads/common/AdType;", "")]
	public static unsafe global::Com.Yandex.Mobile.Ads.Common.AdType? ValueOf (string? value)
	{
		const string __id = "valueOf.(Ljava/lang/String;)Lcom/yandex/mobile/ads/common/AdType;";
		// The Java string is a local reference owned here, so the finally block deletes it even
		// when valueOf throws, as Java's Enum.valueOf does for a name that matches no constant.
		IntPtr native_value = JNIEnv.NewString (value);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_value);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		} finally {
			JNIEnv.DeleteLocalRef (native_value);
		}
	}

	[Register ("values", "()[Lcom/yandex/mobile/ads/common/AdType;", "")]
	public static unsafe global::Com.Yandex.Mobile.Ads.Common.AdType? [] Values ()
	{
		const string __id = "values.()[Lcom/yandex/mobile/ads/common/AdType;";
		// values() returns a Java array. GetArray copies it into a new managed AdType array on
		// every call and, because of TransferLocalRef, frees the array's local reference.
		return (global::Com.Yandex.Mobile.Ads.Common.AdType? []) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Yandex.Mobile.Ads.Common.AdType));
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdType']/field[@name='APP_OPEN_AD']"
	[Register ("APP_OPEN_AD")]
	public static global::Com.Yandex.Mobile.Ads.Common.AdType AppOpenAd {
		get {
			const string __id = "APP_OPEN_AD.Lcom/yandex/mobile/ads/common/AdType;";

			// Each read fetches the static field from Java again rather than caching a wrapper in
			// a C# field; every constant below repeats this pattern.
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdType']/field[@name='BANNER']"
	[Register ("BANNER")]
	public static global::Com.Yandex.Mobile.Ads.Common.AdType Banner {
		get {
			const string __id = "BANNER.Lcom/yandex/mobile/ads/common/AdType;";

			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdType']/field[@name='INTERSTITIAL']"
	[Register ("INTERSTITIAL")]
	public static global::Com.Yandex.Mobile.Ads.Common.AdType Interstitial {
		get {
			const string __id = "INTERSTITIAL.Lcom/yandex/mobile/ads/common/AdType;";

			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdType']/field[@name='NATIVE']"
	[Register ("NATIVE")]
	public static global::Com.Yandex.Mobile.Ads.Common.AdType Native {
		get {
			const string __id = "NATIVE.Lcom/yandex/mobile/ads/common/AdType;";

			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdType']/field[@name='REWARDED']"
	[Register ("REWARDED")]
	public static global::Com.Yandex.Mobile.Ads.Common.AdType Rewarded {
		get {
			const string __id = "REWARDED.Lcom/yandex/mobile/ads/common/AdType;";

			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdType']/field[@name='UNKNOWN']"
	[Register ("UNKNOWN")]
	public static global::Com.Yandex.Mobile.Ads.Common.AdType Unknown {
		get {
			const string __id = "UNKNOWN.Lcom/yandex/mobile/ads/common/AdType;";

			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}
}
