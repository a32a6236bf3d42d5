using System;
using System.Management;
using System.Text;
using Sage.Parser;

namespace Sage.Instrumenting.Class
{
    /// <summary>
    /// A collection of Win32_LogicalDisk objects.
    /// </summary>
    public class Win32_LogicalDiskCollection : BaseWmiObjectCollection<Win32_LogicalDisk>
    {
        /// <summary>
        /// Static, unlike the sibling collections, but read-only in practice, so sharing it is
        /// harmless.
        /// </summary>
        private static string m_wmiClassName = "Win32_LogicalDisk";

        /// <summary>
        /// Creates a class that maps to a WMI query where 
        /// all drives will be returned.
        /// </summary>
        public Win32_LogicalDiskCollection()
        {
        }

        protected override string ClassName
        {
            get { return m_wmiClassName; }
        }

        /// <summary>
        /// This event fires when a logical disk has been inserted.
        /// </summary>
        /// <remarks>
        /// This event is only turned on when you call ListenForChange(Win32_LogicalDisk.WmiDriveType driveType).
        /// </remarks>
        public event Win32_LogicalDiskChanged DeviceChanged;

        /// <summary>
        /// Creates a class that maps to a WMI query
        /// where all logical disks of a specific
        /// type will be returned.
        /// </summary>
        public Win32_LogicalDiskCollection(
            Win32_LogicalDisk.WmiDriveType selectedDriveType)
            : this(selectedDriveType, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="selectedDriveType">The drive type you wish to select.</param>
        /// <param name="pathOrDriveLetter">Folder or drive letter to get.</param>
        public Win32_LogicalDiskCollection(
            Win32_LogicalDisk.WmiDriveType selectedDriveType,
            string pathOrDriveLetter)
        {
            this.m_selectedDriveType = selectedDriveType;
            // Goes through the setter so the value is normalized to a drive letter. A folder path
            // is therefore reduced to its drive.
            this.SelectedDriveLetter = pathOrDriveLetter;
        }

        private Win32_LogicalDisk.WmiDriveType m_selectedDriveType;

        public Win32_LogicalDisk.WmiDriveType SelectedDriveType
        {
            get { return m_selectedDriveType; }
            set { m_selectedDriveType = value; }
        }

        private string m_selectedDriveLetter;

        public string SelectedDriveLetter
        {
            get { return m_selectedDriveLetter; }
            set
            {
                // Normalizes whatever is assigned, so reading the property may not return the
                // assigned string.
                m_selectedDriveLetter =
                    InstrumentingIOFuncts.GetDriveLetter(value);
            }
        }

        public Win32_LogicalDisk this[char driveLetter]
        {
            get
            {
                // Adds the colon so the string indexer compares against Name values such as "D:".
                return this[String.Format("{0}:", driveLetter)];
            }
        }

        public Win32_LogicalDisk this[string pathOrDriveLetter]
        {
            get
            {
                // Returns null rather than throwing, both for empty input and when no disk
                // matches.
                if (String.IsNullOrEmpty(pathOrDriveLetter))
                {
                    return null;
                }

                // Both sides are lowercased so "c:" finds "C:". Disks with no name are skipped
                // instead of throwing.
                pathOrDriveLetter =
                    InstrumentingIOFuncts.GetDriveLetter(pathOrDriveLetter);

                foreach (Win32_LogicalDisk disk in this)
                {
                    if (!String.IsNullOrEmpty(disk.Name) &&
                        disk.Name.ToLower() ==
                        pathOrDriveLetter.ToLower())
                    {
                        return disk;
                    }
                }

                return null;
            }
        }

        public Win32_LogicalDisk GetCurrentLogicalDisk()
        {
            // Returns null if the SystemDrive variable is not set or the disk was not loaded, for
            // example when the collection is filtered to another drive type.
            return this[Environment.GetEnvironmentVariable("SystemDrive")];
        }

        protected override string ConditionClause
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                // Unknown (0) means no type filter. With no letter either, the clause is empty,
                // presumably returning all disks.
                if (this.SelectedDriveType != Win32_LogicalDisk.WmiDriveType.Unknown)
                {
                    // Quoted although DriveType is numeric. The query language converts it, so
                    // DriveType='3' matches local disks.
                    sb.Append(String.Format("DriveType='{0}'", (uint)m_selectedDriveType));
                }
                
                if (!String.IsNullOrEmpty(this.SelectedDriveLetter))
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(" AND ");
                    }

                    // The letter is inserted without escaping. Values come only through the
                    // normalizing setter.
                    sb.Append(String.Format("Name='{0}'", this.SelectedDriveLetter));
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Starts polling the drive for changes (ie. cd played, 
        /// something copied to the hard disk, etc.).  When
        /// the drive changes, the DeviceChanged event will 
        /// fire indicating the disk was changed.
        /// </summary>
        public void ListenForChange(Win32_LogicalDisk.WmiDriveType driveType)
        {
            // Only disks loaded when this is called are watched. Disks inserted later are not
            // added. Calling this twice subscribes the handler twice, so events fire twice, even
            // though the watcher itself is not duplicated.
            foreach (Win32_LogicalDisk disk in this)
            {
                if (disk.DriveType == driveType)
                {
                    // Hook up the wrapper event to a private 
                    // event in this class.
                    disk.DeviceChanged +=
                        new Win32_LogicalDiskChanged(Disk_DeviceChanged);

                    // Each disk's query matches every disk of its type, so with two CD drives one
                    // change fires the collection event once per watching disk.
                    disk.StartChangeListener();
                }
            }
        }

        /// <summary>
        /// Starts polling the drive for changes (ie. cd played, 
        /// something copied to the hard disk, etc.).  When
        /// the drive changes, the DeviceChanged event will 
        /// fire indicating the disk was changed.
        /// </summary>
        public void ListenForCDROMChanges()
        {
            ListenForChange(Win32_LogicalDisk.WmiDriveType.CompactDisc);
        }

        /// <summary>
        /// Fires off a device changed event for this collection.
        /// </summary>
        /// <param name="sender">The disk that changed.</param>
        /// <param name="e">The disk.</param>
        private void Disk_DeviceChanged(object sender, LogicalDiskChangedEventArgs e)
        {
            FireDeviceChanged(e.ChangedLogicalDisk);
        }

        internal void FireDeviceChanged(Win32_LogicalDisk logicalDisk)
        {
            // Null disks are dropped silently. The handler read has the same race as in the
            // single-disk class.
            if (logicalDisk != null && DeviceChanged != null)
            {
                DeviceChanged(this,
                    new LogicalDiskChangedEventArgs(logicalDisk));
            }
        }
    }
}
