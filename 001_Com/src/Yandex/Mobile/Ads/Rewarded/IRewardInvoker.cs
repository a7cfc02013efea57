/*
 * Lets managed code call a Java object that implements the Reward interface through IReward, and
 * lets Java call back into a managed IReward. Amount and Type call the Java getters by name and
 * JNI signature through the shared _members table. The n_ methods work the other way: each finds
 * the managed IReward for a Java reference, reads a property and converts it for Java. Each
 * Get…Handler method creates, caches and returns the delegate that wraps one n_ method.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Rewarded {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.rewarded']/interface[@name='Reward']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/rewarded/Reward", DoNotGenerateAcw=true)]
	internal class IRewardInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Rewarded.IReward {

		/// <summary>
		/// Handle of the Java class, taken from the same _members entry that ThresholdClass uses.
		/// </summary>
		static IntPtr java_class_ref => _members_com_yandex_mobile_ads_rewarded_Reward.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members_com_yandex_mobile_ads_rewarded_Reward;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass => _members_com_yandex_mobile_ads_rewarded_Reward.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType => _members_com_yandex_mobile_ads_rewarded_Reward.ManagedPeerType;

		/// <summary>
		/// Wraps an existing Java reference; transfer tells the base class whether to take over
		/// that reference or leave it with the caller.
		/// </summary>
		public IRewardInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
		static Delegate? cb_getAmount_GetAmount_I;
		static Delegate GetGetAmountHandler ()
		{
			// Created on the first request and reused afterwards. Two racing first calls can each
			// create a delegate, but both wrap n_GetAmount.
			if (cb_getAmount_GetAmount_I is null)
				cb_getAmount_GetAmount_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetAmount);
			return cb_getAmount_GetAmount_I;
		}

		static int n_GetAmount (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer, because native__this belongs to the incoming JNI call and must not be
			// released by this lookup.
			global::Com.Yandex.Mobile.Ads.Rewarded.IReward __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Rewarded.IReward> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Amount;
		}

		public unsafe int Amount {
			get {
				// Method name, a dot, then the JNI signature: "()I" means no arguments and an int
				// result, which is why the argument pointer is null.
				const string __id = "getAmount.()I";
				return _members_com_yandex_mobile_ads_rewarded_Reward.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			}
		}

		static Delegate? cb_getType_GetType_Ljava_lang_String_;
		static Delegate GetGetTypeHandler ()
		{
			if (cb_getType_GetType_Ljava_lang_String_ is null)
				cb_getType_GetType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetType);
			return cb_getType_GetType_Ljava_lang_String_;
		}

		static IntPtr n_GetType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Rewarded.IReward __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Rewarded.IReward> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// NewString makes a new Java string reference, which becomes the value returned to
			// Java; a null Type gives a null reference.
			return JNIEnv.NewString (__this.Type);
		}

		public unsafe string? Type {
			get {
				const string __id = "getType.()Ljava/lang/String;";
				var __rm = _members_com_yandex_mobile_ads_rewarded_Reward.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// TransferLocalRef lets GetString release the returned local reference once it has
				// been copied; a null Java string comes back as null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// One shared entry binds the Java name "com/yandex/mobile/ads/rewarded/Reward" to this
		/// type, and every JNI call in the class goes through it.
		/// </summary>
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_rewarded_Reward = new XAPeerMembers ("com/yandex/mobile/ads/rewarded/Reward", typeof (IRewardInvoker));
	}
}
