/*
 * Holds one Win32_LogicalFileSecuritySetting WMI instance as [ParseValue] properties.
 * GetSecurityDescriptor calls the WMI method of that name through the base class's InvokeMethod,
 * and Win32_LogicalFileSecuritySettingCollection selects instances by Path.
 */
using System.Management;
using Sage.Parser;

namespace Sage.Instrumenting.Class
{    /// <summary>
	/// Summary description for Win32_LogicalFileSecuritySetting.
	/// </summary>
	public class Win32_LogicalFileSecuritySetting : BaseWmiObject
	{
        public Win32_LogicalFileSecuritySetting(ManagementObject mo)
            : base(mo)
        {
        }
        
        private string m_caption;

		[ParseValue]
		public string Caption
		{
			get { return m_caption; }
			set { m_caption = value; }
		}

		/// <summary>
		/// ControlFlags is kept as a raw uint, and this class defines no names for its bits.
		/// </summary>
		private uint m_controlflags;

		[ParseValue]
		public uint ControlFlags
		{
			get { return m_controlflags; }
			set { m_controlflags = value; }
		}

		private string m_description;

		[ParseValue]
		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		private bool m_ownerpermissions;

		[ParseValue]
		public bool OwnerPermissions
		{
			get { return m_ownerpermissions; }
			set { m_ownerpermissions = value; }
		}

		private string m_path;

		[ParseValue]
		public string Path
		{
			get { return m_path; }
			set { m_path = value; }
		}

		private string m_settingid;

		[ParseValue]
		public string SettingID
		{
			get { return m_settingid; }
			set { m_settingid = value; }
		}
        
        /// <summary>
        /// Returns true and sets descriptor only when InvokeMethod yields a non-null result;
        /// otherwise descriptor stays null and false is returned. The returnCode output is not
        /// examined, so a non-null result counts as success whatever code came back.
        /// </summary>
        public bool GetSecurityDescriptor(out System.Management.ManagementBaseObject descriptor)
        {
            descriptor = null;
            bool returnCode;
            System.Management.ManagementBaseObject result;

            result = null;
            // A one-slot array holding a null placeholder, so the method's single output parameter
            // has a place to be written.
            object[] paramList
                = new object[]{
                    result
                };
            object baseObject =
                this.InvokeMethod("GetSecurityDescriptor", paramList, out returnCode);
            if (baseObject != null)
            {
                // The descriptor is handed back through the output slot of the parameter list.
                descriptor =
                    paramList[0] as ManagementBaseObject;
                return true;
            }
            else
            {
                return false;
            }
        }

	}
}
