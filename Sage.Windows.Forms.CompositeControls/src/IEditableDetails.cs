using System;

namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>A detail pane that edits its row: the edits, validated, are the data to save.</summary>
	public interface IEditableDetails
	{
		event EventHandler DataChanged;

		void CancelChanges();

		bool ValidateAndGetChanges(out object data);
	}
}
