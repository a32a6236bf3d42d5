/*
 * Tests DocumentCustomizer.CustomizeDocuments over a temporary tree that has a "sub" folder,
 * reading each result back with DocumentHelper.GetAbsoluteDeploymentManifestURL. The cases are a
 * read-only document in a subfolder, a second run over an already customized document, an invalid
 * .docx next to a valid one, and an empty directory argument.
 */
using System;
using System.IO;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using JallaNor.WordDocumentAddinSetupSupport;
using JallaNor.WordDocumentAddinSupport.WordDocuments;
using NUnit.Framework;

namespace JallaNor.WordDocumentAddinSetupSupport.Tests
{
	[TestFixture]
	public class DocumentCustomizerTests
	{
		private string _folder;

		[SetUp]
		public void SetUp()
		{
			_folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			// "sub" is made up front so a test can place a document one level down and check that
			// the tree is searched.
			Directory.CreateDirectory(Path.Combine(_folder, "sub"));
		}

		[TearDown]
		public void TearDown()
		{
			// Attributes are reset first because a test leaves a document read-only, which can
			// block the recursive delete.
			foreach (string file in Directory.GetFiles(_folder, "*", SearchOption.AllDirectories))
				File.SetAttributes(file, FileAttributes.Normal);
			Directory.Delete(_folder, true);
		}

		/// <summary>
		/// The name may include a subfolder; the package is written when the using block disposes
		/// it.
		/// </summary>
		private string NewDocument(string name)
		{
			string path = Path.Combine(_folder, name);
			using (WordprocessingDocument document = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
			{
				document.AddMainDocumentPart().Document = new Document(new Body(new Paragraph(new Run(new Text("x")))));
			}
			return path;
		}

		[Test]
		public void CustomizeDocuments_AttachesTheManifestToEveryDocumentInTheTree()
		{
			string document = NewDocument(Path.Combine("sub", "letter.docx"));
			// The test expects the read-only flag cleared once the document is customized.
			File.SetAttributes(document, FileAttributes.ReadOnly);

			new DocumentCustomizer().CustomizeDocuments("/opt/addin/WordAddin.vsto", "WordAddin.dll", _folder);

			Assert.That(File.GetAttributes(document) & FileAttributes.ReadOnly, Is.EqualTo((FileAttributes)0));
			Assert.That(DocumentHelper.GetAbsoluteDeploymentManifestURL(document), Is.EqualTo("/opt/addin/WordAddin.vsto"));
		}

		[Test]
		public void CustomizeDocuments_OnACustomizedDocument_OnlyRepointsItsManifest()
		{
			string document = NewDocument("memo.docx");
			new DocumentCustomizer().CustomizeDocuments("/old/WordAddin.vsto", "WordAddin.dll", _folder);

			new DocumentCustomizer().CustomizeDocuments("/new/WordAddin.vsto", "WordAddin.dll", _folder);

			// After a second run the expected URL has no leading slash, unlike a first
			// customization of the same kind of path.
			Assert.That(DocumentHelper.GetAbsoluteDeploymentManifestURL(document), Is.EqualTo("new/WordAddin.vsto"));
		}

		[Test]
		public void CustomizeDocuments_WithADocumentThatCannotBeOpened_CustomizesTheRestAndThrows()
		{
			string document = NewDocument("memo.docx");
			// Plain text with a .docx name, so opening it as a package fails.
			File.WriteAllText(Path.Combine(_folder, "broken.docx"), "not a document");

			// The exception comes after the walk: its message names the broken file, and the valid
			// memo.docx is still expected to carry the new manifest.
			ApplicationException e = Assert.Throws<ApplicationException>(() => new DocumentCustomizer().CustomizeDocuments("/opt/addin/WordAddin.vsto", "WordAddin.dll", _folder));

			StringAssert.Contains("broken.docx", e.Message);
			Assert.That(DocumentHelper.GetAbsoluteDeploymentManifestURL(document), Is.EqualTo("/opt/addin/WordAddin.vsto"));
		}

		[Test]
		public void CustomizeDocuments_WithoutADocumentDirectory_Throws()
		{
			Assert.Throws<ApplicationException>(() => new DocumentCustomizer().CustomizeDocuments("/a.vsto", "WordAddin.dll", ""));
		}
	}
}
