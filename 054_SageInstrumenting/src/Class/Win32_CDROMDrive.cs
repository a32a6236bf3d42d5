/*
 * Wraps one WMI Win32_CDROMDrive instance as typed properties, opens or closes the drive door
 * through MCI string commands, and can watch WMI for changes to this drive. The constructor hands
 * the ManagementObject to BaseWmiObject, and each property is a plain get/set over its own field,
 * marked [ParseValue]. Eject and Close both get the drive letter from Drive through
 * GetDriveLetter, so Drive must be set before either is called. StartChangeListener creates one
 * ManagementEventWatcher, held in m_eventWatcher. Watcher_EventArrived narrows its events to this
 * DeviceID and raises DeviceChanged, and StopChangeListener tears the watcher down so that it can
 * be started again.
 */
using Sage.Parser;
using System;
using System.Management;
using System.Text;
using System.Runtime.InteropServices;

namespace Sage.Instrumenting.Class
{
	public class Win32_CDROMDrive : BaseWmiObject
	{
		#region WMI Property "Enums"

		/// <summary>
		/// Values 1 to 21 are the named states and 0 is NULL_ENUM_VALUE. Since enum fields default
		/// to 0, an unset field of this type reads as NULL_ENUM_VALUE.
		/// </summary>
		public enum WmiAvailability : ushort
		{
			Other0 = 1,
			Unknown0 = 2,
			Running_Full_Power = 3,
			Warning = 4,
			In_Test = 5,
			Not_Applicable = 6,
			Power_Off = 7,
			Off_Line = 8,
			Off_Duty = 9,
			Degraded = 10,
			Not_Installed = 11,
			Install_Error = 12,
			Power_Save_Unknown = 13,
			Power_Save_Low_Power_Mode = 14,
			Power_Save_Standby = 15,
			Power_Cycle = 16,
			Power_Save_Warning = 17,
			Paused = 18,
			Not_Ready = 19,
			Not_Configured = 20,
			Quiesced = 21,
			NULL_ENUM_VALUE = 0
		}

		/// <summary>
		/// Here 0 is Unknown0, so NULL_ENUM_VALUE takes 13, the first value past
		/// Supports_Dual_Sided_Media. An unset WmiCapability therefore reads as Unknown0, not as
		/// NULL_ENUM_VALUE.
		/// </summary>
		public enum WmiCapability : ushort
		{
			Unknown0 = 0,
			Other0 = 1,
			Sequential_Access = 2,
			Random_Access = 3,
			Supports_Writing = 4,
			Encryption = 5,
			Compression = 6,
			Supports_Removeable_Media = 7,
			Manual_Cleaning = 8,
			Automatic_Cleaning = 9,
			SMART_Notification = 10,
			Supports_Dual_Sided_Media = 11,
			Predismount_Eject_Not_Required = 12,
			NULL_ENUM_VALUE = 13
		}

		/// <summary>
		/// As with WmiAvailability, 0 is NULL_ENUM_VALUE and the named states start at 1.
		/// </summary>
		public enum WmiStatusInfo : ushort
		{
			Other0 = 1,
			Unknown0 = 2,
			Enabled = 3,
			Disabled = 4,
			Not_Applicable = 5,
			NULL_ENUM_VALUE = 0
		}

		#endregion

		#region Member Vars

		/// <summary>
		/// Backing fields, one per property below. Value types start at their defaults (0, false,
		/// DateTime.MinValue), and strings and arrays start at null until assigned.
		/// </summary>
		private WmiAvailability m_availability;
		private WmiCapability[] m_capabilities;
		private string[] m_capabilitydescriptions;
		private string m_caption;
		private string m_compressionmethod;
		private uint m_configmanagererrorcode;
		private bool m_configmanageruserconfig;
		private string m_creationclassname;
		private ulong m_defaultblocksize;
		private string m_description;
		private string m_deviceid;
		private string m_drive;
		private bool m_driveintegrity;
		private bool m_errorcleared;
		private string m_errordescription;
		private string m_errormethodology;
		private ushort m_filesystemflags;
		private uint m_filesystemflagsex;
		private string m_id;
		private DateTime m_installdate;
		private uint m_lasterrorcode;
		private string m_manufacturer;
		private ulong m_maxblocksize;
		private uint m_maximumcomponentlength;
		private ulong m_maxmediasize;
		private bool m_medialoaded;
		private string m_mediatype;
		private string m_mfrassignedrevisionlevel;
		private ulong m_minblocksize;
		private string m_name;
		private bool m_needscleaning;
		private uint m_numberofmediasupported;
		private string m_pnpdeviceid;
		private ushort[] m_powermanagementcapabilities;
		private bool m_powermanagementsupported;
		private string m_revisionlevel;
		private uint m_scsibus;
		private ushort m_scsilogicalunit;
		private ushort m_scsiport;
		private ushort m_scsitargetid;
		private ulong m_size;
		private string m_status;
		private WmiStatusInfo m_statusinfo;
		private string m_systemcreationclassname;
		private string m_systemname;
		private double m_transferrate;
		private string m_volumename;
		private string m_volumeserialnumber;

