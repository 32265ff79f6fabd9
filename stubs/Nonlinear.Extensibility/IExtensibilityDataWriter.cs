// Stand-in for the host's API assembly, which can't be had here: only the members the host calls
// on a plug-in's data writer.
using System;
using System.Collections.Generic;

namespace Nonlinear.Extensibility {
	/// <summary>
	/// Takes one dictionary per item from the host; Flush and Dispose end the export.
	/// </summary>
	public interface IExtensibilityDataWriter : IDisposable {
		void Write(IDictionary<string, object> data);

		void Flush();
	}
}
