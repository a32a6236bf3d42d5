using System.Data;

namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>
	/// A change that a data manager made to one of its rows.
	/// </summary>
	public class DataChange
	{
		public enum ChangeType
		{
			Added,
			Updated,
			Deleted,
			New = Added,
			Update = Updated,
			Delete = Deleted
		}

		private readonly ChangeType _type;
		private readonly DataRow _row;

		public DataChange(ChangeType type, DataRow row)
		{
			_type = type;
			_row = row;
		}

		public ChangeType Type
		{
			get { return _type; }
		}

		public DataRow RowChanged
		{
			get { return _row; }
		}
	}
}
