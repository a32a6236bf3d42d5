/*
 * Reads payroll departments through spDepartments. PRDepartmentListProvider can build Department
 * objects through the inherited GetEntities flow. It can also hand back the raw table through
 * GetDataTable, which PREmployeeListProvider uses to turn department ids into names.
 */
using Sage.MINOVIO.CloudIntegration.Data;
using System.Data;
using Sage.MINOVIO.DataConnectionProvider;

namespace Sage.MINOVIO.CloudIntegration.Common
{
    /// <summary>
    /// Holds a department's id, name and description in private fields set once by the constructor.
    /// </summary>
    internal class Department
    {
        private string UniqueIdentifier;
        private string Name;
        private string Description;

        internal Department(
            string uniqueID,
            string name,
            string description)
        {
            UniqueIdentifier = uniqueID;
            Name = name;
            Description = description;
        }
    }
    internal class PRDepartmentListProvider : ListProviderBase<Department>
    {
        protected override string EntityName => "[33I]";

        protected override string EntitiesName => "[33IP]";

        protected override string DataFileType => PRS.FileType;
        protected override string ApplicationName => PRS.Application;
        protected override string ApplAbbr => PRS.ApplAbbr;

        protected override CommandProviderBase CommandProvider => new PRCommandProvider();

        protected override string StoredProcedureName => "spDepartments";

        internal override string GetRowKeyValues(DataRow row)
        {
            string entityId = row["DEPT"].ToString();
            string listBlockMessage = string.Format("{0} {1}", EntityName, entityId);

            return listBlockMessage;
        }

        protected override Department CreateEntity(DataRow row)
        {
            return new Department(
                row["DEPT"].ToString(),
                row["DEPT"].ToString(),
                row["DNAME"].ToString());
        }

        /// <summary>
        /// Returns the unconverted department rows, including DEPT and DNAME, so no CreateEntity
        /// call or ListProviderException wrapping happens. The employee provider filters the result
        /// by DEPT and reads DNAME.
        /// </summary>
        internal DataTable GetDataTable() 
        {
            return base.GetEntitiesDataTable();
        }
    }
}
