/*
 * Feeds SQT text to SqtReader from memory and compares each hit's export dictionary with expected
 * ones. It also checks that a cancelled import returns nothing and that each malformed input
 * raises its exact message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace SequestSqtMsmsImportExport.Tests {
	public class SqtImportTests {
		/// <summary>
		/// Scans 100 to 100 at charge 2; with the name sample.sqt this yields the title
		/// sample.100.100.2.
		/// </summary>
		private const string Spectrum = "S\t100\t100\t2\t1\tnode\t1000.5\t500.0\t0.1\t1234\n";

		private static List<IDictionary<string, object>> Import(string sqt) {
			using (SqtReader reader = new SqtReader("sample.sqt", new MemoryStream(Encoding.ASCII.GetBytes(sqt)))) {
				return reader.ReadHits().Select(h => h.ToExportFormat()).ToList();
			}
		}

		/// <summary>
		/// proteinScore is fixed at -1, the value for a file that gives no protein score.
		/// </summary>
		private static Dictionary<string, object> Hit(string title, double score, string accession, string description, char before, string sequence, char after, params IDictionary<string, object>[] modifications) {
			return new Dictionary<string, object> {
				{ "title", title }, { "score", score },
				{ "proteinAccession", accession }, { "proteinDescription", description }, { "proteinScore", -1d },
				{ "residueBefore", before }, { "sequence", sequence }, { "residueAfter", after }, { "modifications", modifications }
			};
		}

		[Fact]
		public void EachLocusLineBecomesOneHit() {
			// Two L lines under one M give two hits sharing peptide and score. M* maps through
			// DiffMod to "M +16.0" at index 3 of PEPMTIDE, a missing description becomes "", and
			// '-' flanks become spaces.
			List<IDictionary<string, object>> hits = Import(
				"H\tSQTGenerator\tSEQUEST\nH\tDiffMod\tM*=+16.0\n\n" + Spectrum +
				"M\t1\t1\t1000.4\t0.0\t2.5\t3.1\t10\t20\tK.PEPM*TIDE.R\tU\nL\tPROT1\tFirst protein\nL\tPROT2\n" +
				"S\t101\t101\t3\t1\tnode\t1500.5\t600.0\t0.1\t1234\nM\t1\t1\t1500.4\t0.0\t1.75\t3.1\t10\t20\t-.ACDK.-\tU\nL\tPROT3\tThird\n");

			Dictionary<string, object> oxidation = new Dictionary<string, object> { { "text", "M +16.0" }, { "position", 3 } };
			Assert.Equal(new[] {
				Hit("sample.100.100.2", 2.5, "PROT1", "First protein", 'K', "PEPMTIDE", 'R', oxidation),
				Hit("sample.100.100.2", 2.5, "PROT2", "", 'K', "PEPMTIDE", 'R', oxidation),
				Hit("sample.101.101.3", 1.75, "PROT3", "Third", ' ', "ACDK", ' ')
			}, hits);
		}

		[Fact]
		public void CancelingTheOpenFileDialogGivesNoHits() {
			using (Timer timer = new Timer { Interval = 200 }) {
				// Each 200 ms tick closes every open form, standing in for a user who cancels, so
				// the call returns.
				timer.Tick += (sender, e) => { foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Close(); };
				timer.Start();
				Assert.Empty(SequestSqtMsmsApi.ImportExtensibilityFormatHits());
			}
		}

		/// <summary>
		/// Each input fails at its first fault with exactly this message.
		/// </summary>
		[Theory]
		[InlineData("M\t1\t1\t1000.4\t0.0\t2.5\t3.1\t10\t20\tK.PEPTIDE.R\n", "An M line was found before any S line.")]
		[InlineData(Spectrum + "L\tPROT1\n", "An L line was found before any M line.")]
		[InlineData("X\tunknown\n", "Unrecognized line type: X")]
		[InlineData("S\tabc\t100\t2\t1\tnode\t1000.5\t500.0\t0.1\t1234\n", "Could not parse 'abc' as a number.")]
		[InlineData("S\t100\t100\t2\n", "Not enough entries in line: S\t100\t100\t2")]
		[InlineData(Spectrum + "M\t1\t1\t1000.4\t0.0\t2.5\t3.1\t10\t20\tK.PEP1DE.R\n", "Unrecognized symbol in sequence: PEP1DE")]
		public void AMalformedFileFailsWithTheResourceMessage(string sqt, string message) {
			Assert.Equal(message, Assert.Throws<InvalidOperationException>(() => Import(sqt)).Message);
		}
	}
}
