/*
 * Exercises the exporter's XML workbook output without its Create call. Each test gets a new
 * temporary base name, drives the exporter through styles, worksheets, columns, rows and cells,
 * and calls Close. It then loads "<base>.xml" and checks it with XPath, with the workbook
 * namespace bound to "ss". The remaining cases cover style-ID lookup, the split at the row limit,
 * an empty export, and the error state left by a failed Create or a misplaced AddCell.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using NUnit.Framework;
using Sage.ExcelIntegrator;

namespace Sage.ExcelIntegrator.Tests
{
    [TestFixture]
    public class ExcelExporterTests
    {
        /// <summary>
        /// Namespace of the workbook's elements and attributes. It is bound to "ss" for XPath and
        /// passed directly to namespaced attribute lookups such as StyleID.
        /// </summary>
        private const string SS = "urn:schemas-microsoft-com:office:spreadsheet";
        private string _file;

        [SetUp]
        public void NewFile()
        {
            // A base name with no extension: the exporter writes it plus ".xml", which Written
            // loads and DeleteFile removes. The "N" format gives 32 hex digits with no hyphens.
            _file = Path.Combine(Path.GetTempPath(), "xls-" + Guid.NewGuid().ToString("N"));
        }

        [TearDown]
        public void DeleteFile()
        {
            // File.Delete does not throw for a file that was never written, so tests that fail
            // before Close still tear down.
            File.Delete(_file + ".xml");
        }

        // Create needs an installed Excel, which this machine has not; the tests begin behind that check with the
        // file name that Create would have kept.
        private IExcelExporter CreatedExporter()
        {
            ExcelExporter exporter = new ExcelExporter();
            // Sets the private field by name; renaming that field breaks every test that uses this
            // helper.
            typeof(ExcelExporter).GetField("mFileName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(exporter, _file);
            return exporter;
        }

        private XmlDocument Written(out XmlNamespaceManager ns)
        {
            XmlDocument doc = new XmlDocument();
            // Load throws if Close wrote no file, so every read also checks that the file exists.
            doc.Load(_file + ".xml");
            ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("ss", SS);
            return doc;
        }

        private static ExcelCell Cell(string value, CellDataType type, int style)
        {
            ExcelCell cell = new ExcelCell();
            cell.CellValue = value;
            cell.DataType = type;
            cell.StyleIndex = style;
            return cell;
        }

        [Test]
        public void TwoRowsAreWrittenAsAnXmlWorkbook()
        {
            IExcelExporter exporter = CreatedExporter();
            ExcelStyle money = new ExcelStyle();
            // Two decimals, with the flag and dollar property, must come out as the "$#,##0.00"
            // format checked at the end.
            money.SetNumberFormat(2, true, NumberProperty.Dollar);
            // The returned id is what cells carry; the cell's written StyleID is later followed to
            // its Style element rather than assumed.
            int styleId = exporter.AddStyle(money);
            exporter.AddWorksheet("Trial Balance");
            exporter.AddColumn(new ExcelColumn(false, 80, 1, false));
            exporter.AddRow();
            exporter.AddCell(Cell("Cash", CellDataType.String, styleId));
            exporter.AddCell(Cell("12.5", CellDataType.Number, styleId));
            exporter.AddRow();
            exporter.AddCell(Cell("Bank", CellDataType.String, styleId));
            exporter.Close();

            XmlNamespaceManager ns;
            XmlDocument doc = Written(out ns);
            Assert.That(doc.SelectSingleNode("/ss:Workbook/ss:Worksheet/@ss:Name", ns).Value, Is.EqualTo("Trial Balance"));
            Assert.That(doc.SelectNodes("//ss:Worksheet/ss:Table/ss:Row", ns).Count, Is.EqualTo(2));
            Assert.That(doc.SelectSingleNode("//ss:Table/ss:Column/@ss:Width", ns).Value, Is.EqualTo("80"));
            // XPath positions count from 1, so Row[1]/Cell[2] is the "12.5" cell of the first row.
            XmlNode number = doc.SelectSingleNode("//ss:Row[1]/ss:Cell[2]", ns);
            Assert.That(number.SelectSingleNode("ss:Data/@ss:Type", ns).Value, Is.EqualTo("Number"));
            Assert.That(number.SelectSingleNode("ss:Data", ns).InnerText, Is.EqualTo("12.5"));
            // The indexer takes a local name and a namespace, because StyleID sits in the ss
            // namespace.
            string cellStyle = number.Attributes["StyleID", SS].Value;
            XmlNode style = doc.SelectSingleNode("//ss:Styles/ss:Style[@ss:ID='" + cellStyle + "']", ns);
            Assert.That(style.SelectSingleNode("ss:NumberFormat/@ss:Format", ns).Value, Is.EqualTo("$#,##0.00"));
        }

        [Test]
        public void RowPastTheSheetLimitStartsAReportSheet()
        {
            IExcelExporter exporter = CreatedExporter();
            // The loop runs 65537 times (0 through 65536 inclusive): one row more than the 65536
            // that the first sheet is asserted to hold.
            for (int i = 0; i <= 65536; i++)
            {
                exporter.AddRow();
            }
            exporter.Close();

            XmlNamespaceManager ns;
            XmlNodeList sheets = Written(out ns).SelectNodes("//ss:Worksheet", ns);
            Assert.That(sheets.Count, Is.EqualTo(2));
            // With no AddWorksheet call, the first sheet is named "Sheet1", and the overflow sheet
            // "Report 2".
            Assert.That(sheets[0].Attributes["Name", SS].Value, Is.EqualTo("Sheet1"));
            Assert.That(sheets[0].SelectNodes("ss:Table/ss:Row", ns).Count, Is.EqualTo(65536));
            Assert.That(sheets[1].Attributes["Name", SS].Value, Is.EqualTo("Report 2"));
            Assert.That(sheets[1].SelectNodes("ss:Table/ss:Row", ns).Count, Is.EqualTo(1));
        }

        [Test]
        public void EmptyExportIsClosedWithANoDataSheet()
        {
            // Close with no sheets or rows still writes a workbook: one sheet named "No Data"
            // holding a single cell.
            CreatedExporter().Close();

            XmlNamespaceManager ns;
            XmlDocument doc = Written(out ns);
            Assert.That(doc.SelectSingleNode("//ss:Worksheet/@ss:Name", ns).Value, Is.EqualTo("No Data"));
            Assert.That(doc.SelectNodes("//ss:Row/ss:Cell", ns).Count, Is.EqualTo(1));
        }

        [Test]
        public void GetStyleIdFindsAnEqualStyle()
        {
            IExcelExporter exporter = CreatedExporter();
            ExcelStyle bold = new ExcelStyle();
            bold.Bold = true;
            exporter.AddStyle(new ExcelStyle());
            exporter.AddStyle(bold);
            ExcelStyle same = new ExcelStyle();
            same.Bold = true;
            // Ids start at 1: the plain style is 1 and bold is 2. A separate object with the same
            // settings also gets 2, so GetStyleID matches on equal settings, not on the same
            // instance.
            Assert.That(exporter.GetStyleID(same), Is.EqualTo(2));
        }

        [Test]
        public void GetStyleIdAddsAStyleNotYetInTheList()
        {
            IExcelExporter exporter = CreatedExporter();
            exporter.AddStyle(new ExcelStyle());
            ExcelStyle italic = new ExcelStyle();
            italic.Italic = true;
            // Italic is not in the list, so it is added as id 2. StyleCount then reads 2, and
            // asking again returns 2 without adding a third.
            int styleId = exporter.GetStyleID(italic);
            Assert.That(styleId, Is.EqualTo(2));
            Assert.That(exporter.StyleCount, Is.EqualTo(2));
            Assert.That(exporter.GetStyleID(italic), Is.EqualTo(2));
            exporter.AddRow();
            exporter.AddCell(Cell("Note", CellDataType.String, styleId));
            exporter.Close();

            XmlNamespaceManager ns;
            XmlDocument doc = Written(out ns);
            // The written ID is "s" followed by the numeric style id.
            Assert.That(doc.SelectSingleNode("//ss:Cell/@ss:StyleID", ns).Value, Is.EqualTo("s2"));
            Assert.That(doc.SelectSingleNode("//ss:Styles/ss:Style[@ss:ID='s2']/ss:Font/@ss:Italic", ns).Value, Is.EqualTo("1"));
        }

        [Test]
        public void WithoutExcelCreateFailsAndEveryLaterCallFails()
        {
            IExcelExporter exporter = new ExcelExporter();
            // Assert.Throws requires exactly System.Exception here, not a subclass.
            Exception created = Assert.Throws<Exception>(() => exporter.Create(_file));
            StringAssert.Contains("Excel 2003 must be installed", created.Message);
            // After a failed Create, the exporter keeps an error state and rejects later calls
            // with this fixed message.
            Exception later = Assert.Throws<Exception>(() => exporter.AddRow());
            Assert.That(later.Message, Is.EqualTo("Excel Exporter: Previous error condition exists."));
        }

        [Test]
        public void CellBeforeAnyRowFails()
        {
            IExcelExporter exporter = CreatedExporter();
            // A cell added before any AddRow fails with a general message.
            Exception ex = Assert.Throws<Exception>(() => exporter.AddCell(new ExcelCell()));
            Assert.That(ex.Message, Is.EqualTo("Error adding cell."));
        }
    }
}
