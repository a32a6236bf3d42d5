/*
 * Wraps one WMI Win32_ComputerSystem instance as typed properties and derives a RAM figure in
 * megabytes. The constructor hands the ManagementObject to BaseWmiObject. Each property is a plain
 * get/set pair over its own field, marked [ParseValue], with no validation or conversion.
 * GetNumMegabytesRam is the only member that computes a value, and it reads TotalPhysicalMemory.
 */
using Sage.Parser;
using System;
using System.Management;

namespace Sage.Instrumenting.Class
{
	public class Win32_ComputerSystem : BaseWmiObject
	{
		#region Member Vars

		/// <summary>
		/// Backing fields, one per property. Value types default to 0, false or DateTime.MinValue,
		/// and strings and arrays to null until set.
		/// </summary>
		private ushort m_adminpasswordstatus;
		private bool m_automaticresetbootoption;
		private bool m_automaticresetcapability;
		private ushort m_bootoptiononlimit;
		private ushort m_bootoptiononwatchdog;
		private bool m_bootromsupported;
		private string m_bootupstate;
		private string m_caption;
		private ushort m_chassisbootupstate;
		private string m_creationclassname;
		private short m_currenttimezone;
		private bool m_daylightineffect;
		private string m_description;
		private string m_domain;
		private ushort m_domainrole;
		private ushort m_frontpanelresetstatus;
		private bool m_infraredsupported;
		private string[] m_initialloadinfo;
		private DateTime m_installdate;
		private ushort m_keyboardpasswordstatus;
		private string m_lastloadinfo;
		private string m_manufacturer;
		private string m_model;
		private string m_name;
		private string m_nameformat;
		private bool m_networkservermodeenabled;
		private uint m_numberofprocessors;
		private byte[] m_oemlogobitmap;
		private string[] m_oemstringarray;
		private long m_pauseafterreset;
		private ushort[] m_powermanagementcapabilities;
		private bool m_powermanagementsupported;
		private ushort m_poweronpasswordstatus;
		private ushort m_powerstate;
		private ushort m_powersupplystate;
		private string m_primaryownercontact;
		private string m_primaryownername;
		private ushort m_resetcapability;
		private short m_resetcount;
		private short m_resetlimit;
		private string[] m_roles;
		private string m_status;
		private string[] m_supportcontactdescription;
		private ushort m_systemstartupdelay;
		private string[] m_systemstartupoptions;
		private byte m_systemstartupsetting;
		private string m_systemtype;
		private ushort m_thermalstate;
		private ulong m_totalphysicalmemory;
		private string m_username;
		private ushort m_wakeuptype;

		#endregion
		
		#region .ctors
		/// <summary>
		/// Hands the ManagementObject to BaseWmiObject; this constructor assigns no fields itself.
		/// </summary>
		public Win32_ComputerSystem(ManagementObject mo) 
			: base(mo)
		{
		}
		#endregion
		#region Properties

		/// <summary>
		/// Kept as a raw ushort code, as are the other status and state values in this class. No
		/// enum is defined for them, unlike the enums Win32_CDROMDrive declares.
		/// </summary>
		[ParseValue]
		public ushort AdminPasswordStatus
		{
			get { return m_adminpasswordstatus; }
			set { m_adminpasswordstatus = value; }
		}

		[ParseValue]
		public bool AutomaticResetBootOption
		{
			get { return m_automaticresetbootoption; }
			set { m_automaticresetbootoption = value; }
		}

		[ParseValue]
		public bool AutomaticResetCapability
		{
			get { return m_automaticresetcapability; }
			set { m_automaticresetcapability = value; }
		}

		[ParseValue]
		public ushort BootOptionOnLimit
		{
			get { return m_bootoptiononlimit; }
			set { m_bootoptiononlimit = value; }
		}

		[ParseValue]
		public ushort BootOptionOnWatchDog
		{
			get { return m_bootoptiononwatchdog; }
			set { m_bootoptiononwatchdog = value; }
		}

