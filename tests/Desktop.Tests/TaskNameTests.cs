using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.Configuration;

namespace Sage.Desktop.Tests
{
	/// <summary>Names of tasks and folders, kept per company across starts of the desktop.</summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class TaskNameTests
	{
		private static DesktopForm Start()
		{
			DesktopForm desktop = new DesktopForm();
			desktop.Show();
			Application.DoEvents();
			return desktop;
		}

		private static TreeNode Find(DesktopForm desktop, string text)
		{
			foreach (TreeNode node in Flatten(desktop.Tree.Nodes))
				if (node.Text == text)
					return node;
			return null;
		}

		private static System.Collections.Generic.IEnumerable<TreeNode> Flatten(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				yield return node;
				foreach (TreeNode child in Flatten(node.Nodes))
					yield return child;
			}
		}

		[Test]
		public void RenamedTaskAndFolderKeepTheirNamesAfterTheDesktopRestarts()
		{
			// The company: the desktop's data folder.
			string company = Path.Combine(Path.GetTempPath(), "DesktopNames" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(company);
			string dataFolder = Environment.GetEnvironmentVariable("SAGE_DATA_FOLDER");
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", company);
			try
			{
				DesktopForm first = Start();
				first.Rename(Find(first, "Retired Task"), "Old Task");
				first.Rename(Find(first, "Header Settings"), "Ledger Headers");
				Assert.That(Find(first, "Old Task"), Is.Not.Null);
				first.Close();

				DesktopForm second = Start();
				TreeNode task = Find(second, "Old Task");
				TreeNode folder = Find(second, "Ledger Headers");
				second.Close();

				Assert.That(task, Is.Not.Null);
				Assert.That(folder, Is.Not.Null);
				string names = File.ReadAllText(Path.Combine(Paths.MyDocumentsMINOVIOFolder, "TaskInformation.xml"));
				Assert.That(names, Does.Contain("Old Task").And.Contain("Ledger Headers"));
			}
			finally
			{
				Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", dataFolder);
			}
		}
	}
}
