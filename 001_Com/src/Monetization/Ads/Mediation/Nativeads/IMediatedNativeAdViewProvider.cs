/*
 * Exposes, as read-only properties, the Android views that a Java native-ad view provider supplies
 * for each ad asset. Text assets map to TextView, the feedback and icon assets to ImageView, media
 * to FrameLayout, and rating and the whole ad to the base View type. Every property is declared
 * nullable, so any asset view may be absent and callers must check before use.
 * IMediatedNativeAd.BindNativeAd and UnbindNativeAd take this provider as their argument.
 */
using Android.Runtime;
using Java.Interop;


namespace Com.Monetization.Ads.Mediation.Nativeads {
	[global::Android.Runtime.Register ("com/monetization/ads/mediation/nativeads/MediatedNativeAdViewProvider", "", "Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdViewProviderInvoker")]
	public partial interface IMediatedNativeAdViewProvider : IJavaObject {
		/// <summary>
		/// Each getter's JNI signature takes no arguments and returns the Android class written
		/// after the L prefix, here ()Landroid/widget/TextView;, and the third attribute string
		/// names the handler getter on the invoker type in MauiYandexAds.
		/// </summary>
		global::Android.Widget.TextView? AgeView {
			[Register ("getAgeView", "()Landroid/widget/TextView;", "GetGetAgeViewHandler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdViewProviderInvoker, MauiYandexAds")] get;
}

		global::Android.Widget.TextView? BodyView {
			[Register ("getBodyView", "()Landroid/widget/TextView;", "GetGetBodyViewHandler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdViewProviderInvoker, MauiYandexAds")] get;
}

		global::Android.Widget.TextView? CallToActionView {
			[Register ("getCallToActionView", "()Landroid/widget/TextView;", "GetGetCallToActionViewHandler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdViewProviderInvoker, MauiYandexAds")] get;
}

		global::Android.Widget.TextView? DomainView {
			[Register ("getDomainView", "()Landroid/widget/TextView;", "GetGetDomainViewHandler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdViewProviderInvoker, MauiYandexAds")] get;
}

		global::Android.Widget.ImageView? FeedbackView {
			[Register ("getFeedbackView", "()Landroid/widget/ImageView;", "GetGetFeedbackViewHandler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdViewProviderInvoker, MauiYandexAds")] get;
}

		global::Android.Widget.ImageView? IconView {
			[Register ("getIconView", "()Landroid/widget/ImageView;", "GetGetIconViewHandler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdViewProviderInvoker, MauiYandexAds")] get;
}

		/// <summary>
		/// MediaView is the only FrameLayout-typed member, a container rather than a text or image
		/// widget.
		/// </summary>
		global::Android.Widget.FrameLayout? MediaView {
			[Register ("getMediaView", "()Landroid/widget/FrameLayout;", "GetGetMediaViewHandler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdViewProviderInvoker, MauiYandexAds")] get;
}

		/// <summary>
		/// NativeAdView and RatingView return the base View type, so any widget subclass may come
		/// back, and callers needing a specific type must cast.
		/// </summary>
		global::Android.Views.View? NativeAdView {
			[Register ("getNativeAdView", "()Landroid/view/View;", "GetGetNativeAdViewHandler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdViewProviderInvoker, MauiYandexAds")] get;
}

		global::Android.Widget.TextView? PriceView {
			[Register ("getPriceView", "()Landroid/widget/TextView;", "GetGetPriceViewHandler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdViewProviderInvoker, MauiYandexAds")] get;
}

		global::Android.Views.View? RatingView {
			[Register ("getRatingView", "()Landroid/view/View;", "GetGetRatingViewHandler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdViewProviderInvoker, MauiYandexAds")] get;
}

		global::Android.Widget.TextView? ReviewCountView {
			[Register ("getReviewCountView", "()Landroid/widget/TextView;", "GetGetReviewCountViewHandler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdViewProviderInvoker, MauiYandexAds")] get;
}

		global::Android.Widget.TextView? SponsoredView {
			[Register ("getSponsoredView", "()Landroid/widget/TextView;", "GetGetSponsoredViewHandler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdViewProviderInvoker, MauiYandexAds")] get;
}

		global::Android.Widget.TextView? TitleView {
			[Register ("getTitleView", "()Landroid/widget/TextView;", "GetGetTitleViewHandler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdViewProviderInvoker, MauiYandexAds")] get;
}

		global::Android.Widget.TextView? WarningView {
			[Register ("getWarningView", "()Landroid/widget/TextView;", "GetGetWarningViewHandler:Com.Monetization.Ads.Mediation.Nativeads.IMediatedNativeAdViewProviderInvoker, MauiYandexAds")] get;
}

	}
}
