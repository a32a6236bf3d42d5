/*
 * Holds one data folder's company name, path, description and interop folder type, plus a flag for
 * whether it is chosen for upgrade. It is a plain mutable record with no checks on any value.
 */
using Sage;


using DataFolder = Interop.tsDataFolder;
using tsUtil = Interop.tsUtil;

namespace Sage.Minovio.CompanyToolsWinForm
{
    internal class DatafolderInfo
    {
        private string _CompanyName;
        private string _FolderPath;
        private string _FolderDescription;
        private DataFolder.DataFolderType _type;
        private bool _bSelected;


        public string CompanyName
        {
            get { return _CompanyName; }
            set { _CompanyName = value; }
        }
        public string FolderPath
        {
            get { return _FolderPath; }
            set { _FolderPath = value; }
        }
        public string FolderDescription
        {
            get { return _FolderDescription; }
            set { _FolderDescription = value; }
        }
        public DataFolder.DataFolderType FolderType
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Starts false as the field default and changes only through this setter.
        /// </summary>
        public bool FolderSelectedForUpgrade
        {
            get { return _bSelected; }
            set { _bSelected = value; }
        }
    }
}
