/*
 * Reads address-book people and companies from the company data folder and turns each row into a
 * PersonContact or CompanyContact for the cloud connector. GetContacts builds one DataAccessor and
 * one ABCommandProvider and passes them to the two private readers, people first and then
 * companies. Each reader runs its stored procedures inside its own WorkingSet and maps columns
 * through InternalContact. The company reader loads trades and street addresses once and matches
 * them to each company with DataTable filters. Every failure goes through LogExceptionAndThrow,
 * which logs it and raises ContactListProviderException with a user-facing message.
 */
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataServices;
using Sage.Data.AOF;
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using System.Security;
using System.Linq;
using Sage.MINOVIO.CloudIntegration.Data;


namespace Sage.MINOVIO.CloudIntegration.Common
{
    public static class ABContactListProvider
    {
        /// <summary>
        /// Exception raised by every failure in this provider; the message is a user-facing
        /// resource text and the original exception is kept as the inner exception.
        /// </summary>
        [Serializable]
        public class ContactListProviderException : ApplicationException
        {
            public ContactListProviderException() { }
            public ContactListProviderException(string message) : base(message) { }
            public ContactListProviderException(string message, Exception innerEx) : base(message, innerEx) { }
            /// <summary>
            /// Serialization constructor, needed because the class is marked [Serializable].
            /// </summary>
            protected ContactListProviderException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        }