		#endregion
		/// <summary>
		/// Raised by FireDeviceChanged; while no handler is attached, nothing is raised.
		/// </summary>
		public event Win32_CDROMDriveChanged DeviceChanged;

		#region MCI Driver

		/// <summary>
		/// Binds to the ANSI export of the MCI string interface. Callers here pass no return buffer
		/// (null, size 0) and no callback window.
		/// </summary>
		[DllImport("winmm.dll", EntryPoint = "mciSendStringA")]
		private static extern int mciSendString(string command, StringBuilder buffer, int bufferSize, IntPtr hwndCallback);

		/// <summary>
		/// Opens the drive as a CDAudio device under an alias, then sends a door-open command to
		/// that alias. GetDriveLetter(false) is used because the command appends its own colon. For
		/// a letter of D the commands are "open D: type CDAudio alias driveD" and then "set driveD
		/// door open". The int results of both calls are discarded.
		/// </summary>
		public void Eject()
		{
		    var driveToUse = this.GetDriveLetter();
            var aliasName = $"drive{driveToUse}";
			mciSendString($"open {driveToUse}: type CDAudio alias {aliasName}", null, 0, IntPtr.Zero);
			mciSendString($"set {aliasName} door open", null, 0, IntPtr.Zero);
		}

		/// <summary>
		/// Uses the same two steps as Eject, with "door closed" as the second command. The open
		/// must come first because the set command names the alias it creates.
		/// </summary>
		public void Close()
		{
            var driveToUse = this.GetDriveLetter();
            var aliasName = $"drive{driveToUse}";
			mciSendString($"open {driveToUse}: type CDAudio alias {aliasName}", null, 0, IntPtr.Zero);
			mciSendString($"set {aliasName} door closed", null, 0, IntPtr.Zero);
		}

		#endregion

		#region WMI Instance Monitoring

		/// <summary>
		/// Creates and starts a watcher only while m_eventWatcher is null, so repeated calls leave
		/// one watcher running. The query asks for __InstanceModificationEvent on Win32_CDROMDrive
		/// instances with a non-null VolumeName, checked within 3-second intervals on
		/// WmiManagementObj's scope.
		/// </summary>
		public void StartChangeListener()
		{
			if (m_eventWatcher == null)
			{
				WqlEventQuery eventQuery = new WqlEventQuery();
				eventQuery.EventClassName = "__InstanceModificationEvent";
				eventQuery.WithinInterval = new TimeSpan(0, 0, 3);
				
				// This condition matches every CD-ROM drive on the scope, which is why
				// Watcher_EventArrived filters again by DeviceID.
				eventQuery.Condition = "TargetInstance ISA 'Win32_CDROMDrive' and TargetInstance.VolumeName != null";

				m_eventWatcher = new ManagementEventWatcher(WmiManagementObj.Scope, eventQuery);
				m_eventWatcher.EventArrived += new EventArrivedEventHandler(Watcher_EventArrived);
				m_eventWatcher.Start();
			}
		}

		/// <summary>
		/// Returns at once if no watcher exists. Otherwise it detaches the handler, stops and
		/// disposes the watcher, and clears the field so a later StartChangeListener can build a
		/// new one. Removing a newly constructed delegate works because delegates compare equal by
		/// target and method.
		/// </summary>
		public void StopChangeListener()
		{
			if (m_eventWatcher == null)
			{
				return;
			}

			lock (typeof(Win32_CDROMDrive))
			{
				m_eventWatcher.EventArrived -= new EventArrivedEventHandler(Watcher_EventArrived);

				m_eventWatcher.Stop();
				m_eventWatcher.Dispose();

				m_eventWatcher = null;
			}
		}

