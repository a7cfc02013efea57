/*
 * Carries the MediatedPrefetchAdapterData passed to OnPrefetched to its handlers. The constructor
 * sets it, and it is only read afterwards.
 */
using System;
using Android.Runtime;

using Com.Monetization.Ads.Mediation.Base.Prefetch.Model;

namespace Com.Monetization.Ads.Mediation.Base.Prefetch
{
	public class PrefetchedEventArgs : global::System.EventArgs
	{
		Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchAdapterData mediatedPrefetchAdapterData;

		public PrefetchedEventArgs (Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchAdapterData mediatedPrefetchAdapterData)
		{
			this.mediatedPrefetchAdapterData = mediatedPrefetchAdapterData;
		}

		public Com.Monetization.Ads.Mediation.Base.Prefetch.Model.MediatedPrefetchAdapterData MediatedPrefetchAdapterData {
			get {
				return this.mediatedPrefetchAdapterData;
			}
		}
	}
}
