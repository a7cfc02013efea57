/*
 * Binds a Java factory with two parameterless methods, mapping each to its Java method by name and
 * signature, with calls routed through the invoker type named in the attribute below.
 */
using System;
using Android.Runtime;
using Java.Interop;


namespace Com.Monetization.Ads.Mediation.Nativeads.Assets {
	[global::Android.Runtime.Register ("com/monetization/ads/mediation/nativeads/assets/MediatedAssetFactory", "", "Com.Monetization.Ads.Mediation.Nativeads.Assets.IMediatedAssetFactoryInvoker")]
	public partial interface IMediatedAssetFactory : IJavaObject {

		/// <summary>
		/// The JNI signature takes no arguments and returns a MediatedNativeAdImage;
		/// MakeDefaultSponsored instead returns java.lang.String, mapped to a C# string.
		/// </summary>
		[Register ("makeDefaultFeedback", "()Lcom/monetization/ads/mediation/nativeads/MediatedNativeAdImage;", "GetMakeDefaultFeedbackHandler:Com.Monetization.Ads.Mediation.Nativeads.Assets.IMediatedAssetFactoryInvoker, MauiYandexAds")]
		MediatedNativeAdImage MakeDefaultFeedback ();

		[Register ("makeDefaultSponsored", "()Ljava/lang/String;", "GetMakeDefaultSponsoredHandler:Com.Monetization.Ads.Mediation.Nativeads.Assets.IMediatedAssetFactoryInvoker, MauiYandexAds")]
		string MakeDefaultSponsored ();

	}
}
