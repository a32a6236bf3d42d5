using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Sage.ExcelIntegrator
{
    /// <summary>
    /// Interface for Excel Style.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [System.Runtime.InteropServices.Guid("7B48BE8C-0051-4d30-8D55-1E492E2993F4")]
    [ComVisible(true)]
    public interface IExcelStyle
    {
        /// <summary>
        /// Horizontal alignment (left, center, right).
        /// </summary>
        HorizAlign HorizAlignment
        {
            get;
            set;
        }

        /// <summary>
        /// Vertical alignment (top, bottom, center).
        /// </summary>
        VertAlign VertAlignment
        {
            get;
            set;
        }

        /// <summary>
        /// Reading order (left to right, right to left).
        /// </summary>
        ReadingOrder ReadingOrderProp
        {
            get;
            set;
        }

        /// <summary>
        /// Wrap text (true, false).
        /// </summary>
        bool WrapText
        {
            get;
            set;
        }

        /// <summary>
        /// Font name (Arial, Courier New).
        /// </summary>
        string FontName
        {
            get;
            set;
        }

        /// <summary>
        /// Character set (Ansi_Char_Set = 0, Default_Char_Set = 1).
        /// </summary>
        int CharSet
        {
            // The value is a plain int, not an enum. Its documented values are 0 and 1, and
            // nothing in this interface limits it to that range.
            get;
            set;
        }

        /// <summary>
        /// Font size.
        /// </summary>
        int FontSize
        {
            get;
            set;
        }

        /// <summary>
        /// Font color.
        /// </summary>
        System.Drawing.Color FontColor
        {
            get;
            set;
        }

        /// <summary>
        /// Interior color.
        /// </summary>
        System.Drawing.Color InteriorColor
        {
            get;
            set;
        }

        /// <summary>
        /// Show border (true, false).
        /// </summary>
        bool ShowBorder
        {
            // The set accessor is listed before get here, unlike the other properties. Keep the
            // existing member and accessor order, because the vtable of a dual COM interface
            // follows declaration order and early-bound clients rely on it.
            set;
            get;
        }

        /// <summary>
        /// Italic (true, false).
        /// </summary>
        bool Italic
        {
            get;
            set;
        }

        /// <summary>
        /// Bold (true, false).
        /// </summary>
        bool Bold
        {
            get;
            set;
        }

        /// <summary>
        /// Set the number format.
        /// </summary>
        /// <param name="numberDecimals">Amount of places after the decimal.</param>
        /// <param name="dispCommas">Thousands separator (true, false).</param>
        /// <param name="numberProp">Number property to use (NumberProperty.Dollar, NumberProperty.Percent or NumberProperty.None).</param>
        void SetNumberFormat(int numberDecimals, bool dispCommas, NumberProperty numberProp);

        /// <summary>
        /// Show strikethrough (true, false).
        /// </summary>
        bool Strikethrough
        {
            get;
            set;
        }

        /// <summary>
        /// Show underline (true, false).
        /// </summary>
        bool Underline
        {
            get;
            set;
        }

        /// <summary>
        /// Set default attributes for the Excel style.
        /// </summary>
        void SetDefaultAttributes();
    }

    /// <summary>
    /// Interface for the Excel Exporter.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [System.Runtime.InteropServices.Guid("86F7D277-3746-4899-B92D-5A8A925CE917")]
    [ComVisible(true)]
    public interface IExcelExporter
    {
        /// <summary>
        /// Use this method to create a new Excel Spreadsheet.
        /// </summary>
        /// <param name="fileName">Name of the new Excel Spreadsheet.</param>
        void Create(string fileName);

        /// <summary>
        /// Add a new worksheet method must be called after the only when a new Spreadsheet is created.
        /// </summary>
        /// <param name="name">Name of the worksheet (must be less than 31 characters).</param>
        void AddWorksheet(string name);

        /// <summary>
        /// Use this method to add an Excel style that can be used to format your Excel Spreadsheet.
        /// </summary>
        /// <param name="style">Excel style that has been populated.</param>
        int AddStyle(IExcelStyle style);

        /// <summary>
        /// Use this method to add a column to the Excel Spreadsheet.
        /// Note that this method must be called after AddWorksheet is called.
        /// </summary>
        /// <param name="column">Column that has been populated.</param>
        void AddColumn(IExcelColumn column);

        /// <summary>
        /// Add a row to the Excel Spreadsheet.
        /// </summary>
        void AddRow();

        /// <summary>
        /// Add a cell to the Excel Spreadsheet.
        /// </summary>
        /// <param name="cell">Cell that has been populated.</param>
        void AddCell(IExcelCell cell);

        /// <summary>
        /// Get the ID of a Style. Note that this method will create a new style if it doesn't exist.
        /// </summary>
        /// <param name="style">Style that has been populated.</param>
        /// <returns>ID of the style.</returns>
        int GetStyleID(IExcelStyle style);

        /// <summary>
        /// Gets the amount of styles created.
        /// </summary>
        int StyleCount
        {
            // This property has no set accessor. The count changes only through AddStyle or
            // GetStyleID, and GetStyleID can add a style when no match exists.
            get;
        }

        /// <summary>
        /// Use this method to close the Spreadsheet.
        /// </summary>
        void Close();

        /// <summary>
        /// Use this method to convert the Excel Spreadsheet from XML to XLS.
        /// (Excel Application must be running).
        /// </summary>
        /// <param name="deleteXMLFile">True if you would like to delete the XML Spreadsheet, false if you would like to keep it.</param>
        void ConvertToXLS(bool deleteXMLFile);
    }

    /// <summary>
    /// Members take values from 0 in declaration order. COM clients pass these values as plain
    /// integers, so inserting or reordering members changes what existing callers mean. Append any
    /// new member at the end.
    /// </summary>
    [ComVisible(true)]
    public enum HorizAlign
    {
        /// <summary>
        /// This is 0. Left is therefore 2, not the first member, so a client that sends 0 gets
        /// CenterAcrossSelection.
        /// </summary>
        CenterAcrossSelection,
        Fill,
        Left,
        Right,
        Justify,
        Distributed,
        Center,
        Automatic,
        /// <summary>
        /// This is 8, the highest value a client can send for horizontal alignment.
        /// </summary>
        JustifyDistributed
    };

    /// <summary>
    /// Automatic comes first here and is 0. The shared names do not share values with HorizAlign:
    /// Center is 3 here but 6 there. The two enums cannot be cast into each other.
    /// </summary>
    [ComVisible(true)]
    public enum VertAlign
    {
        /// <summary>
        /// This is 0, the value a new style field of this type holds before anything is assigned.
        /// </summary>
        Automatic,
        Top,
        Bottom,
        Center,
        Justify,
        Distributed,
        JustifyDistributed
    };

    /// <summary>
    /// The values are Context 0, LeftToRight 1 and RightToLeft 2. Clients send these numbers, so
    /// keep the order.
    /// </summary>
    [ComVisible(true)]
    public enum ReadingOrder
    {
        /// <summary>
        /// This is 0, the default when a client does not set the reading order.
        /// </summary>
        Context,
        LeftToRight,
        RightToLeft
    };

    /// <summary>
    /// Dollar is 0, so an unset NumberProperty means Dollar rather than None. Callers who want no
    /// currency or percent symbol must pass None, which is 2, explicitly.
    /// </summary>
    [ComVisible(true)]
    public enum NumberProperty
    {
        /// <summary>
        /// This is 0. Adding a member before it would shift Percent and None and change the meaning
        /// of values existing clients already send.
        /// </summary>
        Dollar,
        Percent,
        /// <summary>
        /// This is 2. It is the only member meaning plain numbers, which SetNumberFormat documents
        /// as one of the three accepted values.
        /// </summary>
        None
    };
}
