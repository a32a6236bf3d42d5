/*
 * Reads certified payroll classes through spCertifiedClass and turns each row into a
 * Certification. The flow is the shared ListProviderBase one of loading the table, labelling each
 * row and then converting it.
 */
using Sage.MINOVIO.CloudIntegration.Data;
using System.Data;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;
using Sage.MINOVIO.DataConnectionProvider;

namespace Sage.MINOVIO.CloudIntegration.Common
{
    internal class PRCertificationListProvider : ListProviderBase<Certification>
    {
        protected override string EntityName => "[71I]";

        protected override string EntitiesName => "[71IP]";

        protected override string DataFileType => PRS.FileType;
        protected override string ApplicationName => PRS.Application;
        protected override string ApplAbbr => PRS.ApplAbbr;

        protected override CommandProviderBase CommandProvider => new PRCommandProvider();

        protected override string StoredProcedureName => "spCertifiedClass";

        /// <summary>
        /// The CCID value, behind EntityName, identifies the row in the error message the base
        /// builds if that row's conversion throws.
        /// </summary>
        internal override string GetRowKeyValues(DataRow row)
        {
            string entityId = row["CCID"].ToString();
            string listBlockMessage = string.Format("{0} {1}", EntityName, entityId);

            return listBlockMessage;
        }

        protected override Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts.Certification CreateEntity(DataRow row)
        {
            // CCID fills the first two arguments and CCDESC the third; a DBNull column becomes an
            // empty string.
            return new Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts.Certification(
                row["CCID"].ToString(),
                row["CCID"].ToString(),
                row["CCDESC"].ToString());
        }
    }
}
