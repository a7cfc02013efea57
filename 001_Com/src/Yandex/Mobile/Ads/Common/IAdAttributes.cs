/*
 * Binds a Java ad-attributes object exposing three read-only string identifiers, each declared
 * nullable, so any of them may be missing.
 */
using System;
using Android.Runtime;
using Java.Interop;


namespace Com.Yandex.Mobile.Ads.Common {
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/common/AdAttributes", "", "Com.Yandex.Mobile.Ads.Common.IAdAttributesInvoker")]
	public partial interface IAdAttributes : IJavaObject {
		/// <summary>
		/// Each getter's JNI signature takes no arguments and returns java.lang.String, which maps
		/// to a C# string or null.
		/// </summary>
		string? BannerId {
			[Register ("getBannerId", "()Ljava/lang/String;", "GetGetBannerIdHandler:Com.Yandex.Mobile.Ads.Common.IAdAttributesInvoker, MauiYandexAds")] get;
}

		string? CampaignId {
			[Register ("getCampaignId", "()Ljava/lang/String;", "GetGetCampaignIdHandler:Com.Yandex.Mobile.Ads.Common.IAdAttributesInvoker, MauiYandexAds")] get;
}

		string? PlaceId {
			[Register ("getPlaceId", "()Ljava/lang/String;", "GetGetPlaceIdHandler:Com.Yandex.Mobile.Ads.Common.IAdAttributesInvoker, MauiYandexAds")] get;
}

	}
}
