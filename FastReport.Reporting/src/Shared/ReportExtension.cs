/*
 * Exports a prepared report to a PDF file, setting title and subject metadata, compression,
 * printing permission and font embedding.
 */
using System.IO;
using FastReport.Export.Pdf;

namespace FastReport.Reporting.Shared
{
    public static class ReportExtension
    {
        public static void ExportToPDF(this FastReport.Report This, System.IO.FileInfo file, string title, string description)
        {
            using (FastReport.Export.Pdf.PDFExport Exp = new FastReport.Export.Pdf.PDFExport())
            {
                Exp.ShowProgress = false;
                Exp.Subject = description;
                Exp.Title = title;
                Exp.Compressed = true;
                Exp.AllowPrint = true;
                Exp.EmbeddingFonts = true;
                // The file is written to its full path, and the exporter is disposed when the
                // using block ends.
                This.Export(Exp, file.FullName);
            }
        }

    }
}
