using System;

namespace Com.Yandex.Mobile.Ads.Rewarded {

	/// <summary>
	/// <para>Represents a reward issued to the user while interacting with a rewarded ad. You specify the reward in the UI.</para>
	/// </summary>
	/// <java-name>
	/// com/yandex/mobile/ads/rewarded/Reward
	/// </java-name>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/rewarded/Reward", "", "Com.Yandex.Mobile.Ads.Rewarded.IRewardInvoker")]
	public partial interface IReward : global::Android.Runtime.IJavaObject ,  IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// Read through getAmount with JNI signature "()I", so the amount is a signed 32-bit int.
		/// Code that adds up rewards over many events should use a wider type if the total can go
		/// past Int32.MaxValue, which is 2147483647.
		/// </summary>
		int Amount {
			/// <summary>
			/// <para>Returns the amount of the reward.</para>
			/// </summary>
			/// <java-name>
			/// getAmount
			/// </java-name>
			[global::Android.Runtime.Register ("getAmount", "()I", "GetGetAmountHandler:Com.Yandex.Mobile.Ads.Rewarded.IRewardInvoker, MauiYandexAds")] get;
		}

		/// <summary>
		/// Read through getType, which returns a java.lang.String. The .NET property is declared as
		/// a non-nullable string, but that annotation does not stop the Java side from returning
		/// null. Callers that compare or switch on the type should allow for a null value.
		/// </summary>
		string Type {
			/// <summary>
			/// <para>Returns the type of the reward.</para>
			/// </summary>
			/// <java-name>
			/// getType
			/// </java-name>
			[global::Android.Runtime.Register ("getType", "()Ljava/lang/String;", "GetGetTypeHandler:Com.Yandex.Mobile.Ads.Rewarded.IRewardInvoker, MauiYandexAds")] get;
		}
	}

	/// <summary>
	/// <para>A rewarded ad which can be shown to the user. Contains a set of ads.</para>
	/// </summary>
	/// <java-name>
	/// com/yandex/mobile/ads/rewarded/RewardedAd
	/// </java-name>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/rewarded/RewardedAd", "", "Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdInvoker")]
	public partial interface IRewardedAd : global::Android.Runtime.IJavaObject ,  IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// Read through getAdAttributes, which returns a java.util.List that is exposed as an IList
		/// of IAdAttributes. The Java name in the Register attribute and the "()Ljava/util/List;"
		/// signature must stay exactly as they are, or the JNI lookup for the getter fails at
		/// runtime.
		/// </summary>
		global::System.Collections.Generic.IList<global::Com.Yandex.Mobile.Ads.Common.IAdAttributes> AdAttributes {
			/// <java-name>
			/// getAdAttributes
			/// </java-name>
			[global::Android.Runtime.Register ("getAdAttributes", "()Ljava/util/List;", "GetGetAdAttributesHandler:Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdInvoker, MauiYandexAds")] get;
		}

		/// <summary>
		/// Read through getInfo, whose signature returns com/yandex/mobile/ads/common/AdInfo.
		/// Unlike the other members here, it is typed as the AdInfo class and not as an interface,
		/// so changing the property's type here would mean changing how the binding marshals the
		/// returned Java object.
		/// </summary>
		global::Com.Yandex.Mobile.Ads.Common.AdInfo Info {
			/// <summary>
			/// <para>Returns information about the ad</para>
			/// </summary>
			/// <java-name>
			/// getInfo
			/// </java-name>
			[global::Android.Runtime.Register ("getInfo", "()Lcom/yandex/mobile/ads/common/AdInfo;", "GetGetInfoHandler:Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdInvoker, MauiYandexAds")] get;
		}

		/// <summary>
		/// <para>Sets an ad event listener.</para>
		/// </summary>
		/// <java-name>
		/// setAdEventListener
		/// </java-name>
		[global::Android.Runtime.Register ("setAdEventListener", "(Lcom/yandex/mobile/ads/rewarded/RewardedAdEventListener;)V", "GetSetAdEventListener_Lcom_yandex_mobile_ads_rewarded_RewardedAdEventListener_Handler:Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdInvoker, MauiYandexAds")]
		void SetAdEventListener (global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdEventListener rewardedAdEventListener);

		/// <summary>
		/// <para>Shows an ad.</para>
		/// <para>Call this method only if ad is loaded.</para>
		/// </summary>
		/// <java-name>
		/// show
		/// </java-name>
		[global::Android.Runtime.Register ("show", "(Landroid/app/Activity;)V", "GetShow_Landroid_app_Activity_Handler:Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdInvoker, MauiYandexAds")]
		void Show (global::Android.App.Activity activity);
	}

	/// <summary>
	/// <para>An ad's event listener, which allows you to receive callbacks at which you can provide desired reward to the user.</para>
	/// </summary>
	/// <java-name>
	/// com/yandex/mobile/ads/rewarded/RewardedAdEventListener
	/// </java-name>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/rewarded/RewardedAdEventListener", "", "Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdEventListenerInvoker")]
	public partial interface IRewardedAdEventListener : global::Android.Runtime.IJavaObject ,  IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// <para>Called when the user tapped the advertisement.</para>
		/// </summary>
		/// <java-name>
		/// onAdClicked
		/// </java-name>
		[global::Android.Runtime.Register ("onAdClicked", "()V", "GetOnAdClickedHandler:Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdEventListenerInvoker, MauiYandexAds")]
		void OnAdClicked ();

		/// <summary>
		/// <para>Called when an ad's content has been dismissed, i.e. the displayed ad was closed.</para>
		/// </summary>
		/// <java-name>
		/// onAdDismissed
		/// </java-name>
		[global::Android.Runtime.Register ("onAdDismissed", "()V", "GetOnAdDismissedHandler:Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdEventListenerInvoker, MauiYandexAds")]
		void OnAdDismissed ();

		/// <summary>
		/// <para>Called when an ad content failed to show.</para>
		/// </summary>
		/// <java-name>
		/// onAdFailedToShow
		/// </java-name>
		[global::Android.Runtime.Register ("onAdFailedToShow", "(Lcom/yandex/mobile/ads/common/AdError;)V", "GetOnAdFailedToShow_Lcom_yandex_mobile_ads_common_AdError_Handler:Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdEventListenerInvoker, MauiYandexAds")]
		void OnAdFailedToShow (global::Com.Yandex.Mobile.Ads.Common.IAdError adError);

		/// <summary>
		/// <para>Called when an impression is recorded for an ad.</para>
		/// </summary>
		/// <java-name>
		/// onAdImpression
		/// </java-name>
		[global::Android.Runtime.Register ("onAdImpression", "(Lcom/yandex/mobile/ads/common/ImpressionData;)V", "GetOnAdImpression_Lcom_yandex_mobile_ads_common_ImpressionData_Handler:Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdEventListenerInvoker, MauiYandexAds")]
		void OnAdImpression (global::Com.Yandex.Mobile.Ads.Common.IImpressionData impressionData);

		/// <summary>
		/// <para>Called when an ad content has started playing</para>
		/// </summary>
		/// <java-name>
		/// onAdShown
		/// </java-name>
		[global::Android.Runtime.Register ("onAdShown", "()V", "GetOnAdShownHandler:Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdEventListenerInvoker, MauiYandexAds")]
		void OnAdShown ();

		/// <summary>
		/// <para>Called when the user earned the reward.</para>
		/// </summary>
		/// <java-name>
		/// onRewarded
		/// </java-name>
		[global::Android.Runtime.Register ("onRewarded", "(Lcom/yandex/mobile/ads/rewarded/Reward;)V", "GetOnRewarded_Lcom_yandex_mobile_ads_rewarded_Reward_Handler:Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdEventListenerInvoker, MauiYandexAds")]
		void OnRewarded (global::Com.Yandex.Mobile.Ads.Rewarded.IReward reward);
	}

	/// <summary>
	/// <para>An ad's load listener, which receive callbacks according to the result of the request.</para>
	/// </summary>
	/// <java-name>
	/// com/yandex/mobile/ads/rewarded/RewardedAdLoadListener
	/// </java-name>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/rewarded/RewardedAdLoadListener", "", "Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdLoadListenerInvoker")]
	public partial interface IRewardedAdLoadListener : global::Android.Runtime.IJavaObject ,  IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// <para>Called in case of failed request to an ad.</para>
		/// </summary>
		/// <java-name>
		/// onAdFailedToLoad
		/// </java-name>
		[global::Android.Runtime.Register ("onAdFailedToLoad", "(Lcom/yandex/mobile/ads/common/AdRequestError;)V", "GetOnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_Handler:Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdLoadListenerInvoker, MauiYandexAds")]
		void OnAdFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError error);

		/// <summary>
		/// <para>Called in case of successful request to an ad.</para>
		/// </summary>
		/// <java-name>
		/// onAdLoaded
		/// </java-name>
		[global::Android.Runtime.Register ("onAdLoaded", "(Lcom/yandex/mobile/ads/rewarded/RewardedAd;)V", "GetOnAdLoaded_Lcom_yandex_mobile_ads_rewarded_RewardedAd_Handler:Com.Yandex.Mobile.Ads.Rewarded.IRewardedAdLoadListenerInvoker, MauiYandexAds")]
		void OnAdLoaded (global::Com.Yandex.Mobile.Ads.Rewarded.IRewardedAd rewarded);
	}
}
