/*
 * Resolves Java class names in three packages to managed types for the Android runtime's
 * TypeManager. RegisterPackages gives TypeManager two arrays matched by position: package prefixes
 * and one lookup callback per prefix. On its first call, each callback builds its package's table
 * of "JavaName:ManagedName" strings and keeps it in a static field. It then hands that table and
 * the requested name to Lookup, which gets the managed name from TypeManager.LookupTypeMapping and
 * loads it with Type.GetType.
 */
using System;
using System.Runtime;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;

namespace Java.Interop {
	internal class __TypeRegistrations {

		/// <summary>
		/// Each table stays null until its callback first runs and is reused after that. There is
		/// no lock, so two first calls at once may each build an array, but both arrays hold the
		/// same entries and give the same lookups.
		/// </summary>
		private static string[]? package_com_monetization_ads_mediation_base_initialize_mappings;
		private static string[]? package_com_monetization_ads_quality_base_result_mappings;
		private static string[]? package_com_monetization_ads_quality_base_state_mappings;

		public static void RegisterPackages ()
		{
			// Position ties a prefix to its callback: the second prefix is served by the second
			// callback. A new package needs an entry at the same index in both arrays.
			TypeManager.RegisterPackages (
				new string[] {
					"com/monetization/ads/mediation/base/initialize",
					"com/monetization/ads/quality/base/result",
					"com/monetization/ads/quality/base/state",
				},
				new Converter <string, Type> [] {
					lookup_com_monetization_ads_mediation_base_initialize_package,
					lookup_com_monetization_ads_quality_base_result_package,
					lookup_com_monetization_ads_quality_base_state_package,
				}
			);
		}

		/// <summary>
		/// The name passed to Type.GetType comes from a table at run time, which trimming analysis
		/// cannot follow. The warning is suppressed, so a mapped type that is trimmed away just
		/// fails to load.
		/// </summary>
		[UnconditionalSuppressMessage ("Trimming", "IL2057")]
		static Type? Lookup (string[] mappings, string javaType)
		{
			var idx = TypeManager.LookupTypeMapping (mappings, javaType);
			// A Java name with no entry yields null, which is passed on so the caller treats the
			// class as unmapped instead of failing.
			if (idx == null) {
				return null;
			}
			return Type.GetType (idx);
		}

		static Type? lookup_com_monetization_ads_mediation_base_initialize_package (string klass)
		{
			// klass is the full Java name with slashes and "$". For example,
			// ".../initialize/MediatedAdapterInitializationResult$Success" matches the second
			// entry and maps to the nested Success type of IMediatedAdapterInitializationResult.
			if (package_com_monetization_ads_mediation_base_initialize_mappings == null) {
				package_com_monetization_ads_mediation_base_initialize_mappings = new string[] {
					"com/monetization/ads/mediation/base/initialize/MediatedAdapterInitializationResult$Failure:Com.Monetization.Ads.Mediation.Base.Initialize.IMediatedAdapterInitializationResult/Failure",
					"com/monetization/ads/mediation/base/initialize/MediatedAdapterInitializationResult$Success:Com.Monetization.Ads.Mediation.Base.Initialize.IMediatedAdapterInitializationResult/Success",
				};
			}

			return Lookup (package_com_monetization_ads_mediation_base_initialize_mappings, klass);
		}

		static Type? lookup_com_monetization_ads_quality_base_result_package (string klass)
		{
			if (package_com_monetization_ads_quality_base_result_mappings == null) {
				// As in the other two tables, entries are listed in ordinal order of their Java
				// names.
				package_com_monetization_ads_quality_base_result_mappings = new string[] {
					"com/monetization/ads/quality/base/result/AdQualityVerificationResult$NotImplemented:Com.Monetization.Ads.Quality.Base.Result.IAdQualityVerificationResult/NotImplemented",
					"com/monetization/ads/quality/base/result/AdQualityVerificationResult$NotVerified:Com.Monetization.Ads.Quality.Base.Result.IAdQualityVerificationResult/NotVerified",
					"com/monetization/ads/quality/base/result/AdQualityVerificationResult$Verified:Com.Monetization.Ads.Quality.Base.Result.IAdQualityVerificationResult/Verified",
					"com/monetization/ads/quality/base/result/AdQualityVerificationResult$WaitingForVerification:Com.Monetization.Ads.Quality.Base.Result.IAdQualityVerificationResult/WaitingForVerification",
				};
			}

			return Lookup (package_com_monetization_ads_quality_base_result_mappings, klass);
		}

		static Type? lookup_com_monetization_ads_quality_base_state_package (string klass)
		{
			if (package_com_monetization_ads_quality_base_state_mappings == null) {
				package_com_monetization_ads_quality_base_state_mappings = new string[] {
					"com/monetization/ads/quality/base/state/AdQualityVerificationState$Blocked:Com.Monetization.Ads.Quality.Base.State.IAdQualityVerificationState/Blocked",
					"com/monetization/ads/quality/base/state/AdQualityVerificationState$Error:Com.Monetization.Ads.Quality.Base.State.IAdQualityVerificationState/Error",
					"com/monetization/ads/quality/base/state/AdQualityVerificationState$NotStarted:Com.Monetization.Ads.Quality.Base.State.IAdQualityVerificationState/NotStarted",
					"com/monetization/ads/quality/base/state/AdQualityVerificationState$ShouldBeBlockedOnDisplay:Com.Monetization.Ads.Quality.Base.State.IAdQualityVerificationState/ShouldBeBlockedOnDisplay",
					"com/monetization/ads/quality/base/state/AdQualityVerificationState$Verified:Com.Monetization.Ads.Quality.Base.State.IAdQualityVerificationState/Verified",
				};
			}

			return Lookup (package_com_monetization_ads_quality_base_state_mappings, klass);
		}
	}
}