		[ParseValue]
		public bool BootROMSupported
		{
			get { return m_bootromsupported; }
			set { m_bootromsupported = value; }
		}

		[ParseValue]
		public string BootupState
		{
			get { return m_bootupstate; }
			set { m_bootupstate = value; }
		}

		[ParseValue]
		public string Caption
		{
			get { return m_caption; }
			set { m_caption = value; }
		}

		[ParseValue]
		public ushort ChassisBootupState
		{
			get { return m_chassisbootupstate; }
			set { m_chassisbootupstate = value; }
		}

		[ParseValue]
		public string CreationClassName
		{
			get { return m_creationclassname; }
			set { m_creationclassname = value; }
		}

		/// <summary>
		/// Signed short, so negative values can be stored, unlike the unsigned codes around it.
		/// </summary>
		[ParseValue]
		public short CurrentTimeZone
		{
			get { return m_currenttimezone; }
			set { m_currenttimezone = value; }
		}

		[ParseValue]
		public bool DaylightInEffect
		{
			get { return m_daylightineffect; }
			set { m_daylightineffect = value; }
		}

		[ParseValue]
		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		[ParseValue]
		public string Domain
		{
			get { return m_domain; }
			set { m_domain = value; }
		}

		/// <summary>
		/// Also a raw ushort code with no enum; callers compare numbers directly.
		/// </summary>
		[ParseValue]
		public ushort DomainRole
		{
			get { return m_domainrole; }
			set { m_domainrole = value; }
		}

		[ParseValue]
		public ushort FrontPanelResetStatus
		{
			get { return m_frontpanelresetstatus; }
			set { m_frontpanelresetstatus = value; }
		}

		[ParseValue]
		public bool InfraredSupported
		{
			get { return m_infraredsupported; }
			set { m_infraredsupported = value; }
		}

		/// <summary>
		/// Like the other string arrays here, null until assigned.
		/// </summary>
		[ParseValue]
		public string[] InitialLoadInfo
		{
			get { return m_initialloadinfo; }
			set { m_initialloadinfo = value; }
		}

		/// <summary>
		/// Reads as DateTime.MinValue if never assigned.
		/// </summary>
		[ParseValue]
		public DateTime InstallDate
		{
			get { return m_installdate; }
			set { m_installdate = value; }
		}

		[ParseValue]
		public ushort KeyboardPasswordStatus
		{
			get { return m_keyboardpasswordstatus; }
			set { m_keyboardpasswordstatus = value; }
		}

		[ParseValue]
		public string LastLoadInfo
		{
			get { return m_lastloadinfo; }
			set { m_lastloadinfo = value; }
		}

		[ParseValue]
		public string Manufacturer
		{
			get { return m_manufacturer; }
			set { m_manufacturer = value; }
		}

		[ParseValue]
		public string Model
		{
			get { return m_model; }
			set { m_model = value; }
		}

		[ParseValue]
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		[ParseValue]
		public string NameFormat
		{
			get { return m_nameformat; }
			set { m_nameformat = value; }
		}

		[ParseValue]
		public bool NetworkServerModeEnabled
		{
			get { return m_networkservermodeenabled; }
			set { m_networkservermodeenabled = value; }
		}

		[ParseValue]
		public uint NumberOfProcessors
		{
			get { return m_numberofprocessors; }
			set { m_numberofprocessors = value; }
		}

		/// <summary>
		/// Held as a raw byte array; this class does not interpret its contents.
		/// </summary>
		[ParseValue]
		public byte[] OEMLogoBitmap
		{
			get { return m_oemlogobitmap; }
			set { m_oemlogobitmap = value; }
		}

		[ParseValue]
		public string[] OEMStringArray
		{
			get { return m_oemstringarray; }
			set { m_oemstringarray = value; }
		}

		/// <summary>
		/// Signed 64-bit, the widest signed field in this class.
		/// </summary>
		[ParseValue]
		public long PauseAfterReset
		{
			get { return m_pauseafterreset; }
			set { m_pauseafterreset = value; }
		}

