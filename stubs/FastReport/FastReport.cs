// Stand-in for the report engine (namespaces FastReport, FastReport.Data, FastReport.Utils,
// FastReport.Export, FastReport.Export.Pdf), which no package registry serves. It holds only the
// members this project calls: a Report keeps the data sources given to RegisterData, Prepare lays
// out the rows of the enabled ones as text lines, and PDFExport writes those lines into a small
// PDF whose document info holds the export's Title and Subject.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using FastReport.Data;
using FastReport.Export;

namespace FastReport
{
    public class Report : IDisposable
    {
        public Dictionary Dictionary { get; } = new Dictionary();

        /// <summary>The lines that Prepare laid out, in page order.</summary>
        public List<string> PreparedLines { get; } = new List<string>();

        /// <summary>Loads a report template; a template that is no XML document throws.</summary>
        public static Report FromString(string source)
        {
            XDocument.Parse(source);
            return new Report();
        }

        public void RegisterData(DataTable data, string name)
        {
            Dictionary.DataSources.Add(new DataSourceBase { Name = name, Table = data });
        }

        public DataSourceBase GetDataSource(string name)
        {
            return Dictionary.DataSources.FirstOrDefault(d => d.Name == name);
        }

        /// <summary>Lays out each enabled data source: its name, its column names, then a line a row.</summary>
        public void Prepare()
        {
            PreparedLines.Clear();
            foreach (DataSourceBase source in Dictionary.DataSources.Where(d => d.Enabled))
            {
                PreparedLines.Add(source.Name);
                PreparedLines.Add(string.Join(" | ", source.Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                foreach (DataRow row in source.Table.Rows)
                    PreparedLines.Add(string.Join(" | ", row.ItemArray));
                PreparedLines.Add(string.Empty);
            }
        }

        public void Export(ExportBase export, string fileName)
        {
            using (Stream stream = File.Create(fileName))
                export.Export(this, stream);
        }

        public void Dispose()
        {
        }
    }

    public class Dictionary
    {
        public DataSourceCollection DataSources { get; } = new DataSourceCollection();
    }
}

namespace FastReport.Data
{
    public class DataComponentBase
    {
        public string Name { get; set; }
        public bool Enabled { get; set; }
    }

    public class DataSourceBase : DataComponentBase
    {
        public DataTable Table { get; set; }
    }

    public class DataSourceCollection : List<DataSourceBase>
    {
    }

    public abstract class DataConnectionBase
    {
    }
}

namespace FastReport.Utils
{
    public static class RegisteredObjects
    {
        public static readonly List<Type> Connections = new List<Type>();

        public static void AddConnection(Type connectionType)
        {
            if (!Connections.Contains(connectionType))
                Connections.Add(connectionType);
        }
    }
}

namespace FastReport.Export
{
    public abstract class ExportBase : IDisposable
    {
        public bool ShowProgress { get; set; }

        public abstract void Export(Report report, Stream stream);

        public void Dispose()
        {
        }
    }
}

namespace FastReport.Export.Pdf
{
    public class PDFExport : ExportBase
    {
        const int LinesPerPage = 60;

        public string Title { get; set; }
        public string Subject { get; set; }
        public bool Compressed { get; set; }
        public bool AllowPrint { get; set; }
        public bool EmbeddingFonts { get; set; }

        /// <summary>Writes the prepared lines, 60 to an A4 page, in Helvetica (text only, uncompressed).</summary>
        public override void Export(Report report, Stream stream)
        {
            var pages = new List<List<string>>();
            for (int i = 0; i < report.PreparedLines.Count || pages.Count == 0; i += LinesPerPage)
                pages.Add(report.PreparedLines.Skip(i).Take(LinesPerPage).ToList());

            // objects: 1 catalog, 2 page tree, 3 font, 4 info, then a page and its content per page
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (5 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Title " + TextString(Title) + " /Subject " + TextString(Subject) + " /Producer (FastReport stand-in) >>",
            };
            for (int i = 0; i < pages.Count; i++)
            {
                var content = new StringBuilder("BT /F1 10 Tf 12 TL 40 800 Td\n");
                foreach (string line in pages[i])
                    content.Append("(").Append(Escape(line)).Append(") Tj T*\n");
                content.Append("ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (6 + 2 * i) + " 0 R >>");
                objects.Add("<< /Length " + Latin1.GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
            }

            var offsets = new List<long>();
            var pdf = new MemoryStream();
            Action<string> write = s => { byte[] b = Latin1.GetBytes(s); pdf.Write(b, 0, b.Length); };
            write("%PDF-1.4\n");
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Position);
                write((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            long xref = pdf.Position;
            write("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (long offset in offsets)
                write(offset.ToString("D10") + " 00000 n \n");
            write("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R /Info 4 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            pdf.WriteTo(stream);
        }

        static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");

        static string Escape(string text)
        {
            return (text ?? string.Empty).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        }

        /// <summary>A PDF text string in UTF-16BE with its byte order mark, as a hex string.</summary>
        static string TextString(string text)
        {
            return "<FEFF" + string.Concat(Encoding.BigEndianUnicode.GetBytes(text ?? string.Empty).Select(b => b.ToString("X2"))) + ">";
        }
    }
}
