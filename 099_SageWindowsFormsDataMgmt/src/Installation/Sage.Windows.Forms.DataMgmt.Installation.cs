using Sage.Instrumenting.Class;

namespace Sage.Windows.Forms.DataMgmt.Installation
{
    /// <summary>
    /// A helper struct used to display the description of the network adapter
    /// </summary>
    internal struct NetworkAdapterObj
    {
        /// <summary>
        /// Held by value in a struct, so copies share the same adapter reference.
        /// </summary>
        private Win32_NetworkAdapter m_adapter;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="adapter"></param>
        public NetworkAdapterObj(Win32_NetworkAdapter adapter)
        {
            m_adapter = adapter;
        }

        /// <summary>
        /// Gets the network adapter
        /// </summary>
        public Win32_NetworkAdapter Adapter
        {
            get { return m_adapter; }
        }

        /// <summary>
        /// Overrides the ToString object
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Shows the connection name when it has one; a null or empty NetConnectionID falls
            // back to the adapter name, so the list never shows a blank entry for that case.
            if(string.IsNullOrEmpty(m_adapter.NetConnectionID) == true)
                return m_adapter.Name;

            return m_adapter.NetConnectionID;
        }
    }
}
