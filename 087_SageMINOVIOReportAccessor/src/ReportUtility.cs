/*
 * Looks up the report designs registered for an application abbreviation. It either reduces each
 * design to a title with a type label or finds the type of one title. It also splits an XML report
 * identifier into the application abbreviation and report name those lookups take. Separately, it
 * derives the largest and smallest decimal a fixed-width numeric field can hold, and the signed
 * minimum reuses the maximum.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using Sage.Business.Reporting;
using Sage.ELNETIA.DataClient.Data;

namespace Sage.MINOVIO.ReportAccessor
{
    public static class ReportUtility
    {
        /// <summary>
        /// Attribute names that ParseReportIdentifier reads from the identifier element.
        /// </summary>
        const string xmlAttributeApplicationAbbr = "ApplicationAbbr";
        const string xmlAttributeReportName = "ReportName";

        /// <summary>
        /// Read-only pair of a design title and its type label, produced by
        /// GetReportBasicInfosForApp.
        /// </summary>
        public class ReportBasicInfo
        {
            string _title;
            string _typeDesc;

            public string Title
            {
                get { return _title; }
            }

            public string TypeDesc
            {
                get { return _typeDesc; }
            }

            public ReportBasicInfo(string title, string typeDesc)
            {
                _title = title;
                _typeDesc = typeDesc;
            }
        }

        /// <summary>
        /// Returns one entry per design in enumeration order, or an empty list when the provider
        /// returns null or no designs; any converted type other than Crystal, Solvinor or Special
        /// is labelled Unknown.
        /// </summary>
        static public List<ReportBasicInfo> GetReportBasicInfosForApp(string appAbbr)
        {
            List<ReportBasicInfo> retVal = new List<ReportBasicInfo>();
            MnuDesignProvider provider = new MnuDesignProvider();
            IDesignInfoCollection designs = provider.DesignsFromAppAbbreviation(appAbbr);

            if (designs != null && designs.Count > 0)
            {
                int i = 0;
                foreach (IDesignInfo rptInfo in designs)
                {
                    ReportTypeEnum rptType = ReportListItemElement.ReportTypeIntToEnum(rptInfo.ReportType);
                    if (rptType == ReportTypeEnum.Crystal)
                    {
                        retVal.Add(new ReportBasicInfo(rptInfo.Title, "Crystal"));
                    }
                    else if (rptType == ReportTypeEnum.Solvinor)
                    {
                        retVal.Add(new ReportBasicInfo(rptInfo.Title, "Solvinor"));
                    }
                    else if (rptType == ReportTypeEnum.Special)
                    {
                        retVal.Add(new ReportBasicInfo(rptInfo.Title, "Special"));
                    }
                    else
                    {
                        retVal.Add(new ReportBasicInfo(rptInfo.Title, "Unknown"));
                    }

                    ++i;
                }
            }

            return retVal; 
        }

        /// <summary>
        /// Takes the first design whose title matches reportName, ignoring case under the current
        /// culture; UndefinedType when nothing matches or no designs come back.
        /// </summary>
        static public ReportTypeEnum GetReportType(string applicationAbbr, string reportName)
        {
            ReportTypeEnum retVal = ReportTypeEnum.UndefinedType;

            MnuDesignProvider provider = new MnuDesignProvider();
            IDesignInfoCollection designs = provider.DesignsFromAppAbbreviation(applicationAbbr);

            if (designs != null && designs.Count > 0)
            {
                foreach (IDesignInfo rptInfo in designs)
                {
                    if (rptInfo.Title.Equals(reportName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        retVal = ReportListItemElement.ReportTypeIntToEnum(rptInfo.ReportType); 
                        break; 
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// For an element whose ApplicationAbbr is "AB" and ReportName is "Sales", outputs AB and
        /// Sales. Malformed or null input, or a missing attribute, throws inside the try and is
        /// swallowed, leaving the outputs empty; a missing ReportName alone leaves applicationAbbr
        /// already set.
        /// </summary>
        static public void ParseReportIdentifier(string reportIdentifier, out string applicationAbbr, out string reportName)
        {
            applicationAbbr = "";
            reportName = "";

            try
            {
                XElement xelReportIdentifier = XElement.Parse(reportIdentifier);
                applicationAbbr = xelReportIdentifier.Attribute(xmlAttributeApplicationAbbr).Value;
                reportName = xelReportIdentifier.Attribute(xmlAttributeReportName).Value;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// For example, 5 digits with 2 places gives 10^3 - 10^-2 = 999.99; the double-to-decimal
        /// cast throws OverflowException beyond 28 integer digits.
        /// </summary>
        static public decimal CalculateMaxValue(ushort numDigits, ushort numDecimalPlaces)
        {
            decimal maxValueLeftOfDP = (decimal)Math.Pow(10, numDigits - numDecimalPlaces);
            decimal maxValueRightOfDP = (decimal)Math.Pow(10, 0 - numDecimalPlaces);
            decimal retVal = maxValueLeftOfDP - maxValueRightOfDP;

            return retVal;
        }

        /// <summary>
        /// Signed fields negate the maximum (5 digits, 2 places gives -999.99) and ignore
        /// isDisallowZero; unsigned fields give 0, or with isDisallowZero the smallest step, which
        /// is 0.01 for 2 places.
        /// </summary>
        static public decimal CalculateMinValue(ushort numDigits, ushort numDecimalPlaces, bool isSigned, bool isDisallowZero)
        {
            decimal retVal = 0;

            if (isSigned)
            {
                retVal = -1 * CalculateMaxValue(numDigits, numDecimalPlaces);
            }
            else if (isDisallowZero)
            {
                decimal minPositive = (decimal)Math.Pow(10, 0 - numDecimalPlaces);
                retVal = retVal + minPositive;
            }

            return retVal;
        }

    }
}
