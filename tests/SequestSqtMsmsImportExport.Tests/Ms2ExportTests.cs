/*
 * Drives SequestMS2Writer with spectrum dictionaries shaped like the host's and checks the .ms2
 * files it writes through WriteToFolderStreamCreator. One test covers file naming and the header,
 * S, I, Z and peak lines; the other covers a run whose file cannot be created.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace SequestSqtMsmsImportExport.Tests {
	public sealed class Ms2ExportTests : IDisposable {
		private static readonly string[] Header = { "H\tCreationDate\tunknown", "H\tExtractor\tProgenesis LC-MS MS2 exporter", "H\tExtractorVersion\t1", "H\tExtractorOptions" };

		/// <summary>
		/// xUnit builds a new instance for each test and disposes it afterwards, so every test gets
		/// its own empty random folder, deleted with its contents.
		/// </summary>
		private readonly DirectoryInfo folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));

		public void Dispose() {
			folder.Delete(true);
		}

		private static Dictionary<string, object> Spectrum(string run, int scan, double mz, int z, double minutes, double[] masses, double[] intensities) {
			return new Dictionary<string, object> {
				{ "runName", run }, { "scanNumber", scan }, { "mz", mz }, { "z", z },
				{ "sampleRetentionTime", TimeSpan.FromMinutes(minutes) }, { "masses", masses }, { "intensities", intensities }
			};
		}

		private string[] Lines(string file) {
			return File.ReadAllLines(Path.Combine(folder.FullName, file));
		}

		[Fact]
		public void EachRunGetsOneMs2File() {
			using (SequestMS2Writer writer = new SequestMS2Writer(new WriteToFolderStreamCreator(folder))) {
				writer.Write(Spectrum("RunA", 100, 500.5, 2, 10.25, new[] { 100.1, 200.2 }, new[] { 1000d, 2000d }));
				writer.Write(Spectrum("RunB", 5, 400.25, 3, 1.5, new[] { 150.55 }, new[] { 30d }));
				// Differs from RunA only in case yet is expected in RunA.ms2, so runs are grouped
				// without regard to case.
				writer.Write(Spectrum("runa", 101, 600.5, 2, 11, new[] { 300.3 }, new[] { 3000d }));
				writer.Flush();
			}

			Assert.Equal(new[] { "RunA.ms2", "RunB.ms2" }, folder.GetFiles().Select(f => f.Name).OrderBy(n => n, StringComparer.Ordinal));
			// Z values match m/z times charge less one proton per extra charge, to two decimals:
			// 500.5 × 2 − 1.0073 ≈ 999.99. Peak masses keep one decimal, so 150.55 is expected as
			// 150.6.
			Assert.Equal(Header.Concat(new[] {
				"S\t100\t100\t500.5", "I\tRTime\t10.25", "Z\t2\t999.99", "100.1 1000", "200.2 2000",
				"S\t101\t101\t600.5", "I\tRTime\t11", "Z\t2\t1199.99", "300.3 3000" }), Lines("RunA.ms2"));
			Assert.Equal(Header.Concat(new[] { "S\t5\t5\t400.25", "I\tRTime\t1.5", "Z\t3\t1198.74", "150.6 30" }), Lines("RunB.ms2"));
		}

		[Fact]
		public void AFileThatCannotBeCreatedIsReportedOnceAndItsRunDropped() {
			using (SequestMS2Writer writer = new SequestMS2Writer(new WriteToFolderStreamCreator(folder))) {
				// The slash points into a subfolder that does not exist, so creating the file
				// fails. A second write for that run must not throw, and the folder stays empty.
				InvalidOperationException ex = Assert.Throws<InvalidOperationException>(() => writer.Write(Spectrum("missing/run", 1, 500.5, 2, 1, new[] { 100d }, new[] { 10d })));
				Assert.StartsWith("Could not create missing/run.ms2, ", ex.Message);
				writer.Write(Spectrum("missing/run", 2, 500.5, 2, 1, new[] { 100d }, new[] { 10d }));
			}
			Assert.Empty(folder.GetFileSystemInfos());
		}
	}
}
