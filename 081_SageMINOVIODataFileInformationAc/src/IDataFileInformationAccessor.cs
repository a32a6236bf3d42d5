using System.Runtime.InteropServices;

namespace Sage.MINOVIO.DataFileInformationAccessor {
    /// <summary>COM view of the data file information read from TS.NAM.</summary>
    [ComVisible(true)]
    [Guid("23488B38-081A-4D4B-8A84-7DE0275CA744")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDataFileInformationAccessor {
        int DataFileInformationCount { get; }
        IDataFileInformationRecord getDataFileInformationRecord(int index);
    }
}
