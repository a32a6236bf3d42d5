/*
 * Task elements are loaded by wrapping their XML in a TaskFolder's SubElements, as a catalog
 * folder holds them, against a desktop form that is shown once for the fixture. The fixture fills
 * a temporary folder with two .exe files and one .txt file. The file-monitor test then adds jc.exe
 * and pumps the message loop until the folder reports a change. The other test builds a ParentTask
 * from nested ExternalTask XML over the same files.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.Desktop;

namespace Sage.UI.AppShell.Tests
{
	/// <summary>Elements of a task folder of the desktop, loaded from the folder's task XML.</summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class TaskFolderTests
	{
		private DesktopForm _desktop;
		private string _files;

		[OneTimeSetUp]
		public void StartDesktop()
		{
			_files = Path.Combine(Path.GetTempPath(), "TaskFolderTests" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_files);
			// The files are empty because only their extensions matter to the file map: .exe is
			// mapped and .txt is not.
			foreach (string file in new[] { "ap.exe", "gl.exe", "notes.txt" })
				File.WriteAllText(Path.Combine(_files, file), "");
			_desktop = new DesktopForm();
			_desktop.Show();
			// Showing the form and then pumping pending messages lets the desktop finish starting
			// before any test uses it.
			Application.DoEvents();
		}

		[OneTimeTearDown]
		public void CloseDesktop()
		{
			_desktop.Close();
		}

		private static string ExternalTask(string name, string file, string subElements)
		{
			// Uses single-quoted attributes. The Process attribute holds the program path, and
			// subElements goes inside TaskInfo.
			return "<TaskElement ActivationType='DOT_NET' Assembly='tsShellTasks' Type='Sage.UI.AppShell.ExternalTask'><TaskInfo ID='" + Guid.NewGuid()
				+ "' ShortName='" + name + "' Process='" + file + "'>" + subElements + "</TaskInfo></TaskElement>";
		}

		/// <summary>A folder holding the element, as a catalog's folder holds it.</summary>
		private ITaskElement Load(string element)
		{
			TaskFolder folder = new TaskFolder();
			folder.InitializeFromXml(_desktop, "<TaskInfo Name='Folder'><SubElements>" + element + "</SubElements></TaskInfo>");
			// The wrapper holds exactly one element, so the element under test is at index 0.
			return folder.SubElements[0];
		}

		[Test]
		public void AFileMonitorFolderShowsTheMappedFilesOfItsFolderAndNewOnes()
		{
			ITaskFolder programs = (ITaskFolder)Load("<TaskElement ActivationType='DOT_NET' Assembly='tsShellTaskProviders' Type='Sage.UI.AppShell.FileMonitorTaskFolder'>"
				+ "<TaskInfo Name='Programs' Folder='" + _files + "' UseSubFolders='false'><FileMap>"
				+ "<File Ext='.exe' ActivationType='DOT_NET' Assembly='tsShellTasks' Type='Sage.UI.AppShell.ExternalTask' /></FileMap></TaskInfo></TaskElement>");
			// A snapshot taken before any change and sorted, because the tests don't depend on the
			// folder's order. Names are file names without their extension.
			string[] shown = programs.SubElements.Cast<ITask>().Select(t => t.ShortName).OrderBy(n => n).ToArray();
			bool changed = false;
			programs.FolderContentsChanged += delegate { changed = true; };

			File.WriteAllText(Path.Combine(_files, "jc.exe"), "");
			// Polls for up to 100 × 50 ms, about 5 seconds, and ends early once the event has
			// fired. DoEvents lets work that arrives through the message loop run.
			for (int i = 0; i < 100 && !changed; i++)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}

			// Mono may fail at exit while a watcher runs: this one stops now.
			((FileSystemWatcher)typeof(FileSystemFolderBase).GetField("_watcher", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(programs)).Dispose();

			// notes.txt is absent because the map has no entry for .txt.
			Assert.That(shown, Is.EqualTo(new[] { "ap", "gl" }));
			Assert.That(changed, "a new file changes the folder");
			// SubElements is read again here, so it reflects the folder after jc.exe appeared.
			Assert.That(programs.SubElements.Cast<ITask>().Select(t => t.ShortName), Has.Member("jc"));
		}

		[Test]
		public void AParentTaskHoldsItsTaskAndItsSubTasks()
		{
			string ap = Path.Combine(_files, "ap.exe"), gl = Path.Combine(_files, "gl.exe");
			IParentTask parent = (IParentTask)Load("<TaskElement ActivationType='DOT_NET' Assembly='tsShellTaskProviders' Type='Sage.UI.AppShell.ParentTask'><TaskInfo>"
				+ ExternalTask("Ledgers", ap, "<SubElements>" + ExternalTask("Payables", ap, "") + ExternalTask("General", gl, "") + "</SubElements>")
				+ "</TaskInfo></TaskElement>");

			Assert.That(parent.Task.ShortName, Is.EqualTo("Ledgers"));
			// The nested SubElements of the parent's own task become its SubTasks, in document
			// order.
			Assert.That(parent.SubTasks.Cast<ITask>().Select(t => t.ShortName), Is.EqualTo(new[] { "Payables", "General" }));
		}
	}
}
