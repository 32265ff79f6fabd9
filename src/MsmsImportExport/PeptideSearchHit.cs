using System.Collections.Generic;

namespace MsmsImportExport {
	/// <summary>
	/// One peptide matched to one protein, with the search engine's score for the match.
	/// </summary>
	public class PeptideSearchHit {
		private readonly ProteinInformation protein;
		private readonly PeptideInformation peptide;
		private readonly double score;

		internal PeptideSearchHit(ProteinInformation protein, PeptideInformation peptide, double score) {
			this.protein = protein;
			this.peptide = peptide;
			this.score = score;
		}

		/// <summary>
		/// The dictionary the host receives: the hit's score, then the protein's and the peptide's
		/// values under keys of their own.
		/// </summary>
		public virtual IDictionary<string, object> ToExportFormat() {
			IDictionary<string, object> hit = new Dictionary<string, object> { { "score", score } };
			hit.AddRange(protein.ToExportFormat());
			hit.AddRange(peptide.ToExportFormat());
			return hit;
		}
	}
}
