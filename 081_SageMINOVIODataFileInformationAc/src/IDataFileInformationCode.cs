using System.Runtime.InteropServices;

namespace Sage.MINOVIO.DataFileInformationAccessor {
    /// <summary>COM view of one code name of a data file type and its code value.</summary>
    [ComVisible(true)]
    [Guid("742A8836-056A-43D7-800D-AD071ADEB1C2")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDataFileInformationCode {
        int FileCode { get; set; }
        string FileName { get; set; }
    }
}
