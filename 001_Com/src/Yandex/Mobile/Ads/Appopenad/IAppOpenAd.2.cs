using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;


namespace Com.Yandex.Mobile.Ads.Appopenad {
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/appopenad/AppOpenAd", "", "Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdInvoker")]
	public partial interface IAppOpenAd : IJavaObject {
		/// <summary>
		/// The element type is nullable, so an entry can be null even when the list itself is not.
		/// </summary>
		global::System.Collections.Generic.IList<global::Com.Yandex.Mobile.Ads.Common.IAdAttributes?> AdAttributes {
			[Register ("getAdAttributes", "()Ljava/util/List;", "GetGetAdAttributesHandler:Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdInvoker, MauiYandexAds")] get;
}

		global::Com.Yandex.Mobile.Ads.Common.AdInfo Info {
			[Register ("getInfo", "()Lcom/yandex/mobile/ads/common/AdInfo;", "GetGetInfoHandler:Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdInvoker, MauiYandexAds")] get;
}

		/// <summary>
		/// The listener parameter is nullable, so null can be passed here.
		/// </summary>
		[Register ("setAdEventListener", "(Lcom/yandex/mobile/ads/appopenad/AppOpenAdEventListener;)V", "GetSetAdEventListener_Lcom_yandex_mobile_ads_appopenad_AppOpenAdEventListener_Handler:Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdInvoker, MauiYandexAds")]
		void SetAdEventListener (global::Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdEventListener? appOpenAdEventListener);

		/// <summary>
		/// Show takes a non-nullable Activity, matching the android.app.Activity parameter in the
		/// JNI signature.
		/// </summary>
		[Register ("show", "(Landroid/app/Activity;)V", "GetShow_Landroid_app_Activity_Handler:Com.Yandex.Mobile.Ads.Appopenad.IAppOpenAdInvoker, MauiYandexAds")]
		void Show (global::Android.App.Activity activity);

	}
}
