/*
 * Event argument types that carry the result of an ad load to handlers: one loaded ad, a list of
 * loaded ads, or an AdRequestError for a single or bulk failure. Each stores its constructor
 * argument and exposes it read-only.
 */
using System;
using System.Collections.Generic;
using Com.Yandex.Mobile.Ads.Common;
using Com.Yandex.Mobile.Ads.Nativeads;

namespace Com.Yandex.Mobile.Ads.Nativeads
{
    public class AdLoadedEventArgs : EventArgs
    {
        private INativeAd _ad;
        public AdLoadedEventArgs(INativeAd nativeAd)
        {
            _ad = nativeAd;
        }

        public INativeAd NativeAd => _ad;
    }

    public class AdsLoadedEventArgs : EventArgs
    {
        /// <summary>
        /// Keeps the caller's list reference as given, with no copy or null check, so later changes
        /// to that list show through NativeAds.
        /// </summary>
        private IList<INativeAd> _adList;
        public AdsLoadedEventArgs(IList<INativeAd> nativeAds)
        {
            _adList = nativeAds;
        }

        public IList<INativeAd> NativeAds => _adList;
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        private AdRequestError _error;
        public AdFailedToLoadEventArgs(AdRequestError error)
        {
            _error = error;
        }

        public AdRequestError Error => _error;
    }

    public class AdsFailedToLoadEventArgs : EventArgs
    {
        private AdRequestError _error;
        public AdsFailedToLoadEventArgs(AdRequestError error)
        {
            _error = error;
        }

        public AdRequestError Error => _error;
    }
}
