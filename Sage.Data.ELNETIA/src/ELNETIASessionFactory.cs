using System;
using Interop.tsDataFolder;
using Sage.AOF;

namespace Sage.Data.ELNETIA
{
	/// <summary>
	/// Gives the process's session: the one that the host put in the working set (Constants.Session),
	/// else one opened on the user's last data folder, which is then kept there.
	/// </summary>
	public class ELNETIASessionFactory
	{
		public ISession GetSession()
		{
			return GetELNETIASession();
		}

		public static ELNETIASession GetELNETIASession()
		{
			WorkingSet workingSet = new WorkingSet();
			ELNETIASession session = workingSet.GetValue(Constants.Session, WorkingSetScope.Management) as ELNETIASession;
			if (session == null)
			{
				session = new ELNETIASession(new DataFolderClass().LastDataFolder, Environment.UserName, "");
				ConnectionProvider.EstablishCompanyConnections(session);
				workingSet.SetValue(Constants.Session, session, WorkingSetScope.Management);
			}
			return session;
		}
	}
}
