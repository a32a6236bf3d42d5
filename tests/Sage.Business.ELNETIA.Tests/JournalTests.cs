/*
 * Builds a small journal and checks its text output, the fallback name used when the target file
 * is locked, and the refusal of an unknown extension. MakeJournal returns a fresh journal on each
 * call, so every SaveToFile in these tests works on its own copy. The journal has a header, a
 * two-column section and a titled lines section.
 */
using System.IO;
using NUnit.Framework;

namespace Sage.Business.ELNETIA.Tests
{
	[TestFixture]
	public class JournalTests
	{
		private static JournalService MakeJournal()
		{
			JournalService journal = new JournalService();
			SectionWithLines header = new SectionWithLines();
			// The #PageNumber# placeholder is replaced on output; the expected first line reads
			// "page 1".
			header.AddLine("Move journal - page #PageNumber#");
			journal.AddHeader(header);

			SectionWithColumns columns = new SectionWithColumns();
			// With widths 25 and 75, the expected text starts the second column at character 21,
			// with "Code" padded to 20 characters.
			columns.AddColumn("code", 25);
			columns.AddColumn("name", 75);
			columns.Columns["code"].SetHeading("Code", true);
			columns.Columns["name"].SetHeading("Name", true);
			columns.Columns["code"].AddText("AP");
			columns.Columns["name"].AddText("Accounts payable");
			columns.Columns["code"].AddText("GL");
			columns.Columns["name"].AddText("General ledger");
			journal.AddSection(columns);

			SectionWithLines lines = new SectionWithLines();
			lines.SetTitle("Notes", true);
			lines.AddLine("second");
			// Inserting at 0 puts "first" ahead of the "second" that was added earlier.
			lines.InsertLine(0, "first");
			journal.AddSection(lines);
			return journal;
		}

		[Test]
		public void SavesJournalAsText()
		{
			string path = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".txt");

			string saved = MakeJournal().SaveToFile(path, false);

			Assert.AreEqual(path, saved);
			string[] lines = File.ReadAllLines(saved);
			CollectionAssert.AreEqual(new string[] {
				"Move journal - page 1",
				"Code                Name",
				"AP                  Accounts payable",
				"GL                  General ledger",
				"Notes",
				"first",
				"second" }, lines);
		}

		[Test]
		public void FileInUseGetsNewNameOrFails()
		{
			string path = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".txt");
			// FileShare.None keeps the file locked: saving with false throws IOException, and
			// saving with true writes to the same name with " 1" before the extension.
			using (FileStream open = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
			{
				Assert.Throws<IOException>(() => MakeJournal().SaveToFile(path, false));

				string saved = MakeJournal().SaveToFile(path, true);

				Assert.AreEqual(Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + " 1.txt"), saved);
				StringAssert.Contains("Accounts payable", File.ReadAllText(saved));
			}
		}

		[Test]
		public void UnknownFileTypeIsRefused()
		{
			// A .doc target is refused with ApplicationException before anything is written.
			Assert.Throws<System.ApplicationException>(() => MakeJournal().SaveToFile(Path.Combine(Path.GetTempPath(), "journal.doc"), false));
		}
	}
}
