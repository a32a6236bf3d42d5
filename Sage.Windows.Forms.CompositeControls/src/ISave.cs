namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>
	/// A data manager that stores an edited row.
	/// </summary>
	public interface ISave
	{
		void SaveChanges(object data);
	}
}
