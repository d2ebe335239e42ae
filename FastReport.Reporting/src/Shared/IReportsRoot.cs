using System;
using FastReport.Data;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace FastReport.Reporting.Shared {
	/// <summary>
	/// Internal, so code outside this assembly cannot see or implement it.
	/// </summary>
	internal interface IReportsRootSink {
		IReportsRoot Root { get; }
	}

	public interface IReportsRoot {
        Uri GetReportURI(string relativUri);
		Uri GetQueryURI(string dalFileName, ParameterCollection parameter);
	}
}
