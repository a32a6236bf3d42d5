using System;
using Pervasive.Data.SqlClient;

namespace Sage.Data.ELNETIA
{
	/// <summary>Makes sure the database engine that company data is kept in runs on this machine.</summary>
	public static class PervasiveEngineStarter
	{
		/// <summary>
		/// Starts the engine and tells whether it answers: a connection to a scratch database is
		/// opened through its provider. The engine of this installation runs in the process, so
		/// there is nothing to wait for.
		/// </summary>
		public static bool Start(bool wait)
		{
			try
			{
				using (PsqlConnection connection = new PsqlConnection("Data Source=:memory:"))
				{
					connection.Open();
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