        #region Public methods
        /// <summary>
        /// Replaces both ref arrays with freshly read lists and ignores their incoming contents. If
        /// any step fails, the exception propagates, and because personContacts is assigned before
        /// the company read starts, a company failure leaves the caller with new people but
        /// unchanged companies.
        /// </summary>
        public static void GetContacts(ref PersonContact[] personContacts, ref CompanyContact[] companyContacts)
        {
            DataAccessor oDataAccessor = null;
            ABCommandProvider oCommandProvider = null;
            try
            {
                oDataAccessor = new DataAccessor(Sage.Data.ELNETIA.ELNETIASessionFactory.GetELNETIASession().CompanyDataFolderConnection);
                oCommandProvider = new ABCommandProvider();
            }
            catch (Exception ex)
            {
                // LogExceptionAndThrow always throws, so the readers below never receive a null
                // accessor or command provider.
                LogExceptionAndThrow(ex, "in initialization");
            }

            // People are read before companies, and each reader opens and disposes its own
            // WorkingSet.
            personContacts = GetPersonContacts(oDataAccessor, oCommandProvider).ToArray();
            companyContacts = GetCompanyContacts(oDataAccessor, oCommandProvider).ToArray();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Runs spABAllPersonsSummary and maps each row to a PersonContact in table order. A null
        /// table or null row collection yields an empty list rather than an error.
        /// </summary>
        private static List<PersonContact> GetPersonContacts(DataAccessor accessor, ABCommandProvider commander)
        {
            List<PersonContact> lstPersonContacts = new List<PersonContact>();
            DataTable personInfoList = null;
            AOF.WorkingSet ws = null;

            try
            {
                ws = new AOF.WorkingSet();
                personInfoList = accessor.GetDataTable(commander.Command("spABAllPersonsSummary"), ws);
            }
            catch (Exception ex)
            {
                LogExceptionAndThrow(ex, "retrieving person contacts");
            }

            if (personInfoList != null && personInfoList.Rows != null)
            {
                string currentContactId = string.Empty;
                try
                {
                    foreach (DataRow row in personInfoList.Rows)
                    {
                        // Cleared before the ID is read, so a failure while reading PCTID itself
                        // produces a message that names no contact.
                        currentContactId = string.Empty;
                        currentContactId = row["PCTID"].ToString();

                        InternalContact person = new InternalContact
                        {
                            UniqueIdentifier = currentContactId,
                            ParentCompany = row["PCCTID"].ToString(),
                            Name = row["PNAME"].ToString(),
                            Description = row["PJOBTTL"].ToString(),
                            Status = GetStatusValue(row["PINACTV"].ToString()),
                            Phone = row["PBUSPH"].ToString(),
                            Extension = row["PBUSEXT"].ToString(),
                            Fax = row["PBUSFAX"].ToString(),
                            Mobile = row["PMOBPH"].ToString(),
                            Pager = row["PPAGER"].ToString(),
                            Email = row["PEMAIL"].ToString(),
                            WebAddress = row["PWEB"].ToString(),
                        };
                        // GetAsPerson also sets the contact's Type to Person before building the
                        // contract.
                        lstPersonContacts.Add(person.GetAsPerson());
                    }
                }
                catch (Exception ex)
                {
                    // Builds the message suffix, for example ID "P100" gives "reading data for AB
                    // Person Contact P100." and an unknown ID gives just ".".
                    string id = ".";
                    if (!string.IsNullOrEmpty(currentContactId))
                    {
                        id = " " + currentContactId + ".";
                    }
                    LogExceptionAndThrow(ex, "reading data for AB Person Contact" + id);
                }
            }

            // The WorkingSet is disposed once every row has been read successfully.
            if (ws != null)
                ws.Dispose();

            return lstPersonContacts;
        }

        /// <summary>
        /// Runs three stored procedures on one WorkingSet: the company summary, then all trades,
        /// then all street addresses. The trade and address tables are loaded once and filtered per
        /// company, which avoids one query per company.
        /// </summary>
        private static List<CompanyContact> GetCompanyContacts(DataAccessor accessor, ABCommandProvider commander)
        {
            List<CompanyContact> lstCompanyContacts = new List<CompanyContact>();
            DataTable companyInfoList = null;
            DataTable tradesInfoList = null;
            DataTable addressInfoList = null;
            AOF.WorkingSet ws = null;

            try
            {
                ws = new AOF.WorkingSet();
                companyInfoList = accessor.GetDataTable(commander.Command("spABAllCompaniesSummary"), ws);
            }
            catch (Exception ex)
            {
                LogExceptionAndThrow(ex, "retrieving company contacts");
            }

            try
            {
                tradesInfoList = accessor.GetDataTable(commander.Command("spGetAllTrades"), ws);
            }
            catch (Exception ex)
            {
                LogExceptionAndThrow(ex, "retrieving Trades");
            }

            try
            {
                addressInfoList = accessor.GetDataTable(commander.Command("spGetAllStreetAddresses"), ws);
            }
            catch (Exception ex)
            {
                LogExceptionAndThrow(ex, "retrieving Address information");
            }

            if (companyInfoList != null && companyInfoList.Rows != null)
            {
                string currentContactId = string.Empty;
                try
                {
                    foreach (DataRow row in companyInfoList.Rows)
                    {
                        currentContactId = string.Empty;
                        // The company ID is the key used to select the company's rows from the
                        // trade and address tables.
                        currentContactId = row["CCTID"].ToString(); //Used to retrieve dependent information

                        #region Retrieve dependent information (Trades)
                        // Single quotes are doubled so that the ID forms a valid DataTable filter
                        // literal, e.g. O'Neil becomes TCCTID = 'O''Neil'.
                        string strSelect = "TCCTID = '" + currentContactId.Replace("'", "''") + "'";
                        DataRow[] tempRows = tradesInfoList.Select(strSelect);
                        #endregion

                        InternalContact company = new InternalContact
                        {
                            UniqueIdentifier = currentContactId,
                            Name = row["CNAME"].ToString(),
                            Status = GetStatusValue(row["CINACTV"].ToString()),
                            BusinessType = row["CTYPE"].ToString(),
                            BusinessEnterpriseType = GetBusinessEnterpriseTypes(row["CMBE"].ToString(), row["CWBE"].ToString(), row["CSBE"].ToString(), row["CDBE"].ToString(), row["CVBE"].ToString()),
                            Trades = GetTrades(tempRows),
                            Region = row["CREGION"].ToString(),
                            Location = row["CLOC"].ToString(),
                            Phone = row["CPRIPHN"].ToString(),
                            Fax = row["CPRIFAX"].ToString(),
                            Email = row["CEMAIL"].ToString(),
                            WebAddress = row["CWEB"].ToString() 
                        };

                        #region Retrieve dependent information (Address)
                        strSelect = "ACTID = '" + currentContactId.Replace("'", "''") + "'";
                        DataRow[] tmpRows = addressInfoList.Select(strSelect);

                        // Address fields are copied only when exactly one address row matches.
                        // With zero or several matches they stay null in the contract.
                        if (tmpRows.Length == 1)
                        {
                            company.Address1 = tmpRows[0]["AADD1"].ToString();
                            company.Address2 = tmpRows[0]["AADD2"].ToString();
                            company.Address3 = tmpRows[0]["AADD3"].ToString();
                            company.Address4 = tmpRows[0]["AADD4"].ToString();
                            company.City = tmpRows[0]["ACITY"].ToString();
                            company.State = tmpRows[0]["ASTATE"].ToString();
                            company.PostalCode = tmpRows[0]["APSTLCD"].ToString();
                            company.Country = tmpRows[0]["ACNTRY"].ToString();
                        }
                        #endregion

                        lstCompanyContacts.Add(company.GetAsCompany());
                    }
                }
                catch (Exception ex)
                {
                    string id = ".";
                    if (!string.IsNullOrEmpty(currentContactId))
                    {
                        id = " " + currentContactId + ".";
                    }
                    LogExceptionAndThrow(ex, "reading data for AB Company Contact" + id);
                }
            }

            if (ws != null)
                ws.Dispose();

            return lstCompanyContacts;
        }

        /// <summary>
        /// Maps the inactive flag to text: a value that bool.TryParse accepts as true gives
        /// "Inactive", false gives "Active", and anything else (such as "1" or an empty string)
        /// gives an empty string.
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

        /// <summary>
        /// Collects the TTRADE value of each matched row in the order the rows are given. A null
        /// input gives an empty array.
        /// </summary>
        private static string[] GetTrades(DataRow[] dataRows)
        {
            List<string> trades = new List<string>();

            if (dataRows != null)
            {
                foreach (DataRow row in dataRows)
                {
                    trades.Add(row["TTRADE"].ToString());
                }
            }

            return trades.ToArray();
        }

        /// <summary>
        /// Returns the labels whose flag parses as true, in the order MBE, WBE, SBE, DBE, VBE. For
        /// example ("True", "False", "true", "x", "False") gives ["MBE", "SBE"]. Flags that do not
        /// parse are treated as false.
        /// </summary>
        private static string[] GetBusinessEnterpriseTypes(string mbe, string wbe, string sbe, string dbe, string vbe)
        {
            List<string> enterpriseTypes = new List<string>();

            bool isBet;
            if (bool.TryParse(mbe, out isBet))
            {
                if (isBet)
                {
                    enterpriseTypes.Add("MBE");
                }
            }
            if (bool.TryParse(wbe, out isBet))
            {
                if (isBet)
                {
                    enterpriseTypes.Add("WBE");
                }
            }
            if (bool.TryParse(sbe, out isBet))
            {
                if (isBet)
                {
                    enterpriseTypes.Add("SBE");
                }
            }
            if (bool.TryParse(dbe, out isBet))
            {
                if (isBet)
                {
                    enterpriseTypes.Add("DBE");
                }
            }
            if (bool.TryParse(vbe, out isBet))
            {
                if (isBet)
                {
                    enterpriseTypes.Add("VBE");
                }
            }

            return enterpriseTypes.ToArray();
        }

        /// <summary>
        /// First logs a critical error entry whose message is the generic contact-list error plus
        /// the location, with the full exception as details. It then raises
        /// ContactListProviderException and never returns normally.
        /// </summary>
        private static void LogExceptionAndThrow(Exception ex, string location)
        {
            Logging.LogEntry l = new Logging.LogEntry { LogType = Logging.LogType.Error, Severity = Logging.LogSeverity.Critical, Task = string.Format(StringResource.GetContactRecords) };
            String message = string.Format(StringResource.ErrorContactList) + location;
            l.Message = message;
            l.Details = ex.ToString();
            l.Create();

            // Three known provider messages are swapped for specific resource texts. The log entry
            // above keeps the generic message; only the thrown exception carries the specific one.
            if (ex.Message.Equals("File in use"))
            {
                message = string.Format(StringResource.ErrorABMInUse);
            }
            else if (ex.Message.Equals("Corrupt data"))
            {
                message = string.Format(StringResource.ErrorABMCorrupt);
            }
            else if (ex.Message.Contains("The table") && ex.Message.Contains("is not available in this Sage ELNETIA data provider connection"))
            {
                message = string.Format(StringResource.ErrorABMNotFound);
            }

            // The original exception is attached as the inner exception, so callers can still
            // inspect the underlying cause.
            throw new ContactListProviderException(message, ex);
        }
        #endregion
    }
}
