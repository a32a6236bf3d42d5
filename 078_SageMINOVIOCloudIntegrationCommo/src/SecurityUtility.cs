using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Security;
using Interop.tsDataFolder;
using Sage.AOF;
using Sage.Business.Security;
using Sage.Configuration;
using Sage.Data.AOF;
using Sage.Data.ELNETIA;

namespace Sage.MINOVIO.CloudIntegration.Common
{
    /// <summary>
    /// The installation's security roles across its data folders, kept in the core database (the
    /// application data folder): the roles of each user (SEC_USER_ROLES) and the data folders each
    /// role may open (SEC_ROLE_DATA_FOLDERS).
    /// </summary>
    public static class SecurityUtility
    {
        private static readonly string[] Schema =
        {
            "CREATE TABLE IF NOT EXISTS SEC_USER_ROLES (USER_ID TEXT COLLATE NOCASE, ROLE_ID TEXT)",
            "CREATE TABLE IF NOT EXISTS SEC_ROLE_DATA_FOLDERS (ROLE_ID TEXT, DATA_FOLDER TEXT)"
        };

        /// <summary>One row a role and data folder it may open.</summary>
        public static DataTable GetSecurityRoleActivitiesForCompany()
        {
            return Core().GetDataTable("SELECT ROLE_ID, DATA_FOLDER FROM SEC_ROLE_DATA_FOLDERS", new WorkingSet());
        }

        /// <summary>One row a role of the user.</summary>
        public static DataTable GetRolesForSecurityUser(string userName)
        {
            WorkingSet parameters = new WorkingSet();
            parameters.AddValue("@USER_ID", userName);
            return Core().GetDataTable("SELECT ROLE_ID FROM SEC_USER_ROLES WHERE USER_ID = @USER_ID", parameters);
        }

        public static bool IsSecurityEnabled()
        {
            return SecurityServices.EnforceSecurityRestrictions();
        }

        /// <summary>
        /// Whether the role's folder is open to the user: always for an application administrator or
        /// with security off, else when the role is one of the user's.
        /// </summary>
        public static bool IsSecurityRoleActivityAccessible(DataTable userRoles, DataRow roleActivity, bool validAppAdmin)
        {
            if (validAppAdmin || !IsSecurityEnabled())
            {
                return true;
            }
            foreach (DataRow role in userRoles.Rows)
            {
                if (string.Equals(Convert.ToString(role["ROLE_ID"]), Convert.ToString(roleActivity["ROLE_ID"])))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The row's data folder (as path and as folder), when it is a data folder.</summary>
        public static bool IsValidDataFolder(DataRow roleActivity, out string path, out string dataFolder)
        {
            dataFolder = Convert.ToString(roleActivity["DATA_FOLDER"]);
            path = dataFolder;
            return new DataFolderClass().ValidDataFolder(dataFolder);
        }

        public static string ToUnencryptedString(SecureString secureString)
        {
            if (secureString == null)
            {
                return string.Empty;
            }
            IntPtr text = Marshal.SecureStringToGlobalAllocUnicode(secureString);
            try
            {
                return Marshal.PtrToStringUni(text);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(text);
            }
        }

        private static DataAccessor Core()
        {
            DataAccessor core = new DataAccessor(new ELNETIAPervasiveConnectionInfo(Paths.Accounting.ApplicationDataFolder, Environment.UserName, string.Empty));
            foreach (string text in Schema)
            {
                core.ExecuteNonQueryCommand(text);
            }
            return core;
        }
    }
}
