using System;
using System.Runtime.CompilerServices;

using Android.Runtime;

namespace Com.Monetization.Ads.Mediation.Base.Prefetch
{
	// Metadata.xml XPath interface reference: path="/package[@name='com.monetization.ads.mediation.base.prefetch']/interface[@name='MediatedAdapterPrefetchListener']"
	[Register ("com/monetization/ads/mediation/base/prefetch/MediatedAdapterPrefetchListener", "", "Com.Monetization.Ads.Mediation.Base.Prefetch.IMediatedAdapterPrefetchListenerInvoker")]
	public interface IMediatedAdapterPrefetchListener : IJavaObject
	{

		// Metadata.xml XPath method reference: path="/package[@name='com.monetization.ads.mediation.base.prefetch']/interface[@name='MediatedAdapterPrefetchListener']/method[@name='onPrefetchFailed' and count(parameter)=2 and parameter[1][@type='java.lang.Integer'] and parameter[2][@type='java.lang.String']]"
		[Register ("onPrefetchFailed", "(Ljava/lang/Integer;Ljava/lang/String;)V", "GetOnPrefetchFailed_Ljava_lang_Integer_Ljava_lang_String_Handler:Com.Monetization.Ads.Mediation.Base.Prefetch.IMediatedAdapterPrefetchListenerInvoker, MauiYandexAds")]
		void OnPrefetchFailed (Java.Lang.Integer? p0, string errorMessage);

		// Metadata.xml XPath method reference: path="/package[@name='com.monetization.ads.mediation.base.prefetch']/interface[@name='MediatedAdapterPrefetchListener']/method[@name='onPrefetched' and count(parameter)=1 and parameter[1][@type='com.monetization.ads.mediation.base.prefetch.model.MediatedPrefetchAdapterData']]"
		[Register ("onPrefetched", "(Lcom/monetization/ads/mediation/base/prefetch/model/MediatedPrefetchAdapterData;)V", "GetOnPrefetched_Lcom_monetization_ads_mediation_base_prefetch_model_MediatedPrefetchAdapterData_Handler:Com.Monetization.Ads.Mediation.Base.Prefetch.IMediatedAdapterPrefetchListenerInvoker, MauiYandexAds")]
		void OnPrefetched (Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchAdapterData mediatedPrefetchAdapterData);
	}
}
