/*
 * Reads the accounts-payable vendor summary and turns each row into a Vendor contract through
 * InternalContact. GetVendorsDataTable runs the query only when the AP application is installed;
 * otherwise it returns null and the result is an empty array. Failures while fetching the table
 * are logged and rethrown with a specific message for three known provider errors. Failures while
 * mapping rows are logged and rethrown with the failing vendor ID appended. Status text and
 * vendor-type text are derived by the private helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using System.Security;
using Sage.AOF;
using Sage.Business.ELNETIA;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataServices;
using Sage.Data.AOF;
using Sage.MINOVIO.ApplicationAccessor;
using Sage.MINOVIO.CloudIntegration.Data;

namespace Sage.MINOVIO.CloudIntegration.Common
{
    public static class APVendorListProvider
    {
        /// <summary>
        /// Exception raised by GetVendors for both fetch and row-mapping failures; it wraps the
        /// original exception.
        /// </summary>
        [Serializable]
        public class VendorListProviderException : ApplicationException
        {
            public VendorListProviderException() { }
            public VendorListProviderException(string message) : base(message) { }
            public VendorListProviderException(string message, Exception innerEx) : base(message, innerEx) { }
            protected VendorListProviderException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        }

        #region Public methods
        /// <summary>
        /// Returns an empty array when AP is not installed or the query yields no rows. Any error
        /// surfaces as VendorListProviderException.
        /// </summary>
        public static Vendor[] GetVendors()
        {
            List<Vendor> lstVendors = new List<Vendor>();
            DataTable vendorList = null;
            try
            {
                vendorList = GetVendorsDataTable();
            }
            catch (Exception e)
            {
                var srv = new FormattingService();
                Logging.LogEntry l = new Logging.LogEntry { LogType = Logging.LogType.Error, Severity = Logging.LogSeverity.Critical, Task = srv.ReplaceDescriptions(string.Format(StringResource.GetVendorRecords)) };
                // Resource texts are passed through FormattingService.ReplaceDescriptions before
                // they are logged or thrown.
                String message = srv.ReplaceDescriptions(string.Format(StringResource.ErrorRetrievingVendors));
                l.Message = message;
                l.Details = e.ToString();
                l.Create();

                // As in the address-book provider, the log keeps the generic message, while the
                // thrown exception gets the specific in-use, corrupt or not-found text.
                if (e.Message.Equals("File in use"))
                {
                    message = string.Format(StringResource.ErrorAPMInUse);
                }
                else if (e.Message.Equals("Corrupt data"))
                {
                    message = string.Format(StringResource.ErrorAPMCorrupt);
                }
                else if (e.Message.Contains("The table") && e.Message.Contains("is not available in this Sage ELNETIA data provider connection"))
                {
                    message = string.Format(StringResource.ErrorAPMNotFound);
                }

                throw new VendorListProviderException(message, e);
            }

            if (vendorList != null && vendorList.Rows != null)
            {
                string currentVendorId = string.Empty;
                try
                {
                    foreach (DataRow row in vendorList.Rows)
                    {
                        // Cleared first so that a failure while reading the VENDOR column reports
                        // no ID.
                        currentVendorId = string.Empty;
                        currentVendorId = row["VENDOR"].ToString();

                        // The VENDOR column fills both UniqueIdentifier and Name, and VNAME fills
                        // Description.
                        InternalContact vendor = new InternalContact
                        {
                            UniqueIdentifier = currentVendorId,
                            ParentCompany = row["VCOMPID"].ToString(),
                            Name = row["VENDOR"].ToString(),
                            Description = row["VNAME"].ToString(),
                            BusinessType = GetVendorType(row["VTYPE"].ToString()),
                            Address1 = row["VADDR1"].ToString(),
                            Address2 = row["VADDR2"].ToString(),
                            City = row["VCITY"].ToString(),
                            State = row["VSTATE"].ToString(),
                            PostalCode = row["VZIP"].ToString(),
                            Phone = row["VPHONE"].ToString(),
                            Fax = row["VFAX"].ToString(),
                            Status = GetStatusValue(row["VINACT"].ToString())
                        };
                        lstVendors.Add(vendor.GetAsVendor());
                    }
                }
                catch (Exception e)
                {
                    var srv = new FormattingService();
                    Logging.LogEntry l = new Logging.LogEntry { LogType = Logging.LogType.Error, Severity = Logging.LogSeverity.Critical, Task = srv.ReplaceDescriptions(string.Format(StringResource.GetVendorRecords)) };
                    String message = srv.ReplaceDescriptions(string.Format(StringResource.ErrorReadingVendorData));

                    // The vendor ID is appended directly after the resource text, with no
                    // separator added here.
                    if (!string.IsNullOrEmpty(currentVendorId))
                    {
                        message += currentVendorId;
                    }

                    l.Message = message;
                    l.Details = e.ToString();
                    l.Create();
                    throw new VendorListProviderException(message, e);
                }
            }

            return lstVendors.ToArray();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Returns null, not an empty table, when the "AP" application is not installed. The
        /// WorkingSet is disposed right after the single query.
        /// </summary>
        private static DataTable GetVendorsDataTable()
        {
            DataTable vendorList = null;

            if (ApplicationAccessor.ApplicationAccessor.IsApplicationInstalled("AP"))
            {
                DataAccessor oDataAccessor = new DataAccessor(Sage.Data.ELNETIA.ELNETIASessionFactory.GetELNETIASession().CompanyDataFolderConnection);
                DataConnectionProvider.CommandProviderBase commandProvider = new APCommandProvider();
                AOF.WorkingSet ws = new AOF.WorkingSet();
                vendorList = oDataAccessor.GetDataTable(commandProvider.Command("spAPAllVendorsSummary"), ws);
                ws.Dispose();
            }

            return vendorList;
        }

        /// <summary>
        /// Maps the numeric VTYPE code to display text: codes 1, 2, 3, 5 and 6 go through
        /// ReplaceDescriptions, code 4 is the literal "Summary", and non-numeric or out-of-range
        /// codes give an empty string.
        /// </summary>
        private static string GetVendorType(string venType)
        {
            var formattingService = new FormattingService();
            string vendorType = string.Empty;
            int startIndex;

            if (int.TryParse(venType, out startIndex))
            {
                switch (startIndex)
                {
                    case 1:
                        vendorType = formattingService.ReplaceDescriptions("[50I]");
                        break;
                    case 2:
                        vendorType = formattingService.ReplaceDescriptions("[51I]");
                        break;
                    case 3:
                        vendorType = formattingService.ReplaceDescriptions("[52I]");
                        break;
                    case 4:
                        vendorType = "Summary";
                        break;
                    case 5:
                        vendorType = formattingService.ReplaceDescriptions("[500I]");
                        break;
                    case 6:
                        vendorType = formattingService.ReplaceDescriptions("[200I] [6I]");
                        break;
                    default:
                        break;
                }
            }

            return vendorType;
        }

        /// <summary>
        /// Same mapping as in the address-book provider: a parsed true gives "Inactive", false
        /// gives "Active", and an unparsable value gives an empty string.
        /// </summary>
        private static string GetStatusValue(string statusAsString)
        {
            string status = string.Empty;

            bool isInactive;
            if (bool.TryParse(statusAsString, out isInactive))
            {
                if (isInactive)
                {
                    status = "Inactive";
                }
                else
                {
                    status = "Active";
                }
            }

            return status;
        }
        #endregion
    }
}
