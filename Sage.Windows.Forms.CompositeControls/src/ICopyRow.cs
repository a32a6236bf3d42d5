using System.Data;

namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>A data manager that copies a row itself.</summary>
	public interface ICopyRow
	{
		bool CanCopyRow(DataRow row, out string reason);

		void CopyRow(DataRow row);
	}
}
