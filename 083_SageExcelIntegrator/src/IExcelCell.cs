using System;
using System.Runtime.InteropServices;

namespace Sage.ExcelIntegrator
{
    /// <summary>
    /// Interface for Excel Cell.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [System.Runtime.InteropServices.Guid("9C6B17D0-3026-4DAE-8BD3-B1C4B851D00B")]
    [ComVisible(true)]
    public interface IExcelCell
    {
        /// <summary>
        /// Resets all attributes to default.
        /// </summary>
        void SetDefaultAttributes();

        /// <summary>
        /// The ID of the style assigned to this cell.
        /// </summary>
        int StyleIndex
        {
            get;
            set;
        }

        /// <summary>
        /// The cell data type.
        /// </summary>
        CellDataType DataType
        {
            get;
            set;
        }

        /// <summary>
        /// The cell value.
        /// </summary>
        string CellValue
        {
            get;
            set;
        }

        /// <summary>
        /// The formula for this cell.
        /// </summary>
        string Formula
        {
            get;
            set;
        }
    }
}
