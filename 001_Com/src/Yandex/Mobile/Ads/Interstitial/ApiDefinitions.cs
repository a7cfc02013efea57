/*
 * Declares .NET interfaces that let managed Android code call a Java ad SDK: an interstitial ad,
 * an ad-break descriptor, and that break's request data. Each Register attribute ties a type or
 * member to its Java class name and JNI signature. Its third argument names the invoker type, or
 * the handler getter on it, that the Android runtime uses to marshal calls. Java getters are bound
 * as read-only properties. An IAdBreakData leads to its IAdBreakRequestData through RequestData.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Interstitial
{
    /// <summary>
    /// The Java class name uses slash-separated package form. The last argument names the invoker
    /// type that wraps a Java object reached only through this interface.
    /// </summary>
    [Register("com/yandex/mobile/ads/interstitial/InterstitialAd", "", "Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdInvoker")]
    public interface IInterstitialAd : IJavaObject
    {
        /// <summary>
        /// The signature means one listener argument and a void return. The connector reads as
        /// handler-getter name, colon, invoker type, comma, assembly.
        /// </summary>
        [Register("setAdEventListener", "(Lcom/yandex/mobile/ads/interstitial/InterstitialAdEventListener;)V", "GetSetAdEventListener_Lcom_yandex_mobile_ads_interstitial_InterstitialAdEventListener_Handler:Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdInvoker, MauiYandexAds")]
        void SetAdEventListener(IInterstitialAdEventListener interstitialAdEventListener);

        /// <summary>
        /// Takes the Android Activity the ad is shown from.
        /// </summary>
        [Register("show", "(Landroid/app/Activity;)V", "GetShow_Landroid_app_Activity_Handler:Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdInvoker, MauiYandexAds")]
        void Show(Activity activity);

        Com.Yandex.Mobile.Ads.Common.AdInfo Info
        {
            [Register("getInfo", "()Lcom/yandex/mobile/ads/common/AdInfo;", "GetGetInfoHandler:Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdInvoker, MauiYandexAds")]
            get;
        }

        IList<Com.Yandex.Mobile.Ads.Common.IAdAttributes> AdAttributes
        {
            // The Java method returns a raw java.util.List, which is surfaced as a typed IList.
            [Register("getAdAttributes", "()Ljava/util/List;", "GetGetAdAttributesHandler:Com.Yandex.Mobile.Ads.Interstitial.IInterstitialAdInvoker, MauiYandexAds")]
            get;
        }
    }
}

namespace Com.Yandex.Mobile.Ads.Instream.Newapi.Adbreak
{
    [Register("com/yandex/mobile/ads/instream/newapi/adbreak/AdBreakData", "", "Com.Yandex.Mobile.Ads.Instream.Newapi.Adbreak.IAdBreakDataInvoker")]
    public interface IAdBreakData : IJavaObject
    {
        InstreamAdBreakPosition AdBreakPosition
        {
            [Register("getAdBreakPosition", "()Lcom/yandex/mobile/ads/instream/InstreamAdBreakPosition;", "GetGetAdBreakPositionHandler:Com.Yandex.Mobile.Ads.Instream.Newapi.Adbreak.IAdBreakDataInvoker, MauiYandexAds")]
            get;
        }

        IAdBreakRequestData RequestData
        {
            [Register("getRequestData", "()Lcom/yandex/mobile/ads/instream/newapi/adbreak/AdBreakRequestData;", "GetGetRequestDataHandler:Com.Yandex.Mobile.Ads.Instream.Newapi.Adbreak.IAdBreakDataInvoker, MauiYandexAds")]
            get;
        }

        string Type
        {
            // Returns a java.lang.String, which is marshalled to a .NET string.
            [Register("getType", "()Ljava/lang/String;", "GetGetTypeHandler:Com.Yandex.Mobile.Ads.Instream.Newapi.Adbreak.IAdBreakDataInvoker, MauiYandexAds")]
            get;
        }
    }

    [Register("com/yandex/mobile/ads/instream/newapi/adbreak/AdBreakRequestData", "", "Com.Yandex.Mobile.Ads.Instream.Newapi.Adbreak.IAdBreakRequestDataInvoker")]
    public interface IAdBreakRequestData : IJavaObject
    {
        string ImpId
        {
            [Register("getImpId", "()Ljava/lang/String;", "GetGetImpIdHandler:Com.Yandex.Mobile.Ads.Instream.Newapi.Adbreak.IAdBreakRequestDataInvoker, MauiYandexAds")]
            get;
        }

        string PageId
        {
            [Register("getPageId", "()Ljava/lang/String;", "GetGetPageIdHandler:Com.Yandex.Mobile.Ads.Instream.Newapi.Adbreak.IAdBreakRequestDataInvoker, MauiYandexAds")]
            get;
        }
    }
}
