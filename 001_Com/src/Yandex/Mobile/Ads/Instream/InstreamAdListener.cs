/*
 * Bridges the Java InstreamAdListener callbacks between Java and managed code over JNI: prepared,
 * completed, and error with a reason. It follows the same pattern as the ad-break listener.
 * Managed calls on the invoker reach the wrapped Java listener by name and descriptor through one
 * shared peer-member table. Java calls on a managed listener arrive at the n_ methods, whose
 * marshaling delegates are created on first request and cached in static fields. ErrorEventArgs
 * wraps a reason string in an EventArgs object.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdListener']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/instream/InstreamAdListener", DoNotGenerateAcw=true)]
	internal class IInstreamAdListenerInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListener
	{
		/// <summary>
		/// Cached delegate for the error callback. It is null until its handler first runs.
		/// </summary>
		static Delegate? cb_onError_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register connector on OnError. It wraps n_OnError_Ljava_lang_String_ with a
		/// signature that takes one extra reference argument.
		/// </summary>
		static Delegate GetOnError_Ljava_lang_String_Handler ()
		{
			if (cb_onError_Ljava_lang_String_ == null)
				cb_onError_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnError_Ljava_lang_String_);
			return cb_onError_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed entry for onError. native_reason is the Java string passed by the
		/// caller.
		/// </summary>
		static void n_OnError_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_reason)
		{
			// Finds the managed listener behind the Java receiver without taking ownership of the
			// receiver reference.
			global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The reason reference stays owned by the caller and is only read here. A Java null
			// becomes a null string.
			string? reason = JNIEnv.GetString (native_reason, JniHandleOwnership.DoNotTransfer);
			// The ! only silences the nullable warning, so a null reason reaches the managed
			// listener as null.
			__this.OnError (reason!);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the completed callback. It is filled lazily by
		/// GetOnInstreamAdCompletedHandler.
		/// </summary>
		static Delegate? cb_onInstreamAdCompleted;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register connector on OnInstreamAdCompleted. It creates the wrapped
		/// delegate once.
		/// </summary>
		static Delegate GetOnInstreamAdCompletedHandler ()
		{
			if (cb_onInstreamAdCompleted == null)
				cb_onInstreamAdCompleted = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnInstreamAdCompleted);
			return cb_onInstreamAdCompleted;
		}

		/// <summary>
		/// Java-to-managed entry for onInstreamAdCompleted. It resolves the managed listener and
		/// forwards the call.
		/// </summary>
		static void n_OnInstreamAdCompleted (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnInstreamAdCompleted ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the prepared callback. It is filled lazily by
		/// GetOnInstreamAdPreparedHandler.
		/// </summary>
		static Delegate? cb_onInstreamAdPrepared;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register connector on OnInstreamAdPrepared. It wraps n_OnInstreamAdPrepared
		/// once.
		/// </summary>
		static Delegate GetOnInstreamAdPreparedHandler ()
		{
			if (cb_onInstreamAdPrepared == null)
				cb_onInstreamAdPrepared = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnInstreamAdPrepared);
			return cb_onInstreamAdPrepared;
		}

		/// <summary>
		/// Java-to-managed entry for onInstreamAdPrepared. It forwards to the managed listener
		/// behind native__this.
		/// </summary>
		static void n_OnInstreamAdPrepared (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnInstreamAdPrepared ();
		}
#pragma warning restore 0169

		static IntPtr java_class_ref => _members_com_yandex_mobile_ads_instream_InstreamAdListener.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Naming is consistent with Java.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members_com_yandex_mobile_ads_instream_InstreamAdListener;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Naming is consistent with Java.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_yandex_mobile_ads_instream_InstreamAdListener.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Naming is consistent with Java.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_yandex_mobile_ads_instream_InstreamAdListener.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java listener reference. transfer tells the base class whether it owns
		/// the handle.
		/// </summary>
		public IInstreamAdListenerInvoker (global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdListener']/method[@name='onError' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("onError", "(Ljava/lang/String;)V", "GetOnError_Ljava_lang_String_Handler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdListenerInvoker, MauiYandexAds")]
		public unsafe void OnError (string? reason)
		{
			// Method key for onError, with a single java.lang.String parameter and a void return.
			const string __id = "onError.(Ljava/lang/String;)V";
			// Creates a local Java string that has to be released. It is created before the try so
			// the finally runs only after it exists.
			var native_reason = JNIEnv.NewString (reason);
			try {
				// Reserves one stack slot for the single argument, valid only while this method
				// runs.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_reason);
				// Calls the Java listener's onError with the marshaled reason.
				_members_com_yandex_mobile_ads_instream_InstreamAdListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Frees the local string reference even if the Java call throws, so repeated
				// errors do not fill the JNI local reference table.
				JNIEnv.DeleteLocalRef (native_reason);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdListener']/method[@name='onInstreamAdCompleted' and count(parameter)=0]"
		[Register ("onInstreamAdCompleted", "()V", "GetOnInstreamAdCompletedHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdListenerInvoker, MauiYandexAds")]
		public unsafe void OnInstreamAdCompleted ()
		{
			// Method key for the completed callback. It has no parameters and returns void.
			const string __id = "onInstreamAdCompleted.()V";
			try {
				// Passes a null argument pointer because the Java method takes no parameters.
				_members_com_yandex_mobile_ads_instream_InstreamAdListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdListener']/method[@name='onInstreamAdPrepared' and count(parameter)=0]"
		[Register ("onInstreamAdPrepared", "()V", "GetOnInstreamAdPreparedHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdListenerInvoker, MauiYandexAds")]
		public unsafe void OnInstreamAdPrepared ()
		{
			// Method key for the prepared callback. It has no parameters and returns void.
			const string __id = "onInstreamAdPrepared.()V";
			try {
				_members_com_yandex_mobile_ads_instream_InstreamAdListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Shared peer-member table for the listener interface. All three outgoing calls look up
		/// their method IDs here.
		/// </summary>
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_instream_InstreamAdListener = new XAPeerMembers ("com/yandex/mobile/ads/instream/InstreamAdListener", typeof (IInstreamAdListenerInvoker));
	}

	/// <summary>
	/// Packages an ad error reason as EventArgs. Its name matches System.IO.ErrorEventArgs, so code
	/// that imports both namespaces must qualify it.
	/// </summary>
	public class ErrorEventArgs : EventArgs {
		public ErrorEventArgs (string reason)
		{
			// Stores the reason once, at construction.
			Reason = reason;
		}

		/// <summary>
		/// The private setter leaves only this class able to assign Reason, and the shown code
		/// assigns it only in the constructor.
		/// </summary>
		public string Reason { get; private set; }
	}

}