		/// <summary>
		/// Raises DeviceChanged only when the event's TargetInstance has a DeviceID equal to this
		/// object's DeviceID, ignoring case. A missing TargetInstance, or one that is not a
		/// ManagementBaseObject, is ignored. The raised args carry this object, and no values from
		/// the target instance are copied into it here.
		/// </summary>
		void Watcher_EventArrived(object sender, EventArrivedEventArgs e)
		{
			ManagementBaseObject target = e.NewEvent.Properties["TargetInstance"]?.Value as ManagementBaseObject;
			if (target != null && string.Equals(target["DeviceID"] as string, DeviceID, StringComparison.OrdinalIgnoreCase))
			{
				FireDeviceChanged();
			}
		}

		/// <summary>
		/// Null whenever no listener is running; StartChangeListener and StopChangeListener test
		/// this to decide whether to act.
		/// </summary>
		private ManagementEventWatcher m_eventWatcher;

		/// <summary>
		/// The null check avoids a NullReferenceException when no handler is subscribed.
		/// </summary>
		internal void FireDeviceChanged()
		{
			if (DeviceChanged != null)
			{
				DeviceChanged(this, new CDROMDriveChangedEventArgs(this));
			}
		}

		#endregion

		#region Utility Functions

		/// <summary>
		/// Shorthand for GetDriveLetter(false), the form Eject and Close put before their own
		/// colon.
		/// </summary>
		public string GetDriveLetter()
		{
			return GetDriveLetter(false);
		}

		/// <summary>
		/// Passes the Drive property and the flag, unchanged, to
		/// InstrumentingIOFuncts.GetDriveLetter.
		/// </summary>
		public string GetDriveLetter(bool includeVolumeSeparator)
		{
			return InstrumentingIOFuncts.GetDriveLetter(Drive, includeVolumeSeparator);
		}

		#endregion

		#region .ctors
		/// <summary>
		/// Hands the ManagementObject to BaseWmiObject; this constructor sets none of the fields
		/// itself.
		/// </summary>
		public Win32_CDROMDrive(ManagementObject mo) 
			: base(mo)
		{
		}
		#endregion
		#region Properties

		/// <summary>
		/// This and the properties below are plain get/set pairs over their fields. No setter
		/// validates or converts its value.
		/// </summary>
		[ParseValue]
		public WmiAvailability Availability
		{
			get { return m_availability; }
			set { m_availability = value; }
		}

		/// <summary>
		/// May be null when never assigned, like the other array properties.
		/// </summary>
		[ParseValue]
		public WmiCapability[] Capabilities
		{
			get { return m_capabilities; }
			set { m_capabilities = value; }
		}

		[ParseValue]
		public string[] CapabilityDescriptions
		{
			get { return m_capabilitydescriptions; }
			set { m_capabilitydescriptions = value; }
		}

		[ParseValue]
		public string Caption
		{
			get { return m_caption; }
			set { m_caption = value; }
		}

		[ParseValue]
		public string CompressionMethod
		{
			get { return m_compressionmethod; }
			set { m_compressionmethod = value; }
		}

		[ParseValue]
		public uint ConfigManagerErrorCode
		{
			get { return m_configmanagererrorcode; }
			set { m_configmanagererrorcode = value; }
		}

		[ParseValue]
		public bool ConfigManagerUserConfig
		{
			get { return m_configmanageruserconfig; }
			set { m_configmanageruserconfig = value; }
		}

		[ParseValue]
		public string CreationClassName
		{
			get { return m_creationclassname; }
			set { m_creationclassname = value; }
		}

		[ParseValue]
		public UInt64 DefaultBlockSize
		{
			get { return m_defaultblocksize; }
			set { m_defaultblocksize = value; }
		}

		[ParseValue]
		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		/// <summary>
		/// Watcher_EventArrived compares incoming events against this value, so it must be set for
		/// DeviceChanged to fire.
		/// </summary>
		[ParseValue]
		public string DeviceID
		{
			get { return m_deviceid; }
			set { m_deviceid = value; }
		}

		/// <summary>
		/// Source of the letter returned by GetDriveLetter, and so of the letter used by Eject and
		/// Close.
		/// </summary>
		[ParseValue]
		public string Drive
		{
			get { return m_drive; }
			set { m_drive = value; }
		}

		[ParseValue]
		public bool DriveIntegrity
		{
			get { return m_driveintegrity; }
			set { m_driveintegrity = value; }
		}

		[ParseValue]
		public bool ErrorCleared
		{
			get { return m_errorcleared; }
			set { m_errorcleared = value; }
		}

