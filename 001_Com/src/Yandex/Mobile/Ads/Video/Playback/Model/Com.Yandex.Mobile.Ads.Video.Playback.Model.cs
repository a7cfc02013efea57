using System;

namespace Com.Yandex.Mobile.Ads.Video.Playback.Model {

	/// <summary>
	/// <para>Contains ad pod information.</para>
	/// </summary>
	/// <java-name>
	/// com/yandex/mobile/ads/video/playback/model/AdPodInfo
	/// </java-name>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/video/playback/model/AdPodInfo", "", "Com.Yandex.Mobile.Ads.Video.Playback.Model.IAdPodInfoInvoker")]
	public partial interface IAdPodInfo : global::Android.Runtime.IJavaObject ,  IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// Read through getAdPosition with JNI signature "()I". Positions start at 0 and are
		/// counted against AdsCount, so with 3 ads in a pod the positions run 0, 1 and 2. Showing
		/// the position to a user as a 1-based number, such as "ad 2 of 3", means adding 1 to it.
		/// </summary>
		int AdPosition {
			/// <summary>
			/// <para>Index of the ad in the ad pod. Starts with 0.</para>
			/// </summary>
			/// <java-name>
			/// getAdPosition
			/// </java-name>
			[global::Android.Runtime.Register ("getAdPosition", "()I", "GetGetAdPositionHandler:Com.Yandex.Mobile.Ads.Video.Playback.Model.IAdPodInfoInvoker, MauiYandexAds")] get;
		}

		int AdsCount {
			/// <summary>
			/// <para>Amount of ads in the ad pod.</para>
			/// </summary>
			/// <java-name>
			/// getAdsCount
			/// </java-name>
			[global::Android.Runtime.Register ("getAdsCount", "()I", "GetGetAdsCountHandler:Com.Yandex.Mobile.Ads.Video.Playback.Model.IAdPodInfoInvoker, MauiYandexAds")] get;
		}
	}

	/// <summary>
	/// <para>Information about the ability to skip an ad.</para>
	/// </summary>
	/// <java-name>
	/// com/yandex/mobile/ads/video/playback/model/SkipInfo
	/// </java-name>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/video/playback/model/SkipInfo", "", "Com.Yandex.Mobile.Ads.Video.Playback.Model.ISkipInfoInvoker")]
	public partial interface ISkipInfo : global::Android.Runtime.IJavaObject ,  IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// Read through getSkipOffset with JNI signature "()J", so the value is a 64-bit long
		/// measured in milliseconds. A value of 0 means the ad cannot be skipped, so 0 must not be
		/// taken as "skippable right away". For example, 5000 means the ad becomes skippable after
		/// 5 seconds, which is TimeSpan.FromMilliseconds(5000).
		/// </summary>
		long SkipOffset {
			/// <summary>
			/// <para>Ad skip offset in milliseconds. Returns 0 for video ads that don't allow you to skip.</para>
			/// </summary>
			/// <java-name>
			/// getSkipOffset
			/// </java-name>
			[global::Android.Runtime.Register ("getSkipOffset", "()J", "GetGetSkipOffsetHandler:Com.Yandex.Mobile.Ads.Video.Playback.Model.ISkipInfoInvoker, MauiYandexAds")] get;
		}
	}

	/// <summary>
	/// <para>Contains extended data of the video ad</para>
	/// </summary>
	/// <java-name>
	/// com/yandex/mobile/ads/video/playback/model/VideoAdExtensions
	/// </java-name>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/video/playback/model/VideoAdExtensions", "", "Com.Yandex.Mobile.Ads.Video.Playback.Model.IVideoAdExtensionsInvoker")]
	public partial interface IVideoAdExtensions : global::Android.Runtime.IJavaObject ,  IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// <para>Gets the extension data of the video ad</para>
		/// </summary>
		/// <returns>
		/// <para>extension data from inline video ads, can be null</para>
		/// </returns>
		/// <java-name>
		/// get
		/// </java-name>
		[global::Android.Runtime.Register ("get", "(Ljava/lang/String;)Ljava/lang/String;", "GetGet_Ljava_lang_String_Handler:Com.Yandex.Mobile.Ads.Video.Playback.Model.IVideoAdExtensionsInvoker, MauiYandexAds")]
		string? Get (string? type);
	}
}
