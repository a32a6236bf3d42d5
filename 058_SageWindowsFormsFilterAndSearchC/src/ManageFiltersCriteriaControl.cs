/*
 * Edits one filter criterion as a single table row: an And/Or operator, a field, a comparison
 * operator and one or two value editors. DisplayCriteria binds a FilterCriteriaTermRow and
 * prepares the combos in order, because the operator list depends on the field's datatype and the
 * value editors depend on both. Handlers write operator and field choices to the row at once and
 * notify the owning ManageFiltersControl through FireDataChangedEvent. Typed values mostly reach
 * the row only when the parent calls ValidateAndGetChanges. The parent supplies read-only state,
 * the criteria count, the tooltip, the agent extender and the message board, and rebuilds the
 * display after Remove.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using System.Collections.Generic;

using Syncfusion.Windows.Forms.Tools;

using static JallaNor.QueryBuilder.FilterReferenceDataSet;

using Sage.Business.AOF;

using Sage.Data.AOF;

using Sage.AOF;

using Sage.Messaging;

using Sage.Windows.Forms.AOF;

namespace Sage.Windows.Forms.FilterAndSearchControls
{
	/// <summary>
	/// One instance shows one FilterCriteriaTermRow, and the owning ManageFiltersControl reuses it
	/// through DisplayCriteria.
	/// </summary>
	internal class ManageFiltersCriteriaControl : UserControl
	{
		#region Private fields

		private ManageFiltersControl _parent;

		/// <summary>
		/// The row being edited; it is null while the control is hidden, and every method except
		/// DisplayCriteria dereferences it without a check.
		/// </summary>
		private FilterCriteriaTermRow _filterCriteriaTerm;

		/// <summary>
		/// Last values seen by the numeric and list-provider change handlers, so data-changed is
		/// raised only when a value really differs; all start at zero.
		/// </summary>
		private double _savedDoubleTextBox1Value;
		private double _savedDoubleTextBox2Value;
		private long _savedIntegerTextBox1Value;
		private long _savedIntegerTextBox2Value;
		private int _savedListProviderCombo1Index;
		private int _savedListProviderCombo2Index;

		#endregion

		#region Constructors

		/// <summary>
		/// The parent must be assigned before anything else because the tooltip agent and the field
		/// list both read from it.
		/// </summary>
		public ManageFiltersCriteriaControl(ManageFiltersControl parent)
		{
			this._parent = parent;
			InitializeComponent();


			// Both agents are activated with the same working set.
			WorkingSet workingSet = new WorkingSet();

			// The auto-drop-width agent manages only the field combo.
			this.comboBoxAutoDropWidthAgent1.Controls.Add(comboBoxField);
			comboBoxAutoDropWidthAgent1.Activate(workingSet);
			

			// The overflow tooltip agent covers the field combo and both free-text boxes, and it
			// uses the parent's ToolTip.
			this.textOverflowToolTipAgent1.Controls.Add(comboBoxField);

			this.textOverflowToolTipAgent1.Controls.Add(textBoxValue1);
			this.textOverflowToolTipAgent1.Controls.Add(textBoxValue2);	
			this.textOverflowToolTipAgent1.ToolTip = this._parent.ToolTip;
			textOverflowToolTipAgent1.Activate(workingSet);
			

			// Each list is filled only while empty, so the designer-set and one-time lists are not
			// rebuilt.
			PopulateLogicalOperatorDropList();
			PopulateFieldDropList();
			PopulateBooleanValueDropList();
			PopulateCalendarPeriodDropList();
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Passing null hides the control and leaves it without a row. The prepare steps run in
		/// dependency order: field, then the operator list for that field's datatype, then value
		/// editors for that field and operator, then the Remove link.
		/// </summary>
		public void DisplayCriteria(FilterCriteriaTermRow fct)
		{
			this._filterCriteriaTerm = fct;
			if (fct == null)
			{
				this.Hide();
				return;
			}

			// Layout is suspended while editor visibility and column spans change, so the table
			// lays out once at ResumeLayout.
			this.tableLayoutPanel1.SuspendLayout();
			this.Show();

			PrepareComboBoxLogicalOperator();
			PrepareComboBoxField();
			PrepareComboBoxComparisonOperator();
			PrepareValueFields();
			PrepareLinkLabelRemove();

			this.tableLayoutPanel1.ResumeLayout();
		}

		/// <summary>
		/// Copies every editor back into the row and returns true in each path. Operators are
		/// parsed from the combo text through EnumUtils, and the field id comes from the selected
		/// FilterableColumnRow.
		/// </summary>
		public bool ValidateAndGetChanges()
		{
			this._filterCriteriaTerm.LogicalOperatorId = (int) EnumUtils<LogicalOperator>.GetEnum(this.comboBoxLogicalOperator.Text);
			this._filterCriteriaTerm.FilterableColumnId = ((FilterableColumnRow) this.comboBoxField.SelectedItem).FilterableColumnId;
			this._filterCriteriaTerm.ComparisonOperatorId = (int) EnumUtils<ComparisonOperator>.GetEnum(this.comboBoxComparisonOperator.Text);

			Control c1 = ControlForValue1();
			Control c2 = ControlForValue2();

			// Only a visible editor is read. When the operator needs no editor, as with Is today,
			// both values keep whatever the row already held.
			if (c1 != null && c1.Visible)
				this._filterCriteriaTerm.Value1 = GetControlValue(c1);
			if (c2 != null && c2.Visible)
				this._filterCriteriaTerm.Value2 = GetControlValue(c2);

			return true;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Internal so the parent can refresh it after the criteria count changes. The link shows
		/// only when more than one criterion exists and the filter is editable.
		/// </summary>
		internal void PrepareLinkLabelRemove()
		{
			this.linkLabelRemove.Visible = this._parent.CriteriaCount > 1 && !this._parent.FilterIsReadOnly;
		}

		private void PrepareComboBoxLogicalOperator()
		{
			// The first term has no And/Or to pick, so its combo is hidden, but its text is still
			// set below.
			if (this._filterCriteriaTerm.LogicalOperator == LogicalOperator.First)
				this.comboBoxLogicalOperator.Hide();
			else
			{
				this.comboBoxLogicalOperator.Show();
				this.comboBoxLogicalOperator.Enabled = !this._parent.FilterIsReadOnly;
			}

			this.comboBoxLogicalOperator.Text = EnumUtils<LogicalOperator>.GetString(this._filterCriteriaTerm.LogicalOperator);
		}

		private void PrepareComboBoxField()
		{
			this.comboBoxField.Enabled = !this._parent.FilterIsReadOnly;
			// The row for the term's column id is looked up through the filter's reference data.
			// If the selection changes, comboBoxField_SelectedIndexChanged runs; it finds the same
			// column, so no datatype change follows.
			this.comboBoxField.SelectedItem = this._filterCriteriaTerm.FilterRow.FilterReferenceRow.GetFilterableColumnByID(this._filterCriteriaTerm.FilterableColumnId);
		}

		private void PrepareComboBoxComparisonOperator()
		{
			// The list is rebuilt for the current column's datatype.
			PopulateComparisonOperatorDropList();
			this.comboBoxComparisonOperator.Enabled = !this._parent.FilterIsReadOnly;
			// An operator the new datatype does not offer falls back to Is. For example, a text
			// term using Starts with moved to an Integer column only offers Is, Is not and Is
			// between, so it becomes Is.
			if (!this.comboBoxComparisonOperator.Items.Contains(EnumUtils<ComparisonOperator>.GetString(this._filterCriteriaTerm.ComparisonOperator)))
				this._filterCriteriaTerm.ComparisonOperatorId = (int)ComparisonOperator.Is;
			this.comboBoxComparisonOperator.Text = EnumUtils<ComparisonOperator>.GetString(this._filterCriteriaTerm.ComparisonOperator);
		}

		/// <summary>
		/// Chooses the editors for the current column and operator, shows only those, and loads the
		/// row's values into them.
		/// </summary>
		private void PrepareValueFields()
		{
			Control c1 = ControlForValue1();
			Control c2 = ControlForValue2();

			// With a second value the first panel takes one column, leaving the "and" label and
			// the second panel visible beside it.
			if (c2 != null)
				this.tableLayoutPanel1.SetColumnSpan(this.panelValue1, 1);
			foreach (Control c in this.panelValue1.Controls)
				c.Visible = (c == c1);
			this.labelBetween.Visible = c2 != null;
			this.panelValue2.Visible = c2 != null;
			foreach (Control c in this.panelValue2.Controls)
				c.Visible = (c == c2);
			// With a single value the first panel spans the value, "and" and second-value columns,
			// columns three to five.
			if (c2 == null)
				this.tableLayoutPanel1.SetColumnSpan(this.panelValue1, 3);

			if (c1 != null)
				c1.Enabled = !this._parent.FilterIsReadOnly;
			if (c2 != null)
				c2.Enabled = !this._parent.FilterIsReadOnly;

			//set context properties for AOF.
			if (c1 != null)
			{
				// Each shown editor gets the column's source table and column name, and a
				// RefreshControl message is then posted to it on the parent's task session board.
				// Values are written only after this step.
				this._parent.AgentControlExtender.SetTableName(c1, this._filterCriteriaTerm.FilterableColumnRow.DataSourceTableName);
				this._parent.AgentControlExtender.SetMappingName(c1, this._filterCriteriaTerm.FilterableColumnRow.DataSourceColumnName);
				this._parent.TaskSession.MessageBoard().SendMessage(new MessageTypeDescriptor("RefreshControl").Xml, c1);
			}

			if (c2 != null)
			{
				this._parent.AgentControlExtender.SetTableName(c2, this._filterCriteriaTerm.FilterableColumnRow.DataSourceTableName);
				this._parent.AgentControlExtender.SetMappingName(c2, this._filterCriteriaTerm.FilterableColumnRow.DataSourceColumnName);
				this._parent.TaskSession.MessageBoard().SendMessage(new MessageTypeDescriptor("RefreshControl").Xml, c2);
			}


			// A range writes Value1 and Value2 separately. A single editor is loaded from
			// ConcatenatedValues instead of Value1.
			if (c2 != null)
			{
				SetControlValue(c1, this._filterCriteriaTerm.Value1);
				SetControlValue(c2, this._filterCriteriaTerm.Value2);
			}
			else
				if (c1 != null)
					SetControlValue(c1, this._filterCriteriaTerm.ConcatenatedValues);
		}

		private static void PopulateLogicalOperatorDropList()
		{
			//does nothing since it should load when the dialog is loaded since that is the same for all criteria
		}

		/// <summary>
		/// Fills the field list once with only the available columns. Items are the rows
		/// themselves, shown by NameForDisplay, and the combo is sorted.
		/// </summary>
		private void PopulateFieldDropList()
		{
			if (this.comboBoxField.Items.Count == 0)
			{
				this.comboBoxField.BeginUpdate();
				this.comboBoxField.DisplayMember = "NameForDisplay";
				this.comboBoxField.ValueMember = "FilterableColumnId";

				foreach (FilterableColumnRow fcr in this._parent.FilterReference.GetFilterableColumnRows())
				{
                    if (fcr.IsAvailable)
                        this.comboBoxField.Items.Add(fcr);
                }
				this.comboBoxField.EndUpdate();
			}
		}

		/// <summary>
		/// Replaces the designer's full operator list with the set for the column's datatype. Text
		/// allows Is, Is not, Starts with, Contains and Is between; numbers allow Is, Is not and Is
		/// between; dates allow Is, Is between, Is today and Is within; Boolean allows Is and Is
		/// not; any other datatype allows only Is.
		/// </summary>
		private void PopulateComparisonOperatorDropList()
		{
			this.comboBoxComparisonOperator.BeginUpdate();
			this.comboBoxComparisonOperator.Items.Clear();
			switch (EnumUtils<FilterableColumnDatatype>.GetEnum(this._filterCriteriaTerm.FilterableColumnRow.Datatype))
			{
				case FilterableColumnDatatype.AlphanumericChars:
					this.comboBoxComparisonOperator.Items.Add(EnumUtils<ComparisonOperator>.GetString(ComparisonOperator.Is));
					this.comboBoxComparisonOperator.Items.Add(EnumUtils<ComparisonOperator>.GetString(ComparisonOperator.IsNot));
					this.comboBoxComparisonOperator.Items.Add(EnumUtils<ComparisonOperator>.GetString(ComparisonOperator.StartsWith));
					this.comboBoxComparisonOperator.Items.Add(EnumUtils<ComparisonOperator>.GetString(ComparisonOperator.Contains));
					this.comboBoxComparisonOperator.Items.Add(EnumUtils<ComparisonOperator>.GetString(ComparisonOperator.IsBetween));
					break;
				case FilterableColumnDatatype.Integer: 
				case FilterableColumnDatatype.DecimalNumber: 
				case FilterableColumnDatatype.MonetaryAmount:
					this.comboBoxComparisonOperator.Items.Add(EnumUtils<ComparisonOperator>.GetString(ComparisonOperator.Is));
					this.comboBoxComparisonOperator.Items.Add(EnumUtils<ComparisonOperator>.GetString(ComparisonOperator.IsNot));
					this.comboBoxComparisonOperator.Items.Add(EnumUtils<ComparisonOperator>.GetString(ComparisonOperator.IsBetween));
					break;
				case FilterableColumnDatatype.Date: 
				case FilterableColumnDatatype.DateTime:
					this.comboBoxComparisonOperator.Items.Add(EnumUtils<ComparisonOperator>.GetString(ComparisonOperator.Is));
					this.comboBoxComparisonOperator.Items.Add(EnumUtils<ComparisonOperator>.GetString(ComparisonOperator.IsBetween));
                    this.comboBoxComparisonOperator.Items.Add(EnumUtils<ComparisonOperator>.GetString(ComparisonOperator.IsToday));
                    this.comboBoxComparisonOperator.Items.Add(EnumUtils<ComparisonOperator>.GetString(ComparisonOperator.IsWithin));
					break;
				case FilterableColumnDatatype.Boolean:
					this.comboBoxComparisonOperator.Items.Add(EnumUtils<ComparisonOperator>.GetString(ComparisonOperator.Is));
					this.comboBoxComparisonOperator.Items.Add(EnumUtils<ComparisonOperator>.GetString(ComparisonOperator.IsNot));
					break;
				default:
					this.comboBoxComparisonOperator.Items.Add(EnumUtils<ComparisonOperator>.GetString(ComparisonOperator.Is));
					break;
			}
			this.comboBoxComparisonOperator.EndUpdate();
		}

		private void PopulateCalendarPeriodDropList()
		{
			// Lists every CalendarPeriod value in enum order, so item zero is the first declared
			// period.
			if (this.comboBoxCalendarPeriod.Items.Count == 0)
			{
				this.comboBoxCalendarPeriod.BeginUpdate();
				foreach (CalendarPeriod cp in Enum.GetValues(typeof(CalendarPeriod)))
					this.comboBoxCalendarPeriod.Items.Add(EnumUtils<CalendarPeriod>.GetString(cp));
				this.comboBoxCalendarPeriod.EndUpdate();
			}
		}

		private void PopulateBooleanValueDropList()
		{
			if (this.comboBoxBooleanValue.Items.Count == 0)
			{
				// True is added first, so the Boolean default taken from item zero is True.
				this.comboBoxBooleanValue.Items.Add(EnumUtils<BooleanValue>.GetString(BooleanValue.True));
				this.comboBoxBooleanValue.Items.Add(EnumUtils<BooleanValue>.GetString(BooleanValue.False));
			}
		}

		/// <summary>
		/// A list-provider column uses listProviderCombo1 for Is, Is not and Is between. A custom
		/// list column uses comboBoxCustomList for Is and Is not. Otherwise the datatype chooses
		/// the editor. Null means the operator needs no value.
		/// </summary>
		private Control ControlForValue1()
		{
			if (this._filterCriteriaTerm.FilterableColumnRow.IsAListProviderCombo)
			{
				if ((this._filterCriteriaTerm.ComparisonOperator == ComparisonOperator.Is) ||
                    (this._filterCriteriaTerm.ComparisonOperator == ComparisonOperator.IsNot) ||
                    (this._filterCriteriaTerm.ComparisonOperator == ComparisonOperator.IsBetween))
					return this.listProviderCombo1;

			}
			if (this._filterCriteriaTerm.FilterableColumnRow.IsACustomList)
			{
				if (this._filterCriteriaTerm.ComparisonOperator == ComparisonOperator.Is || this._filterCriteriaTerm.ComparisonOperator == ComparisonOperator.IsNot)
					return this.comboBoxCustomList;
			}

			switch (EnumUtils<FilterableColumnDatatype>.GetEnum(this._filterCriteriaTerm.FilterableColumnRow.Datatype))
			{
				case FilterableColumnDatatype.AlphanumericChars: 
					return this.textBoxValue1;
				case FilterableColumnDatatype.Integer: 
					return this.integerTextBox1;
				case FilterableColumnDatatype.DecimalNumber: case FilterableColumnDatatype.MonetaryAmount: 
					return this.doubleTextBox1;
				case FilterableColumnDatatype.Boolean: 
					return this.comboBoxBooleanValue;
				case FilterableColumnDatatype.Date: case FilterableColumnDatatype.DateTime:
					switch (this._filterCriteriaTerm.ComparisonOperator)
					{
						case ComparisonOperator.Is: case ComparisonOperator.IsNot:
                        case ComparisonOperator.IsBetween:
                        case ComparisonOperator.StartsWith:
                        case ComparisonOperator.Contains:
							return this.datePickerValue1;
						// Is today needs no value editor, so nothing is shown.
						case ComparisonOperator.IsToday:
							return null;
						// Is within picks a calendar period instead of a date.
						case ComparisonOperator.IsWithin:
							return this.comboBoxCalendarPeriod;
						default:
							return null;
					}
				default: 
					return null;
			}
		}

		/// <summary>
		/// A second editor exists only for Is between. A list-provider column uses
		/// listProviderCombo2, and Boolean or unknown datatypes have none.
		/// </summary>
		private Control ControlForValue2()
		{
			if (this._filterCriteriaTerm.ComparisonOperator != ComparisonOperator.IsBetween)
				return null;

			if (this._filterCriteriaTerm.FilterableColumnRow.IsAListProviderCombo)
			{
				return this.listProviderCombo2;
			}

			switch (EnumUtils<FilterableColumnDatatype>.GetEnum(this._filterCriteriaTerm.FilterableColumnRow.Datatype))
			{
				case FilterableColumnDatatype.AlphanumericChars: 
					return this.textBoxValue2;
				case FilterableColumnDatatype.Integer:
					return this.integerTextBox2;
				case FilterableColumnDatatype.DecimalNumber: case FilterableColumnDatatype.MonetaryAmount:
					return this.doubleTextBox2;
				case FilterableColumnDatatype.Date:	case FilterableColumnDatatype.DateTime:
					return this.datePickerValue2;
				case FilterableColumnDatatype.Boolean:
					return null;
				default:
					return null;
			}
		}

		/// <summary>
		/// Gives the starting Value1 after a field or operator change. It is empty for text,
		/// numbers and ordinary date operators, the first Boolean or period item for those editors,
		/// and null when no editor exists.
		/// </summary>
		private string DefaultForValue1()
		{
			switch (this._filterCriteriaTerm.FilterableColumnRow.DatatypeEnum)
			{
                case FilterableColumnDatatype.AlphanumericChars:
                case FilterableColumnDatatype.Integer:
                case FilterableColumnDatatype.DecimalNumber:
                case FilterableColumnDatatype.MonetaryAmount:
                    return string.Empty;
                case FilterableColumnDatatype.Boolean:
					return this.comboBoxBooleanValue.Items[0].ToString();
				case FilterableColumnDatatype.Date: case FilterableColumnDatatype.DateTime:
					switch (this._filterCriteriaTerm.ComparisonOperator)
					{
						case ComparisonOperator.Is: case ComparisonOperator.IsNot:
                        case ComparisonOperator.IsBetween:
                        case ComparisonOperator.StartsWith:
                        case ComparisonOperator.Contains:
							// An empty date value is shown as today by SetControlValue.
							return string.Empty;
						case ComparisonOperator.IsToday:
							return null;
						case ComparisonOperator.IsWithin:
							return this.comboBoxCalendarPeriod.Items[0].ToString();
						default:
							return null;
					}
				default: 
					return null;
			}
		}

		/// <summary>
		/// For a range, the second value starts as a copy of the first. Every other operator gets
		/// null.
		/// </summary>
		private string DefaultForValue2()
		{
			if (this._filterCriteriaTerm.ComparisonOperator != ComparisonOperator.IsBetween)
				return null;
			if (_filterCriteriaTerm.Value1 == null)
				return null;

			return _filterCriteriaTerm.Value1;
		}

		/// <summary>
		/// Dates are stored as the date part at midnight in en-US format, matching the culture
		/// SetControlValue parses with. Integer and double values use ToString, and any other
		/// control contributes its Text.
		/// </summary>
		private static string GetControlValue(Control c)
		{
			DateTimePickerAdv dp = c as DateTimePickerAdv;
			if (dp != null)
				return dp.Value.Date.ToString(CultureInfo.CreateSpecificCulture("en-us"));
			Syncfusion.Windows.Forms.Tools.IntegerTextBox it = c as Syncfusion.Windows.Forms.Tools.IntegerTextBox;
			if (it != null)
				return it.IntegerValue.ToString();
			Syncfusion.Windows.Forms.Tools.DoubleTextBox dt = c as Syncfusion.Windows.Forms.Tools.DoubleTextBox;
			if (dt != null)
				return dt.DoubleValue.ToString();
			return c.Text;
		}

		private static void SetControlValue(Control c, string value)
		{
			DateTimePickerAdv dp = c as DateTimePickerAdv;
			// Null or empty input shows today. Any other value must parse as an en-US date.
			if (dp != null)
				dp.Value = string.IsNullOrEmpty(value) ? DateTime.Today : DateTime.Parse(value, CultureInfo.CreateSpecificCulture("en-us"));
			else
				c.Text = value;
		}

		#region Response to user interface events

		/// <summary>
		/// The data-changed event fires before the new And/Or value reaches the row.
		/// </summary>
		private void comboBoxAndOr_SelectedIndexChanged(object sender, EventArgs e)
		{
			this._parent.FireDataChangedEvent();
			this._filterCriteriaTerm.LogicalOperatorId = (int) EnumUtils<LogicalOperator>.GetEnum(this.comboBoxLogicalOperator.Text);
		}

		/// <summary>
		/// Changing the field updates the row at once. Only a change of datatype or
		/// CorrespondenceCode resets the operator list, both values and the editors. Moving between
		/// two text columns with the same code keeps the entered values.
		/// </summary>
		private void comboBoxField_SelectedIndexChanged(object sender, EventArgs e)
		{
			this._parent.FireDataChangedEvent();
			FilterableColumnRow originalFilterableColumn = this._filterCriteriaTerm.FilterableColumnRow;
			this._filterCriteriaTerm.FilterableColumnId = ((FilterableColumnRow)this.comboBoxField.SelectedItem).FilterableColumnId;
			if ((this._filterCriteriaTerm.FilterableColumnRow.DatatypeEnum != originalFilterableColumn.DatatypeEnum) || (this._filterCriteriaTerm.FilterableColumnRow.CorrespondenceCode != originalFilterableColumn.CorrespondenceCode))
			{
				PrepareComboBoxComparisonOperator();
				this._filterCriteriaTerm.Value1 = DefaultForValue1();
				this._filterCriteriaTerm.Value2 = DefaultForValue2();
				PrepareValueFields();
			}
		}

		private void comboBoxOperator_SelectedIndexChanged(object sender, EventArgs e)
		{
			this._parent.FireDataChangedEvent();
			// Editors are resolved before and after the operator is stored, and the difference
			// decides what to reset. For example, text Is to Is between keeps textBoxValue1 and
			// adds textBoxValue2: Value1 is read from the box, Value2 copies it, and both boxes
			// then show the same text.
			Control c1Orig = ControlForValue1();
			Control c2Orig = ControlForValue2();
			this._filterCriteriaTerm.ComparisonOperatorId = (int) EnumUtils<ComparisonOperator>.GetEnum(this.comboBoxComparisonOperator.Text);
			Control c1After = ControlForValue1();
			Control c2After = ControlForValue2();
			// A value 1 control kept across a change to or from a range keeps its entry.
			if (c1Orig != null && c1Orig == c1After && c2Orig != c2After && c1Orig.Visible)
				this._filterCriteriaTerm.Value1 = GetControlValue(c1Orig);
			// A different first editor, as in Is to Is today on a date, resets Value1 to its
			// default, which is null there. The panels are then rebuilt.
			if (c1Orig != c1After)
				this._filterCriteriaTerm.Value1 = DefaultForValue1();
			if (c2Orig != c2After)
				this._filterCriteriaTerm.Value2 = DefaultForValue2();
			if (c1Orig != c1After || c2Orig != c2After)
				PrepareValueFields();
		}

		private void textBoxValue1_TextChanged(object sender, EventArgs e)
		{
			this._parent.FireDataChangedEvent();
		}

		private void textBoxValue2_TextChanged(object sender, EventArgs e)
		{
			this._parent.FireDataChangedEvent();
		}

		private void doubleTextBox1_DoubleValueChanged(object sender, EventArgs e)
		{	//Sigh: the doubletextbox control seems to be broken w.r.t. bound attribute...
			// The event only counts as a change when the value differs from the last one recorded.
			if (this.doubleTextBox1.DoubleValue != this._savedDoubleTextBox1Value)
			{
				this._parent.FireDataChangedEvent();
				_savedDoubleTextBox1Value = this.doubleTextBox1.DoubleValue;
			}
		}

		private void doubleTextBox2_DoubleValueChanged(object sender, EventArgs e)
		{	//Sigh: the doubletextbox control seems to be broken w.r.t. bound attribute...
			if (this.doubleTextBox2.DoubleValue != this._savedDoubleTextBox2Value)
			{
				this._parent.FireDataChangedEvent();
				_savedDoubleTextBox2Value = this.doubleTextBox2.DoubleValue;
			}
		}
		private void integerTextBox1_IntegerValueChanged(object sender, EventArgs e)
		{
			if (this.integerTextBox1.IntegerValue != this._savedIntegerTextBox1Value)
			{
				this._parent.FireDataChangedEvent();
				_savedIntegerTextBox1Value = this.integerTextBox1.IntegerValue;
			}
		}

		private void integerTextBox2_IntegerValueChanged(object sender, EventArgs e)
		{
			if (this.integerTextBox2.IntegerValue != this._savedIntegerTextBox2Value)
			{
				this._parent.FireDataChangedEvent();
				_savedIntegerTextBox2Value = this.integerTextBox2.IntegerValue;
			}
		}

		private void datePickerValue1_ValueChanged(object sender, EventArgs e)
		{
			this._parent.FireDataChangedEvent();
		}

		private void datePickerValue2_ValueChanged(object sender, EventArgs e)
		{
			this._parent.FireDataChangedEvent();
		}

		private void comboBoxCalendarPeriod_SelectedIndexChanged(object sender, EventArgs e)
		{
			this._parent.FireDataChangedEvent();
		}

		private void comboBoxBooleanValue_SelectedIndexChanged(object sender, EventArgs e)
		{
			this._parent.FireDataChangedEvent();
		}

		private void comboBoxValue1_SelectedIndexChanged(object sender, EventArgs e)
		{
			this._parent.FireDataChangedEvent();
		}

		private void listProviderCombo1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The saved index starts at zero, so the first selection of item zero raises no
			// data-changed event.
			if (this.listProviderCombo1.SelectedIndex != this._savedListProviderCombo1Index)
			{
				this._parent.FireDataChangedEvent();
				this._savedListProviderCombo1Index = this.listProviderCombo1.SelectedIndex;
			}
		}

		private void listProviderCombo2_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.listProviderCombo2.SelectedIndex != this._savedListProviderCombo2Index)
			{
				this._parent.FireDataChangedEvent();
				this._savedListProviderCombo2Index = this.listProviderCombo2.SelectedIndex;

			}
		}

		private void linkLabelRemove_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The term's position and parent filter are read before Delete, since a deleted
			// DataRow's values can no longer be read.
			bool isFirst = this._filterCriteriaTerm.LogicalOperator == LogicalOperator.First;
			FilterRow filterParentRow = this._filterCriteriaTerm.FilterRow;
			// The parent first saves all criteria controls' edits, so other rows' typed values
			// survive the redisplay.
			this._parent.ValidateAndGetChanges_CriteriaControls();
			this._filterCriteriaTerm.Delete();
			// When the removed term was the first, the first remaining term becomes First so the
			// filter still has no leading And/Or.
			if (isFirst && filterParentRow.GetFilterCriteriaTermRows().Length > 0)
				filterParentRow.GetFilterCriteriaTermRows()[0].LogicalOperator = LogicalOperator.First;
			// The parent rebuilds every criterion row before announcing the change.
			this._parent.DisplayFilter();
			this._parent.FireDataChangedEvent();
		}

        #endregion

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.ComboBox comboBoxLogicalOperator;
        internal System.Windows.Forms.ComboBox comboBoxComparisonOperator;
        private System.Windows.Forms.ComboBox comboBoxField;
        private System.Windows.Forms.Label labelBetween;
        private System.Windows.Forms.LinkLabel linkLabelRemove;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Holds every value-1 editor docked on top of each other. PrepareValueFields makes at most
        /// one visible.
        /// </summary>
        private System.Windows.Forms.Panel panelValue1;
        private Syncfusion.Windows.Forms.Tools.DateTimePickerAdv datePickerValue1;
        internal System.Windows.Forms.TextBox textBoxValue1;
        /// <summary>
        /// Holds the value-2 editors, shown only for Is between.
        /// </summary>
        private System.Windows.Forms.Panel panelValue2;
        private Syncfusion.Windows.Forms.Tools.DateTimePickerAdv datePickerValue2;
        internal System.Windows.Forms.TextBox textBoxValue2;
        private System.Windows.Forms.ComboBox comboBoxBooleanValue;
        private System.Windows.Forms.ComboBox comboBoxCalendarPeriod;
        internal System.Windows.Forms.ComboBox comboBoxCustomList;
        private Syncfusion.Windows.Forms.Tools.DoubleTextBox doubleTextBox1;
        private Syncfusion.Windows.Forms.Tools.IntegerTextBox integerTextBox1;
        private Syncfusion.Windows.Forms.Tools.DoubleTextBox doubleTextBox2;
        private Syncfusion.Windows.Forms.Tools.IntegerTextBox integerTextBox2;
        private Sage.Windows.Forms.SyncfusionExtensions.ListProviderCombo listProviderCombo1;
        private Sage.Windows.Forms.SyncfusionExtensions.ListProviderCombo listProviderCombo2;
        private Sage.Windows.Forms.AOF.ComboBoxAutoDropWidthAgent comboBoxAutoDropWidthAgent1;
        private Sage.Windows.Forms.AOF.TextOverflowToolTipAgent textOverflowToolTipAgent1;
        private Sage.Windows.Forms.AOF.AgentControlExtender agentControlExtender1;
     

        /// <summary>
        /// Lays out one row of seven columns: fixed widths for the And/Or, field, operator, "and"
        /// and Remove columns, and two half-width value columns.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxLogicalOperator = new System.Windows.Forms.ComboBox();
            this.comboBoxComparisonOperator = new System.Windows.Forms.ComboBox();
            this.comboBoxField = new System.Windows.Forms.ComboBox();
            this.labelBetween = new System.Windows.Forms.Label();
            this.linkLabelRemove = new System.Windows.Forms.LinkLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelValue1 = new System.Windows.Forms.Panel();
            this.listProviderCombo1 = new Sage.Windows.Forms.SyncfusionExtensions.ListProviderCombo();
            this.doubleTextBox1 = new Syncfusion.Windows.Forms.Tools.DoubleTextBox();
            this.integerTextBox1 = new Syncfusion.Windows.Forms.Tools.IntegerTextBox();
            this.comboBoxCustomList = new System.Windows.Forms.ComboBox();
            this.comboBoxBooleanValue = new System.Windows.Forms.ComboBox();
            this.comboBoxCalendarPeriod = new System.Windows.Forms.ComboBox();
            this.datePickerValue1 = new Syncfusion.Windows.Forms.Tools.DateTimePickerAdv();
            this.textBoxValue1 = new System.Windows.Forms.TextBox();
            this.panelValue2 = new System.Windows.Forms.Panel();
            this.listProviderCombo2 = new Sage.Windows.Forms.SyncfusionExtensions.ListProviderCombo();
            this.doubleTextBox2 = new Syncfusion.Windows.Forms.Tools.DoubleTextBox();
            this.integerTextBox2 = new Syncfusion.Windows.Forms.Tools.IntegerTextBox();
            this.datePickerValue2 = new Syncfusion.Windows.Forms.Tools.DateTimePickerAdv();
            this.textBoxValue2 = new System.Windows.Forms.TextBox();
            this.comboBoxAutoDropWidthAgent1 = new Sage.Windows.Forms.AOF.ComboBoxAutoDropWidthAgent();
            this.textOverflowToolTipAgent1 = new Sage.Windows.Forms.AOF.TextOverflowToolTipAgent();
            this.agentControlExtender1 = new Sage.Windows.Forms.AOF.AgentControlExtender();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelValue1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listProviderCombo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.doubleTextBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.integerTextBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePickerValue1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePickerValue1.Calendar)).BeginInit();
            this.panelValue2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listProviderCombo2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.doubleTextBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.integerTextBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePickerValue2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePickerValue2.Calendar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.agentControlExtender1)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxLogicalOperator
            // 
            this.comboBoxLogicalOperator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.agentControlExtender1.SetColumnName(this.comboBoxLogicalOperator, null);
            this.comboBoxLogicalOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLogicalOperator.FormattingEnabled = true;
            this.comboBoxLogicalOperator.Items.AddRange(new object[] {
            "And",
            "Or"});
            this.comboBoxLogicalOperator.Location = new System.Drawing.Point(3, 3);
            this.agentControlExtender1.SetMappingName(this.comboBoxLogicalOperator, null);
            this.comboBoxLogicalOperator.Name = "comboBoxLogicalOperator";
            this.comboBoxLogicalOperator.Size = new System.Drawing.Size(53, 21);
            this.agentControlExtender1.SetSourceTableName(this.comboBoxLogicalOperator, null);
            this.comboBoxLogicalOperator.TabIndex = 0;
            this.agentControlExtender1.SetTableName(this.comboBoxLogicalOperator, null);
            this.comboBoxLogicalOperator.SelectedIndexChanged += new System.EventHandler(this.comboBoxAndOr_SelectedIndexChanged);
            // 
            // comboBoxComparisonOperator
            // 
            this.comboBoxComparisonOperator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.agentControlExtender1.SetColumnName(this.comboBoxComparisonOperator, null);
            this.comboBoxComparisonOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxComparisonOperator.FormattingEnabled = true;
            this.comboBoxComparisonOperator.Items.AddRange(new object[] {
            "Is",
            "Is not",
            "Is between",
            "Starts with",
            "Contains",
            "Is today",
            "Is within"});
            this.comboBoxComparisonOperator.Location = new System.Drawing.Point(169, 3);
            this.agentControlExtender1.SetMappingName(this.comboBoxComparisonOperator, null);
            this.comboBoxComparisonOperator.Name = "comboBoxComparisonOperator";
            this.comboBoxComparisonOperator.Size = new System.Drawing.Size(95, 21);
            this.agentControlExtender1.SetSourceTableName(this.comboBoxComparisonOperator, null);
            this.comboBoxComparisonOperator.TabIndex = 2;
            this.agentControlExtender1.SetTableName(this.comboBoxComparisonOperator, null);
            this.comboBoxComparisonOperator.SelectedIndexChanged += new System.EventHandler(this.comboBoxOperator_SelectedIndexChanged);
            // 
            // comboBoxField
            // 
            this.comboBoxField.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.agentControlExtender1.SetColumnName(this.comboBoxField, null);
            this.comboBoxField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxField.FormattingEnabled = true;
            this.comboBoxField.Location = new System.Drawing.Point(62, 3);
            this.agentControlExtender1.SetMappingName(this.comboBoxField, null);
            this.comboBoxField.Name = "comboBoxField";
            this.comboBoxField.Size = new System.Drawing.Size(101, 21);
            this.comboBoxField.Sorted = true;
            this.agentControlExtender1.SetSourceTableName(this.comboBoxField, null);
            this.comboBoxField.TabIndex = 1;
            this.agentControlExtender1.SetTableName(this.comboBoxField, null);
            this.comboBoxField.SelectedIndexChanged += new System.EventHandler(this.comboBoxField_SelectedIndexChanged);
            // 
            // labelBetween
            // 
            this.labelBetween.AutoSize = true;
            this.agentControlExtender1.SetColumnName(this.labelBetween, null);
            this.labelBetween.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelBetween.Location = new System.Drawing.Point(394, 0);
            this.agentControlExtender1.SetMappingName(this.labelBetween, null);
            this.labelBetween.Name = "labelBetween";
            this.labelBetween.Size = new System.Drawing.Size(27, 27);
            this.agentControlExtender1.SetSourceTableName(this.labelBetween, null);
            this.labelBetween.TabIndex = 6;
            this.agentControlExtender1.SetTableName(this.labelBetween, null);
            this.labelBetween.Text = "and";
            this.labelBetween.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // linkLabelRemove
            // 
            this.linkLabelRemove.AutoSize = true;
            this.agentControlExtender1.SetColumnName(this.linkLabelRemove, null);
            this.linkLabelRemove.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkLabelRemove.Location = new System.Drawing.Point(551, 0);
            this.agentControlExtender1.SetMappingName(this.linkLabelRemove, null);
            this.linkLabelRemove.Name = "linkLabelRemove";
            this.linkLabelRemove.Size = new System.Drawing.Size(52, 27);
            this.agentControlExtender1.SetSourceTableName(this.linkLabelRemove, null);
            this.linkLabelRemove.TabIndex = 99;
            this.agentControlExtender1.SetTableName(this.linkLabelRemove, null);
            this.linkLabelRemove.TabStop = true;
            this.linkLabelRemove.Text = "Remove";
            this.linkLabelRemove.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkLabelRemove.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelRemove_LinkClicked);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 7;
            this.agentControlExtender1.SetColumnName(this.tableLayoutPanel1, null);
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 59F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 107F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 101F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 58F));
            this.tableLayoutPanel1.Controls.Add(this.comboBoxLogicalOperator, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.linkLabelRemove, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxField, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelBetween, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxComparisonOperator, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelValue1, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelValue2, 5, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.agentControlExtender1.SetMappingName(this.tableLayoutPanel1, null);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(606, 27);
            this.agentControlExtender1.SetSourceTableName(this.tableLayoutPanel1, null);
            this.tableLayoutPanel1.TabIndex = 8;
            this.agentControlExtender1.SetTableName(this.tableLayoutPanel1, null);
            // 
            // panelValue1
            // 
            this.agentControlExtender1.SetColumnName(this.panelValue1, null);
            this.panelValue1.Controls.Add(this.listProviderCombo1);
            this.panelValue1.Controls.Add(this.doubleTextBox1);
            this.panelValue1.Controls.Add(this.integerTextBox1);
            this.panelValue1.Controls.Add(this.comboBoxCustomList);
            this.panelValue1.Controls.Add(this.comboBoxBooleanValue);
            this.panelValue1.Controls.Add(this.comboBoxCalendarPeriod);
            this.panelValue1.Controls.Add(this.datePickerValue1);
            this.panelValue1.Controls.Add(this.textBoxValue1);
            this.panelValue1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelValue1.Location = new System.Drawing.Point(270, 3);
            this.agentControlExtender1.SetMappingName(this.panelValue1, null);
            this.panelValue1.Name = "panelValue1";
            this.panelValue1.Size = new System.Drawing.Size(118, 21);
            this.agentControlExtender1.SetSourceTableName(this.panelValue1, null);
            this.panelValue1.TabIndex = 8;
            this.agentControlExtender1.SetTableName(this.panelValue1, null);
            // 
            // listProviderCombo1
            // 
            this.listProviderCombo1.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.agentControlExtender1.SetColumnName(this.listProviderCombo1, null);
            this.listProviderCombo1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listProviderCombo1.IgnoreThemeBackground = true;
            this.listProviderCombo1.ListProviderViewName = null;
            this.listProviderCombo1.Location = new System.Drawing.Point(0, 0);
            this.agentControlExtender1.SetMappingName(this.listProviderCombo1, null);
            this.listProviderCombo1.Name = "listProviderCombo1";
            this.listProviderCombo1.PicklistComponentName = "";
            this.listProviderCombo1.ProviderStyle = Sage.Business.AOF.ListProviderStyle.Datasource;
            this.listProviderCombo1.Size = new System.Drawing.Size(118, 21);
            this.agentControlExtender1.SetSourceTableName(this.listProviderCombo1, null);
            this.listProviderCombo1.SuppressDropDownEvent = false;
            this.listProviderCombo1.TabIndex = 12;
            this.agentControlExtender1.SetTableName(this.listProviderCombo1, null);
            this.listProviderCombo1.Text = "listProviderCombo1";
            this.listProviderCombo1.SelectedIndexChanged += new System.EventHandler(this.listProviderCombo1_SelectedIndexChanged);
            // 
            // doubleTextBox1
            // 
            this.agentControlExtender1.SetColumnName(this.doubleTextBox1, null);
            this.doubleTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleTextBox1.DoubleValue = 1D;
            this.doubleTextBox1.Location = new System.Drawing.Point(0, 0);
            this.agentControlExtender1.SetMappingName(this.doubleTextBox1, null);
            this.doubleTextBox1.Name = "doubleTextBox1";
            this.doubleTextBox1.NegativeInputPendingOnSelectAll = false;
            this.doubleTextBox1.NullString = "0.0";
            this.doubleTextBox1.OverflowIndicatorToolTipText = null;
            this.doubleTextBox1.Size = new System.Drawing.Size(118, 20);
            this.agentControlExtender1.SetSourceTableName(this.doubleTextBox1, null);
            this.doubleTextBox1.TabIndex = 11;
            this.agentControlExtender1.SetTableName(this.doubleTextBox1, null);
            this.doubleTextBox1.DoubleValueChanged += new System.EventHandler(this.doubleTextBox1_DoubleValueChanged);
            // 
            // integerTextBox1
            // 
            this.agentControlExtender1.SetColumnName(this.integerTextBox1, null);
            this.integerTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.integerTextBox1.IntegerValue = 0L;
            this.integerTextBox1.Location = new System.Drawing.Point(0, 0);
            this.agentControlExtender1.SetMappingName(this.integerTextBox1, null);
            this.integerTextBox1.Name = "integerTextBox1";
            this.integerTextBox1.NegativeInputPendingOnSelectAll = false;
            this.integerTextBox1.NullString = "0";
            this.integerTextBox1.OverflowIndicatorToolTipText = null;
            this.integerTextBox1.Size = new System.Drawing.Size(118, 20);
            this.agentControlExtender1.SetSourceTableName(this.integerTextBox1, null);
            this.integerTextBox1.TabIndex = 10;
            this.agentControlExtender1.SetTableName(this.integerTextBox1, null);
            this.integerTextBox1.IntegerValueChanged += new System.EventHandler(this.integerTextBox1_IntegerValueChanged);
            // 
            // comboBoxCustomList
            // 
            this.agentControlExtender1.SetColumnName(this.comboBoxCustomList, null);
            this.comboBoxCustomList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxCustomList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomList.FormattingEnabled = true;
            this.comboBoxCustomList.Items.AddRange(new object[] {
            "Is",
            "Is not",
            "Is between",
            "Starts with",
            "Contains",
            "Is today",
            "Is within"});
            this.comboBoxCustomList.Location = new System.Drawing.Point(0, 0);
            this.agentControlExtender1.SetMappingName(this.comboBoxCustomList, null);
            this.comboBoxCustomList.Name = "comboBoxCustomList";
            this.comboBoxCustomList.Size = new System.Drawing.Size(118, 21);
            this.agentControlExtender1.SetSourceTableName(this.comboBoxCustomList, null);
            this.comboBoxCustomList.TabIndex = 9;
            this.agentControlExtender1.SetTableName(this.comboBoxCustomList, null);
            this.comboBoxCustomList.SelectedIndexChanged += new System.EventHandler(this.comboBoxValue1_SelectedIndexChanged);
            // 
            // comboBoxBooleanValue
            // 
            this.agentControlExtender1.SetColumnName(this.comboBoxBooleanValue, null);
            this.comboBoxBooleanValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxBooleanValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBooleanValue.FormattingEnabled = true;
            this.comboBoxBooleanValue.Location = new System.Drawing.Point(0, 0);
            this.agentControlExtender1.SetMappingName(this.comboBoxBooleanValue, null);
            this.comboBoxBooleanValue.Name = "comboBoxBooleanValue";
            this.comboBoxBooleanValue.Size = new System.Drawing.Size(118, 21);
            this.agentControlExtender1.SetSourceTableName(this.comboBoxBooleanValue, null);
            this.comboBoxBooleanValue.TabIndex = 7;
            this.agentControlExtender1.SetTableName(this.comboBoxBooleanValue, null);
            this.comboBoxBooleanValue.SelectedIndexChanged += new System.EventHandler(this.comboBoxBooleanValue_SelectedIndexChanged);
            // 
            // comboBoxCalendarPeriod
            // 
            this.agentControlExtender1.SetColumnName(this.comboBoxCalendarPeriod, null);
            this.comboBoxCalendarPeriod.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxCalendarPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCalendarPeriod.FormattingEnabled = true;
            this.comboBoxCalendarPeriod.Location = new System.Drawing.Point(0, 0);
            this.agentControlExtender1.SetMappingName(this.comboBoxCalendarPeriod, null);
            this.comboBoxCalendarPeriod.Name = "comboBoxCalendarPeriod";
            this.comboBoxCalendarPeriod.Size = new System.Drawing.Size(118, 21);
            this.agentControlExtender1.SetSourceTableName(this.comboBoxCalendarPeriod, null);
            this.comboBoxCalendarPeriod.TabIndex = 8;
            this.agentControlExtender1.SetTableName(this.comboBoxCalendarPeriod, null);
            this.comboBoxCalendarPeriod.SelectedIndexChanged += new System.EventHandler(this.comboBoxCalendarPeriod_SelectedIndexChanged);
            // 
            // datePickerValue1
            // 
            this.datePickerValue1.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            this.datePickerValue1.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.datePickerValue1.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.datePickerValue1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // 
            // 
            this.datePickerValue1.Calendar.AllowMultipleSelection = false;
            this.datePickerValue1.Calendar.Culture = new System.Globalization.CultureInfo("en-US");
            this.datePickerValue1.Calendar.DaysFont = new System.Drawing.Font("Verdana", 8F);
            this.datePickerValue1.Calendar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.datePickerValue1.Calendar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.datePickerValue1.Calendar.Location = new System.Drawing.Point(0, 0);
            this.datePickerValue1.Calendar.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.datePickerValue1.Calendar.Name = "monthCalendar";
            // 
            // 
            // 
            this.datePickerValue1.Calendar.NoneButton.Location = new System.Drawing.Point(145, 0);
            this.datePickerValue1.Calendar.NoneButton.Visible = false;
            this.datePickerValue1.Calendar.SelectedDates = new System.DateTime[] {
        new System.DateTime(2007, 4, 17, 13, 22, 21, 267),
        new System.DateTime(2007, 4, 17, 13, 22, 21, 267)};
            this.datePickerValue1.Calendar.Size = new System.Drawing.Size(217, 174);
            this.datePickerValue1.Calendar.SizeToFit = true;
            this.datePickerValue1.Calendar.Style = Syncfusion.Windows.Forms.VisualStyle.System;
            this.datePickerValue1.Calendar.TabIndex = 0;
            this.datePickerValue1.Calendar.ThemedEnabledGrid = true;
            // 
            // 
            // 
            this.datePickerValue1.Calendar.TodayButton.Location = new System.Drawing.Point(0, 0);
            this.datePickerValue1.Calendar.TodayButton.Size = new System.Drawing.Size(217, 20);
            this.datePickerValue1.Calendar.WeekFont = new System.Drawing.Font("Verdana", 8F);
            this.datePickerValue1.Calendar.WeekInterior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Diagonal, System.Drawing.Color.PeachPuff, System.Drawing.Color.AntiqueWhite);
            this.agentControlExtender1.SetColumnName(this.datePickerValue1, null);
            this.datePickerValue1.Culture = new System.Globalization.CultureInfo("en-US");
            this.datePickerValue1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.datePickerValue1.DropDownImage = null;
            this.datePickerValue1.EnableNullDate = false;
            this.datePickerValue1.EnableNullKeys = false;
            this.datePickerValue1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.datePickerValue1.Location = new System.Drawing.Point(0, 0);
            this.agentControlExtender1.SetMappingName(this.datePickerValue1, null);
            this.datePickerValue1.Name = "datePickerValue1";
            this.datePickerValue1.ShowCheckBox = false;
            this.datePickerValue1.Size = new System.Drawing.Size(118, 21);
            this.agentControlExtender1.SetSourceTableName(this.datePickerValue1, null);
            this.datePickerValue1.TabIndex = 5;
            this.agentControlExtender1.SetTableName(this.datePickerValue1, null);
            this.datePickerValue1.ThemedChildControls = true;
            this.datePickerValue1.ThemesEnabled = true;
            this.datePickerValue1.UseCurrentCulture = true;
            this.datePickerValue1.Value = new System.DateTime(2007, 4, 17, 13, 22, 21, 267);
            this.datePickerValue1.ValueChanged += new System.EventHandler(this.datePickerValue1_ValueChanged);
            // 
            // textBoxValue1
            // 
            this.textBoxValue1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.agentControlExtender1.SetColumnName(this.textBoxValue1, null);
            this.textBoxValue1.Location = new System.Drawing.Point(0, 0);
            this.agentControlExtender1.SetMappingName(this.textBoxValue1, null);
            this.textBoxValue1.Name = "textBoxValue1";
            this.textBoxValue1.Size = new System.Drawing.Size(118, 20);
            this.agentControlExtender1.SetSourceTableName(this.textBoxValue1, null);
            this.textBoxValue1.TabIndex = 3;
            this.agentControlExtender1.SetTableName(this.textBoxValue1, null);
            this.textBoxValue1.TextChanged += new System.EventHandler(this.textBoxValue1_TextChanged);
            // 
            // panelValue2
            // 
            this.agentControlExtender1.SetColumnName(this.panelValue2, null);
            this.panelValue2.Controls.Add(this.listProviderCombo2);
            this.panelValue2.Controls.Add(this.doubleTextBox2);
            this.panelValue2.Controls.Add(this.integerTextBox2);
            this.panelValue2.Controls.Add(this.datePickerValue2);
            this.panelValue2.Controls.Add(this.textBoxValue2);
            this.panelValue2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelValue2.Location = new System.Drawing.Point(427, 3);
            this.agentControlExtender1.SetMappingName(this.panelValue2, null);
            this.panelValue2.Name = "panelValue2";
            this.panelValue2.Size = new System.Drawing.Size(118, 21);
            this.agentControlExtender1.SetSourceTableName(this.panelValue2, null);
            this.panelValue2.TabIndex = 9;
            this.agentControlExtender1.SetTableName(this.panelValue2, null);
            // 
            // listProviderCombo2
            // 
            this.listProviderCombo2.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.agentControlExtender1.SetColumnName(this.listProviderCombo2, null);
            this.listProviderCombo2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listProviderCombo2.IgnoreThemeBackground = true;
            this.listProviderCombo2.ListProviderViewName = null;
            this.listProviderCombo2.Location = new System.Drawing.Point(0, 0);
            this.agentControlExtender1.SetMappingName(this.listProviderCombo2, null);
            this.listProviderCombo2.Name = "listProviderCombo2";
            this.listProviderCombo2.PicklistComponentName = "";
            this.listProviderCombo2.ProviderStyle = Sage.Business.AOF.ListProviderStyle.Datasource;
            this.listProviderCombo2.Size = new System.Drawing.Size(118, 21);
            this.agentControlExtender1.SetSourceTableName(this.listProviderCombo2, null);
            this.listProviderCombo2.SuppressDropDownEvent = false;
            this.listProviderCombo2.TabIndex = 9;
            this.agentControlExtender1.SetTableName(this.listProviderCombo2, null);
            this.listProviderCombo2.Text = "listProviderCombo2";
            this.listProviderCombo2.SelectedIndexChanged += new System.EventHandler(this.listProviderCombo2_SelectedIndexChanged);
            // 
            // doubleTextBox2
            // 
            this.agentControlExtender1.SetColumnName(this.doubleTextBox2, null);
            this.doubleTextBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleTextBox2.DoubleValue = 2D;
            this.doubleTextBox2.Location = new System.Drawing.Point(0, 0);
            this.agentControlExtender1.SetMappingName(this.doubleTextBox2, null);
            this.doubleTextBox2.Name = "doubleTextBox2";
            this.doubleTextBox2.NegativeInputPendingOnSelectAll = false;
            this.doubleTextBox2.NullString = "0.0";
            this.doubleTextBox2.OverflowIndicatorToolTipText = null;
            this.doubleTextBox2.Size = new System.Drawing.Size(118, 20);
            this.agentControlExtender1.SetSourceTableName(this.doubleTextBox2, null);
            this.doubleTextBox2.TabIndex = 8;
            this.agentControlExtender1.SetTableName(this.doubleTextBox2, null);
            this.doubleTextBox2.DoubleValueChanged += new System.EventHandler(this.doubleTextBox2_DoubleValueChanged);
            // 
            // integerTextBox2
            // 
            this.agentControlExtender1.SetColumnName(this.integerTextBox2, null);
            this.integerTextBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.integerTextBox2.IntegerValue = 0L;
            this.integerTextBox2.Location = new System.Drawing.Point(0, 0);
            this.agentControlExtender1.SetMappingName(this.integerTextBox2, null);
            this.integerTextBox2.Name = "integerTextBox2";
            this.integerTextBox2.NegativeInputPendingOnSelectAll = false;
            this.integerTextBox2.NullString = "0";
            this.integerTextBox2.OverflowIndicatorToolTipText = null;
            this.integerTextBox2.Size = new System.Drawing.Size(118, 20);
            this.agentControlExtender1.SetSourceTableName(this.integerTextBox2, null);
            this.integerTextBox2.TabIndex = 7;
            this.agentControlExtender1.SetTableName(this.integerTextBox2, null);
            this.integerTextBox2.IntegerValueChanged += new System.EventHandler(this.integerTextBox2_IntegerValueChanged);
            // 
            // datePickerValue2
            // 
            this.datePickerValue2.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            this.datePickerValue2.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.datePickerValue2.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.datePickerValue2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // 
            // 
            this.datePickerValue2.Calendar.AllowMultipleSelection = false;
            this.datePickerValue2.Calendar.Culture = new System.Globalization.CultureInfo("en-US");
            this.datePickerValue2.Calendar.DaysFont = new System.Drawing.Font("Verdana", 8F);
            this.datePickerValue2.Calendar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.datePickerValue2.Calendar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.datePickerValue2.Calendar.Location = new System.Drawing.Point(0, 0);
            this.datePickerValue2.Calendar.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.datePickerValue2.Calendar.Name = "monthCalendar";
            // 
            // 
            // 
            this.datePickerValue2.Calendar.NoneButton.Location = new System.Drawing.Point(145, 0);
            this.datePickerValue2.Calendar.NoneButton.Visible = false;
            this.datePickerValue2.Calendar.SelectedDates = new System.DateTime[] {
        new System.DateTime(2007, 4, 17, 13, 38, 47, 225),
        new System.DateTime(2007, 4, 17, 13, 38, 47, 225)};
            this.datePickerValue2.Calendar.Size = new System.Drawing.Size(217, 174);
            this.datePickerValue2.Calendar.SizeToFit = true;
            this.datePickerValue2.Calendar.Style = Syncfusion.Windows.Forms.VisualStyle.System;
            this.datePickerValue2.Calendar.TabIndex = 0;
            this.datePickerValue2.Calendar.ThemedEnabledGrid = true;
            // 
            // 
            // 
            this.datePickerValue2.Calendar.TodayButton.Location = new System.Drawing.Point(0, 0);
            this.datePickerValue2.Calendar.TodayButton.Size = new System.Drawing.Size(217, 20);
            this.datePickerValue2.Calendar.WeekFont = new System.Drawing.Font("Verdana", 8F);
            this.datePickerValue2.Calendar.WeekInterior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Diagonal, System.Drawing.Color.PeachPuff, System.Drawing.Color.AntiqueWhite);
            this.agentControlExtender1.SetColumnName(this.datePickerValue2, null);
            this.datePickerValue2.Culture = new System.Globalization.CultureInfo("en-US");
            this.datePickerValue2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.datePickerValue2.DropDownImage = null;
            this.datePickerValue2.EnableNullDate = false;
            this.datePickerValue2.EnableNullKeys = false;
            this.datePickerValue2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.datePickerValue2.Location = new System.Drawing.Point(0, 0);
            this.agentControlExtender1.SetMappingName(this.datePickerValue2, null);
            this.datePickerValue2.Name = "datePickerValue2";
            this.datePickerValue2.ShowCheckBox = false;
            this.datePickerValue2.Size = new System.Drawing.Size(118, 21);
            this.agentControlExtender1.SetSourceTableName(this.datePickerValue2, null);
            this.datePickerValue2.TabIndex = 6;
            this.agentControlExtender1.SetTableName(this.datePickerValue2, null);
            this.datePickerValue2.ThemedChildControls = true;
            this.datePickerValue2.ThemesEnabled = true;
            this.datePickerValue2.UseCurrentCulture = true;
            this.datePickerValue2.Value = new System.DateTime(2007, 4, 17, 13, 38, 47, 225);
            this.datePickerValue2.ValueChanged += new System.EventHandler(this.datePickerValue2_ValueChanged);
            // 
            // textBoxValue2
            // 
            this.agentControlExtender1.SetColumnName(this.textBoxValue2, null);
            this.textBoxValue2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxValue2.Location = new System.Drawing.Point(0, 0);
            this.agentControlExtender1.SetMappingName(this.textBoxValue2, null);
            this.textBoxValue2.Name = "textBoxValue2";
            this.textBoxValue2.Size = new System.Drawing.Size(118, 20);
            this.agentControlExtender1.SetSourceTableName(this.textBoxValue2, null);
            this.textBoxValue2.TabIndex = 4;
            this.agentControlExtender1.SetTableName(this.textBoxValue2, null);
            this.textBoxValue2.TextChanged += new System.EventHandler(this.textBoxValue2_TextChanged);
            // 
            // comboBoxAutoDropWidthAgent1
            // 
            this.comboBoxAutoDropWidthAgent1.InstanceName = "ComboBoxAutoDropWidthAgent";
            // 
            // textOverflowToolTipAgent1
            // 
            this.textOverflowToolTipAgent1.InstanceName = "TextOverflowToolTipAgent";
            this.textOverflowToolTipAgent1.ToolTip = null;
            // 
            // ManageFiltersCriteriaControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.agentControlExtender1.SetColumnName(this, null);
            this.Controls.Add(this.tableLayoutPanel1);
            this.agentControlExtender1.SetMappingName(this, null);
            this.Name = "ManageFiltersCriteriaControl";
            this.Size = new System.Drawing.Size(606, 27);
            this.agentControlExtender1.SetSourceTableName(this, null);
            this.agentControlExtender1.SetTableName(this, null);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panelValue1.ResumeLayout(false);
            this.panelValue1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listProviderCombo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.doubleTextBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.integerTextBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePickerValue1.Calendar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePickerValue1)).EndInit();
            this.panelValue2.ResumeLayout(false);
            this.panelValue2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listProviderCombo2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.doubleTextBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.integerTextBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePickerValue2.Calendar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePickerValue2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.agentControlExtender1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
