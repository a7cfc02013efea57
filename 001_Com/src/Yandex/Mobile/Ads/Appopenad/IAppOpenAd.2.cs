/*
 * Adds two read-only properties to the partial IAppOpenAd binding: the ad's attributes list and
 * its AdInfo.
 */
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;


namespace Com.Yandex.Mobile.Ads.Appopenad {
	public partial interface IAppOpenAd : IJavaObject {
		/// <summary>
		/// getAdAttributes returns a java.util.List surfaced as IList whose elements are declared
		/// nullable, so entries must be null-checked.
		/// </summary>
		global::System.Collections.Generic.IList<global::Com.Yandex.Mobile.Ads.Common.IAdAttributes?> AdAttributes {
			[Register ("getAdAttributes", "()Ljava/util/List;", "GetGetAdAttributesHandler:Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdInvoker, MauiYandexAds")] get;
}

		global::Com.Yandex.Mobile.Ads.Common.AdInfo Info {
			[Register ("getInfo", "()Lcom/yandex/mobile/ads/common/AdInfo;", "GetGetInfoHandler:Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdInvoker, MauiYandexAds")] get;
}


	}
}
