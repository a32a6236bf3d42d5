using System;
using System.Collections.Specialized;

namespace JallaNor.QueryBuilder
{
	/// <summary>Asks the host which columns a search text is looked for in.</summary>
	public class SearchableColumnsEventArgs : EventArgs
	{
		private readonly StringCollection _columns = new StringCollection();

		public StringCollection Columns
		{
			get { return _columns; }
		}
	}
}
