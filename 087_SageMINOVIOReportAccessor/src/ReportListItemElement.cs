/*
 * Describes one report in a listing, written as a ReportListItem element: its type, design name,
 * path, menu location, required data files and parameters. Two static helpers convert between the
 * report type enum and the integer codes 0, 1 and 2. Data files and parameters always enter their
 * lists as copies made by their own copy constructors, while the MenuPathElement is stored by
 * reference. ToXML always writes the design name, the path and the menu path. It adds DataFiles
 * and ReportParameters children only when those lists are non-empty.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Sage.MINOVIO.ReportAccessor
{
    public class ReportListItemElement
    {
        /// <summary>
        /// Maps the native integer code to the enum: 0 Solvinor, 1 Special, 2 Crystal; any other
        /// value gives UndefinedType.
        /// </summary>
        public static ReportTypeEnum ReportTypeIntToEnum(int reportTypeInt)
        {
            ReportTypeEnum reportType = ReportTypeEnum.UndefinedType;
            // Codes outside 0 to 2, for example 7 or -1, match no case and keep the UndefinedType
            // set above.
            switch (reportTypeInt)
            {
                case 0:
                    reportType = ReportTypeEnum.Solvinor;
                    break;
                case 1:
                    reportType = ReportTypeEnum.Special;
                    break;
                case 2:
                    reportType = ReportTypeEnum.Crystal;
                    break;
            }
            return reportType;
        }

        public static int ReportTypeEnumToInt(ReportTypeEnum reportTypeEnum)
        {
            // Any enum value outside the three cases, UndefinedType included, leaves 9999 as the
            // result. ReportTypeIntToEnum(9999) then gives UndefinedType, so Solvinor, Special,
            // Crystal and UndefinedType all round-trip through the two methods.
            int reportType = 9999;
            switch (reportTypeEnum)
            {
                case ReportTypeEnum.Solvinor:
                    reportType = 0;
                    break;
                case ReportTypeEnum.Special:
                    reportType = 1;
                    break;
                case ReportTypeEnum.Crystal:
                    reportType = 2;
                    break;
            }
            return reportType;
        }

        #region Properties
        private ReportTypeEnum _reportType = ReportTypeEnum.UndefinedType;

        public ReportTypeEnum ReportType
        {
            get { return _reportType; }
            set { _reportType = value; }
        }

        private string _reportDesignName = string.Empty;

        public string ReportDesignName
        {
            get { return _reportDesignName; }
            set { _reportDesignName = value; }
        }

        private string _reportPath = string.Empty;

        public string ReportPath
        {
            get { return _reportPath; }
            set { _reportPath = value; }
        }

        /// <summary>
        /// Starts as an empty MenuPathElement so ToXML works on a default instance.
        /// </summary>
        private MenuPathElement _menuPathElement = new MenuPathElement();

        public MenuPathElement MenuPathElement
        {
            get { return _menuPathElement; }
            // Stores the caller's reference as it is, unlike the list setters. The copy
            // constructor therefore leaves the copy and the source sharing one MenuPathElement,
            // and a change made through either shows in both. A null value makes ToXML throw
            // NullReferenceException.
            set { _menuPathElement = value; }
        }

        private List<DataFileElement> _dataFileElements = new List<DataFileElement>();

        public List<DataFileElement> DataFileElements
        {
            get { 
                if(_dataFileElements == null) {
                    _dataFileElements = new List<DataFileElement>();
                }

                return _dataFileElements;
            }
            set
            {
                // Replaces the list with copies. A null value throws NullReferenceException in the
                // foreach after the field has been reset.
                _dataFileElements = new List<DataFileElement>();
                foreach(DataFileElement t in value) {
                    AddDataFileElement(t);
                }
            }
        }

        private List<ReportParameterElement> _reportParameterElements = new List<ReportParameterElement>();

        public List<ReportParameterElement> ReportParameterElements
        {
            get
            {
                if (_reportParameterElements == null) {
                    _reportParameterElements = new List<ReportParameterElement>();
                }

                return _reportParameterElements;
            }
            set
            {
                _reportParameterElements = new List<ReportParameterElement>();
                foreach (ReportParameterElement t in value) {
                    AddReportParameterElement(t);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Both list arguments must be non-null, because the setters iterate them. An empty list is
        /// accepted, and ToXML later leaves out the matching child element.
        /// </summary>
        public ReportListItemElement(ReportTypeEnum reportType, string reportDesignName, string reportPath,
            MenuPathElement menuPathElement, List<DataFileElement> dataFileElements,
            List<ReportParameterElement> reportParameterElements)
        {
            ReportType = reportType;
            ReportDesignName = reportDesignName;
            ReportPath = reportPath;
            MenuPathElement = menuPathElement;
            DataFileElements = dataFileElements;
            ReportParameterElements = reportParameterElements;
        }

        public ReportListItemElement(ReportListItemElement reportListItemElement) : this(reportListItemElement.ReportType,
            reportListItemElement.ReportDesignName,
            reportListItemElement.ReportPath,
            reportListItemElement.MenuPathElement,
            reportListItemElement.DataFileElements,
            reportListItemElement.ReportParameterElements)
        {
        }

        /// <summary>
        /// Leaves every field at its initializer: UndefinedType, empty strings, an empty menu path
        /// and empty lists.
        /// </summary>
        public ReportListItemElement()
        {
        }
        #endregion

        #region Functions

        public void AddDataFileElement(DataFileElement dataFileElement)
        {
            DataFileElements.Add(new DataFileElement(dataFileElement));
        }

        public void AddDataFileElementList(List<DataFileElement> dataFileElements)
        {
            foreach (DataFileElement dataFileElement in dataFileElements) {
                // Adds copies directly rather than through AddDataFileElement, with the same
                // result: each entry is a new DataFileElement.
                DataFileElements.Add(new DataFileElement(dataFileElement));
            }
        }

        public void AddReportParameterElement(ReportParameterElement reportParameterElement)
        {
            ReportParameterElements.Add(new ReportParameterElement(reportParameterElement));
        }

        public void AddReportParameterElementList(List<ReportParameterElement> reportParameterElements)
        {
            foreach (ReportParameterElement reportParameterElement in reportParameterElements) {
                AddReportParameterElement(reportParameterElement);
            }
        }

        public XElement ToXML()
        {
            // The MenuPath child is always present, even for a default instance, where it holds
            // empty names and an empty Application element.
            XElement reportListItemXML = new XElement("ReportListItem",
                new XAttribute("ReportDesignName", ReportDesignName),
                new XAttribute("ReportPath", ReportPath),
                new XElement(MenuPathElement.ToXML()));

            // Skipped when the list is empty: a report with no data files has no DataFiles element
            // at all, rather than an empty one.
            if (DataFileElements.Count > 0) {
                List<XElement> dataFileXElements = new List<XElement>();
                foreach (DataFileElement dataFileElement in DataFileElements) {
                    dataFileXElements.Add(new XElement(dataFileElement.ToXML()));
                }
                XElement dataFilesXML = new XElement("DataFiles",
                    dataFileXElements.ToArray());
                reportListItemXML.Add(dataFilesXML);
            }

            // The same rule applies to parameters: ReportParameters appears only when at least one
            // parameter exists.
            if (ReportParameterElements.Count > 0)
            {
                List<XElement> reportParameterXElements = new List<XElement>();
                foreach (ReportParameterElement reportParameterElement in ReportParameterElements)
                {
                    reportParameterXElements.Add(new XElement(reportParameterElement.ToXML()));
                }

                XElement reportParametersXML = new XElement("ReportParameters",
                    reportParameterXElements.ToArray());
                reportListItemXML.Add(reportParametersXML);
            }

            return reportListItemXML;
        }

        public override string ToString()
        {
            return ToXML().ToString();
        }
        #endregion
    }
}
