/*
 * Wraps a Java configuration object and its nested builder through JNI. A caller creates a Builder
 * from an AdType, may pass a string-to-string dictionary to SetParameters, and calls Build to get
 * the configuration. The configuration's AdType and Parameters properties then read those values
 * back from the Java object. The outer class has no public constructor, so its instances come from
 * Build or from the internal handle constructor.
 */
using System;
using Android.Runtime;
using System.Collections.Generic;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Common;

[global::Android.Runtime.Register ("com/yandex/mobile/ads/common/BidderTokenRequestConfiguration", DoNotGenerateAcw=true)]
public sealed class BidderTokenRequestConfiguration : global::Java.Lang.Object {
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/common/BidderTokenRequestConfiguration", typeof (BidderTokenRequestConfiguration));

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

	internal BidderTokenRequestConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	public unsafe global::Com.Yandex.Mobile.Ads.Common.AdType AdType {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='BidderTokenRequestConfiguration']/method[@name='getAdType' and count(parameter)=0]"
		[Register ("getAdType", "()Lcom/yandex/mobile/ads/common/AdType;", "")]
		get {
			const string __id = "getAdType.()Lcom/yandex/mobile/ads/common/AdType;";
			try {
				// The Java getter is invoked non-virtually on this object's class. The empty
				// finally has nothing to release because no arguments are marshaled.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
			}
		}
	}

	public unsafe global::System.Collections.Generic.IDictionary<string, string?>? Parameters {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='BidderTokenRequestConfiguration']/method[@name='getParameters' and count(parameter)=0]"
		[Register ("getParameters", "()Ljava/util/Map;", "")]
		get {
			const string __id = "getParameters.()Ljava/util/Map;";
			try {
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// FromJniHandle presents the returned Java Map as a managed dictionary of strings
				// and takes over the map's local reference.
				return global::Android.Runtime.JavaDictionary<string, string?>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	/// <summary>
	/// Java-side builder for the configuration; it is created from an AdType and finished with
	/// Build.
	/// </summary>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/common/BidderTokenRequestConfiguration$Builder", DoNotGenerateAcw=true)]
	public sealed class Builder : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/common/BidderTokenRequestConfiguration$Builder", typeof (Builder));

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

		internal Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='BidderTokenRequestConfiguration.Builder']/constructor[@name='BidderTokenRequestConfiguration.Builder' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.common.AdType']]"
		[Register (".ctor", "(Lcom/yandex/mobile/ads/common/AdType;)V", "")]
		public unsafe Builder (global::Com.Yandex.Mobile.Ads.Common.AdType? adType) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call leaves the handle empty. If a Java instance is already bound to this
			// wrapper when the check runs, the constructor returns early so that no second Java
			// object is created.
			const string __id = "(Lcom/yandex/mobile/ads/common/AdType;)V";

			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((adType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) adType).Handle);
				// StartCreateInstance returns the new Java object's local reference, and SetHandle
				// makes this wrapper its owner. Only after that does FinishCreateInstance run,
				// since it receives this and completes construction with adType.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps adType alive until the Java side has used its handle.
				GC.KeepAlive (adType);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='BidderTokenRequestConfiguration.Builder']/method[@name='build' and count(parameter)=0]"
		[Register ("build", "()Lcom/yandex/mobile/ads/common/BidderTokenRequestConfiguration;", "")]
		public unsafe global::Com.Yandex.Mobile.Ads.Common.BidderTokenRequestConfiguration? Build ()
		{
			const string __id = "build.()Lcom/yandex/mobile/ads/common/BidderTokenRequestConfiguration;";
			try {
				// The result is wrapped with TransferLocalRef. Unlike the AdType getter, it
				// carries no non-null assertion, so the nullable return type is honest and callers
				// should check it.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.BidderTokenRequestConfiguration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='BidderTokenRequestConfiguration.Builder']/method[@name='setParameters' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("setParameters", "(Ljava/util/Map;)Lcom/yandex/mobile/ads/common/BidderTokenRequestConfiguration$Builder;", "")]
		public unsafe global::Com.Yandex.Mobile.Ads.Common.BidderTokenRequestConfiguration.Builder? SetParameters (global::System.Collections.Generic.IDictionary<string, string?>? parameters)
		{
			const string __id = "setParameters.(Ljava/util/Map;)Lcom/yandex/mobile/ads/common/BidderTokenRequestConfiguration$Builder;";
			// ToLocalJniHandle builds a Java Map from the managed dictionary as a local reference.
			// The finally block deletes that reference after the call, whether or not the call
			// throws.
			var native_parameters = global::Android.Runtime.JavaDictionary<string, string?>.ToLocalJniHandle (parameters);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_parameters);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// Returns the builder that the Java method hands back, wrapped, so a call such as
				// SetParameters(map)?.Build() can follow directly.
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.BidderTokenRequestConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_parameters);
				GC.KeepAlive (parameters);
			}
		}

	}
}
