using System;
using System.Windows.Forms;
using Sage.AOF;
using Sage.Data.MetaData;
using Sage.Formatting;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Prepares a form's controls from metadata. The host puts the controls, the control extender,
	/// the metadata loader and the formatter into the working set under the names held here; on
	/// activation every text box that the extender maps to a source column gets that column's
	/// length as its MaxLength, and every caption has the formatter's tokens replaced.
	/// </summary>
	public class BaseControlInitializationAgent : Agent
	{
		public string InstanceName { get; set; }

		/// <summary>Working-set key of the Control.ControlCollection to initialize.</summary>
		public string ControlContainer { get; set; }

		/// <summary>Working-set key of the AgentControlExtender.</summary>
		public string ControlExtender { get; set; }

		/// <summary>Working-set key of the IStringFormatter.</summary>
		public string FormattingServiceWorkingSetId { get; set; }

		/// <summary>Working-set key of the IMetaDataLoader.</summary>
		public string MetaDataLoaderWorkingSetId { get; set; }

		/// <summary>Working-set key of information about the metadata source.</summary>
		public string MetaDataLoaderInformationWorkingSetId { get; set; }

		protected override void OnActivate()
		{
			Control.ControlCollection controls = Lookup(ControlContainer) as Control.ControlCollection;
			if (controls == null)
				return;
			AgentControlExtender extender = Lookup(ControlExtender) as AgentControlExtender;
			IStringFormatter formatter = Lookup(FormattingServiceWorkingSetId) as IStringFormatter;
			Initialize(controls, extender, MetaDataLoader(), formatter);
		}

		/// <summary>The metadata loader held under MetaDataLoaderWorkingSetId, or null.</summary>
		protected virtual IMetaDataLoader MetaDataLoader()
		{
			return Lookup(MetaDataLoaderWorkingSetId) as IMetaDataLoader;
		}

		/// <summary>The working set's value under a key the host may have left unset.</summary>
		private object Lookup(string key)
		{
			return string.IsNullOrEmpty(key) ? null : workingSet.GetValue(key);
		}

		private static void Initialize(Control.ControlCollection controls, AgentControlExtender extender, IMetaDataLoader loader, IStringFormatter formatter)
		{
			foreach (Control control in controls)
			{
				if (formatter != null && !(control is TextBoxBase) && !string.IsNullOrEmpty(control.Text))
					control.Text = formatter.ReplaceTokens(control.Text);

				TextBoxBase textBox = control as TextBoxBase;
				if (textBox != null && extender != null && loader != null)
				{
					string table = extender.GetSourceTableName(control);
					string column = extender.GetMappingName(control);
					if (!string.IsNullOrEmpty(table) && !string.IsNullOrEmpty(column) && table.IndexOf(',') < 0)
					{
						IDataField field = loader.GetMetaDataField(table + "." + column);
						if (field != null && field.FieldLength > 0 && field.DataType == typeof(string))
							textBox.MaxLength = field.FieldLength;
					}
				}
				Initialize(control.Controls, extender, loader, formatter);
			}
		}
	}
}
