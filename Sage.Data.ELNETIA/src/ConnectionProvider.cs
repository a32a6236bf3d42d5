/*
 * Builds a session's connection infos and reads its company from the company data.
 * EstablishCompanyConnections first sets the core connection on the application data folder, then
 * the company data folder connection, and only then opens that folder to scan its company row. A
 * missing folder or any failure in opening or scanning sets ConnectionState to Failed instead of
 * throwing, so callers must check ConnectionState. Both connection infos are set before the try,
 * so a Failed session still holds them.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using Sage.Configuration;

namespace Sage.Data.ELNETIA
{
	/// <summary>Gives a session its connection infos, and reads its company from the company data.</summary>
	public static class ConnectionProvider
	{
		public static void EstablishCoreConnection(ELNETIASession session)
		{
			session.CoreConnection = new ELNETIAPervasiveConnectionInfo(Paths.Accounting.ApplicationDataFolder, session.UserName, session.Password);
		}

		/// <summary>
		/// Connects the session to its company data folder. A folder that can't be opened leaves the
		/// session Failed.
		/// </summary>
		public static void EstablishCompanyConnections(ELNETIASession session)
		{
			EstablishCoreConnection(session);
			session.CompanyDataFolderConnection = new ELNETIAPervasiveConnectionInfo(session.CompanyDataFolder, session.UserName, session.Password);
			try
			{
				if (!System.IO.Directory.Exists(session.CompanyDataFolder))
				{
					throw new System.IO.DirectoryNotFoundException(session.CompanyDataFolder);
				}
				using (tsDbConnection connection = new tsDbConnection(session.CompanyDataFolderConnection.ConnectionString))
				{
					connection.Open();
					StringCollection fields = new StringCollection();
					fields.Add("CMPNAME");
					fields.Add("DATAFID");
					DataTable company = connection.Transactional.ExecuteScan("CTL_TS_COMPANY_INFORMATION", "", new Hashtable(), new Hashtable(), fields, new Hashtable(), LockAction.None, "");
					// An empty scan leaves Company and CompanyId unchanged (empty strings on a new
					// session), yet the session is still marked Connected.
					if (company.Rows.Count > 0)
					{
						session.Company = Convert.ToString(company.Rows[0]["CMPNAME"]);
						session.CompanyId = Convert.ToString(company.Rows[0]["DATAFID"]);
					}
				}
				session.ConnectionState = ELNETIASession.ConnectedState.Connected;
			}
			catch (Exception)
			{
				session.ConnectionState = ELNETIASession.ConnectedState.Failed;
			}
		}
	}
}
