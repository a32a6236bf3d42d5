/*
 * Exposes one data file type's settings to COM clients as a dual interface, so both late-bound
 * script callers and early-bound callers can reach it. The code names are not a collection:
 * callers read DataFileInformationCodeCount and fetch each name by index.
 */
using System.Runtime.InteropServices;

namespace Sage.MINOVIO.DataFileInformationAccessor {
    /// <summary>COM view of one data file type: its extension, type, options and code names.</summary>
    [ComVisible(true)]
    [Guid("2A0C8C90-94AC-4AE2-9EBF-6FC40EE06AF8")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDataFileInformationRecord {
        bool AllowDirectory { get; set; }
        int DataFileInformationCodeCount { get; }
        bool DisallowDirectory { get; set; }
        string FileExtension { get; set; }
        string FileType { get; set; }
        bool IsDllRequired { get; set; }
        bool IsGlobal { get; set; }
        bool IsNamed { get; set; }
        bool IsPrenamed { get; set; }
        bool NoDict { get; set; }
        bool NoSecurity { get; set; }
        bool UseRLS { get; set; }
        /// <summary>
        /// The interface sets no index range; its bounds come from DataFileInformationCodeCount.
        /// </summary>
        IDataFileInformationCode getDataFileInformationCode(int index);
        string ApplicationAbbreviation { get; set; }
    }
}
