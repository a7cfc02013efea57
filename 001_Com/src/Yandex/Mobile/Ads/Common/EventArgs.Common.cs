/*
 * Binds the common package of a Java ads SDK into .NET. MobileAds exposes static JNI calls for
 * setup, consent and debug options, and VideoController exposes one instance call plus a .NET
 * event. Each wrapper keeps a static JniPeerMembers keyed by its Java class name, and each method
 * call finds its Java target by a name-plus-signature id string. Invoker classes wrap an existing
 * Java listener so .NET can call into it. Implementor classes are new Java objects whose interface
 * methods raise .NET delegates with a stored sender. VideoEvent ties these together: it registers
 * one implementor through SetVideoEventListener and removes it once no handlers remain.
 */
using Java.Interop;
using Android.Runtime;
using Android.Content;
using System;

namespace Com.Yandex.Mobile.Ads.Common {

	/// <summary>
	/// Java-side listener backed by .NET delegates. Each callback from Java becomes an invocation
	/// of one of the two public handler fields, and missing handlers are ignored.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/yandex/mobile/ads/common/BidderTokenLoadListenerImplementor")]
	internal sealed class IBidderTokenLoadListenerImplementor : global::Java.Lang.Object, IBidderTokenLoadListener {
		/// <summary>
		/// Passed as the sender argument to every handler this implementor raises.
		/// </summary>
		object sender;

		public unsafe IBidderTokenLoadListenerImplementor (object sender)
			: base ((global::System.IntPtr) global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java instance is already bound to this peer, so no second
			// Java object is created.
			if (Handle != global::System.IntPtr.Zero)
				return;
			// The steps must run in this order. Start allocates the Java object through its
			// no-argument constructor, SetHandle binds and takes ownership of the returned local
			// reference, and Finish runs the Java constructor on that bound instance.
			var __r = JniPeerMembers.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			JniPeerMembers.InstanceMethods.FinishCreateInstance ("()V", this, null);
			this.sender = sender;
		}

		/// <summary>
		/// Public fields rather than events, so the owner can combine or remove delegates directly
		/// with += and -=.
		/// </summary>
		public EventHandler<global::Com.Yandex.Mobile.Ads.Common.BidderTokenFailedToLoadEventArgs> OnBidderTokenFailedToLoadHandler;
		public EventHandler<global::Com.Yandex.Mobile.Ads.Common.BidderTokenLoadedEventArgs> OnBidderTokenLoadedHandler;

		public void OnBidderTokenFailedToLoad (string failureReason)
		{
			// Reads the delegate into a local first, so a handler removed on another thread
			// between the null check and the call cannot cause a null invocation.
			var __h = OnBidderTokenFailedToLoadHandler;
			if (__h != null)
				__h (sender, new global::Com.Yandex.Mobile.Ads.Common.BidderTokenFailedToLoadEventArgs (failureReason));
		}

		/// <summary>
		/// Wraps the token string from Java in event args and raises the loaded handler, or does
		/// nothing when no handler is attached.
		/// </summary>
		public void OnBidderTokenLoaded (string bidderToken)
		{
			var __h = OnBidderTokenLoadedHandler;
			if (__h != null)
				__h (sender, new global::Com.Yandex.Mobile.Ads.Common.BidderTokenLoadedEventArgs (bidderToken));
		}

		/// <summary>
		/// Returns true only when both handlers are null. This tells the owner that the listener
		/// serves no one and can be unregistered.
		/// </summary>
		internal static bool __IsEmpty (IBidderTokenLoadListenerImplementor value)
		{
			return value.OnBidderTokenFailedToLoadHandler == null && value.OnBidderTokenLoadedHandler == null;
		}
	}

	/// <summary>
	/// Wraps a Java object that already implements the listener interface, so .NET code can hold it
	/// as IInitializationListener and call into Java.
	/// </summary>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/common/InitializationListener", DoNotGenerateAcw=true)]
	internal class IInitializationListenerInvoker : global::Java.Lang.Object, IInitializationListener {
		/// <summary>
		/// Static cache of the JNI class and method lookups for the listener interface, shared by
		/// every invoker instance.
		/// </summary>
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_common_InitializationListener = new XAPeerMembers ("com/yandex/mobile/ads/common/InitializationListener", typeof (IInitializationListenerInvoker));

