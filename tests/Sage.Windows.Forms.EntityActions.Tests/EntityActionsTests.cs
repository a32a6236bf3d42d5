/*
 * Sets up a temporary company with the sample metadata, a role that grants the test user exactly
 * one activity, and security switched on, then checks entity actions. One test reads the actions
 * of toolbar reference 1 through the entity service and orders them by display type. The other
 * tests drive the delete, export and print actions directly. Each action asks for its rows or task
 * session through an event, and the tests answer by filling in the event arguments. Export
 * messages arrive on a task session's board through a MessageTargetDispatcher and are collected in
 * _received.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.AOF;
using Sage.Business.AOF;
using Sage.Business.Security;
using Sage.Configuration;
using Sage.Data.ELNETIA;
using Sage.Messaging;
using Sage.Security.Cryptography;

namespace Sage.Windows.Forms.EntityActions.Tests
{
	/// <summary>
	/// The actions of toolbar reference 1 of the shipped sample metadata (delete, export to XML,
	/// print, drill down to invoices), read through the entity service of a company session with security on; "ann" is
	/// granted "AP - Vendors" only.
	/// </summary>
	[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
	public class EntityActionsTests
	{
		private string _root;
		private ELNETIASession _session;
		/// <summary>
		/// Message ids gathered by OnExport, in the order they arrive.
		/// </summary>
		private readonly List<string> _received = new List<string>();

		[OneTimeSetUp]
		public void MakeCompany()
		{
			// A random suffix keeps the temporary folder unique to this run.
			_root = Path.Combine(Path.GetTempPath(), "SEA" + Guid.NewGuid().ToString("N").Substring(0, 8));
			string company = Path.Combine(_root, "Company1");
			Directory.CreateDirectory(company);
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _root);
			// The sample metadata is copied under the temporary folder that SAGE_DATA_FOLDER now
			// names.
			CopyMetadata(_root);
			_session = new ELNETIASession(company, "ann", "");
			ConnectionProvider.EstablishCompanyConnections(_session);
			new WorkingSet().AddValue(Sage.AOF.Constants.Session, _session, WorkingSetScope.Management);

			// Creates and saves an activity named "AP - Vendors"; its generated ActivityId is read
			// back below to link it to the role.
			ActivityServices activities = new ActivityServices { SessionInfo = _session };
			activities.NewActivity();
			activities.CachedActivity.ActivityName = "AP - Vendors";
			activities.SaveActivity();
			// Role R1 holds that one activity and the user belongs to R1, so the user has this
			// single right; the stored hash is the SHA1 hash of "pw".
			Sql("INSERT INTO SEC_ROLES VALUES ('R1', 'Payables')",
				"INSERT INTO SEC_USERS (USER_ID, PASSWORD_HASH) VALUES ('ann', '" + Hasher.ComputeHash(Hasher.HashFunction.SHA1, "pw") + "')",
				"INSERT INTO SEC_USER_ROLES VALUES ('ann', 'R1')",
				"INSERT INTO SEC_ROLE_ACTIVITIES VALUES ('R1', '" + activities.CachedActivity.ActivityId + "')");
			// Turns security on globally, so the rights checks take effect.
			DataRegistry.CreateKeyedValueSet(DataScope.Global, "Security", "Security").SetValue("Security", "Enabled", "true");
			SecureString password = new SecureString();
			foreach (char c in "pw")
				password.AppendChar(c);
			// The credentials must validate, or the whole fixture fails in setup.
			Assert.IsTrue(new UserServices { SessionInfo = _session, UserIdentifier = "ann", ClearTextPassword = password }
				.ValidateCredentials(UserServices.AuthenticationIdentifier.User, false));
		}

		/// <summary>Puts the shipped sample metadata where the entity builders read it.</summary>
		internal static void CopyMetadata(string dataFolder)
		{
			string target = Path.Combine(dataFolder, "metadata");
			Directory.CreateDirectory(target);
			// Copies every file from the metadata folder next to the test binaries, overwriting
			// any file already there.
			foreach (string file in Directory.GetFiles(Path.Combine(TestContext.CurrentContext.TestDirectory, "metadata")))
				File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
		}

		[OneTimeTearDown]
		public void RemoveCompany()
		{
			Directory.Delete(_root, true);
		}

		[Test]
		public void GetEntityActions_LeavesOutTheActionWithoutTheRight_InMetadataOrder()
		{
			// Toolbar reference 1 holds four actions; the user lacks the right that print needs,
			// so three remain.
			List<EntityAction> actions = EntityActionMetadataReader.GetEntityActions(EntityServiceFactory.Create(_session), 1, null);

			Assert.AreEqual(3, actions.Count, "print, which needs 'AP - Vendor reports', is left out");
			// Keys keep each action's position from the metadata, so the left-out action leaves a
			// gap instead of renumbering: 1, 2, 4.
			SortedDictionary<int, EntityAction> toolbar = EntityActionMetadataReader.GetSortedEntityActionsPerType(DisplayMethodType.Control, actions);
			CollectionAssert.AreEqual(new[] { "Export to XML", "Delete", "Invoices" }, toolbar.Values.Select(a => a.ActionDisplayProperties[0].DisplayText).ToArray());
			CollectionAssert.AreEqual(new[] { 1, 2, 4 }, toolbar.Keys.ToArray());
			ActionDisplayProperty delete = toolbar[2].ActionDisplayProperties[0];
			Assert.IsInstanceOf<DefaultDeleteAction>(toolbar[2].Action);
			Assert.AreEqual(Keys.Control | Keys.D, delete.ShortcutKey);
			Assert.AreEqual("Delete (Control+D)", delete.ToolTipHeader);
			CollectionAssert.AreEqual(new[] { "VENDOR" }, toolbar[2].EntityActionColumns);
		}

		[Test]
		public void DefaultDelete_MarksTheSelectedRowsOnlyWhenConfirmed()
		{
			DataTable vendors = new DataTable();
			vendors.Columns.Add("VENDOR", typeof(string));
			vendors.Rows.Add("1");
			vendors.Rows.Add("2");
			vendors.Rows.Add("3");
			// AcceptChanges makes all three rows Unchanged, so Delete marks them Deleted instead
			// of removing rows that are still Added.
			vendors.AcceptChanges();
			DefaultDeleteAction delete = new DefaultDeleteAction();
			// The action takes its rows from this event; rows 0 and 2 are selected and row 1 is
			// not.
			delete.InformationRequiredForAction += (s, e) => { e.SelectedRows = new List<DataRow> { vendors.Rows[0], vendors.Rows[2] }; };
			bool cancel = true;
			// The handler captures cancel, so changing it between the two Perform calls switches
			// the answer.
			delete.ConfirmDelete += (s, e) => e.Cancel = cancel;
			int updates = 0;
			delete.UpdateData += (s, e) => updates++;

			// Cancelled: no row changes state and UpdateData is not raised.
			delete.Perform();
			Assert.IsTrue(vendors.Rows.Cast<DataRow>().All(r => r.RowState == DataRowState.Unchanged));
			Assert.AreEqual(0, updates);

			cancel = false;
			delete.Perform();
			// Confirmed: rows 0 and 2 become Deleted, row 1 stays Unchanged, and UpdateData fires
			// once.
			CollectionAssert.AreEqual(new[] { DataRowState.Deleted, DataRowState.Unchanged, DataRowState.Deleted }, vendors.Rows.Cast<DataRow>().Select(r => r.RowState).ToArray());
			Assert.AreEqual(1, updates);
		}

		[Test]
		public void ExportActions_PutTheirMessagesOnTheTaskSessionsBoard()
		{
			TaskSession task = new TaskSession();
			// The dispatcher routes messages posted on the task session's board to OnExport by
			// method name, and all four export message ids are registered.
			MessageTargetDispatcher dispatcher = new MessageTargetDispatcher(task.MessageBoard());
			foreach (string message in new[] { "ExporttoXmlAll", "ExporttoXmlSelection", "ExporttoExcelAll", "ExporttoExcelSelection" })
				dispatcher.RegisterMessageTargetDelegate(message, this, "OnExport");
			foreach (BaseActionWithEvents action in new BaseActionWithEvents[] { new ExportAllToXmlAction(), new ExportSelectionToXmlAction(), new ExportAllToExcelAction(), new ExportSelectionToExcelAction() })
			{
				// Each action gets the task session from this event and posts its message there,
				// so the order of the Perform calls sets the order in _received.
				action.InformationRequiredForAction += (s, e) => e.TaskSession = task;
				action.Perform();
			}
			dispatcher.UnRegisterAll();

			CollectionAssert.AreEqual(new[] { "ExporttoXmlAll", "ExporttoXmlSelection", "ExporttoExcelAll", "ExporttoExcelSelection" }, _received);
		}

		[Test]
		public void PrintActions_SayThePrintHubIsNotAvailable_ForSelectedRowsOnly()
		{
			string shown = null;
			// Polls every 100 ms for the message box, keeps its private text and closes it, so
			// Perform can return.
			Timer closer = new Timer { Interval = 100 };
			closer.Tick += delegate
			{
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
				if (box == null)
					return;
				shown = (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(box);
				box.Close();
			};
			closer.Start();
			DataTable vendors = new DataTable();
			vendors.Columns.Add("VENDOR", typeof(string));
			vendors.Rows.Add("1");
			DefaultActionPrintAll print = new DefaultActionPrintAll();
			List<DataRow> selected = null;
			// The handler captures selected: with null, the action reports it is not available,
			// and with one row it becomes available.
			print.InformationRequiredtoCheckActionAvailability += (s, e) => e.SelectedRows = selected;
			Assert.IsFalse(print.Available());
			selected = new List<DataRow> { vendors.Rows[0] };
			Assert.IsTrue(print.Available());
			print.Perform();
			closer.Stop();
			Assert.AreEqual("Print hub not yet available", shown);
		}

		private string OnExport(string messageTypeDescriptor, object argument)
		{
			// The descriptor arrives as XML; parsing it gives back the message id that was
			// registered.
			_received.Add(new MessageTypeDescriptor { Xml = messageTypeDescriptor }.MessageId);
			return null;
		}

		private void Sql(params string[] texts)
		{
			// Each call uses a fresh connection and runs the statements in order; the first one
			// that fails throws.
			using (tsDbConnection connection = new tsDbConnection(_session.CompanyDataFolderConnection.ConnectionString))
			{
				connection.Open();
				foreach (string text in texts)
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
