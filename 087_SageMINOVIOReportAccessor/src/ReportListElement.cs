/*
 * Holds the top-level result of a report listing: a success flag, a message and the list items,
 * written as a ReportList element. The status is kept as a private two-valued enum. Callers see it
 * only as StatusAsBoolean, which maps true to ReportAccessSuccessful and false to
 * ReportAccessFailed. A new instance reports success with a fixed success message until a caller
 * changes it. Items enter the list only through AddReportListItemElement, which stores copies made
 * by the ReportListItemElement copy constructor.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Sage.MINOVIO.ReportAccessor
{
    public class ReportListElement
    {
        #region Enumerations
        private enum ReportAccessStatusEnum {
            ReportAccessFailed = 0,
            ReportAccessSuccessful = 1
        }
        #endregion

        #region Properties
        /// <summary>
        /// Success is the default. Failure shows in the XML only after StatusAsBoolean is set to
        /// false, and Message keeps its success text unless it is replaced too.
        /// </summary>
        private ReportAccessStatusEnum _status = ReportAccessStatusEnum.ReportAccessSuccessful;
        
        private ReportAccessStatusEnum Status {
            get { return _status; }
            set { _status = value; }
        }

        public bool StatusAsBoolean {
            get {
                if (_status == ReportAccessStatusEnum.ReportAccessSuccessful)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set {
                if (value)
                {
                    _status = ReportAccessStatusEnum.ReportAccessSuccessful;
                }
                else
                {
                    _status = ReportAccessStatusEnum.ReportAccessFailed;
                }
            }
        }

        private string _message = "Report list was generated successfully.";

        public string Message {
            get { return _message; }
            set { _message = value; }
        }

        private List<ReportListItemElement> _reportListItemElements = new List<ReportListItemElement>();

        public List<ReportListItemElement> ReportListItemElements
        {
            get
            {
                if (_reportListItemElements == null) { 
                    _reportListItemElements = new List<ReportListItemElement>();
                }

                return _reportListItemElements;
            }
            set
            {
                // Replaces the list with fresh copies. A null value throws NullReferenceException
                // in the foreach after the field has been reset.
                _reportListItemElements = new List<ReportListItemElement>();
                foreach (ReportListItemElement t in value) {
                    AddReportListItemElement(t);
                }
            }
        }
        #endregion

        #region Constructors
        private ReportListElement(ReportAccessStatusEnum status, string message, List<ReportListItemElement> reportListItemElements)
        {
            Status = status;
            Message = message;
            ReportListItemElements = reportListItemElements;
        }

        /// <summary>
        /// Reads the private Status, so the copy keeps the exact enum value, and then deep-copies
        /// the items through the main constructor's list setter.
        /// </summary>
        private ReportListElement(ReportListElement reportListElement) : this(reportListElement.Status, reportListElement.Message, reportListElement.ReportListItemElements) { }
        public ReportListElement()
        {
        }
        #endregion

        #region Functions

        /// <summary>
        /// Each item added is copied, so later changes to the caller's item do not reach this list.
        /// The item's MenuPathElement is still shared, because the ReportListItemElement copy
        /// constructor stores it by reference.
        /// </summary>
        public void AddReportListItemElement(ReportListItemElement reportListItemElement)
        {
            ReportListItemElements.Add(new ReportListItemElement(reportListItemElement));
        }

        public void AddReportListItemElementList(List<ReportListItemElement> reportListItemElements)
        {
            foreach (ReportListItemElement reportListItem in reportListItemElements) {
                AddReportListItemElement(reportListItem);
            }
        }

        public XElement ToXML() {
            XElement reportListXML =
                new XElement("ReportList", 
                    new XAttribute("Status", this.StatusAsBoolean), 
                    new XAttribute("Message", this.Message));
            // An empty list leaves out the ReportListItems element entirely instead of writing an
            // empty one, so a reader must treat a missing element as zero items.
            if (this.ReportListItemElements.Count > 0) {
                List<XElement> reportListItemXElements = new List<XElement>();
                foreach (ReportListItemElement reportListItemElement in this.ReportListItemElements) {
                    reportListItemXElements.Add(new XElement(reportListItemElement.ToXML()));
                }
                XElement itemsXML = new XElement("ReportListItems",
                    reportListItemXElements.ToArray());
                reportListXML.Add(itemsXML);
            }
            return reportListXML;
        }

        public override string ToString() {
            return ToXML().ToString();
        }
        #endregion
    }
}
