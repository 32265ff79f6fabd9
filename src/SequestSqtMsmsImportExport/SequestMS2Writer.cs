using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using MsmsImportExport;
using Nonlinear.Extensibility;

namespace SequestSqtMsmsImportExport {
	internal interface ISequestMs2LineWriter {

		void WriteLine(string line);

		void Close();

		void Flush();
	}

	internal class SequestMs2LineWriter : ISequestMs2LineWriter {
		private readonly TextWriter writer;

		internal SequestMs2LineWriter(TextWriter writer) {
			this.writer = writer;
		}

		public void WriteLine(string line) {
			writer.WriteLine(line);
		}

		public void Close() {
			writer.Close();
		}

		public void Flush() {
			writer.Flush();
		}
	}

	/// <summary>
	/// Placeholder stored for a run whose output could not be created, so later scans of that run
	/// are dropped instead of retrying creation.
	/// </summary>
	internal class FailedFileMs2LineWriter : ISequestMs2LineWriter {
		public void WriteLine(string line) { }

		public void Close() { }

		public void Flush() { }
	}

	public sealed class SequestMS2Writer : IExtensibilityDataWriter {
		private readonly Dictionary<string, ISequestMs2LineWriter> writers;
		private readonly IExportStreamCreator streamCreator;

		public SequestMS2Writer(IExportStreamCreator streamCreator) {
			this.streamCreator = streamCreator;
			// OrdinalIgnoreCase lets run names that differ only in case, such as "Run1" and
			// "RUN1", share one writer.
			writers = new Dictionary<string, ISequestMs2LineWriter>(StringComparer.OrdinalIgnoreCase);
		}

		public void Write(IDictionary<string, object> msmsTrace) {
			string runName = msmsTrace.Get<string>("runName");
			ISequestMs2LineWriter writer = Writer(runName);
			int scanNumber = msmsTrace.Get<int>("scanNumber");
			double mz = msmsTrace.Get<double>("mz");
			int z = msmsTrace.Get<int>("z");
			TimeSpan sampleRetentionTime = msmsTrace.Get<TimeSpan>("sampleRetentionTime");
			MassCharge precursorIonMZRatio = new MassCharge(mz, z);
			// The scan number fills both scan fields. The custom format ".##" rounds to two
			// decimals with no forced leading zero: 512.3456 prints as "512.35".
			writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "S\t{0}\t{0}\t{1:.##}", scanNumber, mz));
			writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "I\tRTime\t{0:.##}", sampleRetentionTime.TotalMinutes));
			// The Z line holds the charge and the singly protonated mass; for example, m/z 500.5
			// at z 2 prints "Z\t2\t999.99".
			writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "Z\t{0}\t{1:.##}", z, precursorIonMZRatio.SinglyProtonatedMZ().MZ));
			double[] massesArray = msmsTrace.Get<double[]>("masses");
			double[] intensitiesArray = msmsTrace.Get<double[]>("intensities");
			// The two arrays are walked in step, and the loop stops at the end of the shorter one,
			// so unmatched masses or intensities are not written.
			var masses = massesArray.GetEnumerator();
			var intensities = intensitiesArray.GetEnumerator();
			while (masses.MoveNext() && intensities.MoveNext()) {
				writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:.#} {1:.#}", masses.Current, intensities.Current));
			}
		}

		private ISequestMs2LineWriter Writer(string run) {
			ISequestMs2LineWriter result;
			if (!writers.TryGetValue(run, out result)) {
				try {
					result = InitializeWriter(run);
					writers.Add(run, result);
				} catch (MS2FileCreationException ex) {
					writers.Add(run, new FailedFileMs2LineWriter());
					throw new InvalidOperationException(ex.Message, ex);
				}
			}
			return result;
		}

		private ISequestMs2LineWriter InitializeWriter(string run) {
			// Closing this writer closes the StreamWriter and with it the stream from
			// streamCreator.
			ISequestMs2LineWriter writer = new SequestMs2LineWriter(new StreamWriter(streamCreator.CreateExportStream(run)));
			writer.WriteLine("H\tCreationDate\tunknown");
			writer.WriteLine("H\tExtractor\tProgenesis LC-MS MS2 exporter");
			writer.WriteLine("H\tExtractorVersion\t1");
			writer.WriteLine("H\tExtractorOptions");
			return writer;
		}

		/// <summary>
		/// Placeholders close as no-ops. After Clear, a later Write for a run would open a new
		/// output and write the header again.
		/// </summary>
		public void Dispose() {
			foreach (ISequestMs2LineWriter writer in writers.Values) {
				writer.Close();
			}
			writers.Clear();
		}

		public void Flush() {
			foreach (ISequestMs2LineWriter writer in writers.Values) {
				writer.Flush();
			}
		}
	}
}
