using System.Drawing;
using System.Reflection;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.Desktop;
using Sage.Messaging;

namespace Sage.UI.AppShell.Tests
{
	/// <summary>The tasks and folders of tsDesktopTasks as the desktop loads them from its sample catalog.</summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class DesktopTaskTests
	{
		private DesktopForm _desktop;

		[OneTimeSetUp]
		public void StartDesktop()
		{
			_desktop = new DesktopForm();
			_desktop.Show();
			Application.DoEvents();
		}

		[OneTimeTearDown]
		public void CloseDesktop()
		{
			_desktop.Close();
		}

		private object Element(string name)
		{
			TreeNode folder = _desktop.Tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Sample Tasks");
			return folder.Nodes.Cast<TreeNode>().First(n => n.Text == name).Tag;
		}

		[Test]
		public void AModelessWindowTaskOpensADocumentWindowWhereTheMessageAsks()
		{
			ITask task = (ITask)Element("Document Form");
			// A sample entry may be a reference. The message is addressed by the referenced task's
			// ID.
			string taskId = task is ITaskReference ? ((ITaskReference)task).ReferencedTask.ID : task.ID;

			_desktop.LocalMessageBoard.SendMessage(new MessageTypeDescriptor("ModelessWindow.OpenDocument:" + taskId).Xml,
				"<DocumentWindow DocumentID='D1' WindowPosition='120, 80' />");
			Application.DoEvents();
			// The new window is found by the position the message asked for. Every match is closed
			// before the assertion so a failure leaves no window open.
			Form[] opened = Application.OpenForms.Cast<Form>().Where(f => f.DesktopLocation == new Point(120, 80)).ToArray();
			foreach (Form form in opened)
				form.Close();

			Assert.That(opened, Is.Not.Empty);
		}

		[Test]
		public void ASqlReportTaskSaysWhereToOpenTheReport()
		{
			string shown = null;
			// Execute shows a modal message box and blocks. This timer ticks inside the box's
			// message loop, reads the text from the box's private field and closes it. Without it,
			// Execute would not return.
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
		public void AHeaderSettingFolderRefreshesWhenItsFileHeaderIsWritten()
		{
			ITaskFolder folder = (ITaskFolder)Element("Header Settings");
			int changes = 0;
			folder.FolderContentsChanged += delegate { changes++; };

			_desktop.BroadcastMessageBoard.SendMessage(new MessageTypeDescriptor("FileIO.WriteHeader.AP").Xml, null);
			Application.DoEvents();
			// AP's count is taken after one pump and must stay 0. Only GL's header write should
			// refresh this folder.
			int otherFile = changes;
			_desktop.BroadcastMessageBoard.SendMessage(new MessageTypeDescriptor("FileIO.WriteHeader.GL").Xml, null);
			// Polls up to 20 × 50 ms = 1 s, stopping at the first refresh.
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
