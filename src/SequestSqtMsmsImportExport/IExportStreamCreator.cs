using System.IO;

namespace SequestSqtMsmsImportExport {
	/// <summary>
	/// Opens the stream that one run's .ms2 file is written to.
	/// </summary>
	public interface IExportStreamCreator {
		Stream CreateExportStream(string run);
	}
}
