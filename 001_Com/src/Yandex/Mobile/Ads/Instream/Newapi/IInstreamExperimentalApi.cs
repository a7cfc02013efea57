/*
 * Exposes a Java interface to managed code: the Register attributes tie the interface and its
 * single method, AnnotationType, to their Java names and to the invoker type that marshals calls.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream.Newapi {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.instream.newapi']/interface[@name='InstreamExperimentalApi']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/instream/newapi/InstreamExperimentalApi", "", "Com.Yandex.Mobile.Ads.Instream.Newapi.IInstreamExperimentalApiInvoker")]
	public partial interface IInstreamExperimentalApi : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// Maps to annotationType() with signature ()Ljava/lang/Class; (no parameters, returns a
		/// java.lang.Class); the connector string names the handler method and the assembly the
		/// runtime looks in.
		/// </summary>
		[global::Android.Runtime.Register ("annotationType", "()Ljava/lang/Class;", "GetAnnotationTypeHandler:Com.Yandex.Mobile.Ads.Instream.Newapi.IInstreamExperimentalApiInvoker, MauiYandexAds")]
		global::Java.Lang.Class AnnotationType ();
	}
}
