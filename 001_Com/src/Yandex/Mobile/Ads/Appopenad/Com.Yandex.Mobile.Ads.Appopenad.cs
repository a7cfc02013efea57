/*
 * Holds the payloads for the app-open ad events: the request error when loading fails, the error
 * when showing fails, impression data, and the loaded ad. Each class stores the value given to its
 * constructor in a private field and exposes it through a read-only property. No null check is
 * made, so a null argument comes back out as null.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Appopenad {

	public partial class AdFailedToLoadEventArgs : global::System.EventArgs {
		/// <summary>
		/// Keeps the AdRequestError that the load listener's OnAdFailedToLoad receives.
		/// </summary>
		public AdFailedToLoadEventArgs (global::Com.Yandex.Mobile.Ads.Common.AdRequestError error)
		{
			this.error = error;
		}

		global::Com.Yandex.Mobile.Ads.Common.AdRequestError error;
		public global::Com.Yandex.Mobile.Ads.Common.AdRequestError Error {
			get { return error; }
		}
	}

	public partial class AdFailedToShowEventArgs : global::System.EventArgs {
		public AdFailedToShowEventArgs (global::Com.Yandex.Mobile.Ads.Common.IAdError adError)
		{
			this.adError = adError;
		}

		global::Com.Yandex.Mobile.Ads.Common.IAdError adError;
		public global::Com.Yandex.Mobile.Ads.Common.IAdError AdError {
			get { return adError; }
		}
	}

	public partial class AdImpressionEventArgs : global::System.EventArgs {
		/// <summary>
		/// Keeps the impression data, which has the same type that OnAdImpression receives.
		/// </summary>
		public AdImpressionEventArgs (global::Com.Yandex.Mobile.Ads.Common.IImpressionData impressionData)
		{
			this.impressionData = impressionData;
		}

		global::Com.Yandex.Mobile.Ads.Common.IImpressionData impressionData;
		public global::Com.Yandex.Mobile.Ads.Common.IImpressionData ImpressionData {
			get { return impressionData; }
		}
	}

	public partial class AdLoadedEventArgs : global::System.EventArgs {
		/// <summary>
		/// Keeps the loaded ad, which has the same type that the load listener's OnAdLoaded
		/// receives.
		/// </summary>
		public AdLoadedEventArgs (global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAd appOpenAd)
		{
			this.appOpenAd = appOpenAd;
		}

		global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAd appOpenAd;
		public global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAd AppOpenAd {
			get { return appOpenAd; }
		}
	}
}
