/*
 * Managed attribute standing for the Java experimental-API annotation named in
 * AnnotationAttribute; it carries no data.
 */
using Android.Runtime;

namespace Com.Yandex.Mobile.Ads.Instream.Newapi {
	[global::Android.Runtime.AnnotationAttribute ("com.yandex.mobile.ads.instream.newapi.InstreamExperimentalApi")]
	public class InstreamExperimentalApiAttribute : global::System.Attribute {
		public InstreamExperimentalApiAttribute ()
		{
		}
	}
}
