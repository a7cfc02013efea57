/*
 * Exposes a Java queue interface to managed code over JNI through a count and a poll operation. It
 * also lets Java call a managed implementation of the same interface. Count calls getCount and
 * returns the int directly. Poll calls poll and wraps the returned object as a plain
 * Java.Lang.Object, which callers must cast. Java-to-managed calls enter through n_GetCount and
 * n_Poll. Their delegates are built once by handler methods named in the Register attributes and
 * cached in static fields.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreakQueue']"
	[Android.Runtime.Register("com/yandex/mobile/ads/instream/InstreamAdBreakQueue", DoNotGenerateAcw = true)]
	internal class IInstreamAdBreakQueueInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakQueue
	{
		/// <summary>
		/// Cached delegate for Java calls to getCount. It is null until GetGetCountHandler first
		/// runs.
		/// </summary>
		static Delegate? cb_getCount;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register connector on Count. It wraps n_GetCount with a marshaling
		/// signature that returns an int.
		/// </summary>
		static Delegate GetGetCountHandler ()
		{
			if (cb_getCount == null)
				cb_getCount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetCount);
			return cb_getCount;
		}

		/// <summary>
		/// Java-to-managed entry for getCount. It reads Count from the managed implementation
		/// behind native__this.
		/// </summary>
		static int n_GetCount (IntPtr jnienv, IntPtr native__this)
		{
			// Maps the Java receiver back to its managed queue. The receiver reference stays with
			// the caller.
			global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakQueue __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakQueue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A primitive int passes through JNI as is, so no reference handling is needed.
			return __this.Count;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for Java calls to poll. It is filled lazily by GetPollHandler.
		/// </summary>
		static Delegate? cb_poll;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register connector on Poll. It builds the delegate around n_Poll once.
		/// </summary>
		static Delegate GetPollHandler ()
		{
			if (cb_poll == null)
				cb_poll = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Poll);
			return cb_poll;
		}

		/// <summary>
		/// Java-to-managed entry for poll. It calls the managed Poll and returns its result to
		/// Java.
		/// </summary>
		static IntPtr n_Poll (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakQueue __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakQueue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the managed result into a new local reference, which becomes the return
			// value of the Java poll call.
			return JNIEnv.ToLocalJniHandle (__this.Poll ());
		}
#pragma warning restore 0169

		static IntPtr java_class_ref => _members_com_yandex_mobile_ads_instream_InstreamAdBreakQueue.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Naming is consistent with Java.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers =>
			_members_com_yandex_mobile_ads_instream_InstreamAdBreakQueue;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Naming is consistent with Java.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_yandex_mobile_ads_instream_InstreamAdBreakQueue.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Naming is consistent with Java.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_yandex_mobile_ads_instream_InstreamAdBreakQueue.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java queue reference. transfer decides whether this wrapper owns the
		/// handle.
		/// </summary>
		public IInstreamAdBreakQueueInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Shared peer-member table for the queue interface. Count and Poll look up their method
		/// IDs here.
		/// </summary>
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_instream_InstreamAdBreakQueue = new XAPeerMembers ("com/yandex/mobile/ads/instream/InstreamAdBreakQueue", typeof (IInstreamAdBreakQueueInvoker));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreakQueue']/method[@name='getCount' and count(parameter)=0]"
		[Register ("getCount", "()I", "GetGetCountHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakQueueInvoker, MauiYandexAds")]
		public unsafe int Count {
			get {
				const string __id = "getCount.()I";
				try {
					// Returns the int result of the Java method directly. There is no reference to
					// release.
					return _members_com_yandex_mobile_ads_instream_InstreamAdBreakQueue.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreakQueue']/method[@name='poll' and count(parameter)=0]"
		[Register ("poll", "()Ljava/lang/Object;", "GetPollHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakQueueInvoker, MauiYandexAds")]
		public unsafe global::Java.Lang.Object? Poll ()
		{
			// The descriptor returns java.lang.Object rather than an ad-break type, so the result
			// is typed only as Java.Lang.Object.
			const string __id = "poll.()Ljava/lang/Object;";
			try {
				// Calls the Java poll method on the wrapped queue with no arguments.
				var __rm = _members_com_yandex_mobile_ads_instream_InstreamAdBreakQueue.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// TransferLocalRef hands the returned reference to GetObject. A Java null yields
				// null, which matches the nullable return type.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}
}
