using System;
using System.Data;
using Sage.AOF;
using Sage.Data.AOF;
using Sage.Data.ELNETIA.Shared;

namespace Sage.Business.ELNETIA
{
	/// <summary>
	/// The entity service "DataFolderConfigurationService" (Components metadata): what the
	/// installation and the company's data folder hold. Its methods take the entity service's
	/// working set, with the parameters and the "DataAccessor" of the company connection, and leave
	/// their result there under the method's name.
	/// </summary>
	public class DataFolderConfigurationService
	{
		/// <summary>ApplicationInstalled: 1 when the application "@abbr" is installed, else 0.</summary>
		public void ApplicationInstalled(WorkingSet workingSet)
		{
			workingSet.SetValue("ApplicationInstalled", ConfigurationCheckUtilities.AppIsInstalled((string)workingSet.GetValue("@abbr")) ? 1 : 0);
		}

		/// <summary>
		/// FileExists: whether the company's file scan lists the data file "@filename"."@extension"
		/// (such as master.glm), not corrupt. The scan keeps the names in upper case.
		/// </summary>
		public void FileExists(WorkingSet workingSet)
		{
			WorkingSet parameters = new WorkingSet();
			parameters.SetValue("@filename", Convert.ToString(workingSet.GetValue("@filename")).ToUpperInvariant());
			parameters.SetValue("@extension", Convert.ToString(workingSet.GetValue("@extension")).ToUpperInvariant());
			DataTable count = ((DataAccessor)workingSet.GetValue("DataAccessor")).GetDataTable(new CommandProvider().Command("FileExistsNonCorruptOnly"), parameters);
			workingSet.SetValue("FileExists", count.Rows.Count > 0 && Convert.ToInt32(count.Rows[0][0]) > 0);
		}
	}
}
