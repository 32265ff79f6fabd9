/*
 * Parses SEQUEST .sqt text into peptide search hits. Each line is split on tabs with empty fields
 * dropped. The H header lines are read first to build a table from modification symbols to text
 * taken from DiffMod entries. After that, each S line sets the spectrum title, each M line sets
 * the current peptide and score, and each L line yields one hit that combines them. The parse is
 * lazy and keeps its position in fields, so after one full pass a second enumeration yields
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using MsmsImportExport;
using SequestSqtMsmsImportExport.Properties;

namespace SequestSqtMsmsImportExport {
	public sealed class SqtReader : IDisposable {
		private readonly StreamReader reader;
		/// <summary>
		/// Fields of the line being examined, or null once the stream is exhausted.
		/// </summary>
		private string[] currentLine;
		private readonly string rawFileName;
		/// <summary>
		/// These are the symbols looked for in DiffMod header entries; sequences are stripped only
		/// of the symbols that the header actually declared.
		/// </summary>
		private static readonly char[] modificationIndicators = new char[] { '*', '@', '#', '^', '~', '$', '[', ']' };

		public SqtReader(string fileName, Stream stream) {
			reader = new StreamReader(stream);
			// The file name without its extension becomes the first part of every spectrum title.
			rawFileName = Path.GetFileNameWithoutExtension(fileName);
		}

		/// <summary>
		/// Several M lines may follow one S line, and several L lines may follow one M line; each L
		/// line yields a hit with the most recent peptide and score. An S line clears the peptide,
		/// so an L line straight after an S line throws.
		/// </summary>
		public IEnumerable<PeptideSearchHit> ReadHits() {
			string peptideSpectrumMatchHitText = null;
			double correlation = double.NaN;
			PeptideInformation peptide = null;
			IDictionary<char, string> variableModifications = ReadVariableModificationsFromHeader();
			// The header pass leaves the first non-H line here, or null for a file with nothing
			// else. An H line found after the body has started falls to the default case and
			// throws.
			while (currentLine != null) {
				switch (currentLine[0]) {
					case "S":
						peptide = null;
						peptideSpectrumMatchHitText = ParseSpectrumLine(currentLine, rawFileName);
						break;
					case "M":
						if (peptideSpectrumMatchHitText == null) {
							throw new InvalidOperationException(Resources.MatchLineEncounteredBeforeSpectrumLine);
						}
						ValidateEntryCount(currentLine, 10);
						peptide = ParsePeptide(currentLine, variableModifications);
						correlation = ParseCorrelationScore(currentLine);
						break;
					case "L":
						if (peptide == null) {
							throw new InvalidOperationException(Resources.LocusLineEncounteredBeforeMatchLine);
						}
						ProteinInformation protein = ParseLocusLine(currentLine);
						yield return new TitledPeptideSearchHit(protein, peptide, peptideSpectrumMatchHitText, correlation);
						break;
					default:
						throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Resources.UnrecognizedLineType, currentLine[0]));
				}
				ReadNextLine();
			}
		}

		/// <summary>
		/// Requires ten fields but uses the first three after the tag. Example: file "run01.sqt"
		/// with fields 1234, 1234 and 2 gives "run01.1234.1234.2".
		/// </summary>
		private static string ParseSpectrumLine(string[] currentLine, string rawFileName) {
			ValidateEntryCount(currentLine, 10);
			int firstScan = ParseInteger(currentLine[1]);
			int secondScan = ParseInteger(currentLine[2]);
			int chargeState = ParseInteger(currentLine[3]);
			return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}", rawFileName, firstScan, secondScan, chargeState);
		}

		private static int ParseInteger(string text) {
			return SafeParse(text, int.Parse);
		}

		/// <summary>
		/// Field positions count only non-empty fields, so consecutive tabs shift which value lands
		/// at index 5.
		/// </summary>
		private static double ParseCorrelationScore(string[] entries) {
			return SafeParse(entries[5], double.Parse);
		}

		/// <summary>
		/// Invariant culture makes "0.5" parse the same under any locale. Format and overflow
		/// failures become InvalidOperationException that names the offending text.
		/// </summary>
		private static T SafeParse<T>(string text, Func<string, IFormatProvider, T> parse) {
			try {
				return parse(text, CultureInfo.InvariantCulture);
			} catch (FormatException ex) {
				throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Resources.CouldNotParse, text), ex);
			} catch (OverflowException ex) {
				throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Resources.CouldNotParse, text), ex);
			}
		}

		private static void ValidateEntryCount(string[] currentLine, int expected) {
			if (currentLine.Length < expected) {
				string fullLine = string.Join("\t", currentLine);
				throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Resources.NotEnoughEntriesInLine, fullLine));
			}
		}

		/// <summary>
		/// Only one field after the tag is required. The next field is optional and defaults to
		/// empty, and the third argument is fixed at −1.
		/// </summary>
		private static ProteinInformation ParseLocusLine(string[] entries) {
			ValidateEntryCount(entries, 2);
			return new ProteinInformation(
				entries[1],
				entries.Length > 2 ?
					entries[2] : string.Empty,
				-1d
			);
		}

		/// <summary>
		/// For each DiffMod entry, every space-separated piece holding a declared symbol stores its
		/// text with that symbol, '=', '(' and ')' removed and the result trimmed: "(M*)=15.995"
		/// becomes "M 15.995" under '*'. Only the first symbol in a piece is used, and a symbol
		/// repeated across entries makes Add throw ArgumentException. An empty file returns an
		/// empty table with currentLine null.
		/// </summary>
		private IDictionary<char, string> ReadVariableModificationsFromHeader() {
			Dictionary<char, string> modifications = new Dictionary<char, string>();
			while (ReadNextLine() && currentLine[0] == "H") {
				if (currentLine.Length <= 1 || currentLine[1] != "DiffMod") {
					continue;
				}
				for (int i = 2; i < currentLine.Length; ++i) {
					string modificationEntry = currentLine[i];
					string[] substrings = modificationEntry.Split(' ');
					foreach (var substring in substrings) {
						int indicatorIndex = substring.IndexOfAny(modificationIndicators);
						if (indicatorIndex > -1) {
							char modificationIndicator = substring[indicatorIndex];
							string modificationMass = substring.Replace(modificationIndicator, ' ').Replace("=", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty);
							modificationMass = modificationMass.Trim();
							modifications.Add(modificationIndicator, modificationMass);
						}
					}
				}
			}
			return modifications;
		}

		private static PeptideInformation ParsePeptide(string[] entries, IDictionary<char, string> modificationTable) {
			return ParsePeptideInformation(entries[9], modificationTable);
		}

		/// <summary>
		/// Pairs the stripped sequence with the modification positions, which are indexes into that
		/// stripped sequence.
		/// </summary>
		private struct ParsedModifications {
			public readonly string UnmodifiedSequence;
			public readonly List<PeptideModification> Modifications;

			public ParsedModifications(string unmodifiedSequence, List<PeptideModification> modifications) {
				Modifications = modifications;
				UnmodifiedSequence = unmodifiedSequence;
			}
		}

		/// <summary>
		/// Example: "K.PEP*TIDE.R" with '*' declared gives 'K' before, "PEPTIDE" as the sequence,
		/// 'R' after and one modification at position 2.
		/// </summary>
		private static PeptideInformation ParsePeptideInformation(string peptideLine, IDictionary<char, string> modificationTable) {
			string[] entries = peptideLine.Split('.');
			ValidateEntryCount(entries, 3);
			char unmodifiedCharacterBeforePeptideSequence = ParseAdjoiningAminoAcid(entries[0]);
			char charAfterPeptideSequence = ParseAdjoiningAminoAcid(entries[2]);
			ParsedModifications modifications = ParseModifications(entries[1], modificationTable);
			return new PeptideInformation(
				unmodifiedCharacterBeforePeptideSequence,
				modifications.UnmodifiedSequence,
				charAfterPeptideSequence,
				modifications.Modifications );
		}

		/// <summary>
		/// Each symbol is removed as it is found, so later positions refer to the shortened string;
		/// the position is the index of the residue just before the symbol, and a leading symbol
		/// gives −1. With no declared symbols, IndexOfAny finds nothing, and any symbol fails the
		/// A–Z check, as do lowercase letters.
		/// </summary>
		private static ParsedModifications ParseModifications(string sequence, IDictionary<char, string> modificationTable) {
			char[] modificationCharacters = new List<char>(modificationTable.Keys).ToArray();
			List<PeptideModification> modifications = new List<PeptideModification>();
			string unmodified = sequence;
			int offset = unmodified.IndexOfAny(modificationCharacters);
			while (offset > -1) {
				char modification = unmodified[offset];
				modifications.Add(new PeptideModification(modificationTable[modification],offset - 1));
				unmodified = unmodified.Remove(offset, 1);
				offset = unmodified.IndexOfAny(modificationCharacters);
			}
			if (unmodified.Any(c => c < 'A' || c > 'Z')) {
				throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Resources.UnrecognizedSymbolInSequence, sequence));
			}
			return new ParsedModifications(unmodified, modifications);
		}

		/// <summary>
		/// An empty field or "-" becomes a space; otherwise only the first character is kept.
		/// </summary>
		private static char ParseAdjoiningAminoAcid(string adjoiningAminoAcid) {
			char adjoiningResidue = ' ';
			if (adjoiningAminoAcid.Length > 0 && adjoiningAminoAcid != "-")
				adjoiningResidue = adjoiningAminoAcid[0];
			return adjoiningResidue;
		}

		/// <summary>
		/// Empty lines are skipped until text or the end of the stream is reached; a line holding
		/// only spaces is kept and later fails as an unrecognized line type.
		/// </summary>
		private bool ReadNextLine() {
			string line = string.Empty;
			while (string.IsNullOrEmpty(line) && line != null) {
				line = reader.ReadLine();
			}
			currentLine = line == null ? null : line.Split('\t').Where(s => s.Length > 0).ToArray();
			return currentLine != null;
		}

		/// <summary>
		/// StreamReader.Close also closes the stream that was passed to the constructor.
		/// </summary>
		public void Dispose() {
			if (reader == null) {
				return;
			}
			reader.Close();
		}

	}
}
