/*
 * Drives one desktop main window, shown once for the whole fixture on an STA thread, through its
 * task tree, menus, local message board and instance proxy. Helpers find tree nodes by text, build
 * a shell-script marker program whose log proves that a task ran, and pump the message loop while
 * polling. The User class answers modal dialogs from a timer. It has to exist before the call that
 * opens a dialog, since that call returns only once the dialog closes. Every test shares the same
 * window, so selections and tasks added by one test stay for the tests after it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.Configuration;
using Sage.Messaging;
using Sage.UI.AppShell;

namespace Sage.Desktop.Tests
{
	/// <summary>
	/// The desktop as Desktop.exe starts it: its main window over the configuration and sample catalog
	/// that ship in the shared folder.
	/// </summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class DesktopTests
	{
		/// <summary>
		/// Created in StartDesktop and shared by every test; changes that a test makes to its tree
		/// remain for later tests.
		/// </summary>
		private DesktopForm _desktop;
		/// <summary>
		/// The same window seen as IAppShell, which gives the tests its ID, local message board and
		/// task bar.
		/// </summary>
		private IAppShell Shell { get { return _desktop; } }

		[OneTimeSetUp]
		public void StartDesktop()
		{
			_desktop = new DesktopForm();
			_desktop.Show();
			// Lets the messages queued by showing the window be handled before the first test
			// reads the tree.
			Application.DoEvents();
		}

		[OneTimeTearDown]
		public void CloseDesktop()
		{
			_desktop.Close();
		}

		/// <summary>
		/// Searches the whole tree from its roots, so the first node with exactly this text wins,
		/// wherever it is; null when none matches.
		/// </summary>
		private TreeNode Node(string text)
		{
			return Find(_desktop.Tree.Nodes, text);
		}

		/// <summary>
		/// Depth-first and pre-order: a node is tested before its children, and its whole subtree
		/// before its next sibling. With roots A (child B) and B, searching for "B" returns A's
		/// child, not the second root.
		/// </summary>
		private static TreeNode Find(TreeNodeCollection nodes, string text)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Text == text)
					return node;
				TreeNode found = Find(node.Nodes, text);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>A program (a shell script) that writes its arguments to a file, and that file.</summary>
		internal static string MarkerProgram(string name, out string log)
		{
			// A new folder for each call, named with a 32-digit GUID, keeps the programs and logs
			// of different tests apart.
			string folder = Path.Combine(Path.GetTempPath(), "DesktopTests" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			log = Path.Combine(folder, name + ".log");
			// The program keeps the given name, such as "marker.exe", although it is a shell
			// script.
			string program = Path.Combine(folder, name);
			// The log appears whole (written aside, then renamed), so a test that sees it can read its text.
			File.WriteAllText(program, "#!/bin/sh\necho \"$@\" > '" + log + ".part' && mv '" + log + ".part' '" + log + "'\n");
			// WaitForExit makes sure the script is executable before a test tries to run it.
			Process.Start("chmod", "+x '" + program + "'").WaitForExit();
			return program;
		}

		/// <summary>
		/// Polls up to 100 times, 100 ms apart, so it gives up after about ten seconds plus the
		/// time spent handling messages. It returns quietly on timeout and leaves the failure to
		/// the caller's assertion.
		/// </summary>
		internal static void WaitFor(Func<bool> condition)
		{
			for (int i = 0; i < 100 && !condition(); i++)
			{
				// The test thread is also the window's UI thread, so without DoEvents neither the
				// desktop nor User's timer would get to run while this waits.
				Application.DoEvents();
				Thread.Sleep(100);
			}
		}

		[Test]
		public void StartShowsTheSampleCatalogFromItsEncryptedProviderFile()
		{
			TreeNode folder = Node("Sample Tasks");

			Assert.That(folder, Is.Not.Null, "the folder of Config/Desktop/Catalog/Sample.acx");
			Assert.That(folder.Tag, Is.InstanceOf<ITaskFolder>());
			// Both names must be among the folder's direct children; grandchildren are not looked
			// at.
			Assert.That(folder.Nodes.Cast<TreeNode>().Select(n => n.Text), Has.Member("Messaging Host").And.Member("Modeless Window"));
		}

		[Test]
		public void TaskWhoseFileExistsPolicyFileIsMissingIsDisabled()
		{
			// Every task node carries its ITask in Tag.
			ITask task = (ITask)Node("Payroll (not installed)").Tag;

			Assert.That(task.Enabled, Is.False);
			Assert.That(task.DisabledReasons, Is.Not.Empty);
		}

		[Test]
		public void OpeningAModelessWindowTaskShowsItsForm()
		{
			// The count taken beforehand means exactly one new form must appear.
			int forms = Application.OpenForms.Count;

			((ITask)Node("Modeless Window").Tag).Execute();

			Assert.That(Application.OpenForms.Count, Is.EqualTo(forms + 1));
			// Closes the last open form so that the window does not stay open for the following
			// tests.
			Application.OpenForms[Application.OpenForms.Count - 1].Close();
		}

		[Test]
		public void ExecuteTaskSentThroughTheInstanceProxyRunsTheTask()
		{
			string log;
			string program = MarkerProgram("marker.exe", out log);
			// An EXECUTE_TASK message whose ExtendedXml describes an ExternalTask that starts the
			// marker with the argument "ran"; each run gets a fresh task ID.
			MessageTypeDescriptor message = new MessageTypeDescriptor(tsAppShellMessages.EXECUTE_TASK);
			message.ExtendedXml = "<TaskElement ActivationType=\"DOT_NET\" Assembly=\"tsShellTasks\" Type=\"Sage.UI.AppShell.ExternalTask\">"
				+ "<TaskInfo ID=\"" + Guid.NewGuid() + "\" ShortName=\"Marker\" Process=\"" + program + "\" Arguments=\"ran\" /></TaskElement>";

			AppShellInstanceProxy proxy = new AppShellInstanceProxy();
			// Connects by the running desktop's ID, as a client in another process would.
			proxy.Connect(Shell.ID);
			proxy.SendShellMessage(message.Xml, null);
			// The log only appears once it is complete, so reading it right after this wait sees
			// the whole text.
			WaitFor(() => File.Exists(log));

			// Trim drops the newline that echo adds.
			Assert.That(File.ReadAllText(log).Trim(), Is.EqualTo("ran"));
		}

		/// <summary>
		/// The user, while it lives: answers the modal dialog that is open with OK, counting the setup
		/// warnings and keeping the text of each message box; a file dialog gets FileName, the web link
		/// dialog WebAddress.
		/// </summary>
		internal sealed class User : IDisposable
		{
			/// <summary>
			/// A Windows Forms timer ticks on the UI thread, and only while messages are pumped,
			/// such as inside a modal dialog's own loop or in DoEvents.
			/// </summary>
			private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 100 };
			/// <summary>
			/// Counts every modal dialog answered over the User's whole life, not per dialog.
			/// </summary>
			private int _answers;
			public int SetupWarnings;
			public readonly System.Collections.Generic.List<string> Messages = new System.Collections.Generic.List<string>();
			public string FileName;
			public string WebAddress;

			public User()
			{
				_timer.Tick += delegate
				{
					// The dialog opened last is the one that waits for an answer.
					foreach (Form open in Application.OpenForms.Cast<Form>().Reverse().ToArray())
					{
						// Only modal forms are answered; the desktop window and modeless forms are
						// skipped.
						if (!open.Modal)
							continue;
						// From the 21st answer on, every modal dialog is cancelled, not only the
						// one that came back.
						if (++_answers > 20)
						{
							// A dialog that keeps coming back is cancelled, so that the test fails instead of waiting.
							open.DialogResult = DialogResult.Cancel;
							break;
						}
						// On Mono a file dialog shows as a form whose private owner field holds
						// the FileDialog; when a form has no such field, owner is null and the
						// form is answered like any other dialog.
						FieldInfo owner = open.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
						if (owner != null && owner.GetValue(open) is FileDialog)
						{
							// Mono's file dialog: types the file's name and presses Open.
							FileDialog dialog = (FileDialog)owner.GetValue(open);
							((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Text = FileName;
							((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
							// The dialog is left to the Open button, so no DialogResult is set
							// here.
							break;
						}
						// A setup warning is counted and then answered with OK like any other
						// dialog.
						if (open.Text == "Setup Warning")
							SetupWarnings++;
						else if (open.GetType().Name == "MessageBoxForm")
							Messages.Add((string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open));
						else if (open.GetType().Name == "AddWebLinkForm")
							open.GetType().GetProperty("URL").SetValue(open, WebAddress, null);
						// Dialogs that are not recognised are also answered with OK.
						open.DialogResult = DialogResult.OK;
						// At most one dialog is answered per tick.
						break;
					}
				};
				_timer.Start();
			}

			public void Dispose()
			{
				// Once stopped, later dialogs are no longer answered, so the tests dispose of User
				// through using before leaving its scope.
				_timer.Stop();
			}
		}

		[Test]
		public void ATaskWithASetupWarningAsksOnceAndRunsAfterOk()
		{
			string log;
			string program = MarkerProgram("warned.exe", out log);
			MessageTypeDescriptor message = new MessageTypeDescriptor(tsAppShellMessages.EXECUTE_TASK);
			// The task is wrapped in ExternalTaskWrapper, the type whose run the test expects to
			// ask for a setup warning first.
			message.ExtendedXml = "<TaskElement ActivationType=\"DOT_NET\" Assembly=\"tsDesktopTasks\" Type=\"Sage.ApplicationServices.UI.Desktop.ExternalTaskWrapper\">"
				+ "<TaskInfo ID=\"" + Guid.NewGuid() + "\" ShortName=\"Warned\" Process=\"" + program + "\" Arguments=\"ran\" /></TaskElement>";

			// User is created before the message is sent, because the warning opens as a modal
			// dialog while the message is handled.
			using (User user = new User())
			{
				// Sent on the window's local message board, within this process, with no proxy.
				Shell.LocalMessageBoard.SendMessage(message.Xml, null);
				WaitFor(() => File.Exists(log));
				// Checked inside using, while User still exists; exactly one warning may be
				// counted.
				Assert.That(user.SetupWarnings, Is.EqualTo(1));
			}
			Assert.That(File.ReadAllText(log).Trim(), Is.EqualTo("ran"));
		}

		[Test]
		public void AddTaskAddsAFileTaskAndAWebLinkToTheSelectedFolder()
		{
			string log;
			string program = MarkerProgram("added.exe", out log);
			// Added tasks go into the selected folder, so the folder is selected before the menu
			// is used.
			_desktop.Tree.SelectedNode = Node("Header Settings");
			// The Add Task submenu is taken by position, as the first item of the first top-level
			// menu.
			ToolStripMenuItem addTask = (ToolStripMenuItem)((ToolStripMenuItem)_desktop.MainMenuStrip.Items[0]).DropDownItems[0];

			// FileName is typed into the file dialog and WebAddress into the web link dialog.
			using (new User { FileName = program, WebAddress = "http://www.vendor-home.example/support" })
			{
				addTask.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "File or Application").PerformClick();
				addTask.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Web Link").PerformClick();
			}
			TreeNode folder = Node("Header Settings");
			((ITask)Find(folder.Nodes, "added").Tag).Execute();
			WaitFor(() => File.Exists(log));

			// The web link is expected under the text "support", the last segment of the address
			// given.
			Assert.That(folder.Nodes.Cast<TreeNode>().Select(n => n.Text), Has.Member("support"));
			Assert.That(File.Exists(log), "the added file task runs its file");
		}

		[Test]
		public void AWebLinkWithNoAddressIsReportedAndNothingIsAdded()
		{
			_desktop.Tree.SelectedNode = Node("Header Settings");
			// The number of children before the attempt, compared at the end to show that nothing
			// was added.
			int tasks = Node("Header Settings").Nodes.Count;
			ToolStripMenuItem addTask = (ToolStripMenuItem)((ToolStripMenuItem)_desktop.MainMenuStrip.Items[0]).DropDownItems[0];

			using (User user = new User { WebAddress = "" })
			{
				addTask.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Web Link").PerformClick();
				// Exactly one message box must start with this text; others are ignored.
				Assert.That(user.Messages, Has.One.StartsWith("Web Link could not be added"));
			}
			Assert.That(Node("Header Settings").Nodes.Count, Is.EqualTo(tasks));
		}

		[Test]
		public void F2InTheTreeStartsARename()
		{
			TreeNode task = Node("Modeless Window");
			_desktop.Tree.SelectedNode = task;

			// The key as the tree gets it (Mono's menu leaves F2 to the tree).
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_desktop.Tree, new object[] { new KeyEventArgs(Keys.F2) });

			Assert.That(task.IsEditing, Is.True);
			// Cancels the edit so the task keeps its name for the later tests.
			task.EndEdit(true);
		}

		[Test]
		public void AnEmptyNameIsReportedAndTheOldNameStays()
		{
			TreeNode task = Node("Shortcut");
			task.BeginEdit();
			// BeginEdit puts the edit TextBox among the tree's controls; Single fails unless there
			// is exactly one.
			_desktop.Tree.Controls.OfType<TextBox>().Single().Text = "";

			using (User user = new User())
			{
				// Ending the edit without cancelling commits the empty name, which makes the
				// desktop show a message box, answered by User.
				task.EndEdit(false);
				Assert.That(user.Messages, Has.One.EqualTo("Shortcut could not be renamed: the name is empty."));
			}
			Assert.That(task.Text, Is.EqualTo("Shortcut"));
		}

		[Test]
		public void AWorkflowButtonWhoseCatalogIsMissingIsReported()
		{
			// The Enter Invoices button of the Accounts Payable workflow centre.
			MessageTypeDescriptor message = new MessageTypeDescriptor("EXECUTE_TASK_FROM_PROVIDER");
			// The provider catalog named here is not among the shipped ones, so the message fails.
			message.ExtendedXml = "<TaskInfo Provider='APProvider.acx' TaskID='713ece74-f4f6-481d-8984-090080c49835'/>";

			using (User user = new User())
			{
				Shell.LocalMessageBoard.SendMessage(message.Xml, null);
				// Waits for the message box to be answered rather than for a program's log.
				WaitFor(() => user.Messages.Count > 0);
				Assert.That(user.Messages, Has.One.Contains("APProvider.acx' not found"));
			}
		}

		[Test]
		public void TheShortcutTaskRunsTheTargetOfItsLink()
		{
			// The sample's Desktop.lnk names ..\..\Desktop.exe from its folder (Config\Desktop): copied
			// into the folder of a program of that name, it runs that program.
			string log;
			string program = MarkerProgram("Desktop.exe", out log);
			// The marker sits in folder F, and the link is copied to F/Config/Desktop, so its
			// ..\..\Desktop.exe points back at F/Desktop.exe, the marker.
			string link = Path.Combine(Path.GetDirectoryName(program), "Config", "Desktop", "Desktop.lnk");
			Directory.CreateDirectory(Path.GetDirectoryName(link));
			File.Copy(Paths.SharedFolderItem(@"Config\Desktop\Desktop.lnk"), link);
			MessageTypeDescriptor message = new MessageTypeDescriptor(tsAppShellMessages.EXECUTE_TASK);
			message.ExtendedXml = "<TaskElement ActivationType=\"DOT_NET\" Assembly=\"tsShellTasks\" Type=\"Sage.UI.AppShell.ShellLinkTask\">"
				+ "<TaskInfo ID=\"" + Guid.NewGuid() + "\" ShortName=\"Shortcut\" ShellLink=\"" + link + "\" /></TaskElement>";

			Shell.LocalMessageBoard.SendMessage(message.Xml, null);
			WaitFor(() => File.Exists(log));

			Assert.That(File.Exists(log), "Desktop.exe beside the link's folder ran");
		}

		[Test]
		public void ConnectingToADesktopThatDoesNotRunFails()
		{
			// An ID that no running desktop has makes Connect throw ApplicationException.
			Assert.Throws<ApplicationException>(() => new AppShellInstanceProxy().Connect("no-such-desktop"));
		}

		[Test]
		public void TheTaskConfigurationIsUpdatedBeforeTheTaskBarLoads()
		{
			// TaskConfiguration.xml names Solvinor.* types: TSOfficeUpdater renames them and gives the
			// single-instance task a FileExistsPolicy on its application, which is missing.
			ITaskReference contracts = (ITaskReference)Shell.TaskBar.StartupTask;

			// The task bar's startup task is a reference whose target must already have the
			// renamed type.
			Assert.That(contracts.ReferencedTask.GetType().FullName, Is.EqualTo("Sage.ApplicationServices.UI.Desktop.SingleInstanceTask"));
			// Hidden because the application named in its FileExistsPolicy does not exist.
			Assert.That(contracts.Visible, Is.False);
			Assert.That(File.ReadAllText(Paths.SharedFolderItem(@"Config\Desktop\TaskConfiguration.xml")), Does.Contain("Codebase=\"[tspath://shared]\""));
		}

		[Test]
		public void ResolveProviderKeyAnswersTheProviderFolder()
		{
			// Same message type each time; only the key passed as second argument differs, one
			// known and one unknown.
			string known = Shell.LocalMessageBoard.SendMessage(new MessageTypeDescriptor("ResolveProviderKey").Xml, "Desktop");
			string unknown = Shell.LocalMessageBoard.SendMessage(new MessageTypeDescriptor("ResolveProviderKey").Xml, "Nobody");

			MessageResponseCollection responses = new MessageResponseCollection(known);
			Assert.That(responses.Successes[0].ReturnParams.Find("ProviderFolder").Text, Is.EqualTo(Paths.SharedFolderItem(@"Config\Desktop\Catalog")));
			// An unknown key gives no successful response, rather than an empty folder.
			Assert.That(new MessageResponseCollection(unknown).SuccessCount, Is.EqualTo(0));
		}

		[Test]
		public void ClientsReachTheGlobalDataStoreThroughTheClientActivator()
		{
			// The activator gets its URIs through IdFormatter, which fills in the shell's ID.
			IGlobalDataStore store = new AppShellClientActivator(new IdFormatter(Shell.ID)).GlobalDataStore;

			// The data store keys the folder as the shell ID followed by "DataFolder".
			Assert.That(store.GetData(Shell.ID + "DataFolder"), Is.EqualTo(Paths.Accounting.ApplicationDataFolder));
		}

		private class IdFormatter : Sage.Remoting.IFormatter
		{
			private readonly string _id;
			public IdFormatter(string id) { _id = id; }
			/// <summary>
			/// Puts the ID in place of {0} in the URI; string.Format throws FormatException on a
			/// URI with other stray braces.
			/// </summary>
			public string Format(string uri) { return string.Format(uri, _id); }
		}
	}
}
