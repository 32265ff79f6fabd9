using System.Collections.Generic;

namespace MsmsImportExport {
	/// <summary>
	/// A hit that also names its spectrum, such as "sample.100.100.2".
	/// </summary>
	internal class TitledPeptideSearchHit : PeptideSearchHit {
		private readonly string title;

		public TitledPeptideSearchHit(ProteinInformation protein, PeptideInformation peptide, string title, double score) : base(protein, peptide, score) {
			this.title = title;
		}

		public override IDictionary<string, object> ToExportFormat() {
			IDictionary<string, object> hit = base.ToExportFormat();
			hit.Add("title", title);
			return hit;
		}
	}
}
