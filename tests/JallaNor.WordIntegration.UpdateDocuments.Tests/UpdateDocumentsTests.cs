/*
 * Starts the built UpdateDocuments executable under mono as a child process and checks its
 * standard output and the documents it changed. Three arguments (manifest, assembly, folder)
 * customize that folder's documents; a run with two arguments is expected to print the usage text.
 */
using System;
using System.Diagnostics;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using JallaNor.WordDocumentAddinSupport.WordDocuments;
using NUnit.Framework;

namespace JallaNor.WordIntegration.UpdateDocuments.Tests
{
	[TestFixture]
	public class UpdateDocumentsTests
	{
		/// <summary>
		/// Each argument is wrapped in double quotes, so a path with spaces reaches the program as
		/// one argument.
		/// </summary>
		private static string Run(params string[] arguments)
		{
			string exe = Path.Combine(TestContext.CurrentContext.TestDirectory, "JallaNor.WordIntegration.UpdateDocuments.exe");
			var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", Array.ConvertAll(arguments, a => "\"" + a + "\"")))
			{
				UseShellExecute = false,
				RedirectStandardOutput = true
			};
			using (Process process = Process.Start(start))
			{
				// Output is read to the end before waiting, so a full output pipe cannot hold the
				// child and the wait back.
				string output = process.StandardOutput.ReadToEnd();
				Assert.That(process.WaitForExit(60000), Is.True);
				return output;
			}
		}

		[Test]
		public void ThreeArguments_CustomizeTheDocumentsOfTheFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string document = Path.Combine(folder, "letter.docx");
			using (WordprocessingDocument created = WordprocessingDocument.Create(document, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
			{
				created.AddMainDocumentPart().Document = new Document(new Body(new Paragraph(new Run(new Text("x")))));
			}

			string output = Run("/opt/addin/WordAddin.vsto", "WordAddin.dll", folder);

			// The program echoes its document directory in this padded, quoted form.
			StringAssert.Contains("Document Directory           = '" + folder + "'", output);
			Assert.That(DocumentHelper.GetAbsoluteDeploymentManifestURL(document), Is.EqualTo("/opt/addin/WordAddin.vsto"));
			Directory.Delete(folder, true);
		}

		[Test]
		public void OtherArgumentCounts_ShowTheUsage()
		{
			StringAssert.StartsWith("Usage:", Run("/d", "Letter"));
		}
	}
}
