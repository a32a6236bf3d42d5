/*
 * Holds one Win32_Directory WMI instance as plain typed properties. The constructor hands the
 * source ManagementObject to BaseWmiObject, and each value sits in a private field behind a
 * get/set property tagged [ParseValue]. The class adds no logic of its own, and no property reads
 * from the ManagementObject directly. So a value is whatever was last assigned, and unassigned
 * fields keep their C# defaults: null strings, false, zero and DateTime.MinValue.
 * Win32_DirectoryCollection names this WMI class and builds the Name condition that selects which
 * directories are returned.
 */
using System;
using System.Management;
using Sage.Parser;

namespace Sage.Instrumenting.Class
{
    /// <summary>
    /// The Win32_Directory class maps the
    /// properties of a Win32 directory to a COM object.
    /// </summary>
    public class Win32_Directory : BaseWmiObject
    {
        /// <summary>
        /// Access-right bits, typed as uint to match the width of the AccessMask value. Several
        /// names are aliases for one value, giving the file and the directory meaning of the same
        /// bit, so comparing against either name gives the same result.
        /// </summary>
        public enum AccessRightsMask : uint
        {
            /// <summary>
            /// FileReadData and FileListDirectory are both zero, so a mask with no other bits
            /// equals them, and a test such as (mask &amp; FileReadData) == FileReadData is true
            /// for every mask.
            /// </summary>
            FileReadData = 0,
            FileListDirectory = 0,
            FileWriteData = 1,
            FileAddFile = 1,
            FileAppendData = 1 << 2,
            FileAddSubDirectory = 1 << 2,
            FileReadExtAttrs = 1 << 3,
            FileWriteExtAttrs = 1 << 4,
            FileExecute = 1 << 5,
            /// <summary>
            /// DirectoryTraverse names the same bit as FileExecute, 1 &lt;&lt; 5 = 32, so
            /// Enum.ToString on 32 may print either name.
            /// </summary>
            DirectoryTraverse = 1 << 5,
            FileDeleteChild = 1 << 6,
            FileReadAttrs = 1 << 7,
            FileWriteAttrs = 1 << 8,
            /// <summary>
            /// The standard rights start at bit 16: Delete = 65536 and ReadControl = 131072, up to
            /// Synchronize = 1048576.
            /// </summary>
            Delete = 1 << 16,
            ReadControl = 1 << 17,
            WriteDAC = 1 << 18,
            WriteOwner = 1 << 19,
            Synchronize = 1 << 20,
            AAccessSystemSecurity = 18809343,
        }

        /// <summary>
        /// Passes the WMI object to BaseWmiObject; this constructor sets no field of its own.
        /// </summary>
        public Win32_Directory(ManagementObject mo)
            : base(mo)
        {
        }

        /// <summary>
        /// Backing field for AccessMask; its default of zero reads as
        /// FileReadData/FileListDirectory until a value is assigned.
        /// </summary>
        private AccessRightsMask m_accessmask;

        [ParseValue]
        public AccessRightsMask AccessMask
        {
            get { return m_accessmask; }
            set { m_accessmask = value; }
        }

	    private bool m_archive;

