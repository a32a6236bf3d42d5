using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.Business.AOF;

namespace Sage.Windows.Forms.SyncfusionExtensions
{
	/// <summary>
	/// A drop-down list of the values a column may take (058's filter criteria). With the
	/// Datasource style it lists the rows of the data source bound to it (DataSource, DisplayMember,
	/// ValueMember); ListProviderViewName and PicklistComponentName name a list view or pick-list
	/// component, which no caller uses. With SuppressDropDownEvent the DropDown event is not raised.
	/// </summary>
	public class ListProviderCombo : ComboBox, ISupportInitialize
	{
		public ListProviderStyle ProviderStyle { get; set; }

		public string ListProviderViewName { get; set; }

		public string PicklistComponentName { get; set; }

		public bool SuppressDropDownEvent { get; set; }

		public Border3DStyle Border3DStyle { get; set; }

		public bool IgnoreThemeBackground { get; set; }

		protected override void OnDropDown(EventArgs e)
		{
			if (!SuppressDropDownEvent)
				base.OnDropDown(e);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
