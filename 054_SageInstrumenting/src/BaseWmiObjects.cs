using System.Management;
using Sage.Parser;

namespace Sage.Instrumenting
{
    /// <summary>
    /// An object that encapsulates the WMI Win32_Trustee class.
    /// </summary>
    public class Win32_Trustee : BaseWmiObject
    {
        /// <summary>
        /// Fields back the [ParseValue] properties, which PropertyFuncts fills by reflection,
        /// matching each property name to the WMI property of the same name.
        /// </summary>
        private string m_domain;
        private string m_name;
        private byte[] m_sid;
        private uint m_sidlength;
        private string m_sidstring;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="mo">The WMI ManagementObject that this object encapsulates.</param>
        public Win32_Trustee(ManagementObject mo) : base(mo)
        {
        }

        /// <summary>
        /// The Domain WMI object property.  See SDK for more detail.
        /// </summary>
        [ParseValue]
        public string Domain
        {
            get { return m_domain; }
            set { m_domain = value; }
        }

        /// <summary>
        /// The Name WMI object property.  See SDK for more detail.
        /// </summary>
        [ParseValue]
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// The SID WMI object property.  See SDK for more detail.
        /// </summary>
        [ParseValue]
        public byte[] SID
        {
            // The array is returned and stored as the same reference, with no copy.
            get { return m_sid; }
            set { m_sid = value; }
        }

        /// <summary>
        /// The SidLength WMI object property.  See SDK for more detail.
        /// </summary>
        [ParseValue]
        public uint SidLength
        {
            get { return m_sidlength; }
            set { m_sidlength = value; }
        }

        /// <summary>
        /// The SIDString WMI object property.  See SDK for more detail.
        /// </summary>
        [ParseValue]
        public string SIDString
        {
            get { return m_sidstring; }
            set { m_sidstring = value; }
        }
    }


    /// <summary>
    /// A WMI object that encapsulates the WMI Win32_Trustee class.
    /// </summary>
    public class Win32_TrusteeCollection : BaseWmiObjectCollection<Win32_Trustee>
    {
        /// <summary>
        /// Must match the WMI class name exactly, because it is put into the SELECT query.
        /// </summary>
        string m_wmiClassName = "Win32_Trustee";

        /// <summary>
        /// Constructor.
        /// </summary>
        public Win32_TrusteeCollection()
        {
        }

        /// <summary>
        /// Gets a value for the WMI class name.
        /// </summary>
        protected override string ClassName
        {
            get { return m_wmiClassName; }
        }
    }
}
