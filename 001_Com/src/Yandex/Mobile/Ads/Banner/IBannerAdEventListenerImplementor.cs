/*
 * Bridges Java banner-ad listener callbacks to managed EventHandler delegates. The constructor
 * creates a Java peer of the registered class and remembers a sender. Each IBannerAdEventListener
 * method then raises its matching handler field with that sender and fresh event args. The
 * handlers are public fields, so callers assign or combine them directly, and an unset handler
 * turns its callback into a no-op.
 */
using Android.Runtime;
using System;

namespace Com.Yandex.Mobile.Ads.Banner
{
    [global::Android.Runtime.Register("mono/com/yandex/mobile/ads/banner/BannerAdEventListenerImplementor")]
    internal sealed class IBannerAdEventListenerImplementor : global::Java.Lang.Object, IBannerAdEventListener
    {
        /// <summary>
        /// Passed as the sender argument to every handler; it stays null if the constructor returns
        /// early.
        /// </summary>
        object sender;

        public EventHandler OnAdClickedHandler;
        public EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoadHandler;
        public EventHandler OnAdLoadedHandler;
        public EventHandler<ImpressionEventArgs> OnImpressionHandler;
        public EventHandler OnLeftApplicationHandler;
        public EventHandler OnReturnedToApplicationHandler;

        public unsafe IBannerAdEventListenerImplementor(object sender)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "()V";
            // A non-zero handle means a Java peer is already bound, so no new instance is created;
            // this return also skips storing sender.
            if (Handle != IntPtr.Zero)
                return;
            // Creates the Java instance through its no-argument constructor "()V". The returned
            // local reference is adopted as this object's handle before FinishCreateInstance runs.
            var __r = JniPeerMembers.InstanceMethods.StartCreateInstance(__id, GetType(), null);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            JniPeerMembers.InstanceMethods.FinishCreateInstance(__id, this, null);
            this.sender = sender;
        }

        public void OnAdClicked()
        {
            // Copying the delegate to a local first means a handler removed by another thread
            // between the check and the call cannot cause a null invocation; the same pattern
            // repeats in every callback below.
            var __h = OnAdClickedHandler;
            if (__h != null)
                __h(sender, new EventArgs());
        }

        public void OnAdFailedToLoad(Com.Yandex.Mobile.Ads.Common.AdRequestError error)
        {
            var __h = OnAdFailedToLoadHandler;
            if (__h != null)
                __h(sender, new AdFailedToLoadEventArgs(error));
        }

        public void OnAdLoaded()
        {
            var __h = OnAdLoadedHandler;
            if (__h != null)
                __h(sender, new EventArgs());
        }

        public void OnImpression(Com.Yandex.Mobile.Ads.Common.IImpressionData impressionData)
        {
            var __h = OnImpressionHandler;
            if (__h != null)
                __h(sender, new ImpressionEventArgs(impressionData));
        }

        public void OnLeftApplication()
        {
            var __h = OnLeftApplicationHandler;
            if (__h != null)
                __h(sender, new EventArgs());
        }

        public void OnReturnedToApplication()
        {
            var __h = OnReturnedToApplicationHandler;
            if (__h != null)
                __h(sender, new EventArgs());
        }


        /// <summary>
        /// Returns true only when all six handler fields are null, that is, when no callback would
        /// reach any managed code.
        /// </summary>
        internal static bool __IsEmpty(IBannerAdEventListenerImplementor value)
        {
            return value.OnAdClickedHandler == null && value.OnAdFailedToLoadHandler == null && value.OnAdLoadedHandler == null && value.OnImpressionHandler == null && value.OnLeftApplicationHandler == null && value.OnReturnedToApplicationHandler == null;
        }
    }
}
