/*
 * Starts one desktop for the whole STA fixture, after compiling a small program into a temporary
 * folder that SAGE_ESTIMATING_FOLDER names, and closes both afterwards. Each test finds a task or
 * folder by its text under the "Sample Tasks" node, drives it through a message board or Execute,
 * and checks what it caused: forms at a position, message box text, the file the program writes,
 * or folder change events.
 */
using System;
using System.CodeDom.Compiler;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.CSharp;
using NUnit.Framework;
using Sage.Desktop;
using Sage.Messaging;

namespace Sage.UI.AppShell.Tests
{
	/// <summary>The tasks and folders of tsDesktopTasks as the desktop loads them from its sample catalog.</summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class DesktopTaskTests
	{
		/// <summary>
		/// Shared by every test; made in StartDesktop and closed in CloseDesktop.
		/// </summary>
		private DesktopForm _desktop;
		private string _estimating;

		[OneTimeSetUp]
		public void StartDesktop()
		{
			// The estimating program that the sample's no-chain task runs (tspath://estimating/pewinext.exe): it writes
			// the arguments it was given. It is there before the desktop loads the catalog, as a task whose program is
			// missing then stays disabled.
			_estimating = Path.Combine(Path.GetTempPath(), "DesktopTaskTests" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_estimating);
			// The program joins its arguments with "|" into pewinext.log beside it, so the
			// arguments NOCHAIN, ESTIMATOR and my"pass give NOCHAIN|ESTIMATOR|my"pass.
			CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters { OutputAssembly = Path.Combine(_estimating, "pewinext.exe"), GenerateExecutable = true },
				"class P { static void Main(string[] a) { System.IO.File.WriteAllText(@\"" + Path.Combine(_estimating, "pewinext.log") + "\", string.Join(\"|\", a)); } }");
			Assert.That(compiled.Errors.HasErrors, Is.False, "compiling pewinext.exe");
			Environment.SetEnvironmentVariable("SAGE_ESTIMATING_FOLDER", _estimating);
			_desktop = new DesktopForm();
			_desktop.Show();
			Application.DoEvents();
		}

		[OneTimeTearDown]
		public void CloseDesktop()
		{
			_desktop.Close();
			Directory.Delete(_estimating, true);
		}

		private object Element(string name)
		{
			// Single throws unless exactly one top-level node is named "Sample Tasks", and First
			// throws when no child has the name; the node's Tag is the task or folder object.
			TreeNode folder = _desktop.Tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Sample Tasks");
			return folder.Nodes.Cast<TreeNode>().First(n => n.Text == name).Tag;
		}

		[Test]
		public void AModelessWindowTaskOpensADocumentWindowWhereTheMessageAsks()
		{
			ITask task = (ITask)Element("Document Form");
			// For a task reference, the message type carries the referenced task's ID.
			string taskId = task is ITaskReference ? ((ITaskReference)task).ReferencedTask.ID : task.ID;

			_desktop.LocalMessageBoard.SendMessage(new MessageTypeDescriptor("ModelessWindow.OpenDocument:" + taskId).Xml,
				"<DocumentWindow DocumentID='D1' WindowPosition='120, 80' />");
			Application.DoEvents();
			// Forms are matched by the position the message asked for, and closed before the
			// assert so a failure leaves none open.
			Form[] opened = Application.OpenForms.Cast<Form>().Where(f => f.DesktopLocation == new Point(120, 80)).ToArray();
			foreach (Form form in opened)
				form.Close();

			Assert.That(opened, Is.Not.Empty);
		}

		[Test]
		public void ASqlReportTaskSaysWhereToOpenTheReport()
		{
			string shown = null;
			// The timer ticks on the UI thread, so it can read the message box's private text and
			// close it while Execute waits; ticks before the box appears do nothing.
			System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
			closer.Tick += delegate
			{
				Form message = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
				if (message == null)
					return;
				shown = (string)message.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(message);
				message.Close();
			};
			closer.Start();
			((ITask)Element("SQL Report")).Execute();
			closer.Dispose();

			Assert.That(shown, Is.EqualTo("Open a SQL report on print hub"));
		}

		[Test]
		public void ANoChainTaskHandsTheOperatorsPasswordOverWhole()
		{
			string marker = Path.Combine(_estimating, "pewinext.log");
			_desktop.GlobalDataStore.AddData(_desktop.ID + "UserID", "ESTIMATOR");
			// The quote in the password checks that it reaches the program as one whole argument;
			// both entries are removed in finally so other tests never see them.
			_desktop.GlobalDataStore.AddData(_desktop.ID + "Password", "my\"pass");
			try
			{
				((ITask)Element("Estimate (no chain)")).Execute();
				// The program runs as its own process, so this polls up to 100 × 100 ms for a
				// non-empty log.
				for (int i = 0; i < 100 && !(File.Exists(marker) && new FileInfo(marker).Length > 0); i++)
					Thread.Sleep(100);
			}
			finally
			{
				_desktop.GlobalDataStore.RemoveData(_desktop.ID + "UserID");
				_desktop.GlobalDataStore.RemoveData(_desktop.ID + "Password");
			}

			Assert.That(File.ReadAllText(marker), Is.EqualTo("NOCHAIN|ESTIMATOR|my\"pass"));
		}

		[Test]
		public void AHeaderSettingFolderRefreshesWhenItsFileHeaderIsWritten()
		{
			ITaskFolder folder = (ITaskFolder)Element("Header Settings");
			int changes = 0;
			folder.FolderContentsChanged += delegate { changes++; };

			_desktop.BroadcastMessageBoard.SendMessage(new MessageTypeDescriptor("FileIO.WriteHeader.AP").Xml, null);
			Application.DoEvents();
			// Changes counted after the AP header must stay zero; the GL header is then awaited
			// for up to 20 × 50 ms.
			int otherFile = changes;
			_desktop.BroadcastMessageBoard.SendMessage(new MessageTypeDescriptor("FileIO.WriteHeader.GL").Xml, null);
			for (int i = 0; i < 20 && changes == 0; i++)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}

			Assert.That(otherFile, Is.EqualTo(0));
			Assert.That(changes, Is.GreaterThan(0));
		}
	}
}
