/*
 * Loads the results of the tsDbCommand given as its select command into DataSets, through
 * DbDataAdapter.
 */
using System.Data.Common;

namespace Sage.Data.ELNETIA
{
	/// <summary>Fills DataSets from tsDbCommands.</summary>
	public class tsDbDataAdapter : DbDataAdapter
	{
		public tsDbDataAdapter(DbCommand selectCommand)
		{
			SelectCommand = selectCommand;
		}
	}
}
