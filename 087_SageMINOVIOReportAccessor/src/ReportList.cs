/*
 * Holds report metadata as a three-level tree, in which a list of applications holds categories
 * and each category holds reports. Each level keeps a ushort count of report names that rolls up
 * only at the moment a child is added. A category must therefore be filled before it goes into its
 * application, and an application before it goes into the list. Each list is created lazily, so
 * its getter never returns null.
 */
using System.Collections.Generic;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// This is an internal class used by the ReportAccessor to store report meta-data grouped by application and category.
    /// </summary>
    internal class InternalReportList
    {
        private List<InternalApplication> _reportApps;
        /// <summary>
        /// These counts change only through AddApplication, so adding to ReportApps directly leaves
        /// them unchanged.
        /// </summary>
        private ushort _numApps = 0;
        private ushort _numReportNames = 0;

        public List<InternalApplication> ReportApps
        {
            get
            {
                if (_reportApps == null)
                {
                    _reportApps = new List<InternalApplication>();
                }
                return _reportApps;
            }
        }

        public void AddApplication(InternalApplication newApp)
        {
            ReportApps.Add(newApp);
            _numApps++;
            // Adds the application's total as it stands now. Reports added to it later are not
            // counted here, and a ushort wraps past 65535.
            _numReportNames += newApp._numReportNames;
        }
    }

    internal class InternalApplication
    {
        public string _applAbbr = string.Empty;
        public string _applName = string.Empty;
        private List<InternalCategory> _reportCategories;
        public ushort _numReportNames = 0;

        public List<InternalCategory> Categories
        {
            get
            {
                if (_reportCategories == null)
                {
                    _reportCategories = new List<InternalCategory>();
                }
                return _reportCategories;
            }
        }

        public void AddCategory(InternalCategory newCat)
        {
            Categories.Add(newCat);
            // Follows the same snapshot rule, so later AddReport calls on newCat don't reach this
            // total.
            _numReportNames += newCat._numReportNames;
        }
    }

    internal class InternalCategory
    {
        public string _subMenu = string.Empty;
        private List<InternalReport> _reportNames;
        public ushort _numReportNames;

        public List<InternalReport> Reports
        {
            get
            {
                if (_reportNames == null)
                {
                    _reportNames = new List<InternalReport>();
                }
                return _reportNames;
            }
        }

        public void AddReport(InternalReport newReport)
        {
            Reports.Add(newReport);
            // Each call counts once, with no check for duplicates.
            _numReportNames++;
        }
    }

    internal class InternalReport
    {
        public int _reportType = 0;
        public string _name = string.Empty;
        public string _designName = string.Empty;
        public string _filePath = string.Empty;
    }
}
