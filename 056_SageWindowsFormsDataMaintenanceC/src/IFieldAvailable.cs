namespace Sage.Windows.Forms.DataMaintenanceControl
{
	/// <summary>A metadata-named component that tells whether a column is available (shown) here.</summary>
	public interface IFieldAvailable
	{
		string FieldName { get; set; }

		string TableName { get; set; }

		bool Available();
	}
}
