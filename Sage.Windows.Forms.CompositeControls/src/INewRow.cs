namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>
	/// A data manager that adds rows; the reason tells why a row can't be added.
	/// </summary>
	public interface INewRow
	{
		bool CanAddNewRow(out string reason);

		void AddNewRow();
	}
}
