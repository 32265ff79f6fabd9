/*
 * Exports two plugin entry points. The import asks the user for .sqt files, reads every hit from
 * each file in turn and hands them to the host in export format. The exporter asks for a folder
 * and returns a SequestMS2Writer whose stream creator targets that folder. A cancelled folder
 * choice, and security, IO and access errors during import, surface as InvalidOperationException,
 * while a cancelled file choice yields no hits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MsmsImportExport;
using Nonlinear.Extensibility;
using SequestSqtMsmsImportExport.Properties;

namespace SequestSqtMsmsImportExport {
   public static class SequestSqtMsmsApi {

	  /// <summary>
	  /// The MsmsExportMethod value matches the Identifier given to CreateExporter below.
	  /// </summary>
	  [Export("Nonlinear.Rothbury.Lcms.ProteinIdImportMethod")]
	  [ExportMetadata("Identifier", "SequestSqtImport")]
		[ExportMetadata("Title", "SEQUEST (.sqt and .ms2)")]
		[ExportMetadata("MsmsExportMethod", "SequestMs2Export")]
		public static IEnumerable<IDictionary<string, object>> ImportExtensibilityFormatHits() {
			// ImportHits runs at once, showing the dialog and reading every file; only the
			// ToExportFormat conversion is deferred until the host enumerates.
			return ImportHits().Select(h => h.ToExportFormat());
		}

		[ExportMetadata("Identifier", "SequestMs2Export")]
		[Export("Nonlinear.Rothbury.Lcms.MsmsExportMethod")]
		public static IExtensibilityDataWriter CreateExporter() {
			// The dialog is disposed on return, and the writer keeps only the DirectoryInfo built
			// from the chosen path.
			using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog{ ShowNewFolderButton = true, Description = "Choose folder for .ms2 files.\r\nNOTE .ms2 files within the selected folder may be overwritten." }) {
				if (folderBrowserDialog.ShowDialog() != DialogResult.OK) {
					throw new InvalidOperationException("Export was canceled.");
				}
				DirectoryInfo folder = new DirectoryInfo(folderBrowserDialog.SelectedPath);
				return new SequestMS2Writer(new WriteToFolderStreamCreator(folder));
			}
		}

		public static IEnumerable<PeptideSearchHit> ImportHits() {
			using (OpenFileDialog openDialog = new OpenFileDialog { Filter = Resources.SqtFileFilter, Multiselect = true, SupportMultiDottedExtensions = true, Title = Resources.ImportSearchResults }) {
				// Cancel returns an empty list, so the host is handed no hits.
				if (openDialog.ShowDialog() != DialogResult.OK) {
					return Enumerable.Empty<PeptideSearchHit>();
				}
				try {
					List<PeptideSearchHit> peptideSearchHits = new List<PeptideSearchHit>();
					foreach (string sqtFileName in openDialog.FileNames) {
						FileInfo sqtFile = new FileInfo(sqtFileName);
						using (FileStream stream = sqtFile.Open(FileMode.Open, FileAccess.Read, FileShare.Read))
						using (SqtReader reader = new SqtReader(sqtFileName, stream)) {
							// AddRange enumerates ReadHits to the end while the stream is still
							// open; keeping the lazy sequence instead would read it after the
							// using blocks had closed the stream.
							peptideSearchHits.AddRange(reader.ReadHits());
						}
					}
					return peptideSearchHits;
				} catch (System.Security.SecurityException ex) {
					throw new InvalidOperationException(ex.Message, ex);
				} catch (IOException ex) {
					throw new InvalidOperationException(ex.Message, ex);
				} catch (UnauthorizedAccessException ex) {
					throw new InvalidOperationException(ex.Message, ex);
				}
			}
		}
	}
}
