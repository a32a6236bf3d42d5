/*
 * Wraps one Win32_LogicalDisk WMI instance: typed [ParseValue] properties hold the disk's values,
 * and a few methods act on them. Eject and Close decide whether the disk is an optical drive, by
 * its WMI DriveType or through System.IO.DriveInfo, then send MCI command strings through winmm to
 * open or close the tray using the letter taken from Name. StartChangeListener builds a polling
 * WQL query from DriveType and DeviceID, so both must be set before it is called; matching events
 * pass through Watcher_EventArrived to FireDeviceChanged and out as DeviceChanged.
 * StopChangeListener tears the watcher down so listening can be restarted.
 */
using System;
using System.Management;
using Sage.Parser;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;

namespace Sage.Instrumenting.Class
{
    /// <summary>
    /// A class that maps to the WMI library class Win32_LogicalDisk.
    /// </summary>
    /// <remarks>
    /// See the following WMI library page: ms-help://MS.MSDNQTR.v80.en/wmisdk/wmi/win32_logicaldisk.htm
    /// The Win32_LogicDisk class represents a data source that resolves to an actual local storage device on a Win32 system.
    /// This object only returns local disk devices on the machine.
    /// This class maps the properties to a handier format, using Doubles and DateTime objects.  It also has the ability to 
    /// listen for CDROM changes.
    /// </remarks>
    public class Win32_LogicalDisk : BaseWmiObject
    {
        /// <summary>
        /// Read_Write_Supported (3) equals Readable | Writeable. A fresh object reads Unknown0 (0),
        /// not NULL_ENUM_VALUE, which is 5.
        /// </summary>
        [System.Flags]
        public enum WmiAccess : ushort
        {
            Unknown0 = 0,
            Readable = 1,
            Writeable = 2,
            Read_Write_Supported = 3,
            Write_Once = 4,

            NULL_ENUM_VALUE = 5,
        }

        /// <summary>
        /// Availability codes start at 1 and NULL_ENUM_VALUE is 0, so an unassigned m_availability
        /// reads as NULL_ENUM_VALUE rather than as any real state.
        /// </summary>
        [System.Flags]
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

            NULL_ENUM_VALUE = 0,
        }

        /// <summary>
        /// The drive type is cast to uint and embedded in the change-listener query; for example,
        /// CompactDisc gives TargetInstance.DriveType = 5. Unknown (0) is the value of an
        /// unassigned DriveType.
        /// </summary>
        [System.Flags]
        public enum WmiDriveType : uint
        {
            Unknown = 0,
            NoRootDirectory = 1,
            RemovableDisk = 2,
            LocalDisk = 3,
            NetworkDrive = 4,
            CompactDisc = 5,
            RAMDisk = 6,
        }

        /// <summary>
        /// Media codes run from 0 through 22, with NULL_ENUM_VALUE after them at 23, so the default
        /// of MediaType is Format_is_unknown.
        /// </summary>
        [System.Flags]
        public enum WmiMediaType : uint
        {
            Format_is_unknown = 0,
            Val_5_Inch_Floppy_Disk = 1,
            Val_3_Inch_Floppy_Disk = 2,
            Val_3_Inch_Floppy_Disk0 = 3,
            Val_3_Inch_Floppy_Disk1 = 4,
            Val_3_Inch_Floppy_Disk2 = 5,
            Val_5_Inch_Floppy_Disk0 = 6,
            Val_5_Inch_Floppy_Disk1 = 7,
            Val_5_Inch_Floppy_Disk2 = 8,
            Val_5_Inch_Floppy_Disk3 = 9,
            Val_5_Inch_Floppy_Disk4 = 10,
            Removable_media_other_than_floppy = 11,
            Fixed_hard_disk_media = 12,
            Val_3_Inch_Floppy_Disk3 = 13,
            Val_3_Inch_Floppy_Disk4 = 14,
            Val_5_Inch_Floppy_Disk5 = 15,
            Val_5_Inch_Floppy_Disk6 = 16,
            Val_3_Inch_Floppy_Disk5 = 17,
            Val_3_Inch_Floppy_Disk6 = 18,
            Val_5_Inch_Floppy_Disk7 = 19,
            Val_3_Inch_Floppy_Disk7 = 20,
            Val_3_Inch_Floppy_Disk8 = 21,
            Val_8_Inch_Floppy_Disk = 22,

            NULL_ENUM_VALUE = 23,
        }

        /// <summary>
        /// As with WmiAvailability, NULL_ENUM_VALUE is 0 and the real codes run from 1 to 5, so the
        /// default of StatusInfo is NULL_ENUM_VALUE.
        /// </summary>
        [System.Flags]
        public enum WmiStatusInfo : ushort
        {
            Other0 = 1,
            Unknown0 = 2,
            Enabled = 3,
            Disabled = 4,
            Not_Applicable = 5,

