/*
 * Holds one file selection entry for a report. It is serialized as an item of
 * ReportFileSelectionInfo.List, so every public property here appears in that XML.
 */
using System.Collections.Generic;

using Sage.MINOVIO.DataFileInformationAccessor;

namespace Sage.Business.Reporting.Entities
{
    /// <summary>
    /// Business class representing the user xml for file selection
    /// </summary>
    public class ReportFileSelection
    {
        #region Properties

        public string FileExtension { get; set; }

        public string ApplicationAbbreviation { get; set; }

        public string FileType { get; set; }

        /// <summary>
        /// Null unless a caller assigns a list.
        /// </summary>
        public List<DataFileInformationCode> FileSelectionList { get; set; }

        public bool AskName { get; set; }

        public string FileLocation { get; set; }
        #endregion
    }
}
