/*
 * Carries the Integer, which may be null, and the optional error message from OnPrefetchFailed to
 * its handlers; both are fixed at construction.
 */
using System;
using Android.Runtime;



namespace Com.Monetization.Ads.Mediation.Base.Prefetch
{
	public class PrefetchFailedEventArgs : global::System.EventArgs
	{
		global::Java.Lang.Integer? p0;
		string? errorMessage;

		public PrefetchFailedEventArgs (global::Java.Lang.Integer? p0, string? errorMessage)
		{
			this.p0 = p0;
			this.errorMessage = errorMessage;
		}

		public global::Java.Lang.Integer? P0 {
			get {
				return this.p0;
			}
		}

		public string? ErrorMessage {
			get {
				return this.errorMessage;
			}
		}
	}
}
