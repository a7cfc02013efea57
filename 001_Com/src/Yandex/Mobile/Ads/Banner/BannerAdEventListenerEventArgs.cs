/*
 * Two EventArgs types carry data to managed banner event handlers: a load failure's AdRequestError
 * or an impression's IImpressionData. Each stores its constructor argument unchanged, null
 * included, and exposes it read-only.
 */
using Com.Yandex.Mobile.Ads.Common;
using System;

namespace Com.Yandex.Mobile.Ads.Banner
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        private AdRequestError error;

        public AdFailedToLoadEventArgs(AdRequestError error)
        {
            this.error = error;
        }

        public AdRequestError Error => error;
    }

    public class ImpressionEventArgs : EventArgs
    {
        private IImpressionData impressionData;

        public ImpressionEventArgs(IImpressionData impressionData)
        {
            this.impressionData = impressionData;
        }

        public IImpressionData ImpressionData => impressionData;
    }
}
