using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
		private DesktopForm _desktop;
		private IAppShell Shell { get { return _desktop; } }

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

		private TreeNode Node(string text)
		{
			return Find(_desktop.Tree.Nodes, text);
		}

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
			string folder = Path.Combine(Path.GetTempPath(), "DesktopTests" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			log = Path.Combine(folder, name + ".log");
			string program = Path.Combine(folder, name);
			File.WriteAllText(program, "#!/bin/sh\necho \"$@\" > '" + log + "'\n");
			Process.Start("chmod", "+x '" + program + "'").WaitForExit();
			return program;
		}

		internal static void WaitFor(Func<bool> condition)
		{
			for (int i = 0; i < 100 && !condition(); i++)
			{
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
			Assert.That(folder.Nodes.Cast<TreeNode>().Select(n => n.Text), Has.Member("Messaging Host").And.Member("Modeless Window"));
		}

		[Test]
		public void TaskWhoseFileExistsPolicyFileIsMissingIsDisabled()
		{
			ITask task = (ITask)Node("Payroll (not installed)").Tag;

			Assert.That(task.Enabled, Is.False);
			Assert.That(task.DisabledReasons, Is.Not.Empty);
		}

		[Test]
		public void OpeningAModelessWindowTaskShowsItsForm()
		{
			int forms = Application.OpenForms.Count;

			((ITask)Node("Modeless Window").Tag).Execute();

			Assert.That(Application.OpenForms.Count, Is.EqualTo(forms + 1));
			Application.OpenForms[Application.OpenForms.Count - 1].Close();
		}

		[Test]
		public void ExecuteTaskSentThroughTheInstanceProxyRunsTheTask()
		{
			string log;
			string program = MarkerProgram("marker.exe", out log);
			MessageTypeDescriptor message = new MessageTypeDescriptor(tsAppShellMessages.EXECUTE_TASK);
			message.ExtendedXml = "<TaskElement ActivationType=\"DOT_NET\" Assembly=\"tsShellTasks\" Type=\"Sage.UI.AppShell.ExternalTask\">"
				+ "<TaskInfo ID=\"" + Guid.NewGuid() + "\" ShortName=\"Marker\" Process=\"" + program + "\" Arguments=\"ran\" /></TaskElement>";

			AppShellInstanceProxy proxy = new AppShellInstanceProxy();
			proxy.Connect(Shell.ID);
			proxy.SendShellMessage(message.Xml, null);
			WaitFor(() => File.Exists(log));

			Assert.That(File.ReadAllText(log).Trim(), Is.EqualTo("ran"));
		}

		[Test]
		public void ConnectingToADesktopThatDoesNotRunFails()
		{
			Assert.Throws<ApplicationException>(() => new AppShellInstanceProxy().Connect("no-such-desktop"));
		}

		[Test]
		public void TheTaskConfigurationIsUpdatedBeforeTheTaskBarLoads()
		{
			// TaskConfiguration.xml names Solvinor.* types: TSOfficeUpdater renames them and gives the
			// single-instance task a FileExistsPolicy on its application, which is missing.
			ITaskReference contracts = (ITaskReference)Shell.TaskBar.StartupTask;

			Assert.That(contracts.ReferencedTask.GetType().FullName, Is.EqualTo("Sage.ApplicationServices.UI.Desktop.SingleInstanceTask"));
			Assert.That(contracts.Visible, Is.False);
			Assert.That(File.ReadAllText(Paths.SharedFolderItem(@"Config\Desktop\TaskConfiguration.xml")), Does.Contain("Codebase=\"[tspath://shared]\""));
		}

		[Test]
		public void ResolveProviderKeyAnswersTheProviderFolder()
		{
			string known = Shell.LocalMessageBoard.SendMessage(new MessageTypeDescriptor("ResolveProviderKey").Xml, "Desktop");
			string unknown = Shell.LocalMessageBoard.SendMessage(new MessageTypeDescriptor("ResolveProviderKey").Xml, "Nobody");

			MessageResponseCollection responses = new MessageResponseCollection(known);
			Assert.That(responses.Successes[0].ReturnParams.Find("ProviderFolder").Text, Is.EqualTo(Paths.SharedFolderItem(@"Config\Desktop\Catalog")));
			Assert.That(new MessageResponseCollection(unknown).SuccessCount, Is.EqualTo(0));
		}

		[Test]
		public void ClientsReachTheGlobalDataStoreThroughTheClientActivator()
		{
			IGlobalDataStore store = new AppShellClientActivator(new IdFormatter(Shell.ID)).GlobalDataStore;

			Assert.That(store.GetData(Shell.ID + "DataFolder"), Is.EqualTo(Paths.Accounting.ApplicationDataFolder));
		}

		private class IdFormatter : Sage.Remoting.IFormatter
		{
			private readonly string _id;
			public IdFormatter(string id) { _id = id; }
			public string Format(string uri) { return string.Format(uri, _id); }
		}
	}
}
