using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;

namespace Sage.MINOVIO.CloudIntegration.Common
{
    /// <summary>
    /// Maps each row of the "spEmployeesSummary" result to an EmployeeV2; department and pay group
    /// names are looked up once per provider instance and reused.
    /// </summary>
    internal class PREmployeeV2ListProvider : ListProviderBase<EmployeeV2>
    {
        private DataTable _departments;
        private DataTable _payGroups;

        protected override string EntityName { get { return "Employee"; } }
        protected override string EntitiesName { get { return "Employees"; } }
        protected override string DataFileType { get { return PRM.FileType; } }
        protected override string ApplicationName { get { return PRM.Application; } }
        protected override string ApplAbbr { get { return PRM.ApplAbbr; } }
        protected override DataConnectionProvider.CommandProviderBase CommandProvider { get { return new MINOVIO.CloudIntegration.Data.PRCommandProvider(); } }
        protected override string StoredProcedureName { get { return "spEmployeesSummary"; } }

        internal override string GetRowKeyValues(DataRow row)
        {
            var keyPart1 = row["EMPID"].ToString();
            return string.Format("{0} {1}", EntityName, keyPart1);
        }

        protected override EmployeeV2 CreateEntity(DataRow row)
        {
            EmployeeV2 item;

            // MINOVIO employee data provides one string field for employee name: Last Name; (or Separator); First Name (or Separator).
            // We need to break this up into first, last and suffix.
            var fullName = row["ENAME"].ToString();
            var first = string.Empty;
            var last = string.Empty;
            var suffix = string.Empty;
            ParseFullNameIntoParts(fullName, out first, out last, out suffix);

            item = new EmployeeV2
                (
                    row["EMPID"].ToString(),
                    fullName,
                    suffix,
                    first,
                    string.Empty, // Middle name
                    last,
                    row["ETITLE"].ToString(),
                    row["EEMAIL"].ToString(),
                    row["EPHONE"].ToString(),
                    string.Empty, // Employee type
                    row["EOCCUP"].ToString(),
                    DepartmentName(row["EDEPT"].ToString()),
                    PayGroupName(row["EPGID"].ToString()),
                    !IsEmployeeTerminated(row["EREHIRE"].ToString(), row["ETERM"].ToString()),
                    row["ECCLASS"].ToString(),
                    row["EUNION"].ToString(),
                    row["ELOCAL"].ToString(),
                    row["ECLASS"].ToString()
                );

            return item;
        }

        private static void ParseFullNameIntoParts(string fullName, out string firstName, out string lastName, out string suffix)
        {
            firstName = lastName = suffix = string.Empty;
            if (string.IsNullOrEmpty(fullName)) { return; } // If no name, do not proceed with parsing

            // The assumption that the full name string format is as follows:
            // 1) Last Name; (or Separator); First Name; (or Separator) + Suffix
            // 2) Suffix may or may not be present

            Regex r = new Regex("(;)");
            // Because the pattern has a capture group, Split keeps each ";" as its own element, so
            // at most 3 pieces become up to 5 entries: "Smith; John; Jr" gives ["Smith", ";", "
            // John", ";", " Jr"].
            var words = r.Split(fullName, 3);
            if (words.Length == 0) { return; } // If no name after split, do not proceed further

            // A name with no ";" yields a single entry, so the whole string becomes the last name
            // and first and suffix stay empty.
            lastName = words[0].Trim();
            if (words.Length > 2) { firstName = words[2].Trim(); } // index 1 = separator
            // A fourth or later ";" is not split again, so any text past the third part stays
            // inside the suffix.
            if (words.Length > 4) { suffix = words[4].Trim(); } // index 3 = separator
        }

        /// <summary>
        /// Falls back to the raw id when the department list cannot be loaded or holds no matching
        /// DEPT row.
        /// </summary>
        private string DepartmentName(string departmentId)
        {
            var departmentName = departmentId; // Initially set to id, in case it is not found

            // If department list not yet created
            if (_departments == null)
            {
                // Create a list provider for department
                var departmentListProvider = new PRDepartmentListProvider();
                // Loaded once and cached; if this returns null, the load is tried again on the
                // next call.
                _departments = departmentListProvider.GetDataTable();
            }

            // If department list still not populated
            if (_departments == null)
            {
                Trace.WriteLine("Unable to retrieve the Department list");
            }
            else
            {
                // Get the department name from the department list
                var departmentRows = _departments.Select(string.Format("DEPT = '{0}'", (departmentId ?? string.Empty).Replace("'", "''")));
                // Duplicate DEPT rows resolve to the first match.
                if (departmentRows.Length > 0) { departmentName = departmentRows[0]["DNAME"].ToString(); }
            }

            return departmentName;
        }

        /// <summary>
        /// Same lookup and fallback rules as DepartmentName, keyed on GROUP and returning GNAME.
        /// </summary>
        private string PayGroupName(string payGroupId)
        {
            var payGroupName = payGroupId; // Initially set to id, in case it is not found

            // If pay group list not yet created
            if (_payGroups == null)
            {
                // Create a list provider for pay group
                var payGroupListProvider = new PRPayGroupListProvider();
                _payGroups = payGroupListProvider.GetDataTable();
            }

            // If pay group list still not populated
            if (_payGroups == null)
            {
                Trace.WriteLine("Unable to retrieve the Pay Group list");
            }
            else
            {
                // Get the pay group name from the pay group list
                var payGroupRows = _payGroups.Select(string.Format("GROUP = '{0}'", (payGroupId ?? string.Empty).Replace("'", "''")));
                if (payGroupRows.Length > 0) { payGroupName = payGroupRows[0]["GNAME"].ToString(); }
            }

            return payGroupName;
        }

        /// <summary>
        /// A blank or unparsable term date means active. With a term date, a parsable rehire date
        /// that is not MinValue decides: terminated only if rehire is earlier than term, so rehire
        /// equal to term counts as active.
        /// </summary>
        private bool IsEmployeeTerminated(string rehireDateAsString, string termDateAsString)
        {
            bool isTerminated = false;
            DateTime termDate;
            if (DateTime.TryParse(termDateAsString, out termDate))
            {
                isTerminated = true; // Term date means Terminated

                DateTime rehireDate;
                if (DateTime.TryParse(rehireDateAsString, out rehireDate) && rehireDate != DateTime.MinValue)
                {
                    isTerminated = rehireDate < termDate; // If the employee is rehired after termination, he is currently working
                }
            }

            return isTerminated;
        }
    }
}
