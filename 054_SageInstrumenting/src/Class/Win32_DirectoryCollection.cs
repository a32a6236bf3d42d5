using System;
using Sage.Parser;

namespace Sage.Instrumenting.Class
{
	/// <summary>
	/// A collection of Win32_Directory objects.
	/// </summary>
	public class Win32_DirectoryCollection : BaseWmiObjectCollection<Win32_Directory>
	{
        /// <summary>
        /// Must match the class name in the query. A typo here makes every query return nothing or
        /// fail.
        /// </summary>
        private String m_wmiClassName = "Win32_Directory";
        private String m_fullPathToRemoteFolder;

        /// <summary>
        /// Creates a class that maps to a WMI query where
        /// the folder with the given path will be returned.
        /// </summary>
        public Win32_DirectoryCollection(String fullPathToRemoteFolder)
        {
            m_fullPathToRemoteFolder = fullPathToRemoteFolder;
        }

        /// <summary>
        /// Builds the WHERE clause. Single quotes in the path are backslash-escaped so that a path
        /// such as O'Brien does not end the string literal early.
        /// </summary>
        protected override string ConditionClause
        {
            get
            {
                // With the parameterless constructor the path is null, and the clause becomes Name
                // IS NOT NULL, which matches all folders.
                string path = this.m_fullPathToRemoteFolder == null
                    ? null
                    : this.m_fullPathToRemoteFolder.Replace("'", "\\'");
                // A path given with single backslashes goes into the query unchanged, so callers
                // must pass it already escaped in the form the query expects.
                if (path == null)
                {
                    return "Name IS NOT NULL";
                }
                return String.Format("Name = '{0}'", path);
            }
        }

        /// <summary>
        /// Creates a class that maps to a WMI query where 
        /// all directories will be returned.
        /// </summary>
        public Win32_DirectoryCollection()
        {
        }

        protected override string ClassName
        {
            get { return m_wmiClassName; }
        }
	}
}
