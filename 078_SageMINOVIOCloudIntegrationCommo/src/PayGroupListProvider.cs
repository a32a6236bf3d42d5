/*
 * Defines a pay group holder and a list provider that reads the spPayGroups stored procedure,
 * keyed by the GROUP column. GetDataTable exposes the base class's raw DataTable, so callers can
 * look up group names by GROUP without building PayGroup objects.
 */
using System.Data;

namespace Sage.MINOVIO.CloudIntegration.Common
{
    /// <summary>
    /// Holds its three values only in private fields and has no properties, so no other code can
    /// read them once the object is built.
    /// </summary>
    internal class PayGroup
    {
        private string UniqueIdentifier;
        private string Name;
        private string Description;

        internal PayGroup(string uniqueID, string name, string description)
        {
            UniqueIdentifier = uniqueID;
            Name = name;
            Description = description;
        }
    }

    internal class PRPayGroupListProvider : ListProviderBase<PayGroup>
    {
        protected override string EntityName { get { return "[34I]"; } }
        protected override string EntitiesName { get { return "[34IP]"; } }
        protected override string DataFileType { get { return PRS.FileType; } }
        protected override string ApplicationName { get { return PRS.Application; } }
        protected override string ApplAbbr { get { return PRS.ApplAbbr; } }
        protected override DataConnectionProvider.CommandProviderBase CommandProvider { get { return new MINOVIO.CloudIntegration.Data.PRCommandProvider(); } }
        protected override string StoredProcedureName { get { return "spPayGroups"; } }

        internal override string GetRowKeyValues(DataRow row)
        {
            var keyPart1 = row["GROUP"].ToString();
            return string.Format("{0} {1}", EntityName, keyPart1);
        }

        protected override PayGroup CreateEntity(DataRow row)
        {
            PayGroup item;

            // GROUP fills both the identifier and the name. GNAME, which the employee lookup reads
            // as the pay group's display name, becomes the description here.
            item = new PayGroup
                (
                    row["GROUP"].ToString(),
                    row["GROUP"].ToString(),
                    row["GNAME"].ToString()
                );

            return item;
        }

        internal DataTable GetDataTable()
        {
            return GetEntitiesDataTable();
        } 
    }
}
