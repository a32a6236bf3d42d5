using System;
using Sage.Parser;

namespace Sage.Instrumenting.Class
{
	/// <summary>
	/// A collection of Win32_LogicalFileSecuritySetting objects.
	/// </summary>
	public class Win32_LogicalFileSecuritySettingCollection : BaseWmiObjectCollection<Win32_LogicalFileSecuritySetting>
	{
        /// <summary>
        /// Must match the class name in the query exactly.
        /// </summary>
        private string m_wmiClassName = "Win32_LogicalFileSecuritySetting";

        /// <summary>
        /// Creates a class that maps to a WMI query where 
        /// all security settings will be returned.
        /// </summary>
        public Win32_LogicalFileSecuritySettingCollection()
        {
        }

        /// <summary>
        /// Creates a collection of Win32_LogicalFileSecuritySetting objects
        /// that map to the wmi class.  The condition matches
        /// the given path.
        /// </summary>
        /// <param name="path">The full path of the file or folder.</param>
        public Win32_LogicalFileSecuritySettingCollection(
            string path)
        {
            m_fullPath = path;
        }

        private string m_fullPath;
        
        /// <summary>
        /// Escapes single quotes so that a path such as O'Neil stays inside the string literal.
        /// Backslashes are not escaped, so callers must supply a path already in query form.
        /// </summary>
        protected override string ConditionClause
        {
            get
            {
                // With the parameterless constructor, every setting is matched.
                if (m_fullPath == null)
                    return "Path IS NOT NULL";
                string path = m_fullPath == null ? null : m_fullPath.Replace("'", "\\'");
                return String.Format("Path = '{0}'", path);
            }
        }

        protected override string ClassName
        {
            get { return m_wmiClassName; }
        }
	}
}
