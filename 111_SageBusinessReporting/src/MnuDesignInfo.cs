/*
 * Wraps one report record from a menu file, handing its embedded design record to DesignInfoBase
 * for the shared title, submenu and type properties and keeping the whole record to expose the
 * report's path.
 */
using System.Runtime.InteropServices;

namespace Sage.Business.Reporting
{
    /// <summary>
    /// Contains design info that is specific to MNU files.
    /// </summary>
    [Guid("CD66B16F-D967-4b0f-B524-840B95EB7794"), ClassInterface(ClassInterfaceType.None)]
    internal class MnuDesignInfo : DesignInfoBase, IReportInfo
    {
        #region Construction and Destruction
        private MnuDesignInfo()
        {
        }

        internal MnuDesignInfo(report_dir_def report) : base(report.d_dir)
        {
            this._report = report;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Get the path name of the report.
        /// </summary>
        public string PathName
        {
            get
            {
                // Trim strips surrounding whitespace from the fixed-size character field;
                // ReportPath returns this same value, which MnuServices collects for report type
                // 2.
                string pathName = new string(_report.path_name).Trim();
                return pathName;
            }
        }
        public override string ReportPath
        {
            get
            {
                return PathName;
            }
        }

        #endregion

        #region Fields
        private report_dir_def _report;
        #endregion
    }
}
