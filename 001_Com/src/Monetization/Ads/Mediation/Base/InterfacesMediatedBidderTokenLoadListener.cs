/*
 * Declares delegate shapes for JNI callbacks and binds a Java listener interface whose two methods
 * report a bidder token: one passes a failure reason string, the other passes the token and a
 * banner size. Each interface method's Register entry gives the Java method name, its JNI
 * signature and a handler connector string.
 */
using System;
using System.Runtime.CompilerServices;

using Android.Runtime;

internal delegate void _JniMarshal_PPLLL_V (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, IntPtr p2);
internal delegate void _JniMarshal_PPLL_V (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1);
/// <summary>
/// PPL_L takes one reference and returns a reference as IntPtr.
/// </summary>
internal delegate IntPtr _JniMarshal_PPL_L (IntPtr jnienv, IntPtr klass, IntPtr p0);
internal delegate void _JniMarshal_PPL_V (IntPtr jnienv, IntPtr klass, IntPtr p0);
internal delegate bool _JniMarshal_PPL_Z (IntPtr jnienv, IntPtr klass, IntPtr p0);
internal delegate float _JniMarshal_PP_F (IntPtr jnienv, IntPtr klass);
internal delegate int _JniMarshal_PP_I (IntPtr jnienv, IntPtr klass);
/// <summary>
/// J is the JNI code for a 64-bit Java long, so the return type is long.
/// </summary>
internal delegate long _JniMarshal_PP_J (IntPtr jnienv, IntPtr klass);
internal delegate IntPtr _JniMarshal_PP_L (IntPtr jnienv, IntPtr klass);
internal delegate void _JniMarshal_PP_V (IntPtr jnienv, IntPtr klass);
internal delegate bool _JniMarshal_PP_Z (IntPtr jnienv, IntPtr klass);

namespace Com.Monetization.Ads.Mediation.Base
{
	// Metadata.xml XPath interface reference: path="/package[@name='com.monetization.ads.mediation.base']/interface[@name='MediatedBidderTokenLoadListener']"
	[Register ("com/monetization/ads/mediation/base/MediatedBidderTokenLoadListener", "", "Com.Monetization.Ads.Mediation.Base.IMediatedBidderTokenLoadListenerInvoker")]
	public interface IMediatedBidderTokenLoadListener : IJavaObject
	{

		// Metadata.xml XPath method reference: path="/package[@name='com.monetization.ads.mediation.base']/interface[@name='MediatedBidderTokenLoadListener']/method[@name='onBidderTokenFailedToLoad' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("onBidderTokenFailedToLoad", "(Ljava/lang/String;)V", "GetOnBidderTokenFailedToLoad_Ljava_lang_String_Handler:Com.Monetization.Ads.Mediation.Base.IMediatedBidderTokenLoadListenerInvoker, MauiYandexAds")]
		void OnBidderTokenFailedToLoad (string failureReason);

		// Metadata.xml XPath method reference: path="/package[@name='com.monetization.ads.mediation.base']/interface[@name='MediatedBidderTokenLoadListener']/method[@name='onBidderTokenLoaded' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.monetization.ads.mediation.banner.MediatedBannerSize']]"
		[Register ("onBidderTokenLoaded", "(Ljava/lang/String;Lcom/monetization/ads/mediation/banner/MediatedBannerSize;)V", "GetOnBidderTokenLoaded_Ljava_lang_String_Lcom_monetization_ads_mediation_banner_MediatedBannerSize_Handler:Com.Monetization.Ads.Mediation.Base.IMediatedBidderTokenLoadListenerInvoker, MauiYandexAds")]
		void OnBidderTokenLoaded (string bidderToken, Com.Monetization.Ads.Mediation.Banner.MediatedBannerSize bannerSize);
	}
}
