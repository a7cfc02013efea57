/*
 * Event data for a failed ad load: it holds the MediatedAdRequestError given at construction and
 * exposes it read-only through Error.
 */
using System;
using Com.Monetization.Ads.Mediation.Base;

namespace Com.Monetization.Ads.Mediation.Nativeads
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        private MediatedAdRequestError error;

        public AdFailedToLoadEventArgs(MediatedAdRequestError error)
        {
            this.error = error;
        }

        public MediatedAdRequestError Error { get { return error; } }
    }
}
