using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Android.Runtime;

namespace Com.Monetization.Ads.Mediation.Base
{
	// Metadata.xml XPath interface reference: path="/package[@name='com.monetization.ads.mediation.base']/interface[@name='MediatedBidderTokenLoader']"
	[Register ("com/monetization/ads/mediation/base/MediatedBidderTokenLoader", "", "Com.Monetization.Ads.Mediation.Base.IMediatedBidderTokenLoaderInvoker")]
	public interface IMediatedBidderTokenLoader : IJavaObject
	{

		// Metadata.xml XPath method reference: path="/package[@name='com.monetization.ads.mediation.base']/interface[@name='MediatedBidderTokenLoader']/method[@name='loadBidderToken' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.util.Map'] and parameter[3][@type='com.monetization.ads.mediation.base.MediatedBidderTokenLoadListener']]"
		[Register ("loadBidderToken", "(Landroid/content/Context;Ljava/util/Map;Lcom/monetization/ads/mediation/base/MediatedBidderTokenLoadListener;)V", "GetLoadBidderToken_Landroid_content_Context_Ljava_util_Map_Lcom_monetization_ads_mediation_base_MediatedBidderTokenLoadListener_Handler:Com.Monetization.Ads.Mediation.Base.IMediatedBidderTokenLoaderInvoker, MauiYandexAds")]
		void LoadBidderToken (Android.Content.Context context, IDictionary<string, string> extras, Com.Monetization.Ads.Mediation.Base.IMediatedBidderTokenLoadListener listener);
	}
}
