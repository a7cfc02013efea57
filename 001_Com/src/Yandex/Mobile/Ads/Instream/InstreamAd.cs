/*
 * Lets managed code read the ad breaks of a Java object implementing the InstreamAd interface, and
 * lets Java read them from a managed implementation, both through JNI. Reading AdBreaks on the
 * wrapper calls the Java getAdBreaks method by name and descriptor through the shared peer-member
 * table, then wraps the returned java.util.List. When Java calls getAdBreaks on a managed
 * implementation instead, the runtime obtains n_GetAdBreaks through GetGetAdBreaksHandler, which
 * the Register attribute on the getter names. That handler builds the marshaling delegate once and
 * caches it in a static field.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAd']"
	[Android.Runtime.Register("com/yandex/mobile/ads/instream/InstreamAd", DoNotGenerateAcw = true)]
	internal class IInstreamAdInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Instream.IInstreamAd
	{
		/// <summary>
		/// Holds the marshaling delegate for n_GetAdBreaks. It stays null until the handler is
		/// first requested, and the same delegate is reused after that.
		/// </summary>
		static Delegate? cb_getAdBreaks_GetAdBreaks_Ljava_util_List_;
#pragma warning disable 0169
		/// <summary>
		/// Found through the connector string in the Register attribute on AdBreaks. It wraps
		/// n_GetAdBreaks with JNINativeWrapper so the delegate can serve as the native
		/// implementation of getAdBreaks.
		/// </summary>
		static Delegate GetGetAdBreaksHandler ()
		{
			if (cb_getAdBreaks_GetAdBreaks_Ljava_util_List_ == null)
				cb_getAdBreaks_GetAdBreaks_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAdBreaks);
			return cb_getAdBreaks_GetAdBreaks_Ljava_util_List_;
		}

		/// <summary>
		/// Runs when Java calls getAdBreaks on an object backed by a managed implementation. jnienv
		/// is the JNI environment and native__this is the Java receiver.
		/// </summary>
		static IntPtr n_GetAdBreaks (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the receiver reference belongs to the JNI caller. The
			// lookup maps that reference back to the managed object that implements the interface.
			global::Com.Yandex.Mobile.Ads.Instream.IInstreamAd __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the managed list into a new local reference, which JNI returns to the Java
			// caller as a java.util.List.
			return JavaList<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreak>.ToLocalJniHandle (__this.AdBreaks);
		}
#pragma warning restore 0169

		static IntPtr java_class_ref => _members_com_yandex_mobile_ads_instream_InstreamAd.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Naming is consistent with Java.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers =>
			_members_com_yandex_mobile_ads_instream_InstreamAd;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Naming is consistent with Java.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Reports the class handle of the Java interface from the shared member table, not the
			// class of the wrapped object.
			get { return _members_com_yandex_mobile_ads_instream_InstreamAd.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Naming is consistent with Java.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_yandex_mobile_ads_instream_InstreamAd.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference. transfer tells the base class whether it takes over
		/// the handle and later releases it, or leaves it with the caller.
		/// </summary>
		public IInstreamAdInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Resolves the Java interface by its JNI type name and caches method IDs keyed by
		/// name-and-descriptor strings, such as the one in AdBreaks. Every JNI call in this class
		/// goes through this table.
		/// </summary>
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_instream_InstreamAd = new XAPeerMembers ("com/yandex/mobile/ads/instream/InstreamAd", typeof (IInstreamAdInvoker));
		public unsafe global::System.Collections.Generic.IList<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreak> AdBreaks {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAd']/method[@name='getAdBreaks' and count(parameter)=0]"
			[Register ("getAdBreaks", "()Ljava/util/List;", "GetGetAdBreaksHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdInvoker, MauiYandexAds")]
			get {
				const string __id = "getAdBreaks.()Ljava/util/List;";
				
				// Invokes the Java interface method on the wrapped object. The id must match the
				// Java method name and its descriptor exactly for the lookup to find it.
				var __rm = _members_com_yandex_mobile_ads_instream_InstreamAd.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// TransferLocalRef gives the returned local reference to the list wrapper, so this
				// getter does not delete it itself.
				return global::Android.Runtime.JavaList<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreak>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
