using System;
using System.Runtime.InteropServices;

namespace Sage.ExcelIntegrator
{
    /// <summary>
    /// Interface for Excel Column.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [System.Runtime.InteropServices.Guid("FD59B4E0-F36A-413C-8BD6-A53A053395A5")]
    [ComVisible(true)]
    public interface IExcelColumn
    {
        /// <summary>
        /// Width follows the content of the column.
        /// </summary>
        bool AutoFitWidth
        {
            get;
            set;
        }

        /// <summary>
        /// The width of the column in points.
        /// </summary>
        int Width
        {
            get;
            set;
        }

        /// <summary>
        /// The 1-based index of this column in the worksheet.
        /// </summary>
        int Index
        {
            get;
            set;
        }

        /// <summary>
        /// Hides the column.
        /// </summary>
        bool Hidden
        {
            get;
            set;
        }
    }
}