		[ParseValue]
		public ushort[] PowerManagementCapabilities
		{
			get { return m_powermanagementcapabilities; }
			set { m_powermanagementcapabilities = value; }
		}

		[ParseValue]
		public bool PowerManagementSupported
		{
			get { return m_powermanagementsupported; }
			set { m_powermanagementsupported = value; }
		}

		[ParseValue]
		public ushort PowerOnPasswordStatus
		{
			get { return m_poweronpasswordstatus; }
			set { m_poweronpasswordstatus = value; }
		}

		[ParseValue]
		public ushort PowerState
		{
			get { return m_powerstate; }
			set { m_powerstate = value; }
		}

		[ParseValue]
		public ushort PowerSupplyState
		{
			get { return m_powersupplystate; }
			set { m_powersupplystate = value; }
		}

		[ParseValue]
		public string PrimaryOwnerContact
		{
			get { return m_primaryownercontact; }
			set { m_primaryownercontact = value; }
		}

		[ParseValue]
		public string PrimaryOwnerName
		{
			get { return m_primaryownername; }
			set { m_primaryownername = value; }
		}

		[ParseValue]
		public ushort ResetCapability
		{
			get { return m_resetcapability; }
			set { m_resetcapability = value; }
		}

		/// <summary>
		/// ResetCount and ResetLimit are signed shorts, so negative values can be stored.
		/// </summary>
		[ParseValue]
		public short ResetCount
		{
			get { return m_resetcount; }
			set { m_resetcount = value; }
		}

		[ParseValue]
		public short ResetLimit
		{
			get { return m_resetlimit; }
			set { m_resetlimit = value; }
		}

		[ParseValue]
		public string[] Roles
		{
			get { return m_roles; }
			set { m_roles = value; }
		}

		[ParseValue]
		public string Status
		{
			get { return m_status; }
			set { m_status = value; }
		}

		[ParseValue]
		public string[] SupportContactDescription
		{
			get { return m_supportcontactdescription; }
			set { m_supportcontactdescription = value; }
		}

		[ParseValue]
		public ushort SystemStartupDelay
		{
			get { return m_systemstartupdelay; }
			set { m_systemstartupdelay = value; }
		}

		[ParseValue]
		public string[] SystemStartupOptions
		{
			get { return m_systemstartupoptions; }
			set { m_systemstartupoptions = value; }
		}

		/// <summary>
		/// A single byte, the narrowest numeric field in this class.
		/// </summary>
		[ParseValue]
		public byte SystemStartupSetting
		{
			get { return m_systemstartupsetting; }
			set { m_systemstartupsetting = value; }
		}

		[ParseValue]
		public string SystemType
		{
			get { return m_systemtype; }
			set { m_systemtype = value; }
		}

		[ParseValue]
		public ushort ThermalState
		{
			get { return m_thermalstate; }
			set { m_thermalstate = value; }
		}

		/// <summary>
		/// Byte count read by GetNumMegabytesRam; unsigned, so it is never negative.
		/// </summary>
		[ParseValue]
		public UInt64 TotalPhysicalMemory
		{
			get { return m_totalphysicalmemory; }
			set { m_totalphysicalmemory = value; }
		}

		[ParseValue]
		public string UserName
		{
			get { return m_username; }
			set { m_username = value; }
		}

		[ParseValue]
		public ushort WakeUpType
		{
			get { return m_wakeuptype; }
			set { m_wakeuptype = value; }
		}

		#endregion

		/// <summary>
		/// Divides the byte count by 1,000,000, not 1,048,576, and integer division drops the
		/// remainder, so 8,589,934,592 bytes gives 8589. Because TotalPhysicalMemory is unsigned,
		/// the &lt;= 0 test only catches 0, which returns 0. The quotient is at most about 1.8e13,
		/// so the cast to Int64 cannot overflow.
		/// </summary>
		public Int64 GetNumMegabytesRam()
		{
			return this.TotalPhysicalMemory <= 0 ? 0 : (Int64)(this.TotalPhysicalMemory / 1000000);
		}
	}
}
