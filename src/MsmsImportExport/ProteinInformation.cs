using System.Collections.Generic;

namespace MsmsImportExport {
	/// <summary>
	/// The protein a hit maps to; a score of -1 stands for a file that gives none.
	/// </summary>
	internal class ProteinInformation {
		private readonly string accession;
		private readonly string description;
		private readonly double score;

		public ProteinInformation(string accession, string description, double score) {
			this.accession = accession;
			this.description = description;
			this.score = score;
		}

		public IEnumerable<KeyValuePair<string, object>> ToExportFormat() {
			return new Dictionary<string, object> {
				{ "proteinAccession", accession },
				{ "proteinDescription", description },
				{ "proteinScore", score }
			};
		}
	}
}
