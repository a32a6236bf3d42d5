// tsInqMnuFile.cs

using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using Sage.Configuration;

namespace Sage.Business.Reporting
{
/// <summary>
/// Abstract base class for tsMnuFile and tsInqFile - liaison between the MAS Library
/// and the Telesupport engine so that the menu and inquiry menu configuration
/// can be accessed by both.
/// </summary>
/// <remarks>
/// This is an internal class.
/// </remarks>
[ComVisible(false)]
internal abstract class tsInqMnuFile
{
    protected string m_strFileName;
    protected FileStream m_fs;

    /// <summary>
    /// header record
    /// </summary>
    protected hdr_def m_hdr;
    public hdr_def HdrDef { get { return m_hdr; } }

    protected bool GetSystemPath(ref string strPath)
    {
        string strSystemPath = Paths.Accounting.SystemFolder;

        // An empty system folder is treated the same as a missing one.
        if (strSystemPath == null || strSystemPath == String.Empty)
        {
            return false;
        }

        strPath = strSystemPath;

        return true;
    }

    protected abstract string GetFileExtension();

    protected bool GetApplicationDataPath(ref string strPath)
    {
        string strApplicationDataPath = Paths.Accounting.ApplicationDataFolder;

        // The Sage.Configuration object will emit traces and return null;
        // Do not react to a trace, as they are not sufficient. Return false.
        if (strApplicationDataPath == null || strApplicationDataPath == String.Empty)
        {
            return false;
        }

        strPath = strApplicationDataPath;

        return true;
    }

    /// <summary>
    /// gets the path that AI-S should use given the context to look for files
    /// </summary>
    /// <param name="strPath"></param>
    /// <returns></returns>
    protected bool GetFolderPath(ref string strPath)
    {
        string strAppDataPath = "";

        if (GetApplicationDataPath(ref strAppDataPath))
        {
            //append path
            StringBuilder strFullPath = new StringBuilder();
            strFullPath.AppendFormat("{0}\\{1}", strAppDataPath, GetFolderString());
            strPath = strFullPath.ToString();
            return true;
        }
        return false;
    }


    protected abstract string GetFolderString();

    /// <summary>
    /// Build the name of the appropriate User file for the App Abbreviation provided
    /// </summary>
    /// <param name="strApplAbbr">Application Abbreviation of the file</param>
    /// <returns>File name if the folder path is available, otherwise null.</returns>
    public string GetUserFileName(string strApplAbbr)
    {
        string strFileName = null;
        string strPath = "";

        if (GetFolderPath(ref strPath))
        {
            //build filename
            StringBuilder strFullName = new StringBuilder();
            // The user file is the default file name with "user" inserted after the abbreviation,
            // e.g. "AR" gives "ARuser.inq" for inquiries.
            strFullName.AppendFormat("{0}\\{1}user{2}", strPath, strApplAbbr, GetFileExtension());

            strFileName = strFullName.ToString();
        }

        return strFileName;
    }

    /// <summary>
    /// Build the name of the appropriate Default file for the App Abbreviation provided
    /// </summary>
    /// <param name="strApplAbbr">Application Abbreviation of the file</param>
    /// <returns>File name if the folder path is available, otherwise null.</returns>
    public string GetDefaultFileName(string strApplAbbr)
    {
        string strFileName = null;
        string strPath = "";

        if (GetFolderPath(ref strPath))
        {
            //build filename
            StringBuilder strFullName = new StringBuilder();
            strFullName.AppendFormat("{0}\\{1}{2}", strPath, strApplAbbr, GetFileExtension());

            strFileName = strFullName.ToString();
        }

        return strFileName;
    }

    public bool UserFileExists(string strApplAbbr)
    {
        string strUserCfgFile = GetUserFileName(strApplAbbr);

        return File.Exists(strUserCfgFile);
    }

    protected bool DefaultFileExists(string strApplAbbr)
    {
        string strDefCfgFile = GetDefaultFileName(strApplAbbr);

        return File.Exists(strDefCfgFile);
    }

    public void CreateUserFileFromDefault(string strApplAbbr)
    {
        // The user copy is made only once; an existing user file is never overwritten.
        if (!UserFileExists(strApplAbbr) && DefaultFileExists(strApplAbbr))
        {
            string strDefCfgFile = GetDefaultFileName(strApplAbbr);
            string strUserCfgFile = GetUserFileName(strApplAbbr);

            File.Copy(strDefCfgFile, strUserCfgFile, false);
		}
    }
}
} // namespace Sage.Business.Reporting
