/*
 * Bridges the Java app-open-ad load listener to .NET events. Construction creates the matching
 * Java peer, and each Java callback reads its handler field and invokes it with the stored sender
 * and wrapped event args.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Yandex.Mobile.Ads.Common;

namespace Com.Yandex.Mobile.Ads.Appopenad
{
    /// <summary>Type-safe implementation of IAppOpenAdLoadListener</summary>
    [Register("mono/com/yandex/mobile/ads/appopenad/AppOpenAdLoadListenerImplementor")]
    sealed class IAppOpenAdLoadListenerImplementor : Java.Lang.Object, IAppOpenAdLoadListener
    {
        object sender;

        public EventHandler<AdFailedToLoadEventArgs>? OnAdFailedToLoadHandler;
        public EventHandler<AdLoadedEventArgs>? OnAdLoadedHandler;

        public unsafe IAppOpenAdLoadListenerImplementor(object sender): base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A Java peer is already bound, so creating another is skipped.
            if (Handle != IntPtr.Zero)
                return;

            // Uses the no-argument "()V" constructor; the handle is taken in between, with
            // TransferLocalRef handing the local reference's ownership to this object.
            var __r = JniPeerMembers.InstanceMethods.StartCreateInstance("()V", this.GetType(), null);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            JniPeerMembers.InstanceMethods.FinishCreateInstance("()V", this, null);
            this.sender = sender;
        }

        public void OnAdFailedToLoad(AdRequestError error)
        {
            // Copying to a local means a concurrent unsubscribe cannot null the field between the
            // check and the call.
            var __h = OnAdFailedToLoadHandler;
            if (__h != null)
                __h(sender, new AdFailedToLoadEventArgs(error));
        }


        public void OnAdLoaded(IAppOpenAd appOpenAd)
        {
            var __h = OnAdLoadedHandler;
            if (__h != null)
                __h(sender, new AdLoadedEventArgs(appOpenAd));
        }

        internal static bool __IsEmpty(IAppOpenAdLoadListenerImplementor value)
        {
            // True only when both handlers are null.
            return value.OnAdFailedToLoadHandler == null && value.OnAdLoadedHandler == null;
        }
    }
}
