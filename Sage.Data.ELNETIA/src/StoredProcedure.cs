using System.Collections.Specialized;

namespace Sage.Data.ELNETIA
{
	/// <summary>
	/// A procedure that xSQLController parsed: its name, the tables its SELECT reads and the fields it
	/// selects (as "table.field" when it reads more than one table).
	/// </summary>
	public class StoredProcedure
	{
		private readonly string _name;
		private readonly StringCollection _tableNames = new StringCollection();
		private readonly StringCollection _selectFields = new StringCollection();

		public StoredProcedure(string name)
		{
			_name = name;
		}

		public string Name
		{
			get { return _name; }
		}

		public StringCollection TableNames
		{
			get { return _tableNames; }
		}

		public StringCollection SelectFields
		{
			get { return _selectFields; }
		}
	}
}
