using System.Collections.Generic;

namespace MsmsImportExport {
	/// <summary>
	/// A modification as the search header gives it, such as "M +16.0", and the index of the
	/// modified residue in the unmodified sequence.
	/// </summary>
	internal class PeptideModification {
		private readonly string text;
		private readonly int position;

		public PeptideModification(string text, int position) {
			this.text = text;
			this.position = position;
		}

		public IDictionary<string, object> ToExportFormat() {
			return new Dictionary<string, object> {
				{ "text", text },
				{ "position", position }
			};
		}
	}
}
