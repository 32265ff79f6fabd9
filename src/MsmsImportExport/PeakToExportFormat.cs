/*
 * Names the keys of a peak record and derives a retention-time window from it. The window is the
 * mean plus or minus three standard deviations, or else the chromatogram's own start and end when
 * the standard deviation is zero.
 */
using System;
using System.Collections.Generic;

namespace MsmsImportExport {
	internal static class PeakToExportFormat {
		public const string PeakObject = "peak";
		public const string Id = "id";
		public const string Mz = "mz";
		public const string Z = "z";
		public const string ChromatogramStartReferenceRetentionTime = "minimumRetentionTime";
		public const string ChromatogramEndReferenceRetentionTime = "maximumRetentionTime";
		public const string NominalReferenceRetentionTime = "referenceRetentionTime";
		public const string MaximumNominalRetentionTimeAllRuns = "maximumRetentionTimeAllRuns";
		public const string MinimumNominalRetentionTimeAllRuns = "minimumRetentionTimeAllRuns";
		public const string NominalRetentionTimeMean = "retentionTimeMean";
		public const string NominalRetentionTimeStandardDeviation = "retentionTimeStd";

		public static TimeSpan ChooseMaximumRetentionTime(IDictionary<string, object> peak) {
			return RetentionTimeLimit(peak, ChromatogramEndReferenceRetentionTime, 3);
		}

		public static TimeSpan ChooseMinimumRetentionTime(IDictionary<string, object> peak) {
			return RetentionTimeLimit(peak, ChromatogramStartReferenceRetentionTime, -3);
		}

		/// <summary>
		/// A missing key throws InvalidOperationException through Get, and the mean is read only
		/// when the deviation is nonzero. Example: mean 10 min, deviation 0.5 min and
		/// standardDeviations 3 give 11.5 min; with −3 they give 8.5 min.
		/// </summary>
		private static TimeSpan RetentionTimeLimit(IDictionary<string, object> peak, string chromatogramLimit, int standardDeviations) {
			TimeSpan nominalRetentionTimeStandardDeviation = peak.Get<TimeSpan>(NominalRetentionTimeStandardDeviation);
			TimeSpan limit;
			// A zero spread would collapse the window to the mean alone, so the stored
			// chromatogram limit is used instead.
			if (nominalRetentionTimeStandardDeviation.Ticks == 0) {
				limit = peak.Get<TimeSpan>(chromatogramLimit);
			} else {
				TimeSpan nominalRetentionTimeMean = peak.Get<TimeSpan>(NominalRetentionTimeMean);
				limit = nominalRetentionTimeMean + TimeSpan.FromTicks(nominalRetentionTimeStandardDeviation.Ticks * standardDeviations);
			}
			return limit;
		}
	}
}
