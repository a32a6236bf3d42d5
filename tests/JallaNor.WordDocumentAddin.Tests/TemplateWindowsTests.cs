/*
 * Runs the template window's view model against a temporary folder that holds a one-paragraph
 * master .docx, with Word and the dialogs replaced by small test classes that record what they are
 * given and are registered in a UnityContainer. The view's new-template handler builds a
 * NewTemplateWindowViewModel, types "Letter" and runs OK, so the main view model's
 * NewTemplateCommand passes through that second view model before the test checks the template
 * list and what Word opened. Word keeps every opened path in call order, and the view keeps the
 * template path the new-document dialog received; the test compares the two afterwards. The folder
 * is removed in finally whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using JallaNor.WordDocumentAddinSupport.Interfaces;
using JallaNor.WordDocumentAddinSupport.Services;
using JallaNor.WordDocumentAddinSupport.Services.ServerDocumentService;
using JallaNor.WordDocumentAddinSupport.Windows.ViewModel;
using JallaNor.WordIntegration.Interfaces;
using NUnit.Framework;

namespace JallaNor.WordDocumentAddin.Tests
{
	/// <summary>The template window (068) over a folder: a new template is made from the master and opened, edited, and
	/// handed to the new-document dialog. (That dialog's Create names WPF's MessageBoxImage, which Mono lacks: it is
	/// followed through the code.)</summary>
	[TestFixture]
	public class TemplateWindowsTests
	{
		private class Paths : IWordIntegrationPaths
		{
			/// <summary>
			/// Set by the test; the server directory, the user template directory and the master's
			/// folder all derive from it, so they are one place.
			/// </summary>
			public string Folder;
			public string ServerSharedDirectory { get { return Folder; } }
			public string FullMasterTemplateFilename { get { return Path.Combine(Folder, "master.docx"); } }
			public string UserTemplateDirectory { get { return Folder; } }
		}

		private class Word : IWordProcessService
		{
			public readonly List<string> Opened = new List<string>();
			/// <summary>
			/// Templates and documents go into the same list, so the test reads the order of calls
			/// from its indexes: [0] for the created template, [1] for the edited one.
			/// </summary>
			public void StartTemplate(string strDocumentFilename, string strContextInformation) { Opened.Add(strDocumentFilename); }
			public void StartDocument(string wordDocPath) { Opened.Add(wordDocPath); }
		}

		/// <summary>Drives the two dialogs as a user would: a name typed, then OK or Create.</summary>
		private class View : IMainDocumentWindowViewModelView
		{
			/// <summary>
			/// Any message the view models show fails the test at once, with that message as the
			/// failure text.
			/// </summary>
			public void ShowMessage(string message, bool error = false) { Assert.Fail(message); }
			public bool ShowPromptMessage(string message, string caption) { return true; }
			public void CloseView() { }
			public void ShowHelp(string helpTopic) { }
			public void ShowNewTemplateDialog(UnityContainer container, string fullMasterTemplateFilename, string userTemplateDirectory)
			{
				// The name is typed without an extension; the test expects it listed afterwards as
				// "Letter.docx".
				var vm = new NewTemplateWindowViewModel(container) { MasterTemplateFilename = fullMasterTemplateFilename, UserTemplateDirectory = userTemplateDirectory, TemplateFilename = "Letter" };
				vm.OKCommand.Execute(null);
			}
			public string DocumentTemplate;
			public void ShowNewDocumentDialog(UnityContainer container, string fullSelectedTemplateFilename, string userTemplateDirectory)
			{
				// Only records the path, so the test can compare it with what Word opened.
				DocumentTemplate = fullSelectedTemplateFilename;
			}
		}

		[Test]
		public void ANewTemplateIsListedAndOpened_AndADocumentIsMadeFromIt()
		{
			// The Guid suffix gives each run its own folder, so leftovers from another run cannot
			// change the template list.
			var paths = new Paths { Folder = Path.Combine(Path.GetTempPath(), "templates" + Guid.NewGuid().ToString("N")) };
			Directory.CreateDirectory(paths.Folder);
			using (WordprocessingDocument master = WordprocessingDocument.Create(paths.FullMasterTemplateFilename, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
			{
				master.AddMainDocumentPart().Document = new Document(new Body(new Paragraph(new Run(new Text("Dear customer")))));
			}
			var word = new Word();
			var container = new UnityContainer();
			// The paths and Word objects are registered as instances, so the view models resolve
			// the very objects the test inspects; the server document and file services are the
			// real classes.
			container.RegisterInstance<IWordPluginDataService>(new FakeWordPluginDataService { DocumentType = "Job" });
			container.RegisterInstance<IWordIntegrationPaths>(paths);
			container.RegisterType<IServerDocumentService, ServerDocumentService>();
			container.RegisterType<IFileService, FileService>();
			container.RegisterInstance<IWordProcessService>(word);
			try
			{
				var view = new View();
				var main = new MainDocumentWindowViewModel(container) { View = view, UserTemplateDirectory = paths.Folder };
				CollectionAssert.IsEmpty(main.TemplateFilenames, "the master has no document type");

				main.NewTemplateCommand.Execute(null);

				CollectionAssert.AreEqual(new[] { "Letter.docx" }, main.TemplateFilenames);
				// The expected path joins folder and name with a backslash, so it matches only
				// when the code under test builds the path the same way.
				Assert.AreEqual(paths.Folder + "\\Letter.docx", word.Opened[0]);

				// Selecting comes first because editing and making a document both act on the
				// selected template.
				main.SelectedTemplateFilename = "Letter.docx";
				main.EditTemplateCommand.Execute(null);
				main.NewDocumentCommand.Execute(null);

				// The second open comes from EditTemplateCommand; the first was made when the
				// template was created.
				Assert.AreEqual(paths.Folder + "\\Letter.docx", word.Opened[1]);
				Assert.AreEqual(word.Opened[1], view.DocumentTemplate);
			}
			finally
			{
				Directory.Delete(paths.Folder, true);
			}
		}
	}
}
