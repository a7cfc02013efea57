/*
 * Binds the Java class AdRequestConfiguration and its nested Builder. A caller creates a Builder
 * from an ad unit id string, which constructs the Java Builder, and then calls Build to get the
 * Java AdRequestConfiguration wrapped as a managed peer. The two classes keep separate static
 * member tables, each tied to its own Java class name. The outer class exposes no public
 * constructor, so Build is the way to obtain one.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Common {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequestConfiguration']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/common/AdRequestConfiguration", DoNotGenerateAcw=true)]
	public sealed partial class AdRequestConfiguration : global::Java.Lang.Object {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequestConfiguration.Builder']"
		[global::Android.Runtime.Register ("com/yandex/mobile/ads/common/AdRequestConfiguration$Builder", DoNotGenerateAcw=true)]
		public sealed partial class Builder : global::Java.Lang.Object {
			/// <summary>
			/// Builder's table, keyed to the nested Java class name with its $ separator; it is
			/// distinct from the outer _members.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/common/AdRequestConfiguration$Builder", typeof (Builder));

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
			/// Wraps a Java Builder that already exists without running the Java constructor again.
			/// </summary>
			internal Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequestConfiguration.Builder']/constructor[@name='AdRequestConfiguration.Builder' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register (".ctor", "(Ljava/lang/String;)V", "")]
			public unsafe Builder (string adUnitId) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// JNI signature of the Java constructor: one String parameter and a void return.
				const string __id = "(Ljava/lang/String;)V";

				// If a Java instance is already attached to this peer, construction stops so that
				// no second Java object is created.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				// Makes a JNI local reference to a Java copy of adUnitId, which is released in the
				// finally block.
				IntPtr native_adUnitId = JNIEnv.NewString (adUnitId);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_adUnitId);
					// StartCreateInstance yields the new Java object, and SetHandle binds it to
					// this peer, taking over its local reference. FinishCreateInstance then
					// completes construction with the same arguments. The order matters because
					// the last step needs this to hold the handle already.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Deletes the string's local reference whether creation succeeds or throws.
					// Any reference the Java Builder kept is separate from it.
					JNIEnv.DeleteLocalRef (native_adUnitId);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequestConfiguration.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lcom/yandex/mobile/ads/common/AdRequestConfiguration;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Common.AdRequestConfiguration Build ()
			{
				// JNI id for build: no parameters, returning AdRequestConfiguration.
				const string __id = "build.()Lcom/yandex/mobile/ads/common/AdRequestConfiguration;";
				// Called non-virtually, which fits because Builder is sealed and has no overrides.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// TransferLocalRef hands the returned local reference to the wrapper. The
				// null-forgiving mark asserts that build returned an object.
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdRequestConfiguration> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Table for the outer AdRequestConfiguration class, separate from Builder's table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/common/AdRequestConfiguration", typeof (AdRequestConfiguration));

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
		/// Used when Build wraps the Java result. transfer sets who owns the reference.
		/// </summary>
		internal AdRequestConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
