using System.Collections.Generic;
using System.Linq;

namespace MsmsImportExport {
	/// <summary>
	/// A peptide's unmodified sequence, the residues either side of it in the protein (a space at
	/// a terminus) and its modifications.
	/// </summary>
	internal class PeptideInformation {
		private readonly char residueBefore;
		private readonly string unmodifiedSequence;
		private readonly char residueAfter;
		private readonly IList<PeptideModification> modifications;

		public PeptideInformation(char residueBefore, string unmodifiedSequence, char residueAfter, IList<PeptideModification> modifications) {
			this.residueBefore = residueBefore;
			this.unmodifiedSequence = unmodifiedSequence;
			this.residueAfter = residueAfter;
			this.modifications = modifications;
		}

		public IEnumerable<KeyValuePair<string, object>> ToExportFormat() {
			return new Dictionary<string, object> {
				{ "residueBefore", residueBefore },
				{ "sequence", unmodifiedSequence },
				{ "residueAfter", residueAfter },
				{ "modifications", modifications.Select(m => m.ToExportFormat()).ToArray() }
			};
		}
	}
}
