using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Text;
using System.Management;

namespace Sage.Instrumenting
{
    /// <summary>
    /// A collection of BaseWmiObject objects.
    /// </summary>
    /// <typeparam name="T">A class that derives from BaseWmiObject.</typeparam>
    public abstract class BaseWmiObjectCollection<T> : Collection<T> where T : BaseWmiObject
    {
        /// <summary>
        /// The WMI class name.
        /// </summary>
        protected abstract string ClassName { get; }

        /// <summary>
        /// Collection of supported property names.
        /// </summary>
        protected StringCollection m_supportedPropNames = new StringCollection();
        /// <summary>
        /// Messages gathered across fetches until GetErrors reads and clears them.
        /// </summary>
        private StringCollection m_errors = new StringCollection();
        private string m_machineName;


        /// <summary>
        /// Constructor.
        /// </summary>
        public BaseWmiObjectCollection()
        { }

        private void verifyData()
        {
            // Throws when the namespace or class name is null or empty, giving no parameter name.
            if (string.IsNullOrEmpty(NamespacePath))
            {
                throw new ArgumentNullException();
            }
            if (string.IsNullOrEmpty(ClassName))
            {
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Returns a string of each error the was generated during a fetch call.
        /// </summary>
        /// <returns></returns>
        public string GetErrors()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string error in m_errors)
            { 
                sb.Append(error);
                sb.Append(Environment.NewLine);
            }
            // Reading the errors empties the list, so a second call returns an empty string unless
            // another fetch added errors.
            m_errors.Clear();
            return sb.ToString();
        }
        
        /// <summary>
        /// The WMI namespace.
        /// </summary>
        protected virtual string NamespacePath
        {
            get { return WmiDefs.DefaultNamespacePath; }
        }

        /// <summary>
        /// Sub-class overridable.  The WMI condition clause.
        /// </summary>
        protected virtual string ConditionClause
        {
            get { return null; }
        }

        /// <summary>
        /// This class machine name.
        /// </summary>
        public string MachineName
        {
            get { return m_machineName; }
            set { m_machineName = value; }
        }

        /// <summary>
        /// Queries the management namespace with the connection path.
        /// </summary>
        /// <exception cref="System.Management" cref="System.ManagementException">Thrown when the WMI command//query is invalid.</exception>
        /// <exception cref="System.Runtime" cref="System.InteropServices.COMException">Thrown when WMI cannot find the specified machine name, or due to security issues.</exception>
        public void Fetch()
        {
            // Passes true, so failures are recorded in the error list and rethrown to the caller.
            fillCollection(true);
        }

        /// <summary>
        /// Queries the management namespace with the connection path.
        /// </summary>
        /// <exception cref="System.Management" cref="System.ManagementException">Thrown when the WMI command//query is invalid.</exception>
        /// <exception cref="System.Runtime" cref="System.InteropServices.COMException">Thrown when WMI cannot find the specified machine name, or due to security issues.</exception>
        public void SafeFetch()
        {
            try
            {
                // Passes true, so errors are recorded and rethrown, then dropped by the empty
                // catch below.
                fillCollection(true);
            }
            catch
            { }
        }

        private void fillCollection(bool shouldCatchExceptions)
        {
            // Property names are looked up once per collection and reused; Clear drops the earlier
            // results before the new query runs.
            fillPropertyNames();
            Clear();

            string strQuery = string.Format("SELECT * FROM {0}",ClassName);

            if (!string.IsNullOrEmpty(ConditionClause))
            {
                string clause = ConditionClause;

                // Replace any instances of back slashes with double back slashes.
                clause = clause.Replace("\\\\", "\\");
                // Turns every single backslash into a doubled one; an already-doubled pair is
                // first collapsed so it isn't quadrupled. For example, C:\\Temp and C:\Temp both
                // become C:\\Temp.
                clause = clause.Replace("\\", "\\\\");
                string checkClause = clause.ToLower();
                
                // Only a leading "where" or " where" is detected, in any letter case; otherwise
                // WHERE is prefixed, so passing " WHERE x" or "x" both give "SELECT * FROM Class
                // WHERE x".
                if (checkClause.StartsWith("where") || checkClause.StartsWith(" where"))
                {
                    strQuery += string.Format(" {0}", clause);
                }
                else
                {
                    strQuery += string.Format(" WHERE {0}", clause);
                }
            }

            try
            { 
                ObjectQuery objQuery = new ObjectQuery(strQuery);
                // A null or empty MachineName is handed to WmiScopeBuilder as is.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(WmiScopeBuilder.CreateScope(MachineName, NamespacePath), objQuery);
                if (searcher != null)
                {
                    ManagementObjectCollection moc = searcher.Get();
                    assignWmiPropertyToFields(moc);
                }
            }
            catch (Exception e)
            {
                m_errors.Add(e.Message);
                if (shouldCatchExceptions)
                {
                    // Rethrowing with throw e resets the stack trace to this line.
                    throw e;
                }
            }
        }

        private void fillPropertyNames()
        {
            // Only an empty list triggers the class lookup; a class with no properties is looked
            // up again on every fetch.
            if (m_supportedPropNames.Count > 0)
            {
                return;
            }
            ManagementClass mgmtClass = WmiClassBuilder.BuildManagementClass(NamespacePath, ClassName, MachineName);
            m_supportedPropNames = PropertyFuncts.GetWmiProperties(mgmtClass);
        }

        private void assignWmiPropertyToFields(ManagementObjectCollection moc)
        {
            if (moc == null || moc.Count == 0)
            {
                return;
            }

            foreach (ManagementObject moItem in moc)
            {
                // T must have a public constructor taking a ManagementObject, because the instance
                // is created by reflection.
                Type t = typeof(T);
                try
                {
                    object o = Activator.CreateInstance(t, new object[] { moItem });
                    if (o != null)
                    {
                        BaseWmiObject o1 = o as BaseWmiObject;
                        o1.SetPropertyNames(m_supportedPropNames);
                        PropertyFuncts.RefreshProperties(moItem, o1, m_supportedPropNames);
                        Add((T)o);
                    }
                }
                catch (Exception e)
                {
                    // A failure on one item is recorded and the loop goes on, so the collection
                    // can hold fewer items than the query returned.
                    m_errors.Add(e.Message);
                }
            }
        }
    }
}
