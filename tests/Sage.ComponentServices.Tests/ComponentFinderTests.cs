/*
 * Tests the component finders. Each one scans a folder and returns an XML string with one
 * Component element per match. A category search reads the XML files in the folder, while the
 * attribute and type searches look through the assemblies there. SetUp creates a new uniquely
 * named temp folder for each test, and TearDown deletes it with everything inside.
 */
using System;
using System.IO;
using System.Xml;
using NUnit.Framework;
using Sage.ComponentServices;

namespace Sage.ComponentServices.Tests
{
    /// <summary>
    /// These marker types are found by the finders once this test assembly has been copied into the
    /// folder.
    /// </summary>
    public interface IReportComponent { }

    [ComponentCategory("Reports")]
    public class TaggedReport : IReportComponent { }

    [TestFixture]
    public class ComponentFinderTests
    {
        private string _folder;

        [SetUp]
        public void SetUp()
        {
            _folder = Path.Combine(Path.GetTempPath(), "components-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
        }

        [TearDown]
        public void TearDown()
        {
            Directory.Delete(_folder, true);
        }

        [Test]
        public void ComponentsInCategory_ListsTheComponentsOfTheCategoryFiles()
        {
            // Single-quoted attribute values are valid XML, and only the first component is in the
            // Reports category.
            File.WriteAllText(Path.Combine(_folder, "Reports.xml"),
                "<Components>" +
                "<Component Assembly='Acme.Reports' Type='Acme.Reports.Aging' Codebase='tspath://shared'><Category Name='Reports'/></Component>" +
                "<Component Assembly='Acme.Tools' Type='Acme.Tools.Backup'><Category Name='Tools'/></Component>" +
                "</Components>");
            // This file is cut off, and its extension is in upper case; the search must still
            // return the one Reports component while it is present.
            File.WriteAllText(Path.Combine(_folder, "Broken.XML"), "<Components><Component");

            var doc = new XmlDocument();
            doc.LoadXml(CategorizedComponentFinder.ComponentsInCategory("Reports", _folder));

            XmlNodeList found = doc.SelectNodes("/Components/Component");
            Assert.That(found.Count, Is.EqualTo(1));
            // The result adds ActivationType DOT_NET, and it passes the Codebase through as the
            // unresolved tspath string.
            Assert.That(found[0].Attributes["ActivationType"].Value, Is.EqualTo("DOT_NET"));
            Assert.That(found[0].Attributes["Type"].Value, Is.EqualTo("Acme.Reports.Aging"));
            Assert.That(found[0].Attributes["Codebase"].Value, Is.EqualTo("tspath://shared"));
            // The same search run through DotNetComponentFinder, with the name in lower case,
            // gives an empty Components element, and either way of writing that element is
            // accepted.
            Assert.That(DotNetComponentFinder.ComponentsInCategory("reports", _folder), Is.EqualTo("<Components />").Or.EqualTo("<Components></Components>"));
        }

        [Test]
        public void ComponentsWithAttributeOrOfType_ListTheTypesOfTheFolderAssemblies()
        {
            string assembly = typeof(TaggedReport).Assembly.Location;
            File.Copy(assembly, Path.Combine(_folder, Path.GetFileName(assembly)));
            // A file with a .dll extension that is not an assembly must not stop the scan.
            File.WriteAllText(Path.Combine(_folder, "NotAnAssembly.dll"), "text");

            // Both searches find TaggedReport: the first by its attribute, the second because it
            // implements IReportComponent.
            StringAssert.Contains("Type=\"Sage.ComponentServices.Tests.TaggedReport\"", DotNetComponentFinder.ComponentsWithAttribute("ComponentCategory", _folder));
            StringAssert.Contains("Type=\"Sage.ComponentServices.Tests.TaggedReport\"", DotNetComponentFinder.ComponentsOfType(typeof(IReportComponent), _folder));
        }

        [Test]
        public void BadArguments_AreRejected()
        {
            // Catch also accepts types derived from ArgumentException. A missing folder must fail,
            // but the exception type is left open.
            Assert.Catch<ArgumentException>(() => DotNetComponentFinder.ComponentsInCategory("", _folder));
            Assert.Catch<Exception>(() => DotNetComponentFinder.ComponentsInCategory("Reports", Path.Combine(_folder, "missing")));
        }
    }
}