		static IntPtr java_class_ref {
			get {
				return _members_com_yandex_mobile_ads_common_InitializationListener.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members_com_yandex_mobile_ads_common_InitializationListener;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get {
				return _members_com_yandex_mobile_ads_common_InitializationListener.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get {
				return _members_com_yandex_mobile_ads_common_InitializationListener.ManagedPeerType;
			}
		}

		/// <summary>
		/// Adopts an existing Java reference; the transfer value decides whether this wrapper takes
		/// ownership of it.
		/// </summary>
		public IInitializationListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		static Delegate? cb_onInitializationCompleted_OnInitializationCompleted_V;
#pragma warning disable 0169
		/// <summary>
		/// Creates the marshaling delegate on first request and reuses it afterwards, so the native
		/// registration always receives the same delegate instance.
		/// </summary>
		static Delegate GetOnInitializationCompletedHandler ()
		{
			if (cb_onInitializationCompleted_OnInitializationCompleted_V == null)
				cb_onInitializationCompleted_OnInitializationCompleted_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnInitializationCompleted);
			return cb_onInitializationCompleted_OnInitializationCompleted_V;
		}

		/// <summary>
		/// Native entry point when Java calls onInitializationCompleted. It looks up the managed
		/// object for native__this without taking ownership of the reference (DoNotTransfer), then
		/// dispatches to that object's OnInitializationCompleted.
		/// </summary>
		static void n_OnInitializationCompleted (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Common.IInitializationListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.IInitializationListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnInitializationCompleted ();
		}
#pragma warning restore 0169

		public unsafe void OnInitializationCompleted ()
		{
			const string __id = "onInitializationCompleted.()V";
			// Calls the abstract Java method by its id, so the Java object's own implementation
			// runs.
			_members_com_yandex_mobile_ads_common_InitializationListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

	}

	/// <summary>
	/// Java-side initialization listener whose single callback raises Handler with empty EventArgs.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/yandex/mobile/ads/common/InitializationListenerImplementor")]
	internal sealed class IInitializationListenerImplementor : global::Java.Lang.Object, IInitializationListener {
		object sender;

		public unsafe IInitializationListenerImplementor (object sender)
			: base ((global::System.IntPtr) global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != global::System.IntPtr.Zero)
				return;
			var __r = JniPeerMembers.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			JniPeerMembers.InstanceMethods.FinishCreateInstance ("()V", this, null);
			this.sender = sender;
		}

		/// <summary>
		/// Null until a caller attaches a delegate; OnInitializationCompleted then does nothing.
		/// </summary>
		public EventHandler Handler;

		public void OnInitializationCompleted ()
		{
			var __h = Handler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		/// <summary>
		/// True when no delegate is attached, the condition for unregistering this listener.
		/// </summary>
		internal static bool __IsEmpty (IInitializationListenerImplementor value)
		{
			return value.Handler == null;
		}
	}

	/// <summary>
	/// Static facade over the Java MobileAds class. The constructor is internal, so .NET callers
	/// reach the Java singleton through Instance and the static members.
	/// </summary>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/common/MobileAds", DoNotGenerateAcw=true)]
	public sealed class MobileAds : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/common/MobileAds", typeof (MobileAds));

		[Register ("INSTANCE")]
		public static global::Com.Yandex.Mobile.Ads.Common.MobileAds Instance {
			get {
				const string __id = "INSTANCE.Lcom/yandex/mobile/ads/common/MobileAds;";
				// Reads the Java static field INSTANCE on each access. TransferLocalRef lets the
				// returned wrapper own the local reference, so the reference is not leaked.
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.MobileAds> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java reference; not for direct construction.
		/// </summary>
		internal MobileAds (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Calls the static Java getter on each read and converts the returned Java string, taking
		/// ownership of the local reference.
		/// </summary>
		public static unsafe string? LibraryVersion {
			[Register ("getLibraryVersion", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getLibraryVersion.()Ljava/lang/String;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("enableDebugErrorIndicator", "(Z)V", "")]
		public static unsafe void EnableDebugErrorIndicator (bool enableIndicator)
		{
			const string __id = "enableDebugErrorIndicator.(Z)V";
			// The argument buffer lives on the stack only for this call. Java receives the bool as
			// a JNI boolean value.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (enableIndicator);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}

		[Register ("enableLogging", "(Z)V", "")]
		public static unsafe void EnableLogging (bool enableLogging)
		{
			const string __id = "enableLogging.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (enableLogging);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}


		/// <summary>
		/// A null context or listener becomes IntPtr.Zero, which Java receives as null. A non-null
		/// listener must derive from Java.Lang.Object, or the cast throws InvalidCastException.
		/// </summary>
		[Register ("initialize", "(Landroid/content/Context;Lcom/yandex/mobile/ads/common/InitializationListener;)V", "")]
		public static unsafe void Initialize (global::Android.Content.Context? context, global::Com.Yandex.Mobile.Ads.Common.IInitializationListener? initializationListener)
		{
			const string __id = "initialize.(Landroid/content/Context;Lcom/yandex/mobile/ads/common/InitializationListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Only the raw handle crosses JNI, so the managed wrapper must stay reachable
				// until the call returns.
				__args [0] = new JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((initializationListener == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) initializationListener).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// The finally blocks keep context and listener from being collected or finalized
				// during the JNI call, even if it throws.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (initializationListener);
			}
		}


		/// <summary>
		/// Each setter below follows the same pattern: one bool packed into a single-slot stack
		/// buffer and passed to a void static Java method.
		/// </summary>
		[Register ("setAgeRestrictedUser", "(Z)V", "")]
		public static unsafe void SetAgeRestrictedUser (bool ageRestrictedUser)
		{
			const string __id = "setAgeRestrictedUser.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (ageRestrictedUser);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}


		[Register ("setAppAdAnalyticsReporting", "(Z)V", "")]
		public static unsafe void SetAppAdAnalyticsReporting (bool reportingEnabled)
		{
			const string __id = "setAppAdAnalyticsReporting.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (reportingEnabled);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}


		[Register ("setLocationConsent", "(Z)V", "")]
		public static unsafe void SetLocationConsent (bool locationConsent)
		{
			const string __id = "setLocationConsent.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (locationConsent);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}


		[Register ("setUserConsent", "(Z)V", "")]
		public static unsafe void SetUserConsent (bool consent)
		{
			const string __id = "setUserConsent.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (consent);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}


		[Register ("showDebugPanel", "(Landroid/content/Context;)V", "")]
		public static unsafe void ShowDebugPanel (global::Android.Content.Context? context)
		{
			const string __id = "showDebugPanel.(Landroid/content/Context;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null context becomes a Java null; KeepAlive in the finally guards the handle
				// until the call returns.
				__args [0] = new JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

	}

	/// <summary>
	/// Wrapper for a Java video controller. It adds a .NET VideoEvent on top of the Java
	/// single-listener setter.
	/// </summary>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/common/VideoController", DoNotGenerateAcw=true)]
	public sealed class VideoController : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/common/VideoController", typeof (VideoController));
		/// <summary>
		/// Holds the shared implementor only weakly, so the controller itself does not keep it
		/// alive; EventHelper reads and updates this slot.
		/// </summary>
		global::System.WeakReference? weak_implementor_SetVideoEventListener;


		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		internal VideoController (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register ("setVideoEventListener", "(Lcom/yandex/mobile/ads/common/VideoEventListener;)V", "")]
		public unsafe void SetVideoEventListener (global::Com.Yandex.Mobile.Ads.Common.IVideoEventListener? videoEventListener)
		{
			const string __id = "setVideoEventListener.(Lcom/yandex/mobile/ads/common/VideoEventListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (videoEventListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) videoEventListener).Handle);
				// Nonvirtual dispatch binds directly to the Java class's own method. The handle of
				// a null listener is zero, which clears the Java listener.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (videoEventListener);
			}
		}

		public event EventHandler? VideoEvent {
			add {
				// Gives EventHelper the weak slot, a factory for a new implementor, the setter
				// used to register it with Java, and a step that adds the new handler to the
				// implementor's Handler.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Yandex.Mobile.Ads.Common.IVideoEventListener, global::Com.Yandex.Mobile.Ads.Common.IVideoEventListenerImplementor>(
						ref weak_implementor_SetVideoEventListener,
						__CreateIVideoEventListenerImplementor,
						SetVideoEventListener,
						(__h) => __h.Handler += value);
			}
			remove {
				// Removes the handler from the implementor. __IsEmpty decides when the implementor
				// serves no one, and then SetVideoEventListener(null) detaches it from Java.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Yandex.Mobile.Ads.Common.IVideoEventListener, global::Com.Yandex.Mobile.Ads.Common.IVideoEventListenerImplementor>(
						ref weak_implementor_SetVideoEventListener,
						global::Com.Yandex.Mobile.Ads.Common.IVideoEventListenerImplementor.__IsEmpty,
						__v => SetVideoEventListener (null),
						(__h) => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Passes this controller as sender, so VideoEvent handlers receive the controller as the
		/// sender argument.
		/// </summary>
		global::Com.Yandex.Mobile.Ads.Common.IVideoEventListenerImplementor __CreateIVideoEventListenerImplementor ()
		{
			return new global::Com.Yandex.Mobile.Ads.Common.IVideoEventListenerImplementor (this);
		}
	}

	/// <summary>
	/// Invoker for a Java VideoEventListener. It follows the same pattern as the initialization
	/// invoker, with onVideoComplete as the only method.
	/// </summary>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/common/VideoEventListener", DoNotGenerateAcw=true)]
	internal class IVideoEventListenerInvoker : global::Java.Lang.Object, IVideoEventListener {
		static readonly JniPeerMembers _members_com_yandex_mobile_ads_common_VideoEventListener = new XAPeerMembers ("com/yandex/mobile/ads/common/VideoEventListener", typeof (IVideoEventListenerInvoker));

		static IntPtr java_class_ref {
			get {
				return _members_com_yandex_mobile_ads_common_VideoEventListener.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members_com_yandex_mobile_ads_common_VideoEventListener;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get {
				return _members_com_yandex_mobile_ads_common_VideoEventListener.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get {
				return _members_com_yandex_mobile_ads_common_VideoEventListener.ManagedPeerType;
			}
		}

		public IVideoEventListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		static Delegate? cb_onVideoComplete_OnVideoComplete_V;
#pragma warning disable 0169
		/// <summary>
		/// Builds the native callback delegate once and returns the cached one on later calls.
		/// </summary>
		static Delegate GetOnVideoCompleteHandler ()
		{
			if (cb_onVideoComplete_OnVideoComplete_V == null)
				cb_onVideoComplete_OnVideoComplete_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnVideoComplete);
			return cb_onVideoComplete_OnVideoComplete_V;
		}

		/// <summary>
		/// Called from Java; maps native__this to its managed listener without taking ownership and
		/// forwards the completion.
		/// </summary>
		static void n_OnVideoComplete (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Common.IVideoEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.IVideoEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnVideoComplete ();
		}
#pragma warning restore 0169

		public unsafe void OnVideoComplete ()
		{
			const string __id = "onVideoComplete.()V";
			// Invokes the Java implementation of onVideoComplete by name and signature, with no
			// arguments.
			_members_com_yandex_mobile_ads_common_VideoEventListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

	}

	/// <summary>
	/// Created by VideoController's event accessors. Each Java onVideoComplete call raises Handler
	/// with the controller as sender.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/yandex/mobile/ads/common/VideoEventListenerImplementor")]
	internal sealed class IVideoEventListenerImplementor : global::Java.Lang.Object, IVideoEventListener {
		object sender;

		public unsafe IVideoEventListenerImplementor (object sender)
			: base ((global::System.IntPtr) global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// As in the other implementors, creation of a Java object is skipped when a handle is
			// already set; otherwise the start, bind, finish order follows.
			if (Handle != global::System.IntPtr.Zero)
				return;
			var __r = JniPeerMembers.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			JniPeerMembers.InstanceMethods.FinishCreateInstance ("()V", this, null);
			this.sender = sender;
		}

		public EventHandler Handler;

		public void OnVideoComplete ()
		{
			// Local copy avoids a null call if Handler is cleared concurrently after the check.
			var __h = Handler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		/// <summary>
		/// Passed to EventHelper.RemoveEventHandler as the test that decides when to call
		/// SetVideoEventListener(null).
		/// </summary>
		internal static bool __IsEmpty (IVideoEventListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
