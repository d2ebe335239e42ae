/*
 * Renders one report from the command line: it reads the definition source, report ID and output
 * path, and prints usage if any is missing. Definitions load from a URL or a file. The chosen
 * report gets each argument whose key matches one of its parameters, then its data is loaded and
 * it is exported as PDF to the output path.
 */
using System;
using System.IO;
using FastReport.Reporting.Base;
using FastReport.Reporting.Shared;

namespace FastReport.Reporting
{
    internal class Program
    {
        private static void Main(string[] mainArgs)
        {
            Arguments arguments = new Arguments(mainArgs);

            string report = arguments.Get<string>("r", string.Empty);
            string id = arguments.Get<string>("i", string.Empty);
            string output = arguments.Get<string>("o", string.Empty);

            // An empty value counts as missing, so the program exits with usage text before
            // loading anything.
            if (string.IsNullOrEmpty(report) || string.IsNullOrEmpty(id) || string.IsNullOrEmpty(output))
            {
                usage("Parameter -r, -i and -o required");
                return;
            }

            // An absolute URL is downloaded; anything else, such as "def.xml", is read as a file.
            Uri uri;
            Reports reports = Uri.TryCreate(report, UriKind.Absolute, out uri) ? Reports.Load(uri) : Reports.Load(new FileInfo(report));
            Shared.Report reportDefinition = reports.GetByID(id);

            // Keys r, i and o are visited too, so a report parameter with one of those names would
            // receive that value; keys with no matching parameter are ignored.
            foreach (string key in arguments.Keys)
                if (reportDefinition.ParameterCollection.ContainsKey(key))
                    reportDefinition.ParameterCollection.GetByKey(key).CurrentValues = arguments[key];

            // The using block disposes the prepared report once the export finishes.
            using (Report r = reportDefinition.LoadDataAndPrepareReport())
            {
                r.ExportToPDF(new FileInfo(output), reportDefinition.Name, reportDefinition.Description);
            }
        }

        private static void usage(string message)
        {
            // Only the message is shown in red; the saved color is restored before the usage
            // lines.
            var oldColor = Console.ForegroundColor;

            Console.ForegroundColor = ConsoleColor.Red;
            Console.WriteLine(message);
            Console.ForegroundColor = oldColor;

            Console.WriteLine();
            Console.WriteLine("Usage:");
            Console.WriteLine();
            Console.WriteLine("reportconsole -r def.xml -i id -o file.pdf [-parameter1 value1] [-p2 v2]");
            Console.WriteLine("-r Report definition File (XML)");
            Console.WriteLine("-i ID of the Report to render (see XML)");
            Console.WriteLine("-o Output File name (PDF or PNG File)");
            Console.WriteLine("-name value none, one or more parameter (key,value) see Parameter in XML");

            Console.WriteLine();
            Console.WriteLine("Example");
            Console.WriteLine("reportconsole -r http://reportserver.example/reports/index.xml -i stueck -tag -1");
        }
    }
}
