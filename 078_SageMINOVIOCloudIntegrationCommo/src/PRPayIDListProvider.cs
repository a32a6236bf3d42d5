/*
 * Supplies pay IDs by specializing ListProviderBase. The overrides name the entity, the PR data
 * file and the spGetPayIDList stored procedure, and each returned row becomes a PayType. Row keys
 * combine the entity name with the PPAYID value. The numeric PTYPE code is translated into a
 * readable label before the PayType is built.
 */
using System.Data;
using System.Linq.Expressions;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;

namespace Sage.MINOVIO.CloudIntegration.Common
{
    internal  class PRPayIDListProvider : ListProviderBase<PayType>
    {
        protected override string EntityName { get { return "Pay ID"; } }
        protected override string EntitiesName { get { return "Pay IDs"; } }
        protected override string DataFileType { get { return PRS.FileType; } }
        protected override string ApplicationName { get { return PRS.Application; } }
        protected override string ApplAbbr { get { return PRS.ApplAbbr; } }
        protected override DataConnectionProvider.CommandProviderBase CommandProvider { get { return new MINOVIO.CloudIntegration.Data.PRCommandProvider(); } }
        protected override string StoredProcedureName { get { return "spGetPayIDList"; } }

        /// <summary>
        /// The key is the entity name, a space and the pay ID; for example, PPAYID 100 gives "Pay
        /// ID 100".
        /// </summary>
        internal override string GetRowKeyValues(DataRow row)
        {
            var keyPart1 = row["PPAYID"].ToString();
            return string.Format("{0} {1}", EntityName, keyPart1);
        }

        protected override PayType CreateEntity(DataRow row)
        {
            PayType item;

            // PCAT is read with Field<string>, so a DBNull category becomes null. The other
            // columns use ToString, which turns DBNull into an empty string.
            item = new PayType
                (
                    //PPAYID,PTYPE,PDESC,PCAT
                    row["PPAYID"].ToString(),
                    GetPayTypeValue(row["PTYPE"].ToString()),
                    row["PDESC"].ToString(),
                    row.Field<string>("PCAT")
                );


            return item;

        }

        /// <summary>
        /// Maps the codes "1" through "6" to labels. Any other code, including null or an empty
        /// string, yields an empty string, since no case matches and sType keeps its initial value.
        /// </summary>
        private static string GetPayTypeValue(string payType)
        {
            string sType = string.Empty;
            switch (payType)
            {
                case "1": sType = "Regular";
                    break;
                case "2": sType = "Overtime";
                    break;
                case "3": sType = "Other";
                    break;
                case "4": sType = "Reimbursement";
                    break;
                case "5": sType = "Accrual";
                    break;
                case "6": sType = "Cash fringe";
                    break;   
            }
            return sType;
        }
  }
}
