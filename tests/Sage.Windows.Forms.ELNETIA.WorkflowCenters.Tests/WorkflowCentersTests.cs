using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.AOF;
using Sage.Business.AOF.Tests;
using Sage.Business.ELNETIA.Tests;
using Sage.Data.ELNETIA;
using Sage.Desktop;
using Sage.UI.AppShell;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters.Tests
{
	/// <summary>
	/// Stands in, at the door of the accounting server, for the data folder's configuration service:
	/// GL and JC are installed with their master files, PR is not.
	/// </summary>
	public class DataFolderConfigurationService
	{
		public void ApplicationInstalled(WorkingSet ws)
		{
			ws.SetValue("ApplicationInstalled", "GL JC".Contains((string)ws.GetValue("@abbr")) ? 1 : 0);
		}

		public void FileExists(WorkingSet ws)
		{
			ws.SetValue("FileExists", true);
		}
	}

	/// <summary>The general ledger service's fiscal controls: one enterprise fiscal entity in month 3.</summary>
	public class GLCommands
	{
		public void GetFiscalControls(WorkingSet ws)
		{
			DataTable table = new DataTable();
			table.Columns.Add("FISCENT", typeof(int));
			table.Columns.Add("PDATE", typeof(int));
			table.Rows.Add(0, 3);
			DataSet data = new DataSet();
			data.Tables.Add(table);
			ws.SetValue("GLData", data);
		}
	}

	/// <summary>The job cost service: its accounting period (month 7) and whether PJ and PJ jobs exist.</summary>
	public class JCCommands
	{
		public static bool PJ;

		public void GetJCAccountingPeriods_FromJCM(WorkingSet ws)
		{
			DataTable table = new DataTable();
			table.Columns.Add("CCURMTH", typeof(int));
			table.Rows.Add(7);
			DataSet data = new DataSet();
			data.Tables.Add(table);
			ws.SetValue("JCData", data);
		}

		public void PJExists(WorkingSet ws)
		{
			ws.SetValue("PJExists", PJ);
		}

		public void PJJobExists(WorkingSet ws)
		{
			ws.SetValue("PJJobExists", PJ);
		}
	}

	/// <summary>The workflow centres as the desktop opens them from its catalog.</summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class WorkflowCentersTests
	{
		private DesktopForm _desktop;

		[OneTimeSetUp]
		public void StartDesktop()
		{
			Metadata.WriteComponents(
				"DataFolderConfigurationService", typeof(DataFolderConfigurationService), "",
				"GL_Entity_Commands", typeof(GLCommands), "",
				"JC_Entity_Commands", typeof(JCCommands), "");
			string utilities = Path.Combine(Metadata.DataFolder, "Config", "Utilities");
			Directory.CreateDirectory(utilities);
			File.Copy(Path.Combine(Path.GetDirectoryName(typeof(WorkflowCentersFrame).Assembly.Location), "Config", "Utilities", "WorkflowCentersInfo.xml"),
				Path.Combine(utilities, "WorkflowCentersInfo.xml"));
			// The desktop's company: the session whose custom descriptions the pages' captions use.
			AccountingConnectionInfo company = CompanyData.Create(
				"CREATE TABLE CTL_TS_SECTIONS (FLDCODE INTEGER, SECTION INTEGER, CSLEN INTEGER, CSDESC TEXT)",
				"INSERT INTO CTL_TS_SECTIONS VALUES (652, 0, 0, 'change order')");
			ELNETIASession session = new ELNETIASession(company.Database, "ann", "pw");
			ConnectionProvider.EstablishCompanyConnections(session);
			new WorkingSet().AddValue(Sage.AOF.Constants.Session, session, WorkingSetScope.Management);
			CurrentConnectionInfo.SetAccountingInfo(company);
			_desktop = new DesktopForm();
			_desktop.Show();
			Application.DoEvents();
		}

		[OneTimeTearDown]
		public void CloseDesktop()
		{
			_desktop.Close();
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

		private static T Opened<T>() where T : Form
		{
			for (int i = 0; i < 100; i++)
			{
				T form = Application.OpenForms.OfType<T>().LastOrDefault();
				if (form != null)
					return form;
				Application.DoEvents();
				Thread.Sleep(50);
			}
			return null;
		}

		private static IEnumerable<T> All<T>(Control control) where T : Control
		{
			foreach (Control child in control.Controls)
			{
				if (child is T)
					yield return (T)child;
				foreach (T found in All<T>(child))
					yield return found;
			}
		}

		private void Open(string task)
		{
			((ITask)Find(_desktop.Tree.Nodes, task).Tag).Execute();
			Application.DoEvents();
		}

		[Test]
		public void AWorkflowCentreShowsItsDiagramAndItsButtonRunsTheTaskInTheDesktop()
		{
			Open("Cash and Account Management Workflow");
			GeneralLedgerFrame frame = Opened<GeneralLedgerFrame>();

			Assert.That(frame, Is.Not.Null);
			Assert.That(All<WorkflowButton>(frame).Count(), Is.GreaterThanOrEqualTo(3));
			ImageButton monthly = All<ImageButton>(frame).Single(b => b.Name == "imbMonthlyTasks");
			// The button's label is what the user clicks.
			Label label = All<Label>(monthly).First(l => l.Name == "lblImageButton");
			typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(label, new object[] { EventArgs.Empty });

			Assert.That(Opened<MonthlyTasksFrame>(), Is.Not.Null, "EXECUTE_TASK_FROM_PROVIDER AdditionalTools.acx opens Monthly Tasks");
		}

		[Test]
		public void MonthlyTasksShowTheMonthsOfTheInstalledModules()
		{
			Open("Monthly Tasks");
			MonthlyTasksFrame frame = Opened<MonthlyTasksFrame>();
			Dictionary<string, string> months = All<Label>(frame).Where(l => l.Name.EndsWith("CurrentMonth")).ToDictionary(l => l.Name, l => l.Text);

			Assert.That(months["lblPRCurrentMonth"], Is.EqualTo("NA"));
			Assert.That(months["lblJCCurrentMonth"], Does.Contain("Jul"));
			Assert.That(months["lblGLCurrentMonth"], Does.Contain("Mar"));
		}

		[Test]
		public void TheJobCostPageShowsThePJButtonsWhenPJExists()
		{
			JCCommands.PJ = true;
			Open("Job Costing and Contracts Workflow");
			JobCostFrame frame = Opened<JobCostFrame>();
			ImageButton[] buttons = All<ImageButton>(frame).ToArray();

			Assert.That(buttons.Single(b => b.Name == "imbPJOwnerChangeOrders").Visible, Is.True);
			Assert.That(buttons.Single(b => b.Name == "imbJCOwnerChangeOrders").Visible, Is.False);
		}
	}
}
