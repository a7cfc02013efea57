/*
 * Adapts three Java native-ad listener interfaces to managed EventHandler delegates, covering
 * image loading, single-ad loading and bulk-ad loading. Each sealed class is registered under a
 * JNI name, and its constructor creates a matching Java peer and keeps a sender object. When Java
 * calls a listener method, the matching handler field is read once and, if set, invoked with the
 * stored sender and new event args that wrap the callback's arguments. The static __IsEmpty
 * methods report whether no handler field is assigned.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Yandex.Mobile.Ads.Nativeads;

namespace Com.Yandex.Mobile.Ads.Nativeads
{
	[global::Android.Runtime.Register ("mono/com/yandex/mobile/ads/nativeads/NativeAdImageLoadingListenerImplementor")]
	sealed class INativeAdImageLoadingListenerImplementor : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListener
	{

		object sender;

		public unsafe INativeAdImageLoadingListenerImplementor (object sender) : base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base is built with a zero handle, so this normally falls through; if a handle
			// already exists, the method returns before storing sender, and handlers later receive
			// null as sender.
			if (Handle != global::System.IntPtr.Zero)
				return;

			// The "()V" signature selects the Java no-argument constructor; the Java object is
			// allocated here.
			var __ctorValue = JniPeerMembers.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The local reference is handed to this object before FinishCreateInstance runs the
			// constructor, which needs the bound peer.
			SetHandle (__ctorValue.Handle, JniHandleOwnership.TransferLocalRef);
			JniPeerMembers.InstanceMethods.FinishCreateInstance ("()V", this, null);

			this.sender = sender;
		}

		public EventHandler Handler;
		public void OnFinishLoadingImages ()
		{
			// Copying to a local keeps a handler cleared between the null check and the call from
			// being invoked as null.
			var __h = Handler;
			if (__h != null)
				__h (sender, new EventArgs (
				));
		}
		internal static bool __IsEmpty (INativeAdImageLoadingListenerImplementor value)
		{
			// Reads a field of value, so passing null throws rather than returning true.
			return value.Handler == null;
		}
	}



	[global::Android.Runtime.Register ("mono/com/yandex/mobile/ads/nativeads/NativeAdLoadListenerImplementor")]
	sealed class INativeAdLoadListenerImplementor : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListener
	{

		object sender;

		public unsafe INativeAdLoadListenerImplementor (object sender) : base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != global::System.IntPtr.Zero)
				return;

			var __ctorValue = JniPeerMembers.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__ctorValue.Handle, JniHandleOwnership.TransferLocalRef);
			JniPeerMembers.InstanceMethods.FinishCreateInstance ("()V", this, null);

			this.sender = sender;
		}

		public EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoadHandler;
		public void OnAdFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError error)
		{
			// Each callback reads only its own handler field, so either event can be handled
			// alone.
			var __h = OnAdFailedToLoadHandler;
			if (__h != null)
				__h (sender, new AdFailedToLoadEventArgs (error));
		}

		public EventHandler<AdLoadedEventArgs> OnAdLoadedHandler;
		public void OnAdLoaded (global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd nativeAd)
		{
			var __h = OnAdLoadedHandler;
			if (__h != null)
				__h (sender, new AdLoadedEventArgs (nativeAd));
		}
		internal static bool __IsEmpty (INativeAdLoadListenerImplementor value)
		{
			// Both fields must be null; assigning just one handler makes the listener non-empty.
			return value.OnAdFailedToLoadHandler == null && value.OnAdLoadedHandler == null;
		}
	}

	[global::Android.Runtime.Register ("mono/com/yandex/mobile/ads/nativeads/NativeBulkAdLoadListenerImplementor")]
	sealed class INativeBulkAdLoadListenerImplementor : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListener
	{

		object sender;

		public unsafe INativeBulkAdLoadListenerImplementor (object sender) : base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != global::System.IntPtr.Zero)
				return;

			var __ctorValue = JniPeerMembers.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__ctorValue.Handle, JniHandleOwnership.TransferLocalRef);
			JniPeerMembers.InstanceMethods.FinishCreateInstance ("()V", this, null);

			this.sender = sender;
		}

		public EventHandler<AdsFailedToLoadEventArgs> OnAdsFailedToLoadHandler;
		public void OnAdsFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError error)
		{
			var __h = OnAdsFailedToLoadHandler;
			if (__h != null)
				__h (sender, new AdsFailedToLoadEventArgs (error));
		}

		public EventHandler<AdsLoadedEventArgs> OnAdsLoadedHandler;
		public void OnAdsLoaded (global::System.Collections.Generic.IList<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> nativeAds)
		{
			var __h = OnAdsLoadedHandler;
			// The list from Java is wrapped as passed, without copying or a null check.
			if (__h != null)
				__h (sender, new AdsLoadedEventArgs (nativeAds));
		}
		internal static bool __IsEmpty (INativeBulkAdLoadListenerImplementor value)
		{
			// As with the single-ad listener, this is true only when both bulk handlers are
			// unassigned.
			return value.OnAdsFailedToLoadHandler == null && value.OnAdsLoadedHandler == null;
		}
	}


}
