/*
 * Feeds task bar XML to each IConfigUpdateProvider and checks the rewritten document. Update
 * returns whether anything changed, and only then is UpdatedConfig loaded. For an unchanged input
 * the helper returns an empty document.
 */
using System.Xml;
using NUnit.Framework;

namespace Sage.Desktop.Tests
{
	/// <summary>The task-configuration updaters that the desktop runs at start.</summary>
	[TestFixture]
	public class ConfigUpdaterTests
	{
		/// <summary>
		/// expectChange defaults to true; when it is false, UpdatedConfig is never read.
		/// </summary>
		private static XmlDocument Updated(IConfigUpdateProvider updater, string config, bool expectChange = true)
		{
			Assert.That(updater.Update(config), Is.EqualTo(expectChange));
			XmlDocument document = new XmlDocument();
			if (expectChange)
				document.LoadXml(updater.UpdatedConfig);
			return document;
		}

		[Test]
		public void CodebaseUpdaterAddsTheSharedCodebaseToTheDesktopsOwnAssemblies()
		{
			// Only the tsDesktopTasks task, which has no Codebase, gains the shared one. The
			// tsShellTasks task stays without a Codebase, and the existing Codebase on the third
			// task is kept.
			XmlDocument document = Updated(new CodebaseUpdater(),
				"<TaskBar><Task Assembly='tsDesktopTasks' Type='X'/><Task Assembly='tsShellTasks' Type='Y'/><Task Assembly='tsInqMnu' Codebase='[c:\\old]'/></TaskBar>");

			XmlNodeList tasks = document.SelectNodes("//Task");
			Assert.That(tasks[0].Attributes["Codebase"].Value, Is.EqualTo("[tspath://shared]"));
			Assert.That(tasks[1].Attributes["Codebase"], Is.Null);
			Assert.That(tasks[2].Attributes["Codebase"].Value, Is.EqualTo("[c:\\old]"));
		}

		[Test]
		public void CodebaseUpdaterReportsNoChangeWhenNothingIsAdded()
		{
			// A tsShellTasks task alone gets no codebase, so Update returns false.
			Updated(new CodebaseUpdater(), "<TaskBar><Task Assembly='tsShellTasks' Type='Y'/></TaskBar>", false);
		}

		[Test]
		public void TSOfficeUpdaterRenamesOldTypesMovesCrystalTasksAndAddsFileExistsPolicies()
		{
			// The first task has an old type name and an Application path, the second is a report
			// task in tsShellTasks, and the third carries an ID that the updater removes.
			XmlDocument document = Updated(new TSOfficeUpdater(),
				"<TaskBar><Task Assembly='tsDesktopTasks' Type=\"Solvinor.ApplicationServices.UI.Desktop.SingleInstanceTask\"><TaskInfo ID='a' ShortName='A' Application='tspath://accounting/JC.EXE'/></Task>"
				+ "<Task Assembly='tsShellTasks' Type=\"Solvinor.UI.AppShell.CrystalReportTask\"><TaskInfo ID='b' ShortName='B'/></Task>"
				+ "<Task Assembly='x' Type='y'><TaskInfo ID='ef1c24e1-f941-4635-b1be-dfc3ef81186f' ShortName='PJ'/></Task></TaskBar>");

			XmlNode launch = document.SelectSingleNode("//Task[TaskInfo/@ID='a']");
			Assert.That(launch.Attributes["Type"].Value, Is.EqualTo("Sage.ApplicationServices.UI.Desktop.SingleInstanceTask"));
			// The added FileExistsPolicy takes its FileSpec from the task's Application attribute.
			Assert.That(launch.SelectSingleNode("TaskInfo/TaskPolicies/TaskPolicy[@Type='Sage.UI.AppShell.FileExistsPolicy']/PolicyInfo/FileExistsInfo/@FileSpec").Value, Is.EqualTo("tspath://accounting/JC.EXE"));
			// The report task moves to the tsShellReportWindow assembly.
			Assert.That(document.SelectSingleNode("//Task[TaskInfo/@ID='b']/@Assembly").Value, Is.EqualTo("tsShellReportWindow"));
			Assert.That(document.SelectSingleNode("//TaskInfo[@ID='ef1c24e1-f941-4635-b1be-dfc3ef81186f']"), Is.Null);
		}

		[Test]
		public void TSOffice97SetsProcessReuseAndKeepsOneFileExistsPolicyATask()
		{
			IConfigUpdateProvider updater = new TSOffice97();
			// The task has an old WindowStrategy and two identical FileExistsPolicy entries.
			string config = "<TaskBar><Task Assembly='tsDesktopTasks' Type='Sage.ApplicationServices.UI.Desktop.SingleInstanceTask'>"
				+ "<TaskInfo ID='ef585ee6-018d-47d9-a9e7-e4ac03ce04d3' ShortName='A' Application='A.EXE' WindowStrategy='WSOld'><TaskPolicies>"
				+ "<TaskPolicy Type='Sage.UI.AppShell.FileExistsPolicy'/><TaskPolicy Type='Sage.UI.AppShell.FileExistsPolicy'/></TaskPolicies></TaskInfo></Task></TaskBar>";

			XmlDocument document = Updated(updater, config);

			XmlNode info = document.SelectSingleNode("//TaskInfo");
			Assert.That(info.Attributes["WindowStrategy"].Value, Is.EqualTo("WSFramedModal"));
			Assert.That(info.Attributes["Reinitialize"].Value, Is.EqualTo("True"));
			Assert.That(info.Attributes["CacheProcess"].Value, Is.EqualTo("True"));
			// The two duplicate policies end as one.
			Assert.That(info.SelectNodes("TaskPolicies/TaskPolicy").Count, Is.EqualTo(1));
		}

		[Test]
		public void S300ELNETIA_12_1RemovesRetiredTasksOnly()
		{
			// The task with the retired ID is removed and the one with ID keep stays; input with
			// no retired task reports no change.
			XmlDocument document = Updated(new S300ELNETIA_12_1(),
				"<TaskBar><Task><TaskInfo ID='4870a67b-7574-4414-aa93-6f2062436d5b'/></Task><Task><TaskInfo ID='keep'/></Task></TaskBar>");

			Assert.That(document.SelectNodes("//Task").Count, Is.EqualTo(1));
			Updated(new S300ELNETIA_12_1(), "<TaskBar><Task><TaskInfo ID='keep'/></Task></TaskBar>", false);
		}
	}
}
