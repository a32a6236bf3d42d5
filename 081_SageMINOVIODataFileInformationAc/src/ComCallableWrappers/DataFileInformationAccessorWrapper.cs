/*
 * Exposes the shared record list of DataFileInformationAccessor to COM clients, by count and by
 * index, and the first access here triggers the accessor's one-time file load.
 */
using System.Runtime.InteropServices;

namespace Sage.MINOVIO.DataFileInformationAccessor.ComCallableWrappers {
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("605C0F4C-1CA3-4167-AA7B-CEF9E2E85751")]
    [ProgId("Sage.MINOVIO.DataFileInformationAccessor.DataFileInformationAccessor")]
    public class DataFileInformationAccessorWrapper : IDataFileInformationAccessor
    {
        public int DataFileInformationCount
        {
            get { return DataFileInformationAccessor.DataFileInformationRecords.Count; }
        }
        public IDataFileInformationRecord getDataFileInformationRecord(int index)
        {
            // An index outside 0 to DataFileInformationCount minus one makes the ArrayList indexer
            // throw, while the as cast gives null instead of throwing for an element of another
            // type.
            return DataFileInformationAccessor.DataFileInformationRecords[index] as IDataFileInformationRecord;
        }
    }
}
