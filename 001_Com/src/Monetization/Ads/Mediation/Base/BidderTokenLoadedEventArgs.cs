/*
 * Two read-only carriers for the result of a bidder-token request: one holds the failure reason
 * text, the other holds the token together with a MediatedBannerSize. Each sets its values once in
 * the constructor.
 */
using System;

namespace Com.Monetization.Ads.Mediation.Base
{
  public class BidderTokenFailedToLoadEventArgs : EventArgs
  {
    private string failureReason;

    public BidderTokenFailedToLoadEventArgs(string failureReason)
    {
      this.failureReason = failureReason;
    }

    public string FailureReason
    {
      get { return failureReason; }
    }
  }

  public class BidderTokenLoadedEventArgs : EventArgs
  {

    private string bidderToken;
    private global::Com.Monetization.Ads.Mediation.Banner.MediatedBannerSize bannerSize;

    /// <summary>
    /// Both values are stored as given, with no null check, so a null token or size reaches the
    /// getters unchanged.
    /// </summary>
    public BidderTokenLoadedEventArgs(string bidderToken, global::Com.Monetization.Ads.Mediation.Banner.MediatedBannerSize bannerSize)
    {
      this.bidderToken = bidderToken;
      this.bannerSize = bannerSize;
    }

    public string BidderToken
    {
      get { return bidderToken; }
    }

    public global::Com.Monetization.Ads.Mediation.Banner.MediatedBannerSize BannerSize
    {
      get { return bannerSize; }
    }
  }
}
