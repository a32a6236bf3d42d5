namespace Sage.Windows.Forms.DataMaintenanceControl
{
	/// <summary>A metadata-named component that gives a column's header text.</summary>
	public interface IProvideDisplayText
	{
		string ColumnMappingName { get; set; }

		string GetDisplayText();
	}
}
