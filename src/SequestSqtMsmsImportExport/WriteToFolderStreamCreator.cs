/*
 * Creates one .ms2 file per run inside a fixed folder and returns its open stream for writing.
 * Failures while building the path or creating the file are rethrown as MS2FileCreationException,
 * whose message names the file and which keeps the original exception as its inner exception.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Security;

namespace SequestSqtMsmsImportExport
{
	public class WriteToFolderStreamCreator : IExportStreamCreator
	{
		private readonly DirectoryInfo folder;

		public WriteToFolderStreamCreator(DirectoryInfo folder)
		{
			this.folder = folder;
		}

		public Stream CreateExportStream(string run)
		{
			// A run named "A1" yields "A1.ms2" in the folder.
			var filename = run + ".ms2";
			try
			{
				var path = Path.Combine(folder.FullName, filename);
				// File.Create overwrites any existing file of that name, and the caller owns the
				// returned stream and must dispose it.
				return File.Create(path);
			}
			catch (IOException ex)
			{
				throw new MS2FileCreationException(Message(filename, ex), ex);
			}
			catch (ArgumentException ex)
			{
				throw new MS2FileCreationException(Message(filename, ex), ex);
			}
			catch (NotSupportedException ex)
			{
				throw new MS2FileCreationException(Message(filename, ex), ex);
			}
			catch (SecurityException ex)
			{
				throw new MS2FileCreationException(Message(filename, ex), ex);
			}
			catch (UnauthorizedAccessException ex)
			{
				throw new MS2FileCreationException(Message(filename,ex), ex);
			}
		}

		private static string Message(string filename, Exception ex)
		{
			return string.Format(CultureInfo.CurrentCulture, "Could not create {0}, {1}", filename, ex.Message);
		}
	}

	[Serializable]
	public class MS2FileCreationException : Exception
	{
		public MS2FileCreationException()
		{
		}

		public MS2FileCreationException(string message) : base(message)
		{
		}

		public MS2FileCreationException(string message, Exception inner) : base(message, inner)
		{
		}

		/// <summary>
		/// Lets the exception be rebuilt when it is deserialized, as the Serializable attribute
		/// requires.
		/// </summary>
		protected MS2FileCreationException(System.Runtime.Serialization.SerializationInfo info,
		                                   System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }
	}
}
