/*
 * Checks the XML helpers one at a time: escaping strings, reading attributes through an XPath
 * iterator and through a DOM node, filling a template by XPath, appending XML fragments to an
 * element, and a property bag stored as XML. Each test builds its input from literals, so no test
 * depends on another or on files. The attribute-writer test needs a set order: it creates an
 * element first, and only then writes to it by an XPath that finds it.
 */
using System.IO;
using System.Xml;
using System.Xml.XPath;
using NUnit.Framework;
using Sage.Xml;

namespace Sage.Xml.Tests
{
    [TestFixture]
    public class XmlTests
    {
        /// <summary>
        /// A small task document with one TaskInfo and one SecurityInfo, so each XPath used on it
        /// matches a single node. It has no ExtendedTaskData, so the test has to create that
        /// element.
        /// </summary>
        private const string TaskTemplate =
            "<TaskElement><TaskInfo ShortName=\"x\"><TaskPolicies><TaskPolicy><PolicyInfo><SecurityInfo FeatureID=\"0\"/></PolicyInfo></TaskPolicy></TaskPolicies></TaskInfo></TaskElement>";

        [Test]
        public void EscapeAndUnEscapeRoundTripTheFiveSpecialCharacters()
        {
            // Holds one of each of the five characters that escaping replaces: ampersand, both
            // angle brackets, double quote and single quote.
            string title = "A&B <Aged> \"Items\" 'x'";
            Assert.That(XmlStringEscape.Escape(title), Is.EqualTo("A&amp;B &lt;Aged&gt; &quot;Items&quot; &apos;x&apos;"));
            Assert.That(XmlStringEscape.UnEscape(XmlStringEscape.Escape(title)), Is.EqualTo(title));
            // Unescaping makes only one pass: &amp;lt; becomes &lt; and is not decoded a second
            // time into <.
            Assert.That(XmlStringEscape.UnEscape("&amp;lt;"), Is.EqualTo("&lt;"));
            Assert.That(XmlStringEscape.Escape(null), Is.Null);
        }

        [Test]
        public void XPathHelperReadsTheCurrentNodeAndRejectsAMissingRequiredAttribute()
        {
            XPathNodeIterator iter = new XPathDocument(new StringReader("<TaskInfo Name=\"Reports\"/>")).CreateNavigator().Select("/TaskInfo");
            // The helpers read the iterator's current node, so the iterator is first moved onto
            // the matched element.
            iter.MoveNext();

            Assert.That(XPathHelper.GetRequiredAttribute(iter, "Name"), Is.EqualTo("Reports"));
            Assert.That(XPathHelper.AttributeExists(iter, "Folder"), Is.False);
            // A missing required attribute raises XmlException, while AttributeExists only answers
            // false for the same name.
            Assert.Throws<XmlException>(() => XPathHelper.GetRequiredAttribute(iter, "Folder"));
        }

        [Test]
        public void XmlHelperReadsTheNodeAndRejectsAMissingRequiredAttribute()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<FileExistsInfo FileSpec=\"a.exe\"/>");

            Assert.That(XmlHelper.AttributeExists(doc.DocumentElement, "FileSpec"), Is.True);
            Assert.That(XmlHelper.GetRequiredAttribute(doc.DocumentElement, "FileSpec"), Is.EqualTo("a.exe"));
            Assert.Throws<XmlException>(() => XmlHelper.GetRequiredAttribute(doc.DocumentElement, "Other"));
        }

        [Test]
        public void AttributeWriterFillsATaskTemplateAsTheTaskFoldersDo()
        {
            XmlAttributeWriter formatter = new XmlAttributeWriter(TaskTemplate);
            // The template has no ExtendedTaskData, so it is created under TaskInfo before the
            // //ExtendedTaskData write below can find it.
            formatter.CreateElement("/TaskElement/TaskInfo", "ExtendedTaskData");
            // The ampersand is escaped on output. Parsing ToString below and reading the attribute
            // gives back the raw text, which shows the round trip works.
            formatter.WriteAttribute("//ExtendedTaskData", "Title", "A & B");
            formatter.WriteAttribute("/TaskElement/TaskInfo", "ShortName", "Totals");
            formatter.WriteAttribute("//SecurityInfo", "FeatureID", "AR:Totals");

            XmlDocument result = new XmlDocument();
            result.LoadXml(formatter.ToString());
            Assert.That(result.SelectSingleNode("/TaskElement/TaskInfo/ExtendedTaskData/@Title").Value, Is.EqualTo("A & B"));
            Assert.That(result.SelectSingleNode("/TaskElement/TaskInfo/@ShortName").Value, Is.EqualTo("Totals"));
            Assert.That(result.SelectSingleNode("//SecurityInfo/@FeatureID").Value, Is.EqualTo("AR:Totals"));
            // A path that matches nothing raises an error instead of being skipped.
            Assert.Throws<XmlException>(() => formatter.WriteAttribute("//Missing", "A", "b"));
        }

        [Test]
        public void DocumentBuilderAppendsPolicyXmlToTheElement()
        {
            XmlDocument task = new XmlDocument();
            task.LoadXml("<TaskInfo><TaskPolicies/></TaskInfo>");
            XmlElement policies = (XmlElement)task.SelectSingleNode("//TaskPolicies");

            XmlDocumentBuilder builder = new XmlDocumentBuilder(task);
            // Each fragment is appended after the element's existing children, so the order of
            // calls sets the order in the document.
            builder.AddElementsFromXml(policies, "<TaskPolicy Type=\"A\"/>");
            builder.AddElementsFromXml(policies, "<TaskPolicy Type=\"B\"/>");

            // The expected text has the space before /> that XmlDocument writes for empty
            // elements.
            Assert.That(task.OuterXml, Is.EqualTo("<TaskInfo><TaskPolicies><TaskPolicy Type=\"A\" /><TaskPolicy Type=\"B\" /></TaskPolicies></TaskInfo>"));
        }

        [Test]
        public void NamedPropertiesReadTheExtendedXmlAndWriteItBack()
        {
            XmlAsNamedProperties props = new XmlAsNamedProperties();
            props.Xml = "<Properties><Folder>c:\\data</Folder></Properties>";

            Assert.That(props.HasProperty("Folder"), Is.True);
            Assert.That((string)props.GetPropertyValue("Folder"), Is.EqualTo("c:\\data"));
            Assert.That(props.HasProperty("Title"), Is.False);

            XmlAsNamedProperties written = new XmlAsNamedProperties();
            // An int is stored here but read back below as the string "3", so values are kept as
            // text and their type is lost.
            written.SetPropertyValue("Section", 3);
            XmlAsNamedProperties read = new XmlAsNamedProperties();
            // Copying the Xml string is the only link between the two bags, so this checks that
            // the written XML carries the value.
            read.Xml = written.Xml;
            Assert.That((string)read.GetPropertyValue("Section"), Is.EqualTo("3"));
        }
    }
}
