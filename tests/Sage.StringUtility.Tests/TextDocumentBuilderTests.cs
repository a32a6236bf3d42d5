/*
 * Checks that TextDocumentBuilder collects written text, drops it on Clear, saves exactly what was
 * written, and reports a failed save as false.
 */
using System.IO;
using NUnit.Framework;
using Sage.StringUtility;

namespace Sage.StringUtility.Tests
{
    [TestFixture]
    public class TextDocumentBuilderTests
    {
        [Test]
        public void GeneratedLinesAreSavedAsWrittenAndClearedForTheNextBuild()
        {
            string path = Path.Combine(Path.GetTempPath(), "SageTextDoc_" + System.Guid.NewGuid().ToString("N") + ".cs");
            TextDocumentBuilder builder = new TextDocumentBuilder();
            builder.Write("old\n");
            // Clear discards the earlier write, so "old" must appear nowhere below.
            builder.Clear();
            builder.Write("namespace N\n");
            builder.Write("{\n}\n");

            try
            {
                Assert.That(builder.SaveDocument(path), Is.True);
                // The file holds the \n endings exactly as written.
                Assert.That(File.ReadAllText(path), Is.EqualTo("namespace N\n{\n}\n"));
                Assert.That(builder.GetDocumentText(), Is.EqualTo("namespace N\n{\n}\n"));
            }
            finally
            {
                File.Delete(path);
            }
            // The target folder sits under a file path that no longer exists, so the save cannot
            // succeed and must return false rather than throw.
            Assert.That(builder.SaveDocument(Path.Combine(path, "no", "such", "folder.cs")), Is.False);
        }
    }
}
