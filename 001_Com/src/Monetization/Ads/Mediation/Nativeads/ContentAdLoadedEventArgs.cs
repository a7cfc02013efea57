/*
 * Event data for a loaded content native ad: it holds the IMediatedNativeAd given at construction
 * and exposes it read-only.
 */
using System;

namespace Com.Monetization.Ads.Mediation.Nativeads
{
    public class ContentAdLoadedEventArgs : EventArgs
    {
        private IMediatedNativeAd mediatedNativeAd;

        public ContentAdLoadedEventArgs(IMediatedNativeAd mediatedNativeAd)
        {
            this.mediatedNativeAd = mediatedNativeAd;
        }

        public IMediatedNativeAd MediatedNativeAd { get { return mediatedNativeAd; } }
    }
}
