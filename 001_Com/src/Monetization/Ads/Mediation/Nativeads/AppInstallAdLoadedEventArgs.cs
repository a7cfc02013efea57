/*
 * Event data for a loaded app-install native ad: it holds the IMediatedNativeAd given at
 * construction and exposes it read-only.
 */
using System;

namespace Com.Monetization.Ads.Mediation.Nativeads
{
    public class AppInstallAdLoadedEventArgs : EventArgs
    {
        private IMediatedNativeAd mediatedNativeAd;

        public AppInstallAdLoadedEventArgs(IMediatedNativeAd mediatedNativeAd)
        {
            this.mediatedNativeAd = mediatedNativeAd;
        }

        public IMediatedNativeAd MediatedNativeAd { get { return mediatedNativeAd; } }
    }
}
