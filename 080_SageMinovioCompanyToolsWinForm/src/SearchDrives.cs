/*
 * Keeps the drive letters to search for data folders as one string of upper-case letters such as
 * "CDE", stored in the "Search Drives" value of a current-user registry key. LoadDrives reads that
 * value and falls back to the letters of the local logical drives from C onward. When the value is
 * present but empty, it also writes the fallback back to the registry; SaveDrives writes the
 * current value. DataFolderListLoader tries the letters in the stored order.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Sage.Diagnostics;

namespace Sage.Minovio.CompanyToolsWinForm
{
    sealed class SearchDrives
    {
        #region "fields"
        static readonly string SOLVINOR_GENERAL_KEY = "Software\\Solvinor\\General";
        static readonly string SEARCH_DRIVES_KEY = "Search Drives";

        string _drives;
        #endregion "fields"

        #region "public methods"
        public void LoadDrives()
        {
            RegistryKey keyGeneral;
            keyGeneral = Registry.CurrentUser.OpenSubKey(SOLVINOR_GENERAL_KEY);
            // When the key is missing, the computed letters are used but not saved.
            if (keyGeneral == null)
            {
                EventLogger.WriteMessage("Desktop", "Unable to open 'Search Drives' key in the registry.", MessageType.Information);
                Drives = ValidDrives;
            }
            else
            {
                object o;
                o = keyGeneral.GetValue(SEARCH_DRIVES_KEY, string.Empty);
                keyGeneral.Close();

                Drives = (string)o;

                // An empty stored value is replaced by the computed letters and written back, so
                // later loads read them from the registry.
                if (Drives == null || Drives == string.Empty)
                {
                    Drives = ValidDrives;
                    SaveDrives();
                }
            }
        }

        public void SaveDrives()
        {
            string sDrives;

            sDrives = Drives;
            if (sDrives == null)
            {
                sDrives = string.Empty;
            }

            RegistryKey keyGeneral;
            // CreateSubKey opens the key, or creates it if it is absent, with write access.
            keyGeneral = Registry.CurrentUser.CreateSubKey(SOLVINOR_GENERAL_KEY);
            if (keyGeneral != null)
            {
                keyGeneral.SetValue(SEARCH_DRIVES_KEY, sDrives);
                keyGeneral.Close();
            }
            else
            {
                EventLogger.WriteMessage("Desktop", "Unable to open or create 'Search Drives' key for updating.", MessageType.Information);
            }
        }
        #endregion

        #region "properties"
        public string Drives
        {
            set
            {
                // Upper-casing keeps every letter in one case before it is joined to a path.
                _drives = value.ToUpper();
            }
            get
            {
                return _drives;
            }
        }
        #endregion

        string ValidDrives
        {
            get
            {
                string[] sLDrives;
                sLDrives = Directory.GetLogicalDrives();

                string sVD;
                sVD = string.Empty;
                foreach (string sD in sLDrives)
                {
                    // Only letters after B are kept, so A and B are skipped; drives A:\, C:\ and
                    // D:\ give "CD".
                    if (sD[0] > 'B')
                        sVD = sVD + sD[0];
                }

                return sVD;
            }
        } 
    }
}
