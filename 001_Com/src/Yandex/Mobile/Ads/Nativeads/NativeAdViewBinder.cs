/*
 * Exposes a Java native-ad view binder and its nested builder to C# through JNI, so managed code
 * can assemble the Android views that make up an ad layout and read them back. Each member names
 * its Java method with a constant "name.signature" string, looks it up through the class's static
 * peer-members table, invokes it on the wrapped Java instance, and wraps the returned local
 * reference as a managed peer. A Builder is constructed around an ad view, its setters each pass
 * one child view to Java and return a builder for chaining, and Build returns the binder whose
 * getters query the Java object. View arguments are passed as raw handles and kept reachable with
 * GC.KeepAlive, while string and generic-object arguments get their own local references that are
 * deleted in finally blocks.
 */
using System;
using Android.Runtime;

namespace Com.Yandex.Mobile.Ads.Nativeads;

[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/NativeAdViewBinder", DoNotGenerateAcw=true)]
public sealed class NativeAdViewBinder : global::Java.Lang.Object {
	/// <summary>
	/// Static lookup table tying the JNI class name to this managed type; every getter, class_ref
	/// and both threshold overrides resolve through it, so the class-name string must match the
	/// Java class exactly or method lookups will not resolve.
	/// </summary>
	static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeAdViewBinder", typeof (global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder));

	/// <summary>
	/// Raw JNI class handle taken from the same peer type as the threshold overrides, kept internal
	/// for binding code that needs the class reference directly.
	/// </summary>
	internal static IntPtr class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// Hands the static table to the Java.Lang.Object base so its member dispatch uses this class's
	/// method cache rather than a generic one.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// ThresholdClass and ThresholdType both come from _members, so the Java class handle and the
	/// managed type reported to the base class always describe the same binding.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Wraps an existing Java reference; transfer says whether this peer takes ownership of the JNI
	/// reference. Being internal, outside code obtains binders from Builder.Build, not by
	/// constructing them.
	/// </summary>
	internal NativeAdViewBinder (IntPtr javaReference, JniHandleOwnership transfer)
		: base (javaReference, transfer)
	{
	}

	/// <summary>
	/// Getter pattern shared by the properties below: the constant id names the Java getter and its
	/// signature, the call does a virtual lookup on this instance, and GetObject with
	/// TransferLocalRef adopts the returned local reference so it is released after wrapping; a
	/// null Java result yields null.
	/// </summary>
	public unsafe global::Android.Widget.TextView? AgeView {
		[global::Android.Runtime.Register ("getAgeView", "()Landroid/widget/TextView;", "")]
		get {
			const string __id = "getAgeView.()Landroid/widget/TextView;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Wraps the returned java.util.Map handle as a string-keyed dictionary of views instead of a
	/// single peer; a null map handle gives a null dictionary.
	/// </summary>
	public unsafe global::System.Collections.Generic.IDictionary<string, global::Android.Views.View>? AssetViews {
		[global::Android.Runtime.Register ("getAssetViews", "()Ljava/util/Map;", "")]
		get {
			const string __id = "getAssetViews.()Ljava/util/Map;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Android.Runtime.JavaDictionary<string, global::Android.Views.View>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Same virtual-call-and-wrap steps as AgeView, typed as TextView.
	/// </summary>
	public unsafe global::Android.Widget.TextView? BodyView {
		[global::Android.Runtime.Register ("getBodyView", "()Landroid/widget/TextView;", "")]
		get {
			const string __id = "getBodyView.()Landroid/widget/TextView;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Same pattern, reading the call-to-action TextView.
	/// </summary>
	public unsafe global::Android.Widget.TextView? CallToActionView {
		[global::Android.Runtime.Register ("getCallToActionView", "()Landroid/widget/TextView;", "")]
		get {
			const string __id = "getCallToActionView.()Landroid/widget/TextView;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Same pattern; typed as TextView even though the Java getter is named for a button.
	/// </summary>
	public unsafe global::Android.Widget.TextView? CloseButtonView {
		[global::Android.Runtime.Register ("getCloseButtonView", "()Landroid/widget/TextView;", "")]
		get {
			const string __id = "getCloseButtonView.()Landroid/widget/TextView;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Same pattern, reading the domain TextView.
	/// </summary>
	public unsafe global::Android.Widget.TextView? DomainView {
		[global::Android.Runtime.Register ("getDomainView", "()Landroid/widget/TextView;", "")]
		get {
			const string __id = "getDomainView.()Landroid/widget/TextView;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Same pattern but wrapped as ImageView, matching the Java return signature.
	/// </summary>
	public unsafe global::Android.Widget.ImageView? FaviconView {
		[global::Android.Runtime.Register ("getFaviconView", "()Landroid/widget/ImageView;", "")]
		get {
			const string __id = "getFaviconView.()Landroid/widget/ImageView;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Widget.ImageView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Same ImageView pattern for the feedback view.
	/// </summary>
	public unsafe global::Android.Widget.ImageView? FeedbackView {
		[global::Android.Runtime.Register ("getFeedbackView", "()Landroid/widget/ImageView;", "")]
		get {
			const string __id = "getFeedbackView.()Landroid/widget/ImageView;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Widget.ImageView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Same ImageView pattern for the icon view.
	/// </summary>
	public unsafe global::Android.Widget.ImageView? IconView {
		[global::Android.Runtime.Register ("getIconView", "()Landroid/widget/ImageView;", "")]
		get {
			const string __id = "getIconView.()Landroid/widget/ImageView;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Widget.ImageView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Unlike the other getters, this uses InvokeNonvirtualObjectMethod, so it binds to this
	/// class's own Java implementation instead of a virtual lookup; the result is wrapped as a
	/// plain View.
	/// </summary>
	public unsafe global::Android.Views.View? NativeAdView {
		[global::Android.Runtime.Register ("getNativeAdView", "()Landroid/view/View;", "")]
		get {
			const string __id = "getNativeAdView.()Landroid/view/View;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Views.View> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Same TextView pattern for the price view.
	/// </summary>
	public unsafe global::Android.Widget.TextView? PriceView {
		[global::Android.Runtime.Register ("getPriceView", "()Landroid/widget/TextView;", "")]
		get {
			const string __id = "getPriceView.()Landroid/widget/TextView;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Wrapped only as a plain View, so callers needing rating-specific members must cast the
	/// result themselves.
	/// </summary>
	public unsafe global::Android.Views.View? RatingView {
		[global::Android.Runtime.Register ("getRatingView", "()Landroid/view/View;", "")]
		get {
			const string __id = "getRatingView.()Landroid/view/View;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Views.View> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Same TextView pattern for the review-count view.
	/// </summary>
	public unsafe global::Android.Widget.TextView? ReviewCountView {
		[global::Android.Runtime.Register ("getReviewCountView", "()Landroid/widget/TextView;", "")]
		get {
			const string __id = "getReviewCountView.()Landroid/widget/TextView;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Same TextView pattern for the sponsored label.
	/// </summary>
	public unsafe global::Android.Widget.TextView? SponsoredView {
		[global::Android.Runtime.Register ("getSponsoredView", "()Landroid/widget/TextView;", "")]
		get {
			const string __id = "getSponsoredView.()Landroid/widget/TextView;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Same TextView pattern for the title view.
	/// </summary>
	public unsafe global::Android.Widget.TextView? TitleView {
		[global::Android.Runtime.Register ("getTitleView", "()Landroid/widget/TextView;", "")]
		get {
			const string __id = "getTitleView.()Landroid/widget/TextView;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Same TextView pattern for the warning view.
	/// </summary>
	public unsafe global::Android.Widget.TextView? WarningView {
		[global::Android.Runtime.Register ("getWarningView", "()Landroid/widget/TextView;", "")]
		get {
			const string __id = "getWarningView.()Landroid/widget/TextView;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Looks up one view by asset name; unlike the property getters this takes an argument, so the
	/// name is converted into a Java string first.
	/// </summary>
	[global::Android.Runtime.Register ("getAssetView", "(Ljava/lang/String;)Landroid/view/View;", "")]
	public unsafe global::Android.Views.View? GetAssetView (string? assetName)
	{
		const string __id = "getAssetView.(Ljava/lang/String;)Landroid/view/View;";
		// NewString creates a fresh JNI local reference owned by this method, which is why it
		// needs its own cleanup below rather than GC.KeepAlive.
		var native_assetName = global::Android.Runtime.JNIEnv.NewString (assetName);
		try {
			// One JNI argument slot is stack-allocated, so the pointer is only valid within this
			// call frame and must not be stored.
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (native_assetName);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Android.Views.View> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			// Deleting the string's local reference in finally frees it even when the Java call
			// throws, so repeated lookups do not accumulate local references.
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_assetName);
		}
	}

	/// <summary>
	/// Builder wrapper for the nested Java Builder class; it has its own peer-members table keyed
	/// by the "$Builder" class name, so its method lookups never mix with the outer binder's.
	/// </summary>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder", DoNotGenerateAcw=true)]
	public sealed class Builder : global::Java.Lang.Object {
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder", typeof (global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Adopts an existing Java Builder reference; GetObject uses this path when a setter
		/// returns a builder handle.
		/// </summary>
		internal Builder (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Deprecated constructor taking any View; it follows the same creation steps as the
		/// NativeAdView overload below, differing only in the Java constructor signature it
		/// selects.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Landroid/view/View;)V", "")]
		[global::System.Obsolete ("deprecated")]
		public unsafe Builder (global::Android.Views.View? nativeAdView) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Landroid/view/View;)V";

			// A non-zero Handle means a Java instance is already attached to this peer, so
			// construction stops here to avoid creating a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null view is sent as IntPtr.Zero, which Java receives as null; otherwise the
				// cast to Java.Lang.Object exposes the peer's JNI handle.
				__args [0] = new global::Java.Interop.JniArgumentValue ((nativeAdView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) nativeAdView).Handle);
				// StartCreateInstance picks the Java constructor by signature and this runtime
				// type; SetHandle must attach the new reference before FinishCreateInstance, which
				// operates on this peer and so needs its handle already set.
				var __result = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Only the raw handle crossed into Java, so the managed view wrapper is held
				// reachable until the call returns; without this the GC could collect it and
				// release its Java reference mid-call.
				global::System.GC.KeepAlive (nativeAdView);
			}
		}

		/// <summary>
		/// Current constructor taking the dedicated ad view type; same guard,
		/// Start/SetHandle/Finish order and KeepAlive as the overload above.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Lcom/yandex/mobile/ads/nativeads/NativeAdView;)V", "")]
		public unsafe Builder (global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdView? nativeAdView) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Lcom/yandex/mobile/ads/nativeads/NativeAdView;)V";

			if (Handle != IntPtr.Zero)
				return;

			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((nativeAdView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) nativeAdView).Handle);
				var __result = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (nativeAdView);
			}
		}

		/// <summary>
		/// Calls the Java build method non-virtually and wraps the returned handle as a binder
		/// through its internal constructor; a null result gives null.
		/// </summary>
		[global::Android.Runtime.Register ("build", "()Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder;", "")]
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder? Build ()
		{
			const string __id = "build.()Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Setter pattern shared by the methods below: pass the view's handle (IntPtr.Zero for
		/// null), call the Java setter non-virtually, and wrap the returned builder handle so calls
		/// can be chained; KeepAlive protects the argument during the call.
		/// </summary>
		[global::Android.Runtime.Register ("setAgeView", "(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetAgeView (global::Android.Widget.TextView? ageView)
		{
			const string __id = "setAgeView.(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((ageView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ageView).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (ageView);
			}
		}

		/// <summary>
		/// Same setter pattern for the body TextView.
		/// </summary>
		[global::Android.Runtime.Register ("setBodyView", "(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetBodyView (global::Android.Widget.TextView? bodyView)
		{
			const string __id = "setBodyView.(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((bodyView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bodyView).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (bodyView);
			}
		}

		/// <summary>
		/// Same setter pattern for the call-to-action TextView.
		/// </summary>
		[global::Android.Runtime.Register ("setCallToActionView", "(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetCallToActionView (global::Android.Widget.TextView? callToActionView)
		{
			const string __id = "setCallToActionView.(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((callToActionView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callToActionView).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (callToActionView);
			}
		}

		/// <summary>
		/// Same setter pattern for the domain TextView.
		/// </summary>
		[global::Android.Runtime.Register ("setDomainView", "(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetDomainView (global::Android.Widget.TextView? domainView)
		{
			const string __id = "setDomainView.(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((domainView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) domainView).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (domainView);
			}
		}

		/// <summary>
		/// Same setter pattern, taking an ImageView to match the Java parameter type.
		/// </summary>
		[global::Android.Runtime.Register ("setFaviconView", "(Landroid/widget/ImageView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetFaviconView (global::Android.Widget.ImageView? faviconView)
		{
			const string __id = "setFaviconView.(Landroid/widget/ImageView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((faviconView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) faviconView).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (faviconView);
			}
		}

		/// <summary>
		/// Same ImageView setter pattern for the feedback view.
		/// </summary>
		[global::Android.Runtime.Register ("setFeedbackView", "(Landroid/widget/ImageView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetFeedbackView (global::Android.Widget.ImageView? feedbackView)
		{
			const string __id = "setFeedbackView.(Landroid/widget/ImageView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((feedbackView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) feedbackView).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (feedbackView);
			}
		}

		/// <summary>
		/// Same ImageView setter pattern for the icon view.
		/// </summary>
		[global::Android.Runtime.Register ("setIconView", "(Landroid/widget/ImageView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetIconView (global::Android.Widget.ImageView? iconView)
		{
			const string __id = "setIconView.(Landroid/widget/ImageView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((iconView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) iconView).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (iconView);
			}
		}

		/// <summary>
		/// Same setter pattern for the price TextView.
		/// </summary>
		[global::Android.Runtime.Register ("setPriceView", "(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetPriceView (global::Android.Widget.TextView? priceView)
		{
			const string __id = "setPriceView.(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((priceView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) priceView).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (priceView);
			}
		}

		/// <summary>
		/// The Java parameter is generic over a type that is both a View and a Rating, which C#
		/// cannot express here, so the argument is typed as Java.Lang.Object and the caller must
		/// supply an object meeting both bounds; nothing is checked on the managed side.
		/// </summary>
		[global::Android.Runtime.Register ("setRatingView", "(Landroid/view/View;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T extends android.view.View & com.yandex.mobile.ads.nativeads.Rating"})]
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetRatingView (global::Java.Lang.Object? ratingView)
		{
			const string __id = "setRatingView.(Landroid/view/View;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
			// Unlike the other setters, this creates a separate local reference from the object
			// instead of passing the peer's Handle, so that reference must be deleted afterwards.
			var native_ratingView = global::Android.Runtime.JNIEnv.ToLocalJniHandle (ratingView);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_ratingView);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The local reference is deleted before KeepAlive, and both run in finally so
				// cleanup happens even when the Java call throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_ratingView);
				global::System.GC.KeepAlive (ratingView);
			}
		}

		/// <summary>
		/// Same setter pattern for the review-count TextView.
		/// </summary>
		[global::Android.Runtime.Register ("setReviewCountView", "(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetReviewCountView (global::Android.Widget.TextView? reviewCountView)
		{
			const string __id = "setReviewCountView.(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((reviewCountView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) reviewCountView).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (reviewCountView);
			}
		}

		/// <summary>
		/// Same setter pattern for the sponsored TextView.
		/// </summary>
		[global::Android.Runtime.Register ("setSponsoredView", "(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetSponsoredView (global::Android.Widget.TextView? sponsoredView)
		{
			const string __id = "setSponsoredView.(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((sponsoredView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sponsoredView).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (sponsoredView);
			}
		}

		/// <summary>
		/// Same setter pattern for the title TextView.
		/// </summary>
		[global::Android.Runtime.Register ("setTitleView", "(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetTitleView (global::Android.Widget.TextView? titleView)
		{
			const string __id = "setTitleView.(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((titleView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) titleView).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (titleView);
			}
		}

		/// <summary>
		/// Same setter pattern for the warning TextView.
		/// </summary>
		[global::Android.Runtime.Register ("setWarningView", "(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetWarningView (global::Android.Widget.TextView? warningView)
		{
			const string __id = "setWarningView.(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((warningView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) warningView).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (warningView);
			}
		}
	}
}
