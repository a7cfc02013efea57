using Com.Yandex.Mobile.Ads.Common;

namespace Com.Yandex.Mobile.Ads.Nativeads;

/// <summary>
/// Event args for slider ad failed to load event
/// </summary>
public class SliderAdFailedToLoadEventArgs : EventArgs {
	/// <summary>
	/// Gets the error that caused the slider ad to fail loading
	/// </summary>
	public AdRequestError Error { get; }

	/// <summary>
	/// Initializes a new instance of SliderAdFailedToLoadEventArgs
	/// </summary>
	/// <param name="error">The error that caused the slider ad to fail loading</param>
	public SliderAdFailedToLoadEventArgs(AdRequestError error) {
		// Stored as given; a null error is not rejected.
		Error = error;
	}
}

/// <summary>
/// Event args for slider ad loaded event
/// </summary>
public class SliderAdLoadedEventArgs : EventArgs {
	/// <summary>
	/// Gets the loaded slider ad
	/// </summary>
	public ISliderAd SliderAd { get; }

	/// <summary>
	/// Initializes a new instance of SliderAdLoadedEventArgs
	/// </summary>
	/// <param name="sliderAd">The loaded slider ad</param>
	public SliderAdLoadedEventArgs(ISliderAd sliderAd) {
		// Stored as given with no null check, so SliderAd can be null.
		SliderAd = sliderAd;
	}
}