		[ParseValue]
		public string ErrorDescription
		{
			get { return m_errordescription; }
			set { m_errordescription = value; }
		}

		[ParseValue]
		public string ErrorMethodology
		{
			get { return m_errormethodology; }
			set { m_errormethodology = value; }
		}

		[ParseValue]
		public ushort FileSystemFlags
		{
			get { return m_filesystemflags; }
			set { m_filesystemflags = value; }
		}

		[ParseValue]
		public uint FileSystemFlagsEx
		{
			get { return m_filesystemflagsex; }
			set { m_filesystemflagsex = value; }
		}

		[ParseValue]
		public string Id
		{
			get { return m_id; }
			set { m_id = value; }
		}

		[ParseValue]
		public DateTime InstallDate
		{
			get { return m_installdate; }
			set { m_installdate = value; }
		}

		[ParseValue]
		public uint LastErrorCode
		{
			get { return m_lasterrorcode; }
			set { m_lasterrorcode = value; }
		}

		[ParseValue]
		public string Manufacturer
		{
			get { return m_manufacturer; }
			set { m_manufacturer = value; }
		}

		[ParseValue]
		public UInt64 MaxBlockSize
		{
			get { return m_maxblocksize; }
			set { m_maxblocksize = value; }
		}

		[ParseValue]
		public uint MaximumComponentLength
		{
			get { return m_maximumcomponentlength; }
			set { m_maximumcomponentlength = value; }
		}

		[ParseValue]
		public UInt64 MaxMediaSize
		{
			get { return m_maxmediasize; }
			set { m_maxmediasize = value; }
		}

		[ParseValue]
		public bool MediaLoaded
		{
			get { return m_medialoaded; }
			set { m_medialoaded = value; }
		}

		[ParseValue]
		public string MediaType
		{
			get { return m_mediatype; }
			set { m_mediatype = value; }
		}

		[ParseValue]
		public string MfrAssignedRevisionLevel
		{
			get { return m_mfrassignedrevisionlevel; }
			set { m_mfrassignedrevisionlevel = value; }
		}

		[ParseValue]
		public UInt64 MinBlockSize
		{
			get { return m_minblocksize; }
			set { m_minblocksize = value; }
		}

		[ParseValue]
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		[ParseValue]
		public bool NeedsCleaning
		{
			get { return m_needscleaning; }
			set { m_needscleaning = value; }
		}

		[ParseValue]
		public uint NumberOfMediaSupported
		{
			get { return m_numberofmediasupported; }
			set { m_numberofmediasupported = value; }
		}

		[ParseValue]
		public string PNPDeviceID
		{
			get { return m_pnpdeviceid; }
			set { m_pnpdeviceid = value; }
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
		public string RevisionLevel
		{
			get { return m_revisionlevel; }
			set { m_revisionlevel = value; }
		}

		[ParseValue]
		public uint SCSIBus
		{
			get { return m_scsibus; }
			set { m_scsibus = value; }
		}

		[ParseValue]
		public ushort SCSILogicalUnit
		{
			get { return m_scsilogicalunit; }
			set { m_scsilogicalunit = value; }
		}

		[ParseValue]
		public ushort SCSIPort
		{
			get { return m_scsiport; }
			set { m_scsiport = value; }
		}

		[ParseValue]
		public ushort SCSITargetId
		{
			get { return m_scsitargetid; }
			set { m_scsitargetid = value; }
		}

		[ParseValue]
		public UInt64 Size
		{
			get { return m_size; }
			set { m_size = value; }
		}

		[ParseValue]
		public string Status
		{
			get { return m_status; }
			set { m_status = value; }
		}

		[ParseValue]
		public WmiStatusInfo StatusInfo
		{
			get { return m_statusinfo; }
			set { m_statusinfo = value; }
		}

		[ParseValue]
		public string SystemCreationClassName
		{
			get { return m_systemcreationclassname; }
			set { m_systemcreationclassname = value; }
		}

		[ParseValue]
		public string SystemName
		{
			get { return m_systemname; }
			set { m_systemname = value; }
		}

		[ParseValue]
		public double TransferRate
		{
			get { return m_transferrate; }
			set { m_transferrate = value; }
		}

		[ParseValue]
		public string VolumeName
		{
			get { return m_volumename; }
			set { m_volumename = value; }
		}

		[ParseValue]
		public string VolumeSerialNumber
		{
			get { return m_volumeserialnumber; }
			set { m_volumeserialnumber = value; }
		}

		#endregion
	}
}
