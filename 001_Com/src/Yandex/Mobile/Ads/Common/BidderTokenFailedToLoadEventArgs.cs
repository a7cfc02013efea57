/*
 * Carries the text reason a bidder token failed to load, set once in the constructor and then
 * read-only.
 */
using System;

namespace Com.Yandex.Mobile.Ads.Common
{
    public class BidderTokenFailedToLoadEventArgs : EventArgs
    {
        string failureReason;

        public BidderTokenFailedToLoadEventArgs(string failureReason)
        {
            this.failureReason = failureReason;
        }

        public string FailureReason
        {
            get { return failureReason; }
        }
    }
}
