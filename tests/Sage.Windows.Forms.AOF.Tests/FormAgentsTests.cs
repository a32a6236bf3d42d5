/*
 * Each test gets a shown form holding a caption label and a text box. The extender maps the text
 * box to column DisplayName of source table Filter, and the label gets a null column name. Agents
 * look up their collaborators in the TaskSession under the keys held in their own properties, so
 * each test stores values under those keys before calling Activate. The private Loader, Field and
 * Formatter classes supply the metadata and token replacement that the initialization agent reads.
 */
using System;
using System.Data;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.AOF;
using Sage.Data.AOF;
using Sage.Data.MetaData;
using Sage.Formatting;

namespace Sage.Windows.Forms.AOF.Tests
{
	/// <summary>
	/// The form agents as a filter or setup page joins them: the extender names each control's
	/// column, the host puts it into the task session and activates the agents. Runs under Xvfb.
	/// </summary>
	[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
	public class FormAgentsTests
	{
		private Form _form;
		private TextBox _name;
		private Label _caption;
		private AgentControlExtender _extender;
		private TaskSession _session;

		[SetUp]
		public void SetUp()
		{
			_form = new Form();
			_caption = new Label { Text = "Name of «Company»" };
			_name = new TextBox();
			_form.Controls.Add(_caption);
			_form.Controls.Add(_name);
			_extender = new AgentControlExtender();
			// The caption gets a null column name, so it has no mapping; the binding test checks
			// that it stays unbound.
			_extender.SetColumnName(_caption, null);
			_extender.SetMappingName(_name, "DisplayName");
			_extender.SetSourceTableName(_name, "Filter");
			_session = new TaskSession();
			_form.Show();
		}

		[TearDown]
		public void TearDown()
		{
			_form.Dispose();
		}

		[Test]
		public void UseDataTable_BindsMappedControlsToTheirColumn()
		{
			DataTable table = new DataTable();
			table.Columns.Add("DisplayName");
			table.Rows.Add("Open invoices");

			// UseDataTable binds the text box by its mapping name, so it shows "Open invoices",
			// the value in the table's single row.
			_extender.UseDataTable(table);

			Assert.AreEqual("Open invoices", _name.Text);
			Assert.IsNull(_caption.DataBindings["Text"], "a control without a mapping name stays unbound");
		}

		[Test]
		public void FormValidationManager_WarnsAtTheMappedControlUntilItChanges()
		{
			// ControlExtender holds only the session key "Extender"; Activate finds the extender
			// because the next line stores it under that same key.
			FormValidationManagerAgentSyncfusion agent = new FormValidationManagerAgentSyncfusion { ControlExtender = "Extender", ParentContainer = _form };
			_session.SetValue(agent.ControlExtender, _extender);
			agent.Activate(_session);

			// The warning names the column DisplayName, and the agent reaches the text box through
			// the extender's mapping. Editing the text afterwards clears the message.
			agent.Warning(null, new RowColumnException(null, "DisplayName", "Name is required", DataRowAction.Nothing, RowColumnException.MessageType.Undefined));
			Assert.AreEqual("Name is required", agent.GetMessage(_name));

			_name.Text = "x";
			Assert.AreEqual(string.Empty, agent.GetMessage(_name));
		}

		[Test]
		public void FormValidationManager_StickyMessageSurvivesAnEdit()
		{
			// With StickMessages set, the warning stays on the control after its text changes.
			FormValidationManagerAgentSyncfusion agent = new FormValidationManagerAgentSyncfusion { ControlExtender = "Extender", ParentContainer = _form, StickMessages = true };
			_session.SetValue(agent.ControlExtender, _extender);
			agent.Activate(_session);

			agent.Warning(null, new RowColumnException(null, "DisplayName", "Name is required", DataRowAction.Nothing, RowColumnException.MessageType.Undefined));
			_name.Text = "x";

			Assert.AreEqual("Name is required", agent.GetMessage(_name));
		}

		[Test]
		public void ControlInitialization_SetsLengthsFromMetadataAndFormatsCaptions()
		{
			// Each of the four properties is a session key, and the four SetValue calls below fill
			// those keys before activation.
			BaseControlInitializationAgent agent = new BaseControlInitializationAgent { ControlContainer = "Controls", ControlExtender = "Extender", MetaDataLoaderWorkingSetId = "Loader", FormattingServiceWorkingSetId = "Formatter" };
			_session.SetValue(agent.ControlContainer, _form.Controls);
			_session.SetValue(agent.ControlExtender, _extender);
			// The Loader answers only "Filter.DisplayName", the source table and mapping name
			// joined by a dot, and its field length of 30 becomes the box's MaxLength.
			_session.SetValue(agent.MetaDataLoaderWorkingSetId, new Loader());
			_session.SetValue(agent.FormattingServiceWorkingSetId, new Formatter());

			agent.Activate(_session);

			Assert.AreEqual(30, _name.MaxLength);
			// The formatter replaces the token in the label's text, which the agent formats as a
			// caption.
			Assert.AreEqual("Name of Acme", _caption.Text);
		}

		[Test]
		public void ComboBoxAutoDropWidth_WidensTheListToItsLongestItem()
		{
			// The box is 40 pixels wide and holds one item far longer than that, so a widened list
			// must exceed 40.
			ComboBox combo = new ComboBox { Width = 40 };
			combo.Items.AddRange(new object[] { "a", "a much longer field name than the box" });
			_form.Controls.Add(combo);
			ComboBoxAutoDropWidthAgent agent = new ComboBoxAutoDropWidthAgent();
			agent.Controls.Add(combo);
			// The combo box is added directly to the agent's Controls, so an empty WorkingSet is
			// enough for activation.
			agent.Activate(new WorkingSet());

			// Opening and closing the list is what gives the agent the chance to widen it.
			combo.DroppedDown = true;
			combo.DroppedDown = false;

			Assert.Greater(combo.DropDownWidth, 40);
		}

		[Test]
		public void TextOverflowToolTip_ShowsOnlyTextThatDoesNotFit()
		{
			ToolTip tip = new ToolTip();
			TextOverflowToolTipAgent agent = new TextOverflowToolTipAgent { ToolTip = tip };
			_name.Width = 40;
			agent.Controls.Add(_name);
			agent.Activate(new WorkingSet());

			// In a 40-pixel box this text cannot fit, so the tooltip shows the whole text. A
			// single "a" fits, and the tooltip becomes empty.
			_name.Text = "a value far too long for a forty pixel box";
			Assert.AreEqual(_name.Text, tip.GetToolTip(_name));

			_name.Text = "a";
			Assert.AreEqual(string.Empty, tip.GetToolTip(_name));
		}

		/// <summary>
		/// Returns null for every metadata table and supplies a field only for
		/// "Filter.DisplayName".
		/// </summary>
		private class Loader : IMetaDataLoader
		{
			public IMetaDataTable GetMetaData(string tableName) { return null; }
			public IDataField GetMetaDataField(string name) { return name == "Filter.DisplayName" ? new Field() : null; }
		}

		/// <summary>
		/// Fixed metadata for a non-null string column of length 30.
		/// </summary>
		private class Field : IDataField
		{
			public string ColumnName { get { return "DisplayName"; } }
			public Type DataType { get { return typeof(string); } }
			public bool AllowDBNull { get { return false; } }
			public int FieldLength { get { return 30; } }
			public int ColumnSize { get { return 30; } }
			public int DefaultWidth { get { return 30; } }
			public bool Formatted { get { return false; } }
			public int CorrespondenceCode { get { return 0; } }
			public int SectionNumber { get { return 0; } }
		}

		/// <summary>
		/// Replaces only the one token; any other text is returned unchanged.
		/// </summary>
		private class Formatter : IStringFormatter
		{
			public string ReplaceTokens(string text) { return text.Replace("«Company»", "Acme"); }
		}
	}
}
