/*
 * Runs an external report server process under mono on a private loopback address, waits until its
 * /discover endpoint answers, and shares that one process across the test class through an xUnit
 * class fixture. The tests call the report console's non-public Main by reflection with
 * Console.Out captured, then read the produced PDFs through pdftotext. They also load a report
 * definition from the server and check how its parameters default, depend on each other and build
 * query URLs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using FastReport.Reporting.Shared;
using Xunit;

namespace Tests
{
    /// <summary>Starts the OEE box stand-in on a loopback address of its own for the tests that use it.</summary>
    public class Box : IDisposable
    {
        public readonly string Address;
        readonly Process box;

        /// <summary>
        /// The discover values are passed as extra command-line arguments after the address and the
        /// www directory.
        /// </summary>
        public Box(string address, params string[] discover)
        {
            Address = address;
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Standard output is redirected so the event handler below can collect the server's
            // lines.
            box = Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(dir, "OEEBox.exe")}\" {address} \"{Path.Combine(dir, "www")}\" {string.Join(" ", discover)}")
            { UseShellExecute = false, RedirectStandardOutput = true });
            // The handler runs on another thread, so the lock keeps Add from racing with readers
            // of Output.
            box.OutputDataReceived += (s, e) => { lock (Output) Output.Add(e.Data); };
            box.BeginOutputReadLine();
            // Polls at most 100 times, 100 ms apart (about 10 seconds), and returns whether or not
            // the server ever answered.
            for (int i = 0; i < 100 && !Answers(); i++) Thread.Sleep(100);
        }

        public readonly System.Collections.Generic.List<string> Output = new System.Collections.Generic.List<string>();

        bool Answers()
        {
            // A non-empty /discover body counts as ready; any exception, such as a refused
            // connection, means not yet.
            try { using (var c = new HttpClient()) return c.GetStringAsync($"http://{Address}/discover").Result.Length > 0; }
            catch { return false; }
        }

        public void Dispose()
        {
            // Waiting after Kill makes sure the process has ended before the fixture is considered
            // disposed.
            box.Kill();
            box.WaitForExit();
        }
    }

    public sealed class BoxFixture : Box
    {
        public BoxFixture() : base("127.0.0.40", "dns=box40") { }
    }

    public class ReportConsoleTests : IClassFixture<BoxFixture>
    {
        readonly BoxFixture box;
        public ReportConsoleTests(BoxFixture box) { this.box = box; }

        string IndexUrl => $"http://{box.Address}/reports/index.xml";

        /// <summary>
        /// Returns everything Main wrote to the console; exceptions from Main reach the caller
        /// unwrapped.
        /// </summary>
        static string RunConsole(params string[] args)
        {
            var output = new StringWriter();
            TextWriter old = Console.Out;
            Console.SetOut(output);
            try
            {
                Type program = Assembly.Load("reportconsole").GetType("FastReport.Reporting.Program");
                program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
            }
            catch (TargetInvocationException e)
            {
                // Reflection wraps Main's exceptions, so this rethrows the inner one and
                // Assert.Throws sees the program's own type.
                throw e.InnerException;
            }
            finally
            {
                // Restoring in finally keeps later tests writing to the real console even when
                // Main throws.
                Console.SetOut(old);
            }
            return output.ToString();
        }

        static string PdfText(string file)
        {
            // The trailing "-" makes pdftotext write the extracted text to standard output.
            var p = Process.Start(new ProcessStartInfo("pdftotext", $"\"{file}\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            // Reading to the end before WaitForExit stops the child from blocking on a full output
            // pipe.
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return text;
        }

        [Fact]
        public void RendersThePdfOfTheRowsThatTheParametersSelect()
        {
            // A Guid in the file name keeps runs from colliding in the working directory.
            string pdf = "report-" + Guid.NewGuid() + ".pdf";
            RunConsole("-r", IndexUrl, "-i", "output", "-o", pdf, "-line", "1", "-machine", "12");

            string text = PdfText(pdf);
            Assert.Contains("1 | 12 | early | 120 | 7", text);
            // 410 belongs to the machine 11 row (see the hidden-parameter test), so its absence
            // shows that row was filtered out.
            Assert.DoesNotContain("410", text);
            // The PDF title is stored as a hex string starting with the FEFF byte order mark.
            Assert.Contains("/Title <FEFF004F", File.ReadAllText(pdf));
            File.Delete(pdf);

            // a definition file given by a relative name, pointing at the box itself
            string definition = "def-" + Guid.NewGuid() + ".xml";
            // The copied definition gets the box address in place of {ip} and an absolute URL for
            // output.frx, so the template is fetched from the box.
            File.WriteAllText(definition, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "www", "reports", "index.xml"))
                .Replace("{ip}", box.Address).Replace("\"output.frx\"", $"\"http://{box.Address}/reports/output.frx\""));
            RunConsole("-r", definition, "-i", "output", "-o", pdf, "-line", "2", "-machine", "21");
            Assert.Contains("2 | 21 |", PdfText(pdf));
            File.Delete(pdf);
            File.Delete(definition);
        }

        [Fact]
        public void HiddenParameterTakesItsSwitchValue()
        {
            string pdf = "hidden-" + Guid.NewGuid() + ".pdf";
            // batch is not set by the definition's visible inputs; the -batch switch supplies its
            // value.
            RunConsole("-r", IndexUrl, "-i", "output", "-o", pdf, "-line", "1", "-machine", "11", "-batch", "7");

            string text = PdfText(pdf);
            Assert.Contains("1 | 11 | early | 410 | 7", text);
            Assert.DoesNotContain("395", text);
            File.Delete(pdf);
        }

        [Fact]
        public void MissingSwitchPrintsTheUsage()
        {
            string output = RunConsole("-r", IndexUrl, "-i", "output");
            // Without -o the console prints this message and the usage text instead of rendering.
            Assert.StartsWith("Parameter -r, -i and -o required", output);
            Assert.Contains("Usage:", output);
        }

        [Fact]
        public void ServerExceptionOfADataQueryIsRaised()
        {
            // The broken report's data query names missing.csv; the server's error surfaces
            // locally as FileNotFoundException.
            var e = Assert.Throws<FileNotFoundException>(() => RunConsole("-r", IndexUrl, "-i", "broken", "-o", "broken.pdf"));
            Assert.Contains("missing.csv", e.Message);
        }

        [Fact]
        public void ParametersRefreshInSortOrderAndDependOnEachOther()
        {
            Report report = Reports.Load(new Uri(IndexUrl)).GetByID("output");
            ParameterCollection parameters = report.ParameterCollection;

            Assert.Equal(new[] { "line", "machine", "batch" }, parameters.Select(p => p.Key));
            // Lookup by key ignores case: "LINE" finds line.
            Assert.Equal("1,2", parameters.GetByKey("LINE").AvailableValues.GetKeyString());
            // With no value given, line and machine each start at their first available key.
            Assert.Equal("1", parameters.GetByKey("line").CurrentValues);
            Assert.Equal("Press 11,Lathe 12", parameters.GetByKey("machine").AvailableValues.GetValueString());
            Assert.Equal("11", parameters.GetByKey("machine").CurrentValues);

            string changed = null;
            parameters.GetByKey("line").PropertyChanged += (s, e) => changed = e.PropertyName;
            parameters.GetByKey("line").CurrentValues = "2";
            Assert.Equal(nameof(Parameter.CurrentKeyValues), changed);
            Assert.Equal("21", parameters.GetByKey("machine").AvailableValues.GetKeyString());
            parameters.GetByKey("machine").CurrentValues = "21";
            Assert.Equal($"http://{box.Address}/fsm/output.dal?line=2&machine=21&format=xml", report.Root.GetQueryURI("output.dal", parameters).ToString());

            // A value not among the available keys is ignored, so machine stays 21.
            parameters.GetByKey("machine").CurrentValues = "99";
            Assert.Equal("21", parameters.GetByKey("machine").CurrentValues);
            // UriHelper.Build puts the file name into the query string instead of the path.
            Assert.Equal($"http://{box.Address}/fsm/?line=2&machine=21&filename=output.dal&format=xml", UriHelper.Build($"http://{box.Address}/fsm/", "output.dal", "xml", parameters).ToString());
            Assert.False(parameters.ContainsKey("shift"));
            // GetByKey throws for an unknown key rather than returning null.
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => parameters.GetByKey("shift"));
        }
    }
}
