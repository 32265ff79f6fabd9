/*
 * Loads the built plug-in assembly into a MEF container, as the host does. It checks that exactly
 * one export exists under each of the host's two contract names, that the import names the export
 * through matching metadata, and that both values are ExportedDelegate instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;
using Xunit;

namespace SequestSqtMsmsImportExport.Tests {
	public class CompositionTests {
		[Fact]
		public void TheHostFindsBothExportsAndTheImportNamesTheExport() {
			string folder = Path.GetDirectoryName(typeof(SequestSqtMsmsApi).Assembly.Location);
			using (DirectoryCatalog catalog = new DirectoryCatalog(folder, "SequestSqtMsmsImportExport.dll"))
			using (CompositionContainer container = new CompositionContainer(catalog)) {
				// Single throws unless exactly one export carries this contract name, so a
				// duplicate or missing export fails the test here.
				Lazy<object, IDictionary<string, object>> import = container.GetExports<object, IDictionary<string, object>>("Nonlinear.Rothbury.Lcms.ProteinIdImportMethod").Single();
				Lazy<object, IDictionary<string, object>> export = container.GetExports<object, IDictionary<string, object>>("Nonlinear.Rothbury.Lcms.MsmsExportMethod").Single();
				Assert.Equal("SequestSqtImport", import.Metadata["Identifier"]);
				Assert.Equal(import.Metadata["MsmsExportMethod"], export.Metadata["Identifier"]);
				Assert.IsType<ExportedDelegate>(import.Value);
				Assert.IsType<ExportedDelegate>(export.Value);
			}
		}
	}
}
