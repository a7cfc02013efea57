/*
 * Forwards a request to the Java static loadBidderToken method through JNI, passing a context, a
 * request configuration and a listener. The call returns nothing here, so any outcome has to come
 * back through the listener object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Common;

[global::Android.Runtime.Register ("com/yandex/mobile/ads/common/BidderTokenLoader", DoNotGenerateAcw=true)]
public sealed class BidderTokenLoader : global::Java.Lang.Object {
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/common/BidderTokenLoader", typeof (BidderTokenLoader));

	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	internal BidderTokenLoader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	[Register ("loadBidderToken", "(Landroid/content/Context;Lcom/yandex/mobile/ads/common/BidderTokenRequestConfiguration;Lcom/yandex/mobile/ads/common/BidderTokenLoadListener;)V", "")]
	public static unsafe void LoadBidderToken (global::Android.Content.Context? context, global::Com.Yandex.Mobile.Ads.Common.BidderTokenRequestConfiguration? bidderTokenRequestConfiguration, global::Com.Yandex.Mobile.Ads.Common.IBidderTokenLoadListener? listener)
	{
		// The signature in __id must match the Java method exactly, because the method is looked
		// up by name and signature at run time.
		const string __id = "loadBidderToken.(Landroid/content/Context;Lcom/yandex/mobile/ads/common/BidderTokenRequestConfiguration;Lcom/yandex/mobile/ads/common/BidderTokenLoadListener;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			// A null argument becomes IntPtr.Zero, which is a Java null. A non-null argument must
			// be a Java.Lang.Object, or the cast throws InvalidCastException; this matters most
			// for the listener interface.
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new JniArgumentValue ((bidderTokenRequestConfiguration == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bidderTokenRequestConfiguration).Handle);
			__args [2] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// KeepAlive holds the managed wrappers until the JNI call returns, so they cannot be
			// collected, and their Java handles released, while the call still uses them.
			GC.KeepAlive (context);
			GC.KeepAlive (bidderTokenRequestConfiguration);
			GC.KeepAlive (listener);
		}
	}
}
