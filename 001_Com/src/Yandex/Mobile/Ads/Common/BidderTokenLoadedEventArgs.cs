/*
 * Carries a loaded bidder token string, set once in the constructor and exposed through a
 * read-only property.
 */
using System;

namespace Com.Yandex.Mobile.Ads.Common
{
    public class BidderTokenLoadedEventArgs : EventArgs
    {
        string bidderToken;

        public BidderTokenLoadedEventArgs(string bidderToken)
        {
            this.bidderToken = bidderToken;
        }

        public string BidderToken
        {
            get { return bidderToken; }
        }
    }
}
