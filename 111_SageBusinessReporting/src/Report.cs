/*
 * Declares the COM interfaces that expose report and inquiry design information and that pass
 * change notifications. IDesignInfoProvider loads an IDesignInfoCollection for an application
 * abbreviation or a file path. InstalledDesigns groups these collections per application as
 * IAppDesignInfoCollection. Each collection yields IDesignInfo entries by index, by enumeration or
 * by a submenu and title lookup. The first five interfaces derive from IUnknown, and the last
 * three are dual, COM-visible interfaces.
 */
using System.Collections;
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Sage.Business.Reporting
{
    /// <summary>
    /// COM clients bind to this GUID and to the member order of the vtable, so changing either
    /// breaks existing callers.
    /// </summary>
    [GuidAttribute("78F2A218-C23F-486d-8A28-83F731CB26BB"), 
    InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDesignInfo
    {
        #region Properties

        string Title { get; }

        int TitleAcceleratorPosition { get; }

        string SubMenu { get; }

        int SubMenuAcceleratorPosition { get; }

        string BitmapText { get; }

        int ReportType { get; }

        string ReportPath { get; }

        #endregion
    };

    [GuidAttribute("364987A1-F4C7-42ac-B203-61106F81B20A"), 
    InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)] 
    public interface IDesignInfoCollection
    {
        #region Properties

        int Count { get; }

        int TaskBaseId { get; }

        string FileNameAndPath { get; }

        string Version { get; }

        bool ReadOnly { get; }

        bool Processed { get; }

        #endregion

        #region Methods

        IDesignInfo DesignInfo(int index);

        IDesignInfo this[int index] { get; }

        /// <summary>
        /// The bool reports whether a design matched the submenu and title, and info returns the
        /// match. Implementers must assign info even when nothing matches.
        /// </summary>
        bool Find(string submenu, string title, out IDesignInfo info);

        IEnumerator GetEnumerator();

        #endregion
    };

    [GuidAttribute("0C423597-4D1F-4a42-9AA1-AB6AC1236994"), 
    InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAppDesignInfoCollection
    {
        #region Properties

        string AppAbbrev { get; }

        string DisplayName { get; }

        IDesignInfoCollection DesignInfoCollection { get; }

        #endregion
    };

    [GuidAttribute("5F4E6070-7552-4e21-A652-AAAD42BB23D5"), 
    InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IReportInfo
    {
        #region Properties

        string PathName { get; }

        #endregion
    };

    [GuidAttribute("91325B6E-590B-4e7c-A9CB-10FBF545E21D"), 
    InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDesignInfoProvider
    {
        #region Properties

        int TaskOffset { get; set; }

        #endregion

        #region Methods

        bool UserFileExists(string appAbbrev);

        IDesignInfoCollection DesignsFromAppAbbreviation(string appAbbrev);

        IDesignInfoCollection DesignsFromFileAndPath(string fullPathAndFile);

        /// <summary>
        /// A C# caller that omits allApps gets false.
        /// </summary>
        IAppDesignInfoCollection [] InstalledDesigns(bool allApps = false);

        #endregion
    };

    /// <summary>
    /// Because the interface is dual, callers can bind early through the vtable or late through
    /// IDispatch.
    /// </summary>
    [GuidAttribute("BFD218A2-FEB2-4EAE-953A-CDA1F9615E1A")]
    [ComVisible(true)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
    [AutomationProxy(true)]
    public interface IDMQueryHelper
    {
        bool IsDMAndAcctSameVersion();
    }

    [GuidAttribute("4B27162D-F1F6-430c-AF43-971853A1CB7B")]
    [ComVisible(true)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
    [AutomationProxy(true)]
    public interface IReportingUpdated
    {

        /// <summary>
        /// Notifications are keyed by application abbreviation, with one call for inquiries and one
        /// for reports.
        /// </summary>
        void InquiriesUpdated(string sAppAbbr);

        void ReportsUpdated(string sAppAbbr);

    };

    [GuidAttribute("5a9d64f6-d178-4db9-aee5-3de3a9ddbf77")]
    [ComVisible(true)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
    [AutomationProxy(true)]
    public interface ITSRangeSelector
    {
        void PromptForTSRangeValues(Sage.MINOVIO.Core.Reporting.IReport report);
    }

}
