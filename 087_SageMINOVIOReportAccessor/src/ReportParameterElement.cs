/*
 * Describes one report parameter and writes it as a ReportParameter element. A parameter has an
 * identifier, a required flag, a name, a type and two optional details. Every constructor overload
 * funnels into the six-argument one, filling a missing optional value with null and a missing
 * isRequired with true. ToXML always writes ID, IsRequired, ParamName and ParamType. It adds
 * IsReportDate and ParamLabel only when they carry a value, so a missing attribute in the XML
 * means unset rather than false or empty.
 */
using System.Xml.Linq;

namespace Sage.MINOVIO.ReportAccessor
{
    public class ReportParameterElement
    {
        #region Properties
        private string _identifier = string.Empty;

        public string Identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }

        /// <summary>
        /// Required by default, both for the parameterless constructor and for every overload that
        /// takes no isRequired argument.
        /// </summary>
        private bool _isRequired = true;

        public bool IsRequired
        {
            get { return _isRequired; }
            set { _isRequired = value; }
        }

        private string _paramName = string.Empty;

        public string ParamName
        {
            get { return _paramName; }
            set { _paramName = value; }
        }

        private string _paramType = string.Empty;

        public string ParamType
        {
            get { return _paramType; }
            set { _paramType = value; }
        }

        /// <summary>
        /// Has three states: null leaves the attribute out of the XML, while true or false is
        /// written as that text.
        /// </summary>
        private bool? _isReportDate;

        public bool? IsReportDate
        {
            get { return _isReportDate; }
            set { _isReportDate = value; }
        }

        /// <summary>
        /// Unlike the other strings this starts as null. ToXML treats null and empty the same way
        /// and leaves the attribute out.
        /// </summary>
        private string _paramLabel;

        public string ParamLabel
        {
            get { return _paramLabel; }
            set { _paramLabel = value; }
        }
        #endregion

        #region Constructors
        public ReportParameterElement(string identifier, bool isRequired, string paramName,
            string paramType, bool? isReportDate, string paramLabel) 
        {
            Identifier = identifier;
            IsRequired = isRequired;
            ParamName = paramName;
            ParamType = paramType;
            IsReportDate = isReportDate;
            ParamLabel = paramLabel;
        }

        public ReportParameterElement(string identifier, bool isRequired, string paramName, string paramType, bool? isReportDate): this(identifier, isRequired, paramName, paramType, isReportDate, null) { }

        public ReportParameterElement(string identifier, bool isRequired, string paramName, string paramType, string paramLabel): this(identifier, isRequired, paramName, paramType, null, paramLabel) { }

        public ReportParameterElement(string identifier, bool isRequired, string paramName, string paramType): this(identifier, isRequired, paramName, paramType, null, null) { }

        public ReportParameterElement(string identifier, string paramName,
            string paramType, bool? isReportDate, string paramLabel):this(identifier, true, paramName, paramType, isReportDate, paramLabel) 
        {
        }

        public ReportParameterElement(string identifier, string paramName, string paramType, bool? isReportDate) : this(identifier, paramName, paramType, isReportDate, null) { }

        public ReportParameterElement(string identifier, string paramName, string paramType, string paramLabel): this(identifier, paramName, paramType, null, paramLabel) { }

        public ReportParameterElement(string identifier, string paramName, string paramType) : this(identifier, paramName, paramType, null, null) { }

        /// <summary>
        /// Copies all six values, so IsReportDate and ParamLabel are null in the copy whenever they
        /// are null in the source.
        /// </summary>
        public ReportParameterElement(ReportParameterElement reportParamElement) : this(
            reportParamElement.Identifier,
            reportParamElement.IsRequired,
            reportParamElement.ParamName,
            reportParamElement.ParamType,
            reportParamElement.IsReportDate,
            reportParamElement.ParamLabel)
        {
        }

        public ReportParameterElement()
        {
        }
        #endregion

        #region Functions

        public XElement ToXML()
        {
            // Identifier is written under the attribute name ID. Each of these four values must be
            // non-null, because XAttribute rejects a null value.
            XElement reportParamElement = new XElement("ReportParameter",
                new XAttribute("ID", Identifier),
                new XAttribute("IsRequired", IsRequired),
                new XAttribute("ParamName", ParamName),
                new XAttribute("ParamType", ParamType));
            if (IsReportDate != null) {
                // SetAttributeValue adds the attribute after the four fixed ones. When
                // IsReportDate is false the XML gets IsReportDate="false" rather than no
                // attribute.
                reportParamElement.SetAttributeValue("IsReportDate", IsReportDate);
            }
            if(!string.IsNullOrEmpty(ParamLabel)) {
                reportParamElement.SetAttributeValue("ParamLabel", ParamLabel);
            }
            return reportParamElement;
        }

        public override string ToString()
        {
            return ToXML().ToString();
        }
        #endregion
    }
}
