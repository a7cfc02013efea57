/*
 * Carries the four ad-break lifecycle callbacks across JNI in both directions: prepared, started,
 * completed, and error with a reason string. From managed to Java, the invoker's public methods
 * call the matching abstract Java method on the wrapped listener through the shared peer-member
 * table. The error reason is marshaled into a temporary Java string. From Java to managed, each n_
 * method finds the managed listener behind the Java receiver and forwards the call to it. Its
 * delegate is built on first request by the matching handler method and cached in a static field.
 * InstreamAdBreakErrorEventArgs holds a reason string inside an EventArgs object.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreakEventListener']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/instream/InstreamAdBreakEventListener", DoNotGenerateAcw=true)]
	internal class IInstreamAdBreakEventListenerInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListener
	{
		/// <summary>
		/// Cached delegate for the completed callback. It is null until
		/// GetOnInstreamAdBreakCompletedHandler first runs.
		/// </summary>
		static Delegate? cb_onInstreamAdBreakCompleted;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register connector on OnInstreamAdBreakCompleted. It wraps the static entry
		/// point once with JNINativeWrapper.
		/// </summary>
		static Delegate GetOnInstreamAdBreakCompletedHandler ()
		{
			if (cb_onInstreamAdBreakCompleted == null)
				cb_onInstreamAdBreakCompleted = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnInstreamAdBreakCompleted);
			return cb_onInstreamAdBreakCompleted;
		}

		/// <summary>
		/// Called when Java invokes onInstreamAdBreakCompleted on a listener implemented in managed
		/// code.
		/// </summary>
		static void n_OnInstreamAdBreakCompleted (IntPtr jnienv, IntPtr native__this)
		{
			// Maps the Java receiver back to its managed listener. The caller keeps ownership of
			// the receiver reference.
			global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards the callback with no arguments.
			__this.OnInstreamAdBreakCompleted ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the error callback. Its marshaling signature takes one extra
		/// reference argument for the reason.
		/// </summary>
		static Delegate? cb_onInstreamAdBreakError_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register connector on OnInstreamAdBreakError. It builds the delegate around
		/// n_OnInstreamAdBreakError_Ljava_lang_String_ on first use.
		/// </summary>
		static Delegate GetOnInstreamAdBreakError_Ljava_lang_String_Handler ()
		{
			if (cb_onInstreamAdBreakError_Ljava_lang_String_ == null)
				cb_onInstreamAdBreakError_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnInstreamAdBreakError_Ljava_lang_String_);
			return cb_onInstreamAdBreakError_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed entry for onInstreamAdBreakError. native_reason is the Java string
		/// passed by the caller.
		/// </summary>
		static void n_OnInstreamAdBreakError_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_reason)
		{
			// Finds the managed listener behind the Java receiver without taking ownership of the
			// receiver reference.
			global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// DoNotTransfer leaves the reason reference with the JNI caller, which only reads it
			// here. A Java null becomes a null string.
			string? reason = JNIEnv.GetString (native_reason, JniHandleOwnership.DoNotTransfer);
			// The ! only silences the nullable warning, so a null reason reaches the managed
			// listener as null.
			__this.OnInstreamAdBreakError (reason!);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the prepared callback. It is filled lazily by
		/// GetOnInstreamAdBreakPreparedHandler.
		/// </summary>
		static Delegate? cb_onInstreamAdBreakPrepared;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register connector on OnInstreamAdBreakPrepared. It wraps
		/// n_OnInstreamAdBreakPrepared once and reuses the result.
		/// </summary>
		static Delegate GetOnInstreamAdBreakPreparedHandler ()
		{
			if (cb_onInstreamAdBreakPrepared == null)
				cb_onInstreamAdBreakPrepared = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnInstreamAdBreakPrepared);
			return cb_onInstreamAdBreakPrepared;
		}

		/// <summary>
		/// Java-to-managed entry for onInstreamAdBreakPrepared. It resolves the managed listener
		/// and forwards the call.
		/// </summary>
		static void n_OnInstreamAdBreakPrepared (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnInstreamAdBreakPrepared ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the started callback. It is filled lazily by
		/// GetOnInstreamAdBreakStartedHandler.
		/// </summary>
		static Delegate? cb_onInstreamAdBreakStarted;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register connector on OnInstreamAdBreakStarted. It creates the
		/// JNINativeWrapper delegate on first request.
		/// </summary>
		static Delegate GetOnInstreamAdBreakStartedHandler ()
		{
			if (cb_onInstreamAdBreakStarted == null)
				cb_onInstreamAdBreakStarted = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnInstreamAdBreakStarted);
			return cb_onInstreamAdBreakStarted;
		}

		/// <summary>
		/// Java-to-managed entry for onInstreamAdBreakStarted. It forwards to the managed listener
		/// behind native__this.
		/// </summary>
		static void n_OnInstreamAdBreakStarted (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnInstreamAdBreakStarted ();
		}
#pragma warning restore 0169

		static IntPtr java_class_ref => _members_com_yandex_mobile_ads_instream_InstreamAdBreakEventListener.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Naming is consistent with Java.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members_com_yandex_mobile_ads_instream_InstreamAdBreakEventListener;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Naming is consistent with Java.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_yandex_mobile_ads_instream_InstreamAdBreakEventListener.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Naming is consistent with Java.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_yandex_mobile_ads_instream_InstreamAdBreakEventListener.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java listener reference. transfer tells the base class whether to take
		/// over the handle.
		/// </summary>
		public IInstreamAdBreakEventListenerInvoker (global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreakEventListener']/method[@name='onInstreamAdBreakCompleted' and count(parameter)=0]"
		[Register ("onInstreamAdBreakCompleted", "()V", "GetOnInstreamAdBreakCompletedHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListenerInvoker, MauiYandexAds")]
		public unsafe void OnInstreamAdBreakCompleted ()
		{
			// Method key in name.descriptor form. ()V marks a Java method with no parameters that
			// returns void.
			const string __id = "onInstreamAdBreakCompleted.()V";
			try {
				// Passes a null argument pointer because the Java method takes no parameters.
				_members_com_yandex_mobile_ads_instream_InstreamAdBreakEventListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreakEventListener']/method[@name='onInstreamAdBreakError' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("onInstreamAdBreakError", "(Ljava/lang/String;)V", "GetOnInstreamAdBreakError_Ljava_lang_String_Handler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListenerInvoker, MauiYandexAds")]
		public unsafe void OnInstreamAdBreakError (string? reason)
		{
			// Method key for the error callback, with a single java.lang.String parameter.
			const string __id = "onInstreamAdBreakError.(Ljava/lang/String;)V";
			// Creates a local Java string that has to be released. It is created before the try so
			// the finally runs only once it exists.
			var native_reason = JNIEnv.NewString (reason);
			try {
				// Reserves one argument slot on the stack, valid only for this call, so no heap
				// allocation or pinning is needed.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Puts the Java string reference into the only argument slot, matching the single
				// parameter in the descriptor.
				__args [0] = new JniArgumentValue (native_reason);
				// Calls the Java listener's onInstreamAdBreakError with the marshaled reason.
				_members_com_yandex_mobile_ads_instream_InstreamAdBreakEventListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Frees the local reference even if the Java call throws, so repeated callbacks do
				// not fill the JNI local reference table.
				JNIEnv.DeleteLocalRef (native_reason);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreakEventListener']/method[@name='onInstreamAdBreakPrepared' and count(parameter)=0]"
		[Register ("onInstreamAdBreakPrepared", "()V", "GetOnInstreamAdBreakPreparedHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListenerInvoker, MauiYandexAds")]
		public unsafe void OnInstreamAdBreakPrepared ()
		{
			// Method key for the prepared callback. It has no parameters and returns void.
			const string __id = "onInstreamAdBreakPrepared.()V";
			try {
				_members_com_yandex_mobile_ads_instream_InstreamAdBreakEventListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreakEventListener']/method[@name='onInstreamAdBreakStarted' and count(parameter)=0]"
		[Register ("onInstreamAdBreakStarted", "()V", "GetOnInstreamAdBreakStartedHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListenerInvoker, MauiYandexAds")]
		public unsafe void OnInstreamAdBreakStarted ()
		{
			// Method key for the started callback. It has no parameters and returns void.
			const string __id = "onInstreamAdBreakStarted.()V";
			try {
				_members_com_yandex_mobile_ads_instream_InstreamAdBreakEventListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Shared peer-member table for the listener interface. All four outgoing calls look up
		/// their method IDs here by name and descriptor.
		/// </summary>
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_instream_InstreamAdBreakEventListener = new XAPeerMembers ("com/yandex/mobile/ads/instream/InstreamAdBreakEventListener", typeof (IInstreamAdBreakEventListenerInvoker));
	}

	/// <summary>
	/// Packages the reason string of an ad-break error as EventArgs.
	/// </summary>
	public class InstreamAdBreakErrorEventArgs : EventArgs {
		public InstreamAdBreakErrorEventArgs (string reason)
		{
			// The constructor stores the value once.
			Reason = reason;
		}

		/// <summary>
		/// The private setter keeps Reason read-only outside this class, and only the constructor
		/// assigns it.
		/// </summary>
		public string Reason { get; private set; }
	}

}
