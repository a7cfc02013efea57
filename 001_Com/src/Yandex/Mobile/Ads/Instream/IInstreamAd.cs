using System;
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Common;
using Com.Yandex.Mobile.Ads.Nativeads;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAd']"
	[Register ("com/yandex/mobile/ads/instream/InstreamAd", "", "Com.Yandex.Mobile.Ads.Instream.IInstreamAdInvoker")]
	public partial interface IInstreamAd : IJavaObject, IDisposable, IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAd']/method[@name='getAdBreaks' and count(parameter)=0]"
		[Register ("getAdBreaks", "()Ljava/util/List;", "GetGetAdBreaksHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdInvoker, MauiYandexAds")]
		global::System.Collections.Generic.IList<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreak>? AdBreaks { get; }
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreak']"
	[Register ("com/yandex/mobile/ads/instream/InstreamAdBreak", "", "Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakInvoker")]
	public partial interface IInstreamAdBreak : IJavaObject, IDisposable, IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreak']/method[@name='getAdBreakPosition' and count(parameter)=0]"
		[Register ("getAdBreakPosition", "()Lcom/yandex/mobile/ads/instream/InstreamAdBreakPosition;", "GetGetAdBreakPositionHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakInvoker, MauiYandexAds")]
		global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBreakPosition? AdBreakPosition { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreak']/method[@name='getType' and count(parameter)=0]"
		[Register ("getType", "()Ljava/lang/String;", "GetGetTypeHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakInvoker, MauiYandexAds")]
		string? Type { get; }
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreakEventListener']"
	[Register ("com/yandex/mobile/ads/instream/InstreamAdBreakEventListener", "", "Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListenerInvoker")]
	public partial interface IInstreamAdBreakEventListener : IJavaObject, IDisposable, IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreakEventListener']/method[@name='onInstreamAdBreakCompleted' and count(parameter)=0]"
		[Register ("onInstreamAdBreakCompleted", "()V", "GetOnInstreamAdBreakCompletedHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListenerInvoker, MauiYandexAds")]
		void OnInstreamAdBreakCompleted ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreakEventListener']/method[@name='onInstreamAdBreakError' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("onInstreamAdBreakError", "(Ljava/lang/String;)V", "GetOnInstreamAdBreakError_Ljava_lang_String_Handler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListenerInvoker, MauiYandexAds")]
		void OnInstreamAdBreakError (string? reason);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreakEventListener']/method[@name='onInstreamAdBreakPrepared' and count(parameter)=0]"
		[Register ("onInstreamAdBreakPrepared", "()V", "GetOnInstreamAdBreakPreparedHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListenerInvoker, MauiYandexAds")]
		void OnInstreamAdBreakPrepared ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreakEventListener']/method[@name='onInstreamAdBreakStarted' and count(parameter)=0]"
		[Register ("onInstreamAdBreakStarted", "()V", "GetOnInstreamAdBreakStartedHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListenerInvoker, MauiYandexAds")]
		void OnInstreamAdBreakStarted ();
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreakQueue']"
	[Register ("com/yandex/mobile/ads/instream/InstreamAdBreakQueue", "", "Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakQueueInvoker")]
	[global::Java.Interop.JavaTypeParameters (new global::System.String [] {"T"})]
	public partial interface IInstreamAdBreakQueue : IJavaObject, IDisposable, IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreakQueue']/method[@name='getCount' and count(parameter)=0]"
		[Register ("getCount", "()I", "GetGetCountHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakQueueInvoker, MauiYandexAds")]
		int Count { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdBreakQueue']/method[@name='poll' and count(parameter)=0]"
		[Register ("poll", "()Ljava/lang/Object;", "GetPollHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakQueueInvoker, MauiYandexAds")]
		global::Java.Lang.Object? Poll ();
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdListener']"
	[Register ("com/yandex/mobile/ads/instream/InstreamAdListener", "", "Com.Yandex.Mobile.Ads.Instream.IInstreamAdListenerInvoker")]
	public partial interface IInstreamAdListener : IJavaObject, IDisposable, IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdListener']/method[@name='onError' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("onError", "(Ljava/lang/String;)V", "GetOnError_Ljava_lang_String_Handler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdListenerInvoker, MauiYandexAds")]
		void OnError (string? reason);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdListener']/method[@name='onInstreamAdCompleted' and count(parameter)=0]"
		[Register ("onInstreamAdCompleted", "()V", "GetOnInstreamAdCompletedHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdListenerInvoker, MauiYandexAds")]
		void OnInstreamAdCompleted ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdListener']/method[@name='onInstreamAdPrepared' and count(parameter)=0]"
		[Register ("onInstreamAdPrepared", "()V", "GetOnInstreamAdPreparedHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdListenerInvoker, MauiYandexAds")]
		void OnInstreamAdPrepared ();
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdLoadListener']"
	[Register ("com/yandex/mobile/ads/instream/InstreamAdLoadListener", "", "Com.Yandex.Mobile.Ads.Instream.IInstreamAdLoadListenerInvoker")]
	public partial interface IInstreamAdLoadListener : IJavaObject, IDisposable, IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdLoadListener']/method[@name='onInstreamAdFailedToLoad' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("onInstreamAdFailedToLoad", "(Ljava/lang/String;)V", "GetOnInstreamAdFailedToLoad_Ljava_lang_String_Handler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdLoadListenerInvoker, MauiYandexAds")]
		void OnInstreamAdFailedToLoad (string? reason);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/interface[@name='InstreamAdLoadListener']/method[@name='onInstreamAdLoaded' and count(parameter)=1 and parameter[1][@type='InstreamAd']]"
		[Register ("onInstreamAdLoaded", "(Lcom/yandex/mobile/ads/instream/InstreamAd;)V", "GetOnInstreamAdLoaded_Lcom_yandex_mobile_ads_instream_InstreamAd_Handler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdLoadListenerInvoker, MauiYandexAds")]
		void OnInstreamAdLoaded (global::Com.Yandex.Mobile.Ads.Instream.IInstreamAd instreamAd);
	}
}
