/*
 * Starts the desktop form from bin/ in a separate application domain, renames three tree nodes,
 * closes it, starts it again and checks that the new names return. InstalledDesktop is created in
 * that domain and driven from the test across the domain boundary. It reaches the form's Tree and
 * Rename members by reflection. The company folder is a fresh temporary SAGE_DATA_FOLDER.
 * TaskInformation.xml is then checked for the company's entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.Configuration;

namespace Sage.Desktop.Tests
{
	/// <summary>
	/// Names of tasks and folders, kept per company across starts of the desktop. The desktop runs as
	/// Desktop.exe runs from bin/: in an application domain based there, so that its shared folder
	/// is bin/ with its plug-ins.
	/// </summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class TaskNameTests
	{
		/// <summary>The desktop of bin/, reached by name in its own application domain.</summary>
		public class InstalledDesktop : MarshalByRefObject
		{
			private Form _desktop;

			public void Start()
			{
				// Assembly.Load resolves against this domain's ApplicationBase, bin/, so the
				// installed Desktop assembly and its plug-ins load there.
				_desktop = (Form)Activator.CreateInstance(Assembly.Load("Desktop").GetType("Sage.Desktop.DesktopForm"));
				_desktop.Show();
				Application.DoEvents();
			}

			public void Rename(string text, string name)
			{
				// Nodes are matched by their visible text. With duplicate texts, the first match
				// in a depth-first search wins.
				_desktop.GetType().GetMethod("Rename").Invoke(_desktop, new object[] { Find(Tree.Nodes, text), name });
			}

			public List<string> Names()
			{
				List<string> names = new List<string>();
				// Names are collected depth first, each parent before its children.
				Collect(Tree.Nodes, names);
				return names;
			}

			public void Close()
			{
				_desktop.Close();
			}

			private TreeView Tree
			{
				get { return (TreeView)_desktop.GetType().GetProperty("Tree").GetValue(_desktop, null); }
			}

			private static void Collect(TreeNodeCollection nodes, List<string> names)
			{
				foreach (TreeNode node in nodes)
				{
					names.Add(node.Text);
					Collect(node.Nodes, names);
				}
			}

			private static TreeNode Find(TreeNodeCollection nodes, string text)
			{
				foreach (TreeNode node in nodes)
				{
					// A matching node is returned before its children are searched.
					TreeNode found = node.Text == text ? node : Find(node.Nodes, text);
					if (found != null)
						return found;
				}
				return null;
			}
		}

		[Test]
		public void RenamedTasksKeepTheirNamesAfterTheDesktopRestartsAndTheFirstFolderIsWritten()
		{
			string bin = Path.GetFullPath(Path.Combine(TestContext.CurrentContext.TestDirectory, "..", "..", "..", "..", "bin"));
			string company = Path.Combine(Path.GetTempPath(), "DesktopNames" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(company);
			string dataFolder = Environment.GetEnvironmentVariable("SAGE_DATA_FOLDER");
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", company);
			AppDomain domain = AppDomain.CreateDomain("Desktop", null, new AppDomainSetup { ApplicationBase = bin });
			try
			{
				// The test assembly is loaded into the new domain. The test gets back a proxy, as
				// InstalledDesktop derives from MarshalByRefObject.
				InstalledDesktop desktop = (InstalledDesktop)domain.CreateInstanceFromAndUnwrap(typeof(InstalledDesktop).Assembly.Location, typeof(InstalledDesktop).FullName);
				desktop.Start();
				Assert.That(desktop.Names(), Has.Member("Monthly Tasks"), "the workflow centres' plug-in in bin/ (built with Enterprise.sln)");
				desktop.Rename("Monthly Tasks", "Month End");
				desktop.Rename("Retired Task", "Old Task");
				desktop.Rename("Header Settings", "Ledger Headers");
				desktop.Close();

				// This is a new form in the same domain, so the renamed texts must come from what
				// was kept for the company.
				desktop.Start();
				List<string> names = desktop.Names();
				desktop.Close();

				Assert.That(names, Has.Member("Month End").And.Member("Old Task").And.Member("Ledger Headers").And.No.Member("Monthly Tasks"));
				// The task information service writes the names of the catalog's first folder, the
				// workflow centres of AdditionalTools.acx, and only those.
				string information = File.ReadAllText(Path.Combine(Paths.MyDocumentsMINOVIOFolder, "TaskInformation.xml"));
				// The slice runs from the company's folder name to the next </CompanyInformation>,
				// so names listed for other companies are not checked.
				int entry = information.IndexOf(Path.GetFileName(company), StringComparison.OrdinalIgnoreCase);
				Assert.That(entry, Is.GreaterThan(0), "the company's entry");
				information = information.Substring(entry, information.IndexOf("</CompanyInformation>", entry) - entry);
				Assert.That(information, Does.Contain("Month End").And.Contain("Payroll Workflow").And.Not.Contain("Old Task"));
			}
			finally
			{
				AppDomain.Unload(domain);
				// Puts back the caller's SAGE_DATA_FOLDER, which is null if it was unset.
				Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", dataFolder);
			}
		}
	}
}
