using System;
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Common;
using Com.Yandex.Mobile.Ads.Nativeads;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream.Player.Content
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.instream.player.content']/interface[@name='VideoPlayer']"
	[Register ("com/yandex/mobile/ads/instream/player/content/VideoPlayer", "", "Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerInvoker")]
	public partial interface IVideoPlayer : IJavaObject, IDisposable, IJavaPeerable
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream.player.content']/interface[@name='VideoPlayer']/method[@name='getVideoDuration' and count(parameter)=0]"
		[Register ("getVideoDuration", "()J", "GetGetVideoDurationHandler:Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerInvoker, MauiYandexAds")]
		long VideoDuration { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream.player.content']/interface[@name='VideoPlayer']/method[@name='getVideoPosition' and count(parameter)=0]"
		[Register ("getVideoPosition", "()J", "GetGetVideoPositionHandler:Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerInvoker, MauiYandexAds")]
		long VideoPosition { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream.player.content']/interface[@name='VideoPlayer']/method[@name='getVolume' and count(parameter)=0]"
		[Register ("getVolume", "()F", "GetGetVolumeHandler:Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerInvoker, MauiYandexAds")]
		float Volume { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream.player.content']/interface[@name='VideoPlayer']/method[@name='pauseVideo' and count(parameter)=0]"
		[Register ("pauseVideo", "()V", "GetPauseVideoHandler:Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerInvoker, MauiYandexAds")]
		void PauseVideo ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream.player.content']/interface[@name='VideoPlayer']/method[@name='prepareVideo' and count(parameter)=0]"
		[Register ("prepareVideo", "()V", "GetPrepareVideoHandler:Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerInvoker, MauiYandexAds")]
		void PrepareVideo ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream.player.content']/interface[@name='VideoPlayer']/method[@name='resumeVideo' and count(parameter)=0]"
		[Register ("resumeVideo", "()V", "GetResumeVideoHandler:Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerInvoker, MauiYandexAds")]
		void ResumeVideo ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream.player.content']/interface[@name='VideoPlayer']/method[@name='setVideoPlayerListener' and count(parameter)=1 and parameter[1][@type='VideoPlayerListener']]"
		[Register ("setVideoPlayerListener", "(Lcom/yandex/mobile/ads/instream/player/content/VideoPlayerListener;)V", "GetSetVideoPlayerListener_Lcom_yandex_mobile_ads_instream_player_content_VideoPlayerListener_Handler:Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerInvoker, MauiYandexAds")]
		void SetVideoPlayerListener (global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener? listener);
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.instream.player.content']/interface[@name='VideoPlayerListener']"
	[Register ("com/yandex/mobile/ads/instream/player/content/VideoPlayerListener", "", "Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListenerInvoker")]
	public partial interface IVideoPlayerListener : IJavaObject, IDisposable, IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream.player.content']/interface[@name='VideoPlayerListener']/method[@name='onVideoCompleted' and count(parameter)=0]"
		[Register ("onVideoCompleted", "()V", "GetOnVideoCompletedHandler:Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListenerInvoker, MauiYandexAds")]
		void OnVideoCompleted ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream.player.content']/interface[@name='VideoPlayerListener']/method[@name='onVideoError' and count(parameter)=0]"
		[Register ("onVideoError", "()V", "GetOnVideoErrorHandler:Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListenerInvoker, MauiYandexAds")]
		void OnVideoError ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream.player.content']/interface[@name='VideoPlayerListener']/method[@name='onVideoPaused' and count(parameter)=0]"
		[Register ("onVideoPaused", "()V", "GetOnVideoPausedHandler:Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListenerInvoker, MauiYandexAds")]
		void OnVideoPaused ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream.player.content']/interface[@name='VideoPlayerListener']/method[@name='onVideoPrepared' and count(parameter)=0]"
		[Register ("onVideoPrepared", "()V", "GetOnVideoPreparedHandler:Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListenerInvoker, MauiYandexAds")]
		void OnVideoPrepared ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream.player.content']/interface[@name='VideoPlayerListener']/method[@name='onVideoResumed' and count(parameter)=0]"
		[Register ("onVideoResumed", "()V", "GetOnVideoResumedHandler:Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListenerInvoker, MauiYandexAds")]
		void OnVideoResumed ();
	}
}
