// Stand-in for the LC-MS host program, which can't be had here: it loads the plug-in through MEF,
// calls its exports by contract name and prints what comes back, and does nothing else.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Globalization;
using System.IO;
using System.Linq;
using Nonlinear.Extensibility;

namespace Host {
	internal static class Program {
		private const string ImportContract = "Nonlinear.Rothbury.Lcms.ProteinIdImportMethod";
		private const string ExportContract = "Nonlinear.Rothbury.Lcms.MsmsExportMethod";

		[STAThread]
		private static int Main(string[] args) {
			try {
				using (DirectoryCatalog catalog = new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory, "SequestSqtMsmsImportExport.dll"))
				using (CompositionContainer container = new CompositionContainer(catalog)) {
					Lazy<object, IDictionary<string, object>> import = container.GetExports<object, IDictionary<string, object>>(ImportContract).Single();
					if (args.Length == 1 && args[0] == "import") {
						Import(import);
						return 0;
					}
					if (args.Length == 2 && args[0] == "export") {
						object exportMethod = import.Metadata["MsmsExportMethod"];
						Export(container.GetExports<object, IDictionary<string, object>>(ExportContract).Single(e => Equals(e.Metadata["Identifier"], exportMethod)), args[1]);
						return 0;
					}
				}
				Console.Error.WriteLine("usage: mono Host.exe import | export SPECTRA_FILE");
				return 2;
			} catch (Exception ex) {
				Console.Error.WriteLine(ex.Message);
				return 1;
			}
		}

		private static T Method<T>(Lazy<object, IDictionary<string, object>> export) {
			return (T) (object) ((ExportedDelegate) export.Value).CreateDelegate(typeof(T));
		}

		private static void Import(Lazy<object, IDictionary<string, object>> import) {
			Console.WriteLine(import.Metadata["Title"]);
			foreach (IDictionary<string, object> hit in Method<Func<IEnumerable<IDictionary<string, object>>>>(import)()) {
				Console.WriteLine(Format(hit));
			}
		}

		/// <summary>
		/// Each line of the spectra file is one spectrum: run name, scan number, m/z, charge,
		/// retention time in minutes, masses and intensities (both separated by spaces), split by tabs.
		/// </summary>
		private static void Export(Lazy<object, IDictionary<string, object>> export, string spectraFile) {
			int count = 0;
			using (IExtensibilityDataWriter writer = Method<Func<IExtensibilityDataWriter>>(export)()) {
				foreach (string line in File.ReadLines(spectraFile).Where(l => l.Length > 0)) {
					string[] fields = line.Split('\t');
					writer.Write(new Dictionary<string, object> {
						{ "runName", fields[0] },
						{ "scanNumber", int.Parse(fields[1], CultureInfo.InvariantCulture) },
						{ "mz", double.Parse(fields[2], CultureInfo.InvariantCulture) },
						{ "z", int.Parse(fields[3], CultureInfo.InvariantCulture) },
						{ "sampleRetentionTime", TimeSpan.FromMinutes(double.Parse(fields[4], CultureInfo.InvariantCulture)) },
						{ "masses", Numbers(fields[5]) },
						{ "intensities", Numbers(fields[6]) }
					});
					++count;
				}
				writer.Flush();
			}
			Console.WriteLine("Wrote {0} spectra.", count);
		}

		private static double[] Numbers(string field) {
			return field.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(n => double.Parse(n, CultureInfo.InvariantCulture)).ToArray();
		}

		private static string Format(object value) {
			IDictionary<string, object> dictionary = value as IDictionary<string, object>;
			if (dictionary != null) {
				return "{" + string.Join(", ", dictionary.Select(p => p.Key + "=" + Format(p.Value))) + "}";
			}
			if (value is IEnumerable && !(value is string)) {
				return "[" + string.Join(", ", ((IEnumerable) value).Cast<object>().Select(Format)) + "]";
			}
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}
}
