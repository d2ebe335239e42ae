/*
 * Declares resolving report URIs from relative paths, and query URIs from a file name and
 * parameters.
 */
using System;

namespace FastReport.Reporting.Shared {
	internal interface IReportsRootSink {
		IReportsRoot Root { get; }
	}

	public interface IReportsRoot {
        Uri GetReportURI(string relativUri);
		Uri GetQueryURI(string dalFileName, ParameterCollection parameter);
	}
}
