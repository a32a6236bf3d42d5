using System.Data;

namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>The detail pane of a setup dialog: shows the selected row, or nothing.</summary>
	public interface IDetails
	{
		void DisplayRow(DataRow row);

		void DisplayBlank();
	}
}
