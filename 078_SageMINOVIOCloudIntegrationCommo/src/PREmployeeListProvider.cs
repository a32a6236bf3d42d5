/*
 * Builds Employee contracts from the rows of spEmployeesSummary. Each row's ENAME is split into
 * last name, first name and suffix. Department and pay-group ids are resolved to names through
 * tables loaded once per provider instance. The active flag is derived from the termination and
 * rehire dates. Lookups that find nothing fall back to the raw id, so a missing reference table
 * never stops an employee from being built.
 */
using System;
using System.Diagnostics;
using Sage.MINOVIO.CloudIntegration.Data;
using System.Data;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;
using Sage.MINOVIO.DataConnectionProvider;

namespace Sage.MINOVIO.CloudIntegration.Common
{
    internal class PREmployeeListProvider : ListProviderBase<Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts.Employee>
    {
        /// <summary>
        /// The first DepartmentName call fills this, and every later employee handled by this
        /// provider instance reuses it.
        /// </summary>
        private DataTable _departments = null;

        /// <summary>
        /// The first PayGroupName call fills this, and later rows reuse it in the same way.
        /// </summary>
        private DataTable _payGroups = null;

        protected override string EntityName => "Employee";

        protected override string EntitiesName => "Employees";

        protected override string DataFileType => PRM.FileType;
        protected override string ApplicationName => PRM.Application;
        protected override string ApplAbbr => PRM.ApplAbbr;

        protected override CommandProviderBase CommandProvider => new PRCommandProvider();

        protected override string StoredProcedureName => "spEmployeesSummary";

        internal override string GetRowKeyValues(DataRow row)
        {
            string entityId = row["EMPID"].ToString();
            string listBlockMessage = string.Format("{0} {1}", EntityName, entityId);

            return listBlockMessage;
        }

        /// <summary>
        /// ENAME is passed whole as the second argument and in parsed parts elsewhere, and two
        /// arguments are fixed empty strings. The last argument is true unless IsEmployeeTerminated
        /// reports the employee as terminated.
        /// </summary>
        protected override Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts.Employee CreateEntity(DataRow row)
        {
            var fullName = row["ENAME"].ToString();
            string firstName = string.Empty;
            string lastName = string.Empty;
            string suffix = string.Empty;
            ParseFullNameIntoParts(fullName, out firstName, out lastName, out suffix);

            return new Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts.Employee(
                row["EMPID"].ToString(),
                fullName,
                suffix,
                firstName,
                string.Empty,
                lastName,
                row["ETITLE"].ToString(),
                row["EEMAIL"].ToString(),
                row["EPHONE"].ToString(),
                string.Empty,
                row["EOCCUP"].ToString(),
                DepartmentName(row["EDEPT"].ToString()),
                PayGroupName(row["EPGID"].ToString()),
                (!IsEmployeeTerminated(row["EREHIRE"].ToString(), row["ETERM"].ToString()))
                );
        }

        /// <summary>
        /// The capturing group makes Regex.Split keep each semicolon as its own element, so names
        /// sit at even indexes. For example, "Smith; John;Jr" splits into Smith, ";", " John", ";",
        /// "Jr", giving last Smith, first John and suffix Jr. The limit of 3 leaves any further
        /// semicolons inside the suffix, and a name with no semicolon goes entirely to the last
        /// name.
        /// </summary>
        private static void ParseFullNameIntoParts(string fullName, out string firstName, out string lastName, out string suffix)
        {
            firstName = lastName = suffix = string.Empty;
            if(!string.IsNullOrEmpty(fullName))
            {
                System.Text.RegularExpressions.Regex regexObj = new System.Text.RegularExpressions.Regex(@"(;)");
                string[] parts = regexObj.Split(fullName, 3);
                if (parts.Length > 0)
                {
                    lastName = parts[0].Trim();
                    if (parts.Length > 2)
                    {
                        firstName = parts[2].Trim();
                    }
                    if (parts.Length > 4)
                    {
                        suffix = parts[4].Trim();
                    }
                }
            }
        }

        /// <summary>
        /// Starts from the id, so an unmatched id, or a table that could not be loaded, comes back
        /// unchanged. A null table is loaded again on the next call.
        /// </summary>
        private string DepartmentName(string departmentId)
        {
            string departmentName = departmentId;

            if (_departments == null)
            {
                PRDepartmentListProvider departmentProvider = new PRDepartmentListProvider();
                _departments = departmentProvider.GetDataTable();
            }

            if (_departments == null)
            {
                Trace.WriteLine("Unable to retrieve the Department list");
            }
            else
            {
                // The id is quote-doubled so that it stays inside the filter's string literal, and
                // a null id becomes an empty string. Only the first matching row's DNAME is used.
                DataRow[] deptRows = _departments.Select(string.Format("DEPT = '{0}'", MakeStringSafeForSQL(departmentId ?? string.Empty)));
                if (deptRows.Length > 0)
                {
                    departmentName = deptRows[0]["DNAME"].ToString();
                }
            }

            return departmentName;
        }

        /// <summary>
        /// Works like DepartmentName: the pay-group id is returned unchanged when no table or no
        /// matching row is found.
        /// </summary>
        private string PayGroupName(string payGroupId)
        {
            string payGroupName = payGroupId;

            if (_payGroups == null)
            {
                PRPayGroupListProvider payGroupProvider = new PRPayGroupListProvider();
                _payGroups = payGroupProvider.GetDataTable();
            }

            if (_payGroups == null)
            {
                Trace.WriteLine("Unable to retrieve the Pay Group list");
            }
            else
            {
                // Uses the same escaping and first-match rule as the department lookup, against
                // the GROUP and GNAME columns.
                DataRow[] payGroupRows = _payGroups.Select(string.Format("GROUP = '{0}'", MakeStringSafeForSQL(payGroupId ?? string.Empty)));
                if (payGroupRows.Length > 0)
                {
                    payGroupName = payGroupRows[0]["GNAME"].ToString();
                }
            }

            return payGroupName;
        }

        /// <summary>
        /// Terminated only when ETERM parses as a date; an empty or unparsable ETERM means not
        /// terminated. A parsable rehire date other than DateTime.MinValue then decides the result.
        /// A rehire earlier than the termination keeps it terminated, while the same moment or
        /// later makes it false. Both dates are parsed with the current culture.
        /// </summary>
        private bool IsEmployeeTerminated(string rehireDateAsString, string termDateAsString)
        {
            bool isTerminated = false;
            DateTime termDate;
            if (DateTime.TryParse(termDateAsString, out termDate))
            {
                isTerminated = true;

                DateTime rehireDate;
                if (DateTime.TryParse(rehireDateAsString, out rehireDate) && (rehireDate != DateTime.MinValue))
            {
                    isTerminated = (rehireDate < termDate);
                }
            }

            return isTerminated;
        }
    }
}
