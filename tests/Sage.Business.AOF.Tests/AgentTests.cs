/*
 * Tests the rules agents on a one-row Lines table: Qty 2, Price 5, Total 0, Posted false. Each
 * test puts the table in a TaskSession, or a plain WorkingSet, under "DataTable" with the agent's
 * settings. It then activates the agent and changes columns so the agent's column-change or
 * row-change handling runs. Components are chosen by name through "ComponentName". Their counters
 * and call lists are static, so tests reset them after activation. Refusals are checked both as
 * the exception thrown from the column assignment and as errors raised through the session's
 * Validation event.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NUnit.Framework;
using Sage.AOF;
using Sage.Data.AOF;

namespace Sage.Business.AOF.Tests
{
	/// <summary>
	/// The rules agents of Sage.Business.AOF, each activated on a task session that holds its
	/// table ("DataTable") and its settings by property name.
	/// </summary>
	[TestFixture]
	public class AgentTests
	{
		private static DataTable Lines()
		{
			DataTable table = new DataTable("Lines");
			table.Columns.Add("Qty", typeof(decimal));
			table.Columns.Add("Price", typeof(decimal));
			table.Columns.Add("Total", typeof(decimal));
			table.Columns.Add("Posted", typeof(bool));
			table.Rows.Add(2m, 5m, 0m, false);
			// AcceptChanges leaves the row Unchanged, so only the changes each test makes are seen
			// as edits.
			table.AcceptChanges();
			return table;
		}

		/// <summary>
		/// Settings alternate name and value: settings[0] is a name, settings[1] its value, and so
		/// on.
		/// </summary>
		private static TaskSession Session(DataTable table, params object[] settings)
		{
			TaskSession session = new TaskSession();
			session.AddValue("DataTable", table);
			for (int i = 0; i < settings.Length; i += 2)
				session.AddValue((string)settings[i], settings[i + 1]);
			return session;
		}

		[Test]
		public void ColumnPrefillAgent_TriggerColumnChanged_RunsPrefill()
		{
			DataTable table = Lines();
			new ColumnPrefillAgent().Activate(Session(table, "ComponentName", "PrefillTotal", "TriggerColumns", new[] { "Qty", "Price" }));
			// The count is reset after activation, so only the changes below are counted.
			PrefillTotal.Calls = 0;

			// Qty is a trigger column, so the prefill runs and Total becomes 3 × 5 = 15.
			table.Rows[0]["Qty"] = 3m;
			Assert.AreEqual(15m, table.Rows[0]["Total"]);
			table.Rows[0]["Posted"] = true;
			Assert.AreEqual(1, PrefillTotal.Calls, "a column that is no trigger runs no prefill");
		}

		[Test]
		public void Activation_RefusesWrongSessionComponentOrColumn()
		{
			// A plain WorkingSet is not a TaskSession, and the agent refuses it with its own name
			// in the message.
			WorkingSet plain = new WorkingSet();
			plain.AddValue("DataTable", Lines());
			ArgumentException noSession = Assert.Throws<ArgumentException>(() => new ValidationAgent().Activate(plain));
			StringAssert.Contains("ValidationAgent", noSession.Message);

			ArgumentException wrongComponent = Assert.Throws<ArgumentException>(() =>
				new ColumnReadOnlyAgent().Activate(Session(Lines(), "ComponentName", "Plain", "ColumnNames", "Qty")));
			StringAssert.Contains("IReadOnlyColumnCheck", wrongComponent.Message);

			ArgumentException noColumn = Assert.Throws<ArgumentException>(() =>
				new ColumnPrefillAgent().Activate(Session(Lines(), "ComponentName", "PrefillTotal", "TriggerColumns", "Discount")));
			StringAssert.Contains("Discount", noColumn.Message);
		}

		[Test]
		public void ColumnReadOnlyAgent_ReadOnlyRow_SendsAndThrowsRowColumnException()
		{
			DataTable table = Lines();
			TaskSession session = Session(table, "ComponentName", "LockedWhenPosted", "ColumnNames", "Qty");
			List<Exception> sent = new List<Exception>();
			session.Validation += (sender, e) => sent.Add(e.Error);
			new ColumnReadOnlyAgent().Activate(session);

			table.Rows[0]["Qty"] = 4m;
			// Setting Qty to 4 is allowed while Posted is false. After Posted becomes true the
			// next Qty change is refused.
			table.Rows[0]["Posted"] = true;
			RowColumnException refused = Assert.Throws<RowColumnException>(() => table.Rows[0]["Qty"] = 9m);

			// The refused value 9 is not kept, and Qty stays 4.
			Assert.AreEqual(4m, table.Rows[0]["Qty"]);
			Assert.AreEqual("Qty", refused.ColumnName);
			Assert.AreEqual(RowColumnException.MessageType.Critical, refused.Type);
			// The thrown exception is the same object that was sent once through Validation.
			CollectionAssert.AreEqual(new Exception[] { refused }, sent);
		}

		[Test]
		public void ColumnValidateValuesAgent_InvalidValue_RejectedWithError()
		{
			DataTable table = Lines();
			TaskSession session = Session(table, "ComponentName", "PositiveValues", "ColumnNames", "Price");
			List<Exception> sent = new List<Exception>();
			session.Validation += (sender, e) => sent.Add(e.Error);
			new ColumnValidateValuesAgent().Activate(session);

			table.Rows[0]["Price"] = 7m;
			RowColumnException refused = Assert.Throws<RowColumnException>(() => table.Rows[0]["Price"] = -1m);

			// The accepted 7 sent nothing, so the single event comes from the refused -1, which
			// leaves Price at 7.
			Assert.AreEqual(7m, table.Rows[0]["Price"]);
			Assert.AreEqual("The value specified (-1) is not valid.", refused.Message);
			Assert.AreEqual(RowColumnException.MessageType.Abort, refused.Type);
			Assert.AreEqual(1, sent.Count);
		}

		[Test]
		public void ValidationAgent_Change_ValidatesColumnAndRow()
		{
			DataTable table = Lines();
			new ValidationAgent().Activate(Session(table, "ComponentName", "RecordingValidator", "ColumnNames", "Qty"));
			RecordingValidator.Calls.Clear();

			table.Rows[0]["Qty"] = 6m;
			table.Rows[0]["Price"] = 1m;
			// Qty is a listed column, so it gets a column check ("Qty=6") followed by a row check.
			// Price is not listed and gets only the row check.
			CollectionAssert.AreEqual(new[] { "Qty=6", "row", "row" }, RecordingValidator.Calls);

			Assert.Throws<ArgumentException>(() => table.Rows[0]["Qty"] = 13m);
			// The refused 13 leaves Qty at 6.
			Assert.AreEqual(6m, table.Rows[0]["Qty"]);
		}

		[Test]
		public void TimeConvertors_LocalToUtcAndBack()
		{
			DateTime noon = new DateTime(2024, 1, 15, 12, 0, 0, DateTimeKind.Local);
			DataTable table = new DataTable("Times");
			table.Columns.Add("At", typeof(DateTime));
			table.Columns.Add("Note", typeof(string));
			table.Rows.Add(noon, "x");
			WorkingSet workingSet = new WorkingSet();
			workingSet.AddValue("DataTable", table);

			// The time convertors also work on a plain WorkingSet, and they change every DateTime
			// value in the table.
			new LocalToUTCTimeConvertor().Activate(workingSet);
			Assert.AreEqual(noon.ToUniversalTime(), table.Rows[0]["At"]);
			// The UTC value is local noon minus the local offset at that moment; at UTC+2, for
			// example, 12:00 becomes 10:00.
			Assert.AreEqual(noon - TimeZoneInfo.Local.GetUtcOffset(noon), (DateTime)table.Rows[0]["At"]);

			new UTCToLocalTimeConvertor().Activate(workingSet);
			Assert.AreEqual(12, ((DateTime)table.Rows[0]["At"]).Hour);
		}

		[Test]
		public void FormulaAgent_ColumnChanged_ComputesFormula()
		{
			DataTable table = Lines();
			// "Qty|Price" lists both trigger columns. ct names the changed row: after Price
			// becomes 4.5, Total = 2 × 4.5 = 9, and after Qty becomes 10, Total = 45.
			new FormulaAgent().Activate(Session(table, "CommandList", new[] { "On entity.Qty|Price changed, ct.Total=ct.Qty*ct.Price" }));

			table.Rows[0]["Price"] = 4.5m;
			Assert.AreEqual(9m, table.Rows[0]["Total"]);
			table.Rows[0]["Qty"] = 10m;
			Assert.AreEqual(45m, table.Rows[0]["Total"]);
		}

		[Test]
		public void FormulaAgent_KeepsTheSpaceBetweenWords()
		{
			DataTable table = Lines();
			table.Columns.Add("Note", typeof(string));
			new FormulaAgent().Activate(Session(table, "CommandList", new[] { "On entity.Qty changed, ct.Note=\"paid in full\"" }));

			// The quoted text must keep its inner spaces when the command is parsed.
			table.Rows[0]["Qty"] = 3m;
			Assert.AreEqual("paid in full", table.Rows[0]["Note"]);
		}

		[Test]
		public void FormulaAgent_RowChanged_CallsService()
		{
			DataTable table = Lines();
			System.Collections.ArrayList log = new System.Collections.ArrayList();
			// The command refers to the session values named Lines and Log. A row change in Lines
			// adds that row's Qty to the Log list.
			new FormulaAgent().Activate(Session(table, "Lines", table, "Log", log, "CommandList", new[] { "On wsT(Lines) changed, wsS(Log).Add({ct.Qty})" }));

			table.Rows[0]["Qty"] = 3m;
			CollectionAssert.AreEqual(new object[] { 3m }, log);
		}

		[Test]
		public void FormulaAgent_CommandWithoutOnClause_IsIllegalSyntax()
		{
			// Without an "On" clause, activation itself fails with a plain Exception.
			Exception refused = Assert.Throws<Exception>(() =>
				new FormulaAgent().Activate(Session(Lines(), "CommandList", new[] { "ct.Total=ct.Qty" })));
			Assert.AreEqual("Illegal syntax", refused.Message);
		}
	}
}
