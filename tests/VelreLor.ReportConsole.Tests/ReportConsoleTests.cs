/*
 * Runs the report console executable under mono as a child process, passing it an XML context in
 * the ReportConsoleContext environment variable, then checks what it prints and the PDF files it
 * writes. Each test gets its own temporary folder holding a three-line report file. Context and
 * FileElement build the XML, and Run starts the process and returns its trimmed standard output.
 * The tests cover a normal export, parameter values carried from one file to the next, rejected
 * contexts and commands, a file that is not a report, and runs that fail partway.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using NUnit.Framework;

namespace VelreLor.ReportConsole.Tests
{
    /// <summary>
    /// Starts VelreLor.ReportConsole.exe with a ReportConsoleContext (under Xvfb, for its progress form) on a
    /// report file in the Crystal stand-in's text form, and reads its console output and the PDFs it writes.
    /// </summary>
    [TestFixture]
    public class ReportConsoleTests
    {
        /// <summary>
        /// Unique per test and removed with its contents in TearDown; it is also sent to the
        /// console as CompanyDataFolder, so the PDFs land beside the report.
        /// </summary>
        private string _folder;
        private string _report;

        [SetUp]
        public void SetUp()
        {
            _folder = Path.Combine(Path.GetTempPath(), "ReportConsoleTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
            _report = Path.Combine(_folder, "Invoice.rpt");
            // The console accepts these three lines as a report, while plain text such as "notes"
            // is rejected (see AFileThatIsNotAReport_IsReported).
            File.WriteAllLines(_report, new[] { "Crystal Reports 14.0", "ReportTitle=Invoice", "ParameterField=InvoiceNo" });
        }

        [TearDown]
        public void TearDown()
        {
            Directory.Delete(_folder, true);
        }

        private string Pdf(string name)
        {
            return Path.Combine(_folder, name);
        }

        /// <summary>
        /// The folder and report paths go through SecurityElement.Escape so that characters like
        /// &amp; or &lt; in a temp path keep the XML well formed; command, user name and password
        /// are inserted raw. The File elements are concatenated in the order given, which is the
        /// order the console exports them.
        /// </summary>
        private string Context(string command, string report, params string[] files)
        {
            return "<Context Command=\"" + command + "\"><CompanyDataFolder>" + SecurityElement.Escape(_folder) + "</CompanyDataFolder>"
                + "<UserName>manager</UserName><Password>secret</Password><ReportFilename>" + SecurityElement.Escape(report) + "</ReportFilename>"
                + "<Files>" + string.Concat(files) + "</Files></Context>";
        }

        /// <summary>
        /// Each parameter is a "Name=Value" string split on '=', and only the first two parts are
        /// used: "A=B=C" gives value "B", and a string with no '=' throws IndexOutOfRangeException.
        /// With no parameters an empty Parameters element is still written, and the console
        /// requires that element (see BadContexts_AreReportedOnTheConsole).
        /// </summary>
        private static string FileElement(string pdf, params string[] parameters)
        {
            return "<File Filename=\"" + SecurityElement.Escape(pdf) + "\"><Parameters>"
                + string.Concat(parameters.Select(p => "<Parameter Name=\"" + p.Split('=')[0] + "\" Value=\"" + p.Split('=')[1] + "\"/>"))
                + "</Parameters></File>";
        }

        /// <summary>
        /// Standard output is read to the end before WaitForExit so the child cannot block on a
        /// full pipe. Exit code zero is asserted on every run, including runs that report errors,
        /// so each test judges the outcome from the printed text and the files alone.
        /// </summary>
        private static string Run(string context)
        {
            string exe = Path.Combine(TestContext.CurrentContext.TestDirectory, "../../../../bin/VelreLor.ReportConsole.exe");
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.GetFullPath(exe) + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["ReportConsoleContext"] = context;
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.AreEqual(0, process.ExitCode, "the exit code is never set");
                return output.Trim();
            }
        }

        [Test]
        public void ExportPDF_WritesOnePdfPerFileWithItsParameters()
        {
            string output = Run(Context("ExportPDF", _report,
                FileElement(Pdf("a.pdf"), "InvoiceNo=1001"), FileElement(Pdf("b.pdf"), "InvoiceNo=1002")));

            // A successful export prints nothing.
            Assert.AreEqual("", output);
            StringAssert.StartsWith("%PDF-", File.ReadAllText(Pdf("a.pdf")));
            StringAssert.Contains("(InvoiceNo = 1001)", File.ReadAllText(Pdf("a.pdf")));
            StringAssert.Contains("(InvoiceNo = 1002)", File.ReadAllText(Pdf("b.pdf")));
        }

        [Test]
        public void AFileThatSetsNoParameter_KeepsTheValueOfTheFileBefore()
        {
            // b.pdf gets an empty Parameters element, yet it is rendered with the InvoiceNo of
            // a.pdf (1001) because the value set for the earlier file stays in force.
            Run(Context("ExportPDF", _report, FileElement(Pdf("a.pdf"), "InvoiceNo=1001"), FileElement(Pdf("b.pdf"))));

            StringAssert.Contains("(InvoiceNo = 1001)", File.ReadAllText(Pdf("b.pdf")));
        }

        [Test]
        public void BadContexts_AreReportedOnTheConsole()
        {
            // "<Context" is not well-formed XML.
            Assert.AreEqual("The ReportConsoleContext environment variable does not hold valid context information.", Run("<Context"));
            // A File without its Parameters element rejects the whole context.
            Assert.AreEqual("The ReportConsoleContext environment variable does not hold valid context information.",
                Run(Context("ExportPDF", _report, "<File Filename=\"" + SecurityElement.Escape(Pdf("a.pdf")) + "\"/>")));
            // The unknown command is named in the message, and no PDF is written.
            Assert.AreEqual("'Print' is not a valid command.", Run(Context("Print", _report, FileElement(Pdf("a.pdf"), "InvoiceNo=1"))));
            Assert.IsFalse(File.Exists(Pdf("a.pdf")));
        }

        [Test]
        public void AFileThatIsNotAReport_IsReported()
        {
            string notReport = Path.Combine(_folder, "notes.txt");
            File.WriteAllText(notReport, "notes");

            Assert.AreEqual("'" + notReport + "' is not a valid report.", Run(Context("ExportPDF", notReport, FileElement(Pdf("a.pdf"), "InvoiceNo=1"))));
        }

        [Test]
        public void AnUnknownParameter_StopsTheRunAndKeepsTheEarlierPdfs()
        {
            // The second file names a parameter the report does not declare. The run stops there:
            // a.pdf is kept, and neither b.pdf nor the later c.pdf is written.
            string output = Run(Context("ExportPDF", _report, FileElement(Pdf("a.pdf"), "InvoiceNo=1001"),
                FileElement(Pdf("b.pdf"), "Customer=ACME"), FileElement(Pdf("c.pdf"), "InvoiceNo=1003")));

            StringAssert.StartsWith("Could not set the parameter 'Customer' of the report '" + _report + "'", output);
            Assert.IsTrue(File.Exists(Pdf("a.pdf")));
            Assert.IsFalse(File.Exists(Pdf("b.pdf")));
            Assert.IsFalse(File.Exists(Pdf("c.pdf")));
        }

        [Test]
        public void AParameterWithNoValue_FailsTheExport()
        {
            // No parameter is ever set here, so it is the export that fails rather than a
            // parameter assignment.
            string output = Run(Context("ExportPDF", _report, FileElement(Pdf("a.pdf"))));

            StringAssert.StartsWith("Could not export the PDF file '" + Pdf("a.pdf") + "' from the report '" + _report + "'", output);
        }
    }
}