        [ParseValue]
        public bool Archive
        {
            get { return m_archive; }
            set { m_archive = value; }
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

	    private string m_compressionmethod;

        [ParseValue]
        public string CompressionMethod
        {
	        get { return m_compressionmethod; }
	        set { m_compressionmethod = value; }
        }

	    private string m_creationclassname;

        [ParseValue]
        public string CreationClassName
        {
	        get { return m_creationclassname; }
	        set { m_creationclassname = value; }
        }

	    private System.DateTime m_creationdate;

        [ParseValue]
        public DateTime CreationDate
        {
	        get { return m_creationdate; }
	        set { m_creationdate = value; }
        }

	    private string m_cscreationclassname;

        [ParseValue]
        public string CSCreationClassName
        {
	        get { return m_cscreationclassname; }
	        set { m_cscreationclassname = value; }
        }

	    private string m_csname;

        [ParseValue]
        public string CSName
        {
	        get { return m_csname; }
	        set { m_csname = value; }
        }

	    private string m_description;

        [ParseValue]
        public string Description
        {
	        get { return m_description; }
	        set { m_description = value; }
        }

	    private string m_drive;

        [ParseValue]
        public string Drive
        {
	        get { return m_drive; }
	        set { m_drive = value; }
        }

	    private string m_eightdotthreefilename;

        [ParseValue]
        public string EightDotThreeFileName
        {
	        get { return m_eightdotthreefilename; }
	        set { m_eightdotthreefilename = value; }
        }

	    private bool m_encrypted;

        [ParseValue]
        public bool Encrypted
        {
	        get { return m_encrypted; }
	        set { m_encrypted = value; }
        }

	    private string m_encryptionmethod;

        [ParseValue]
        public string EncryptionMethod
        {
	        get { return m_encryptionmethod; }
	        set { m_encryptionmethod = value; }
        }

	    private string m_extension;

        [ParseValue]
        public string Extension
        {
	        get { return m_extension; }
	        set { m_extension = value; }
        }

	    private string m_filename;

        [ParseValue]
        public string FileName
        {
	        get { return m_filename; }
	        set { m_filename = value; }
        }

	    /// <summary>
	    /// FileSize and InUseCount are unsigned 64-bit values, so they can never hold a negative
	    /// number.
	    /// </summary>
	    private ulong m_filesize;

        [ParseValue]
        public ulong FileSize
        {
	        get { return m_filesize; }
	        set { m_filesize = value; }
        }

	    private string m_filetype;

        [ParseValue]
        public string FileType
        {
	        get { return m_filetype; }
	        set { m_filetype = value; }
        }

	    private string m_fscreationclassname;

        [ParseValue]
        public string FSCreationClassName
        {
	        get { return m_fscreationclassname; }
	        set { m_fscreationclassname = value; }
        }

	    private string m_fsname;

        [ParseValue]
        public string FSName
        {
	        get { return m_fsname; }
	        set { m_fsname = value; }
        }

	    private bool m_hidden;

        [ParseValue]
        public bool Hidden
        {
	        get { return m_hidden; }
	        set { m_hidden = value; }
        }

	    /// <summary>
	    /// InstallDate, LastAccessed and LastModified are stored as given, and this class sets no
	    /// DateTimeKind, so any time-zone handling is left to whatever assigns them.
	    /// </summary>
	    private System.DateTime m_installdate;

        [ParseValue]
        public DateTime InstallDate
        {
	        get { return m_installdate; }
	        set { m_installdate = value; }
        }

	    private ulong m_inusecount;

        [ParseValue]
        public ulong InUseCount
        {
	        get { return m_inusecount; }
	        set { m_inusecount = value; }
        }

	    private System.DateTime m_lastaccessed;

        [ParseValue]
        public DateTime LastAccessed
        {
	        get { return m_lastaccessed; }
	        set { m_lastaccessed = value; }
        }

	    private System.DateTime m_lastmodified;

        [ParseValue]
        public DateTime LastModified
        {
	        get { return m_lastmodified; }
	        set { m_lastmodified = value; }
        }

	    private string m_name;

        [ParseValue]
        public string Name
        {
	        get { return m_name; }
	        set { m_name = value; }
        }

	    private string m_path;

        [ParseValue]
        public string Path
        {
	        get { return m_path; }
	        set { m_path = value; }
        }

	    /// <summary>
	    /// Readable and Writeable are independent flags, and nothing in this class keeps them
	    /// consistent with AccessMask.
	    /// </summary>
	    private bool m_readable;

        [ParseValue]
        public bool Readable
        {
	        get { return m_readable; }
	        set { m_readable = value; }
        }

	    private string m_status;

        [ParseValue]
        public string Status
        {
	        get { return m_status; }
	        set { m_status = value; }
        }

	    private bool m_system;

        /// <summary>
        /// Inside this class, the simple name System in an expression now binds to this property.
        /// Type names such as System.DateTime in field declarations still resolve to the namespace,
        /// because type-name lookup skips properties.
        /// </summary>
        [ParseValue]
        public bool System
        {
	        get { return m_system; }
	        set { m_system = value; }
        }

	    private bool m_writeable;

        [ParseValue]
        public bool Writeable
        {
	        get { return m_writeable; }
	        set { m_writeable = value; }
        }

    }
}
