using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Android.Runtime;

namespace Com.Monetization.Ads.Mediation.Base.Prefetch
{
	// Metadata.xml XPath interface reference: path="/package[@name='com.monetization.ads.mediation.base.prefetch']/interface[@name='MediatedAdapterPrefetcher']"
	[Register ("com/monetization/ads/mediation/base/prefetch/MediatedAdapterPrefetcher", "", "Com.Monetization.Ads.Mediation.Base.Prefetch.IMediatedAdapterPrefetcherInvoker")]
	public interface IMediatedAdapterPrefetcher : IJavaObject
	{

		// Metadata.xml XPath method reference: path="/package[@name='com.monetization.ads.mediation.base.prefetch']/interface[@name='MediatedAdapterPrefetcher']/method[@name='onInvalidate' and count(parameter)=0]"
		[Register ("onInvalidate", "()V", "GetOnInvalidateHandler:Com.Monetization.Ads.Mediation.Base.Prefetch.IMediatedAdapterPrefetcherInvoker, MauiYandexAds")]
		void OnInvalidate ();

		// Metadata.xml XPath method reference: path="/package[@name='com.monetization.ads.mediation.base.prefetch']/interface[@name='MediatedAdapterPrefetcher']/method[@name='prefetchAd' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.util.Map<java.lang.String, java.lang.String>'] and parameter[3][@type='com.monetization.ads.mediation.base.prefetch.MediatedAdapterPrefetchListener']]"
		[Register ("prefetchAd", "(Landroid/content/Context;Ljava/util/Map;Lcom/monetization/ads/mediation/base/prefetch/MediatedAdapterPrefetchListener;)V", "GetPrefetchAd_Landroid_content_Context_Ljava_util_Map_Lcom_monetization_ads_mediation_base_prefetch_MediatedAdapterPrefetchListener_Handler:Com.Monetization.Ads.Mediation.Base.Prefetch.IMediatedAdapterPrefetcherInvoker, MauiYandexAds")]
		void PrefetchAd (Android.Content.Context context, IDictionary<string, string> extras, Com.Monetization.Ads.Mediation.Base.Prefetch.IMediatedAdapterPrefetchListener listener);
	}
}