            NULL_ENUM_VALUE = 0,
        }

        /// <summary>
        /// Hands the WMI object to BaseWmiObject; StartChangeListener later reads
        /// WmiManagementObj.Scope from that base for its watcher.
        /// </summary>
        public Win32_LogicalDisk(ManagementObject mo)
            : base(mo)
        {
        }

        private WmiAccess m_access;

        [ParseValue]
        public WmiAccess Access
        {
            get { return m_access; }
            set { m_access = value; }
        }

        private WmiAvailability m_availability;

        [ParseValue]
        public WmiAvailability Availability
        {
            get { return m_availability; }
            set { m_availability = value; }
        }

        private ulong m_blocksize;

        [ParseValue]
        public ulong BlockSize
        {
            get { return m_blocksize; }
            set { m_blocksize = value; }
        }

        private string m_caption;

        [ParseValue]
        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value; }
        }

        private bool m_compressed;

        [ParseValue]
        public bool Compressed
        {
            get { return m_compressed; }
            set { m_compressed = value; }
        }

        private uint m_configmanagererrorcode;

        [ParseValue]
        public uint ConfigManagerErrorCode
        {
            get { return m_configmanagererrorcode; }
            set { m_configmanagererrorcode = value; }
        }

        private bool m_configmanageruserconfig;

        [ParseValue]
        public bool ConfigManagerUserConfig
        {
            get { return m_configmanageruserconfig; }
            set { m_configmanageruserconfig = value; }
        }

        private string m_creationclassname;

        [ParseValue]
        public string CreationClassName
        {
            get { return m_creationclassname; }
            set { m_creationclassname = value; }
        }

        private string m_description;

        [ParseValue]
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// DeviceID is quoted into the listener's condition as TargetInstance.DeviceID = '...'. An
        /// unset, null DeviceID formats as an empty string there.
        /// </summary>
        private string m_deviceid;

        [ParseValue]
        public string DeviceID
        {
            get { return m_deviceid; }
            set { m_deviceid = value; }
        }

        /// <summary>
        /// Eject, Close and StartChangeListener read DriveType. Changing it after the listener
        /// starts does not alter the running query, which captured the value when it was built.
        /// </summary>
        private WmiDriveType m_drivetype;

        [ParseValue]
        public WmiDriveType DriveType
        {
            get { return m_drivetype; }
            set { m_drivetype = value; }
        }

        private bool m_errorcleared;

        [ParseValue]
        public bool ErrorCleared
        {
            get { return m_errorcleared; }
            set { m_errorcleared = value; }
        }

        private string m_errordescription;

        [ParseValue]
        public string ErrorDescription
        {
            get { return m_errordescription; }
            set { m_errordescription = value; }
        }

        private string m_errormethodology;

        [ParseValue]
        public string ErrorMethodology
        {
            get { return m_errormethodology; }
            set { m_errormethodology = value; }
        }

        private string m_filesystem;

        [ParseValue]
        public string FileSystem
        {
            get { return m_filesystem; }
            set { m_filesystem = value; }
        }

        private ulong m_freespace;

        [ParseValue]
        public ulong FreeSpace
        {
            get { return m_freespace; }
            set { m_freespace = value; }
        }

        /// <summary>
        /// Returns free space in millions of bytes, using integer division that drops the
        /// remainder: a FreeSpace of 2,500,000 gives 2, and 999,999 gives 0. Because FreeSpace is
        /// unsigned, the &lt;= 0 test only catches exactly zero.
        /// </summary>
        public long GetNumFreeMegabytes()
        {
            if (this.FreeSpace <= 0)
            {
                return 0;
            }

            return (long)(this.FreeSpace / 1000000);
        }

        private System.DateTime m_installdate;

        [ParseValue]
        public DateTime InstallDate
        {
            get { return m_installdate; }
            set { m_installdate = value; }
        }

        private uint m_lasterrorcode;

        [ParseValue]
        public uint LastErrorCode
        {
            get { return m_lasterrorcode; }
            set { m_lasterrorcode = value; }
        }

        private uint m_maximumcomponentlength;

        [ParseValue]
        public uint MaximumComponentLength
        {
            get { return m_maximumcomponentlength; }
            set { m_maximumcomponentlength = value; }
        }

        private WmiMediaType m_mediatype;

        [ParseValue]
        public WmiMediaType MediaType
        {
            get { return m_mediatype; }
            set { m_mediatype = value; }
        }

        /// <summary>
        /// Name supplies the drive letter for GetDriveLetter and is the value passed to DriveInfo
        /// in CheckIsCDRom, so Eject and Close both depend on it.
        /// </summary>
        private string m_name;

        [ParseValue]
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        private ulong m_numberofblocks;

        [ParseValue]
        public ulong NumberOfBlocks
        {
            get { return m_numberofblocks; }
            set { m_numberofblocks = value; }
        }

        private string m_pnpdeviceid;

        [ParseValue]
        public string PNPDeviceID
        {
            get { return m_pnpdeviceid; }
            set { m_pnpdeviceid = value; }
        }

        /// <summary>
        /// The array may be null when unassigned, and the getter returns the stored array reference
        /// itself.
        /// </summary>
        private ushort[] m_powermanagementcapabilities;

        [ParseValue]
        public ushort[] PowerManagementCapabilities
        {
            get { return m_powermanagementcapabilities; }
            set { m_powermanagementcapabilities = value; }
        }

        private bool m_powermanagementsupported;

        [ParseValue]
        public bool PowerManagementSupported
        {
            get { return m_powermanagementsupported; }
            set { m_powermanagementsupported = value; }
        }

        private string m_providername;

        [ParseValue]
        public string ProviderName
        {
            get { return m_providername; }
            set { m_providername = value; }
        }

        private string m_purpose;

        [ParseValue]
        public string Purpose
        {
            get { return m_purpose; }
            set { m_purpose = value; }
        }

        private ulong m_size;

        [ParseValue]
        public ulong Size
        {
            get { return m_size; }
            set { m_size = value; }
        }

        private string m_status;

        [ParseValue]
        public string Status
        {
            get { return m_status; }
            set { m_status = value; }
        }

        private WmiStatusInfo m_statusinfo;

        [ParseValue]
        public WmiStatusInfo StatusInfo
        {
            get { return m_statusinfo; }
            set { m_statusinfo = value; }
        }

        private bool m_supportsfilebasedcompression;

        [ParseValue]
        public bool SupportsFileBasedCompression
        {
            get { return m_supportsfilebasedcompression; }
            set { m_supportsfilebasedcompression = value; }
        }

        private string m_systemcreationclassname;

        [ParseValue]
        public string SystemCreationClassName
        {
            get { return m_systemcreationclassname; }
            set { m_systemcreationclassname = value; }
        }

        private string m_systemname;

        [ParseValue]
        public string SystemName
        {
            get { return m_systemname; }
            set { m_systemname = value; }
        }

        private string m_volumename;

        [ParseValue]
        public string VolumeName
        {
            get { return m_volumename; }
            set { m_volumename = value; }
        }

        private string m_volumeserialnumber;

        [ParseValue]
        public string VolumeSerialNumber
        {
            get { return m_volumeserialnumber; }
            set { m_volumeserialnumber = value; }
        }

        /// <summary>
        /// Imports the ANSI entry point of winmm's MCI string interface. Eject and Close pass a
        /// null buffer with size 0 because they want no reply text, and IntPtr.Zero as the callback
        /// window, so no notification is posted. Both callers ignore the int return code.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "mciSendStringA")]
        private static extern int mciSendString(string command,
           StringBuilder buffer, int bufferSize, IntPtr hwndCallback);

        /// <summary>
        /// Falls back to System.IO.DriveInfo when WMI's DriveType is not CompactDisc. Any
        /// exception, such as one from a null or malformed name that DriveInfo rejects, is
        /// swallowed and treated as not a CD drive, so Eject and Close then do nothing.
        /// </summary>
        private static bool CheckIsCDRom(String driveLetter)
        {
            try
            {
                DriveInfo dInfo = new DriveInfo(driveLetter);
                return dInfo.DriveType == System.IO.DriveType.CDRom;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// If this is a removable drive, this method
        /// will eject it from the system.
        /// </summary>
        public void Eject()
        {
            // The tray commands run only for optical drives; for any other drive the method
            // returns without doing anything.
            if (this.DriveType == WmiDriveType.CompactDisc ||
                CheckIsCDRom(this.Name))
            {

                // Passing false omits the colon, so the alias becomes, for example, "driveD". The
                // open command below then adds the colon after the drive.
                string drive = GetDriveLetter(false);
                string alias = String.Format("drive{0}", drive);

                // open device
                mciSendString(
                   String.Format("open {0}: type CDAudio alias {1}", drive, alias),
                   null, 0, IntPtr.Zero);

                // set door open
                mciSendString(
                   String.Format("set {0} door open", alias),
                   null, 0, IntPtr.Zero);
            }
        }

        /// <summary>
        /// If this is a removable drive, this method
        /// will close it.
        /// </summary>
        public void Close()
        {
            if (this.DriveType == WmiDriveType.CompactDisc ||
                CheckIsCDRom(this.Name))
            {

                // Builds the same alias as Eject, so the open command in both methods names the
                // device identically.
                string drive = GetDriveLetter(false);
                string alias = String.Format("drive{0}", drive);

                // open device
                mciSendString(
                   String.Format("open {0}: type CDAudio alias {1}", drive, alias),
                   null, 0, IntPtr.Zero);

                // set door closed
                mciSendString(
                   String.Format("set {0} door closed", alias),
                   null, 0, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Starts polling the drive for changes (ie. cd played, 
        /// something copied to the hard disk, etc.).  When
        /// the drive changes, the DeviceChanged event will 
        /// fire indicating the disk was changed.
        /// </summary>
        public void StartChangeListener()
        {
            // Each disk has at most one watcher: a second call while listening does nothing, and
            // the query is not rebuilt even if DriveType or DeviceID has changed.
            if (m_eventWatcher == null)
            {
                // Use the ManagementEventWatcher and 
                // ManagementQuery classes
                // to subscribe to events for hard drive.
                WqlEventQuery eventQuery = new WqlEventQuery();

                // WMI raises __InstanceModificationEvent when a property of an existing instance
                // changes. This catches changes to the disk rather than its creation or deletion.
                eventQuery.EventClassName =
                    "__InstanceModificationEvent";

                // WITHIN 3 makes WMI poll every three seconds, so an event can arrive up to about
                // that long after the change.
                eventQuery.WithinInterval =
                    new System.TimeSpan(0, 0, 3);

                // Matches only this disk, by its drive type and device ID. Drives without a volume
                // name, such as an empty tray, are skipped.
                eventQuery.Condition =
                    String.Format("TargetInstance ISA 'Win32_LogicalDisk' and TargetInstance.DriveType = {0} and TargetInstance.DeviceID = '{1}' and TargetInstance.VolumeName != null", (uint)DriveType, DeviceID);


                // The watcher uses the scope of this disk's ManagementObject, so it watches the
                // same machine and namespace the object came from.
                m_eventWatcher = new ManagementEventWatcher(WmiManagementObj.Scope, eventQuery);

                // Add a listener for the event.
                m_eventWatcher.EventArrived +=
                               new EventArrivedEventHandler(Watcher_EventArrived);

                // Start the event listener.
                m_eventWatcher.Start();
            }
        }

        /// <summary>
        /// Stops polling the drive for changes.
        /// </summary>
        public void StopChangeListener()
        {
            // The order is Stop, Dispose, then clear the field; clearing the field is what lets a
            // later StartChangeListener build a new watcher.
            if (m_eventWatcher != null)
            {
                m_eventWatcher.Stop();
                m_eventWatcher.Dispose();
                m_eventWatcher = null;
            }
        }

        /// <summary>
        /// This event fires when the drive 
        /// has changed.
        /// </summary>
        public event Win32_LogicalDiskChanged DeviceChanged;

        /// <summary>
        /// Null whenever the disk is not listening; StartChangeListener sets it and
        /// StopChangeListener clears it.
        /// </summary>
        private ManagementEventWatcher m_eventWatcher = null;

        /// <summary>
        /// Event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void Watcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            // Raises DeviceChanged only when the event carries a TargetInstance entry. The changed
            // instance's values are not copied into this object, so subscribers see the values
            // this object already held.
            if (e.NewEvent.Properties["TargetInstance"] != null)
            {
                FireDeviceChanged();
            }
        }

        /// <summary>
        /// Fires the device changed.
        /// </summary>
        internal void FireDeviceChanged()
        {
            // With no subscribers the event is null and nothing is raised. The arguments wrap this
            // object, which Win32_LogicalDiskCollection forwards as ChangedLogicalDisk.
            if (DeviceChanged != null)
            {
                DeviceChanged(this, new LogicalDiskChangedEventArgs(this));
            }
        }

        /// <summary>
        /// The drive letter (ie. "C").
        /// </summary>
        /// <returns>Drive letter for this drive.</returns>
        public string GetDriveLetter()
        {
            // Defaults to no volume separator, the form Eject and Close use for their MCI alias.
            return GetDriveLetter(false);
        }

        /// <summary>
        /// Drive letter, with optional colon after it.
        /// </summary>
        /// <returns></returns>
        public string GetDriveLetter(bool includeVolumeSeparator)
        {
            // Derives the letter from Name alone through InstrumentingIOFuncts; the flag decides
            // whether the trailing colon is kept.
            return InstrumentingIOFuncts.GetDriveLetter(this.Name,
                includeVolumeSeparator);

        }
    }
}
