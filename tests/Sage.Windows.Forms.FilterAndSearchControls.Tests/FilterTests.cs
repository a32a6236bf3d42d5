/*
 * Builds a company whose core database holds the sample filters from SampleFilters.sql and whose
 * APVEN table has three vendors, then drives FilterSelector and its Manage Filters dialog.
 * Selector connects a FilterSelector to a QueryBuilder over the Vendors entity and passes the
 * VNAME values of each refreshed view to a callback, so tests see exactly which rows a filter lets
 * through. The chosen filter is saved in a settings bucket that belongs to this fixture, which is
 * why a second selector starts on the same filter. RemoveCompany deletes both the temporary folder
 * and that bucket. The dialog test makes its clicks from timer callbacks while the modal dialog is
 * open, holding any exception to rethrow afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JallaNor.QueryBuilder;
using NUnit.Framework;
using Sage.AOF;
using Sage.Data.ELNETIA;
using Sage.Windows.Forms.CompositeControls;

namespace Sage.Windows.Forms.FilterAndSearchControls.Tests
{
	/// <summary>
	/// The filter selector and Manage Filters on the shipped sample filters ("Vendors" in the core
	/// database) over a company's vendors, queried through the sample metadata's Vendors entity. Runs
	/// under Xvfb.
	/// </summary>
	[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
	public class FilterTests
	{
		private string _root;
		private ELNETIASession _session;
		/// <summary>
		/// The GUID suffix keeps saved selector choices from other runs out, and lets teardown
		/// delete exactly this bucket.
		/// </summary>
		private readonly string _bucket = "Vendors" + Guid.NewGuid().ToString("N");

		[OneTimeSetUp]
		public void MakeCompany()
		{
			_root = Path.Combine(Path.GetTempPath(), "SFS" + Guid.NewGuid().ToString("N").Substring(0, 8));
			string company = Path.Combine(_root, "Company1");
			Directory.CreateDirectory(company);
			Directory.CreateDirectory(Path.Combine(_root, "metadata"));
			// File.Copy is called without overwrite, which is fine because the metadata folder has
			// only just been created.
			foreach (string file in Directory.GetFiles(Path.Combine(TestContext.CurrentContext.TestDirectory, "metadata")))
				File.Copy(file, Path.Combine(_root, "metadata", Path.GetFileName(file)));
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _root);
			_session = new ELNETIASession(company, "ann", "");
			ConnectionProvider.EstablishCompanyConnections(_session);
			new WorkingSet().AddValue(Sage.AOF.Constants.Session, _session, WorkingSetScope.Management);
			// The script is split on ";" and each piece runs as one statement; Sql skips the empty
			// and comment-only pieces.
			Sql(_session.CoreConnection.ConnectionString, File.ReadAllText(Path.Combine(TestContext.CurrentContext.TestDirectory, "SampleFilters.sql")).Split(';'));
			// YTDPAID is 250, 40 and 900, so filter F1 is expected to keep the first and third
			// vendors, the two paid over 100, and drop the one at 40.
			Sql(_session.CompanyDataFolderConnection.ConnectionString, "CREATE TABLE APVEN (VENDOR TEXT PRIMARY KEY, VNAME TEXT, YTDPAID NUMERIC)",
				"INSERT INTO APVEN VALUES ('10-1', 'Acme Supply', 250), ('2-7', 'Birch Lumber', 40), ('3-0', 'Cole Paving', 900)");
		}

		[OneTimeTearDown]
		public void RemoveCompany()
		{
			Directory.Delete(_root, true);
			// The selector's saved state sits under the user's local application data, in a folder
			// named after the bucket.
			string settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MINOVIO", "PersistedSettings", _bucket);
			if (Directory.Exists(settings))
				Directory.Delete(settings, true);
		}

		[Test]
		public void ChoosingASavedFilter_ReRunsTheQuery_AndIsChosenAgainNextTime()
		{
			List<string> shown = null;
			using (Form form = new Form())
			{
				FilterSelector selector = Selector(form, rows => shown = rows);
				// Initialize runs the query with no filter, so the callback captures all three
				// names.
				selector.Initialize();
				CollectionAssert.AreEquivalent(new[] { "Acme Supply", "Birch Lumber", "Cole Paving" }, shown, "not filtered at first");

				// Setting SelectedFilter re-runs the query with F1's criteria: 250 and 900 pass,
				// 40 does not.
				selector.SelectedFilter = "F1";
				CollectionAssert.AreEquivalent(new[] { "Acme Supply", "Cole Paving" }, shown);
			}

			shown = null;
			using (Form form = new Form())
			{
				// A new selector with the same bucket is expected to restore F1 and apply it
				// during Initialize.
				FilterSelector selector = Selector(form, rows => shown = rows);
				selector.Initialize();
				Assert.AreEqual("F1", selector.SelectedFilter);
				CollectionAssert.AreEquivalent(new[] { "Acme Supply", "Cole Paving" }, shown);
			}
		}

		[Test]
		public void ReferenceWithoutFiltersThatMustBeFiltered_ShowsAllRows()
		{
			// Adds an "Idle vendors" reference with no filter rows of its own.
			Sql(_session.CoreConnection.ConnectionString, "INSERT INTO QYM_MASTER_FILTER_REFERENCE VALUES ('R2', 'Idle vendors', 'Idle vendor filters', 'vendors', 0, '', 0)");
			List<string> shown = null;
			using (Form form = new Form())
			{
				FilterSelector selector = Selector(form, rows => shown = rows, "Idle vendors");
				selector.Initialize();
				// With no filter to choose, the selector is expected to report "-1" and show all
				// three vendors.
				Assert.AreEqual("-1", selector.SelectedFilter);
				CollectionAssert.AreEquivalent(new[] { "Acme Supply", "Birch Lumber", "Cole Paving" }, shown);
			}
		}

		[Test]
		public void ManageFilters_AddsCopiesAndDeletes_AndRefusesA21stTerm()
		{
			string refusal = null;
			int terms = 0;
			using (Form host = new Form())
			{
				FilterSelector selector = Selector(host, rows => { });
				selector.Initialize();
				host.Show();
				Exception failure = null;
				// Runs for the whole dialog session, keeping the text of the latest message box in
				// refusal and closing each box so the dialog can go on.
				Timer closer = new Timer { Interval = 100 };
				closer.Tick += delegate
				{
					Form message = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
					if (message == null)
						return;
					refusal = (string)message.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(message);
					message.Close();
				};
				closer.Start();
				// Fires once the Manage Filters dialog is visible; the PerformClick below blocks
				// until the dialog closes, so all work on the dialog happens here.
				Timer timer = new Timer { Interval = 100 };
				timer.Tick += delegate
				{
					DataSetupForm dialog = Application.OpenForms.OfType<DataSetupForm>().FirstOrDefault();
					if (dialog == null || !dialog.Visible)
						return;
					timer.Stop();
					try
					{
						// ManageFiltersControl is found by its runtime type name, and its click
						// handler and CriteriaCount are reached by reflection.
						Control details = All(dialog).First(c => c.GetType().Name == "ManageFiltersControl");
						DataSetupListControl list = All(dialog).OfType<DataSetupListControl>().Single();
						Tool(dialog, "Add Filter").PerformClick();
						details.Controls.Find("textBoxFilterName", true)[0].Text = "Big vendors";
						MethodInfo addCondition = details.GetType().GetMethod("linkLabelAddCondition_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic);
						// Twenty-one add-condition clicks; the count is expected to stop at 20,
						// the most terms a filter may hold.
						for (int i = 0; i < 21; i++)
							addCondition.Invoke(details, new object[] { null, null });
						terms = (int)details.GetType().GetProperty("CriteriaCount").GetValue(details, null);
						All(dialog).OfType<Button>().First(b => b.Text == "Save").PerformClick();
						list.SelectRow(Filters().GetFilterRowByID("F1"));
						// Copying F1 and saving should create "Copy of Paid over 100", whose first
						// term keeps F1's two values.
						Tool(dialog, "Copy Filter").PerformClick();
						All(dialog).OfType<Button>().First(b => b.Text == "Save").PerformClick();

						// F2 is the filter the user saved above and can be deleted; deleting the
						// delivered F1 is refused through a message box that the closer timer
						// reads.
						list.SelectRow(Filters().GetFilterRowByID("F2"));
						Tool(dialog, "Delete Filter").PerformClick();
						list.SelectRow(Filters().GetFilterRowByID("F1"));
						Tool(dialog, "Delete Filter").PerformClick();
					}
					catch (Exception e)
					{
						failure = e;
					}
					finally
					{
						// Closing in finally lets the blocked PerformClick return even when a step
						// fails.
						dialog.Close();
					}
				};
				timer.Start();
				host.Controls.Find("buttonManageFilters", true)[0].Focus();
				((Button)selector.Controls.Find("buttonManageFilters", true)[0]).PerformClick();
				closer.Stop();
				if (failure != null)
					throw failure;
			}

			Assert.AreEqual(20, terms);
			FilterReferenceDataSet.FilterReferenceRow saved = Filters();
			Assert.AreEqual(20, saved.GetFilterRow("Big vendors").GetFilterCriteriaTermRows().Length);
			Assert.AreEqual(2, saved.GetFilterRow("Copy of Paid over 100").GetFilterCriteriaTermRows()[0].Values.Length);
			Assert.IsNull(saved.GetFilterRowByID("F2"), "the user's filter is deleted");
			Assert.IsNotNull(saved.GetFilterRowByID("F1"), "the delivered filter stays");
			StringAssert.Contains("cannot be deleted", refusal);
		}

		private FilterSelector Selector(Form form, Action<List<string>> shown, string reference = "Vendors")
		{
			// The QueryBuilder runs the metadata's Vendors/All operation; each EntityRefreshed
			// passes the VNAME list of the new view to the callback.
			QueryBuilder query = new QueryBuilder(null, "Vendors", "All", null, null);
			query.EntityRefreshed += (s, e) => shown(e.View.Cast<System.Data.DataRowView>().Select(r => (string)r["VNAME"]).ToList());
			// Every selector uses the fixture's bucket, so a choice made in one selector is seen
			// by the next.
			FilterSelector selector = new FilterSelector { FilterReferenceName = reference, QueryBuilder = query, TaskSession = new TaskSession(), PersistenceBucketName = _bucket };
			form.Controls.Add(selector);
			return selector;
		}

		private static FilterReferenceDataSet.FilterReferenceRow Filters()
		{
			// Reads the Vendors reference from the core database again, so the assertions check
			// what was saved.
			return FilterReferenceDataSet.SelectByFilterReferenceName("Vendors", "CoreConnection").FilterReference[0];
		}

		/// <summary>
		/// Pre-order walk over every descendant; the parent itself is not yielded.
		/// </summary>
		private static IEnumerable<Control> All(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (Control grandchild in All(child))
					yield return grandchild;
			}
		}

		private static ToolStripItem Tool(Form dialog, string text)
		{
			// Returns the first item with that text across all tool strips in the dialog, and
			// throws if there is none.
			return All(dialog).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.Text == text);
		}

		private static void Sql(string connectionString, params string[] texts)
		{
			using (tsDbConnection connection = new tsDbConnection(connectionString))
			{
				connection.Open();
				// && binds tighter than ||, so a piece runs if it is not blank and does not start
				// with "--", or if it contains CREATE or INSERT anywhere; a CREATE after a leading
				// comment still runs.
				foreach (string text in texts.Where(t => t.Trim().Length > 0 && !t.Trim().StartsWith("--") || t.Contains("CREATE") || t.Contains("INSERT")))
				{
					using (DbCommand command = connection.CreateCommand())
					{
						command.CommandText = text;
						command.ExecuteNonQuery();
					}
				}
			}
		}
	}
}
