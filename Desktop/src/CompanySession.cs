using System;
using Sage.AOF;
using Sage.Data.ELNETIA;
using Sage.UI.AppShell;
using Sage.UI.AppShell.Interfaces;

namespace Sage.Desktop
{
	/// <summary>
	/// The desktop's current company session, as its task information service sees it: the company
	/// data folder is the data folder that the desktop keeps in its global data store
	/// (&lt;desktop ID&gt;DataFolder), the one its tasks start in. Opened, it is the process's session,
	/// with its company connection, that the plug-ins work on.
	/// </summary>
	internal class CompanySession : ICRESessionService
	{
		private readonly IAppShell _shell;

		public CompanySession(IAppShell shell)
		{
			_shell = shell;
		}

		public string CompanyDataFolder
		{
			get
			{
				string key = _shell.ID + "DataFolder";
				return _shell.GlobalDataStore.Contains(key) ? (string)_shell.GlobalDataStore.GetData(key) : null;
			}
		}

		public void Open()
		{
			ELNETIASession session = new ELNETIASession(CompanyDataFolder, Environment.UserName, "");
			ConnectionProvider.EstablishCompanyConnections(session);
			new WorkingSet().SetValue(Constants.Session, session, WorkingSetScope.Management);
			CurrentConnectionInfo.SetAccountingInfo(session.CompanyDataFolderConnection);
		}
	}
}
