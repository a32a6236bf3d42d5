/*
 * One desktop form is started and shown for the whole fixture, and tasks are run the way the
 * desktop runs them. One task comes from the "Sample Tasks" node of the desktop's tree, and an
 * SDIWindowTask is sent as an EXECUTE_TASK message on the local message board.
 * FileExtensionTaskFactory builds tasks from files. A timer answers the modal box that a disabled
 * task shows and records its caption and text.
 */
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.Desktop;
using Sage.Messaging;

namespace Sage.UI.AppShell.Tests
{
	/// <summary>The tasks of tsShellTasks as the desktop runs them from its sample catalog.</summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class ShellTaskTests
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

		private ITask Task(string name)
		{
			TreeNode folder = _desktop.Tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Sample Tasks");
			// Single fails unless exactly one top-level node is named "Sample Tasks". Each child
			// node keeps its task in Tag.
			return (ITask)folder.Nodes.Cast<TreeNode>().First(n => n.Text == name).Tag;
		}

		[Test]
		public void ADisabledTaskShowsThatItIsDisabled()
		{
			string caption = null, message = null;
			// Execute blocks on a modal box. This timer ticks inside that modal loop and plays the
			// user who dismisses it.
			System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 100 };
			user.Tick += delegate
			{
				// The first modal open form is taken to be the box shown by the disabled task.
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
				if (box != null)
				{
					caption = box.Text;
					// The text is read from a non-public instance field, so this line depends on
					// that field's name in the message box form.
					message = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
					// Setting DialogResult on a modal form closes it, which lets Execute return.
					box.DialogResult = DialogResult.OK;
				}
			};
			user.Start();
			Task("Retired Task").Execute();
			user.Stop();

			Assert.That(caption, Is.EqualTo("Retired Task"));
			StringAssert.Contains("currently disabled", message);
		}

		/// <summary>A content window of Windows Forms (the sample's browser window needs WPF, which Mono lacks).</summary>
		public class NotesWindow : FormContentWindow
		{
			protected override Form CreateContentWindow()
			{
				// The returned form is hosted inside a tab page of the desktop, as the test below
				// checks.
				return new Form { Text = "Notes" };
			}
		}

		[Test]
		public void AnSdiWindowTaskOpensItsContentWindowInTheDesktop()
		{
			TabControl contentArea = _desktop.Controls.OfType<TabControl>().Single();
			// The tab count is taken first, so the check counts only the window this message
			// opens.
			int windows = contentArea.TabPages.Count;
			MessageTypeDescriptor message = new MessageTypeDescriptor(tsAppShellMessages.EXECUTE_TASK);
			// ExtendedXml carries the whole task element. Its TaskInfo names the window type that
			// is created from this test assembly.
			message.ExtendedXml = "<TaskElement ActivationType='DOT_NET' Assembly='tsShellTasks' Type='Sage.UI.AppShell.SDIWindowTask'><TaskInfo ID='" + System.Guid.NewGuid()
				+ "' ShortName='Notes' ActivationType='DOT_NET' Assembly='tsShellTasks.Tests' Type='" + typeof(NotesWindow).FullName + "' /></TaskElement>";

			// The assertions follow at once, so the message is expected to be handled before
			// SendMessage returns.
			_desktop.LocalMessageBoard.SendMessage(message.Xml, null);

			Assert.That(contentArea.TabPages.Count, Is.EqualTo(windows + 1));
			// The new tab is selected, and its Tag holds the content window object.
			Assert.That(contentArea.SelectedTab.Tag, Is.InstanceOf<NotesWindow>());
			Assert.That(contentArea.SelectedTab.Controls.OfType<Form>().Single().Text, Is.EqualTo("Notes"));
		}

		[Test]
		public void TheTaskFactoryOfAFileIsTheOneTaskFactoryXmlNamesForItsExtension()
		{
			string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ShellTaskTests" + System.Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(folder);
			string link = System.IO.Path.Combine(folder, "Support.url"), program = System.IO.Path.Combine(folder, "tool.exe");
			// An INI-style shortcut file. The URL= line becomes the WebLinkTask's Document.
			System.IO.File.WriteAllText(link, "[InternetShortcut]\nURL=http://www.vendor-home.example/support\n");
			System.IO.File.WriteAllText(program, "");
			// The factory picks a task type from the file's extension.
			FileExtensionTaskFactory factory = new FileExtensionTaskFactory();
			factory.Initialize(_desktop);

			ITask web = factory.CreateTask(link);
			ITask external = factory.CreateTask(program);

			Assert.That(web, Is.InstanceOf<WebLinkTask>());
			Assert.That(((WebLinkTask)web).Document, Is.EqualTo("http://www.vendor-home.example/support"));
			// An exact type check: an ExternalTask subclass would fail it, while an InstanceOf
			// check would pass.
			Assert.That(external.GetType(), Is.EqualTo(typeof(ExternalTask)), "an extension that TaskFactory.xml doesn't name");
		}
	}
}
