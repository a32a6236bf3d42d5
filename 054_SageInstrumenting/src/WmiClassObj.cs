using System.Management;

namespace Sage.Instrumenting
{
    /// <summary>
    /// This specifies a WMI Class.
    /// </summary>
    public class WmiClassObj
    {
        private ManagementObject m_classManagementObj;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="classManagementObj">The class wmi ManagementObject.</param>
        public WmiClassObj(ManagementObject classManagementObj)
        {
            m_classManagementObj = classManagementObj;
        }

        /// <summary>
        /// Returns the wmi ManagementObject.
        /// </summary>
        public ManagementObject ClassManagementObj
        {
            get { return m_classManagementObj; }
        }

        /// <summary>
        /// Use to display.
        /// </summary>
        /// <returns>The class name basically.</returns>
        public override string ToString()
        {
            if (ClassManagementObj != null)
            {
                // Throws if Path is null; otherwise gives the class name from the path.
                return m_classManagementObj.Path.ClassName;
            }

            return "Unknown class.";
        }
    }
}
