/*
 * Builds the list of data-folder connections a user may open. It first maps every data-folder path
 * from the company list, upper-cased, to the first company that lists it. It then walks the
 * company's security role activities and keeps those the user's roles can access and that name a
 * valid data folder. Among those, it keeps only folders present in the company map, and it names
 * each resulting connection after its company. Errors during the security phase are replaced by
 * DataFolderListProviderException carrying the username.
 */
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataServices;
using Sage.MINOVIO.DataConnectionProvider;
using System;
using System.Collections.Generic;
using System.Data;
using System.Security;

using ElnetiaCompany = Sage.Data.ELNETIA.Company;
using ElnetiaCompanyList = Sage.Data.ELNETIA.CompanyList;

namespace Sage.MINOVIO.CloudIntegration.Common
{
    public class DataFolderListProvider
    {
        /// <summary>
        /// The username is used to look up security roles and in the error message; _validAppAdmin
        /// is forwarded to the role-activity access check.
        /// </summary>
        string _username = string.Empty;
        bool _validAppAdmin = false;

        public DataFolderListProvider(string username, SecureString password, bool validAppAdmin)
        {
            _username = username;
            _validAppAdmin = validAppAdmin;
        }

        /// <summary>
        /// Gets the data folders the user has access to
        /// </summary>
        public Connection[] GetDataFolderList()
        {
            ElnetiaCompanyList csList = ElnetiaCompanyList.GetList();
            // Keys are upper-cased paths, so folder matching ignores case. When two companies list
            // the same path, the first one keeps it.
            Dictionary<string, string> itemCheck = new Dictionary<string, string>();
            List<Connection> lstCon = new List<Connection>();
            foreach (ElnetiaCompany comp in csList.Companies)
            {
                foreach (var df in comp.DataFolders)
                {
                    if (!itemCheck.ContainsKey(df.DataFolderPath.ToUpper()))
                    {
                        itemCheck.Add(df.DataFolderPath.ToUpper(), comp.CompanyName);
                    }
                }
            }

            try
            {
                DataTable secActs = SecurityUtility.GetSecurityRoleActivitiesForCompany();

                // With no role activities at all, the method returns an empty array.
                if (secActs != null && secActs.Rows != null && secActs.Rows.Count > 0)
                {
                    DataTable roles = SecurityUtility.GetRolesForSecurityUser(_username);
                    // When security is enabled the user needs at least one role. When it is
                    // disabled the loop runs regardless, with whatever roles lookup returned.
                    if ((SecurityUtility.IsSecurityEnabled() && (roles != null && roles.Rows != null && roles.Rows.Count > 0)) || !SecurityUtility.IsSecurityEnabled())
                    {
                        foreach (DataRow ds in secActs.Rows)
                        {
                            string path = "";
                            string df = "";

                            if (SecurityUtility.IsSecurityRoleActivityAccessible(roles, ds, _validAppAdmin))
                            {
                                if (SecurityUtility.IsValidDataFolder(ds, out path, out df))
                                {
                                    Connection con = new Connection(path, df.ToUpper(), df.ToUpper());
                                    // Folders absent from the company list are dropped. The
                                    // duplicate check relies on Connection's own equality.
                                    if ((itemCheck.ContainsKey(df.ToUpper())) && (!lstCon.Contains(con)))
                                    {
                                        // path is reused here to receive the company name, which
                                        // becomes the connection's Name.
                                        path = string.Empty;
                                        if (itemCheck.TryGetValue(df.ToUpper(), out path))
                                        {
                                            con.Name = path;
                                        }
                                        lstCon.Add(con);
                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception)
            {
                // Only failures inside this try are wrapped; errors while reading the company list
                // above propagate as they are.
                throw new DataFolderListProviderException(string.Format(StringResource.DataFolderListError, _username));
            }

            return lstCon.ToArray();
        }

        /// <summary>
        /// Data Folder list exception
        /// </summary>
        class DataFolderListProviderException : Exception
        {
            public DataFolderListProviderException(string message) : base(message) 
            {
            }

            public DataFolderListProviderException(string message, Exception innerException) : base(message, innerException)
            {
            }
        }

    }
}
