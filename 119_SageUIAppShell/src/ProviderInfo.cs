/*
 * Immutable record of a provider's folder name, path and sort category, all fixed by the
 * constructor and exposed read-only.
 */
using System.CodeDom.Compiler;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Summary description for ProviderInfo.
	/// </summary>
	public class ProviderInfo
	{
		#region Fields
		private string _folderName;
		private string _path;
        private string _sortCategory;
		#endregion // Fields

		#region Constructors

		/// <summary>
		/// Values are stored as given; null or empty strings are not rejected.
		/// </summary>
		public ProviderInfo(string folderName, string path, string sortCategory)
		{
			_folderName = folderName;
			_path = path;
		    _sortCategory = sortCategory;
		}

		#endregion // end Constructors

		#region Properties

		public string FolderName
		{
			get {return _folderName;}
		}

		public string Path
		{
			get {return _path;}
		}

        public string SortCategory
        {
            get { return _sortCategory; }
        }

		#endregion // end Properties
	}
}
