/*
 * Exposes the company's equipment, job-cost and payroll lists as arrays of data-contract objects,
 * one small provider class per list. Each public ListProvider method creates a new provider and
 * calls the inherited GetEntities. GetEntities runs the provider's stored procedure through
 * GetEntitiesDataTable and calls CreateEntitySetup once. It then calls GetRowKeyValues and
 * CreateEntity for each row, in that order. Each provider supplies the procedure name, a command
 * provider, the application and file identifiers used in error texts, a row label and the
 * row-to-entity mapping. The cost-code provider also reads the category table lazily, and three
 * providers share the status conversion in JCJobListProvider.
 */
using System;
using Sage.MINOVIO.CloudIntegration.Data;
using System.Data;
using System.Collections.Generic;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;
using Sage.Logging;
using Sage.Data.AOF;
using Sage.Business.ELNETIA;
using Sage.MINOVIO.DataConnectionProvider;
using Sage.Data.ELNETIA;

namespace Sage.MINOVIO.CloudIntegration.Common
{
    /// <summary>
    /// Nothing is cached between calls, so each method runs its stored procedure again. The base
    /// class wraps both read and conversion failures in ListProviderException, which reaches the
    /// caller from here.
    /// </summary>
    public static class ListProvider
    {
        public static EquipmentCostCode[] GetEquipmentCostCodes()
        {
            return new EQEquipmentCostCodeListProvider().GetEntities();
        }

        public static Equipment[] GetEquipments()
        {
            return new EQEquipmentListProvider().GetEntities();
        }
        public static Job[] GetJobs()
        {
            return new JCJobListProvider().GetEntities();
        }

        public static SubJob[] GetSubJobs()
        {
            return new JCSubJobListProvider().GetEntities();
        }

        public static CostCode[] GetCostCodes()
        {
            return new JCCostCodeListProvider().GetEntities();
        }

        public static Category[] GetCategories()
        {
            return new JCCategoryListProvider().GetEntities();
        }

        public static Employee[] GetEmployees()
        {
            return new PREmployeeListProvider().GetEntities();
        }

        public static EmployeeV2[] GetEmployeesV2()
        {
            return new PREmployeeV2ListProvider().GetEntities();
        }

        public static PayType[] GetPayTypes()
        {
            return new PRPayIDListProvider().GetEntities();
        }

        public static Certification[] GetCertifications()
        {
            return new PRCertificationListProvider().GetEntities();
        }

        public static Union[] GetUnions()
        {
            return new PRUnionListProvider().GetEntities();
        }
    }

    /// <summary>  
    /// Override of List Provider Base
    /// </summary>	
    internal class EQEquipmentCostCodeListProvider : ListProviderBase<EquipmentCostCode> 
    {
        /// <summary>
        /// Bracketed tokens like this are formatted into the log and error texts, which the base
        /// passes through FormattingService.ReplaceDescriptions. EntityName is used for one record
        /// and EntitiesName for the list.
        /// </summary>
        protected override string EntityName => "[187I]";

        protected override string EntitiesName => "[187IP]";

        /// <summary>
        /// In the base these three values appear only in error messages; the data read is chosen by
        /// CommandProvider and StoredProcedureName alone.
        /// </summary>
        protected override string DataFileType => EQS.FileType;
        protected override string ApplicationName => EQS.Application;

        protected override string ApplAbbr => EQS.ApplAbbr;

        /// <summary>
        /// A new command provider is built on each access, and GetEntitiesDataTable asks it for the
        /// command for StoredProcedureName.
        /// </summary>
        protected override CommandProviderBase CommandProvider => new EQCommandProvider();

        protected override string StoredProcedureName => "EQCostCodeList_Select";

        /// <summary>
        /// The base stores this label before calling CreateEntity, so a failure while converting
        /// this row names its cost code in the error message.
        /// </summary>
        internal override string GetRowKeyValues(DataRow row)
        {
            string strCCode = row["SCCODE"].ToString();
            string strListMsgBlock = $"{EntityName} {strCCode}";
            
            return strListMsgBlock;
        }

        protected override EquipmentCostCode CreateEntity(DataRow row)
        {
            // SCCODE is read once and passed for both of the first two constructor arguments; a
            // DBNull column becomes an empty string through ToString.
            string ccCode = row["SCCODE"].ToString();

            return new EquipmentCostCode(
                ccCode,
                ccCode,
                row["SCDESC"].ToString());
        }       

    }

    /// <summary>  
    /// Override of List Provider Base
    /// </summary>	
    internal class EQEquipmentListProvider : ListProviderBase<Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts.Equipment>
    {
        protected override string EntityName => "[69I]";

        protected override string EntitiesName => "[69IP]";

        protected override string DataFileType => EQM.FileType;
        protected override string ApplicationName => EQM.Application;

        protected override string ApplAbbr => EQM.ApplAbbr;

        protected override CommandProviderBase CommandProvider => new EQCommandProvider();

        protected override string StoredProcedureName => "spEQEquipmentList";

        /// <summary>
        /// Only the EQUIP value identifies an equipment row in the error message, behind a fixed
        /// token.
        /// </summary>
        internal override string GetRowKeyValues(DataRow row)
        {
            string strEKyId = row["EQUIP"].ToString();
            string strListMsgBlock = $"[187I] {strEKyId}";

            return strListMsgBlock;
        }

        protected override Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts.Equipment CreateEntity(DataRow row)
        {
            // EQUIP fills the first two arguments and EDESC the third.
            string strCodeIdDesc = row["EQUIP"].ToString();

            return new Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts.Equipment(
                strCodeIdDesc,
                strCodeIdDesc,
                row["EDESC"].ToString());
        }       

    }

    /// <summary>  
    /// Override of List Provider Base
    /// </summary>	
    internal class JCCategoryListProvider : ListProviderBase<Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts.Category>
    {
        protected override string EntityName => "[12I]";

        protected override string EntitiesName => "[12IP]";

        protected override string DataFileType => JCM.FileType;
        protected override string ApplicationName => JCM.Application;
        protected override string ApplAbbr => JCM.ApplAbbr;

        protected override CommandProviderBase CommandProvider => new JCCommandProvider();

        protected override string StoredProcedureName => "spJCCategoryList";

        /// <summary>
        /// The extra appears only when CEXTRA is non-empty. For example, job 100 with no extra,
        /// phase 2 and category 5 gives "[16I] 100, [18I] 2, [12I] 5".
        /// </summary>
        internal override string GetRowKeyValues(DataRow row)
            {
                string strListMsgBlock = string.Empty;
                string strCJob = row["CJOB"].ToString();
                string strCExtra = row["CEXTRA"].ToString();
                string strCPhase = row["CPHASE"].ToString();
                string strCat = row["CAT"].ToString();
                if (string.IsNullOrEmpty(strCExtra))
                {
                    strListMsgBlock = $"[16I] {strCJob}, [18I] {strCPhase}, [12I] {strCat}";
                }
                else
                {
                    strListMsgBlock = $"[16I] {strCJob}, [15I] {strCExtra}, [18I] {strCPhase}, [12I] {strCat}";
                }

                return strListMsgBlock;
            }

            /// <summary>
            /// The arguments are job, extra, phase, CAT twice and CDESC. CCTYPE becomes a type name
            /// through GetAccumulationType, and CSTATUS becomes a status name through
            /// JCJobListProvider.GetStatusValue.
            /// </summary>
            protected override Category CreateEntity(DataRow row)
            {
                return new Category(
                    row["CJOB"].ToString(),
                    row["CEXTRA"].ToString(),
                    row["CPHASE"].ToString(),
                    row["CAT"].ToString(),
                    row["CAT"].ToString(),
                    row["CDESC"].ToString(),
                    GetAccumulationType(row["CCTYPE"].ToString()),
                    JCJobListProvider.GetStatusValue(row["CSTATUS"].ToString())
                    );
            }

        /// <summary>
        /// Maps the numeric CCTYPE to a name: 1 Labor, 2 Material, 3 Subcontract, 5 Overhead and 6
        /// Other, while 4 takes whatever ReplaceDescriptions returns for "[69I]". Text that is not
        /// an integer, and any other number, gives an empty string. For example, "9" and "" both
        /// return empty.
        /// </summary>
        private string GetAccumulationType(string accumulateAsString)
        {
            string accType = string.Empty;
            int accCode;

            if (int.TryParse(accumulateAsString, out accCode))
            {
                switch(accCode)
                {
                    case 1:
                        accType = "Labor";
                        break;
                    case 2:
                        accType = "Material";
                        break;
                    case 3:
                        accType = "Subcontract";
                        break;
                    case 4:
                        // A new FormattingService is created for each row whose type is 4.
                        accType = new FormattingService().ReplaceDescriptions("[69I]");
                        break;
                    case 5:
                        accType = "Overhead";
                        break;
                    case 6:
                        accType = "Other";
                        break;
                    
                    default:
                        accType = string.Empty;
                        break;
                }
            }

            return accType;
        }

        /// <summary>
        /// just for use internally by JCCostCodeListProvider
        /// </summary>
        /// <returns></returns>
        internal DataTable GetCategoriesDataTable()
        {
            // Returns the raw rows without running CreateEntity, so this call performs no row
            // mapping and no ListProviderException wrapping.
            return GetEntitiesDataTable();
        }
    }

    /// <summary>  
    /// Override of List Provider Base
    /// </summary>	
    internal class JCCostCodeListProvider : ListProviderBase<Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts.CostCode>
    {
        /// <summary>
        /// Keeps the cost-code column names in one place, shared by GetRowKeyValues, CreateEntity
        /// and IsType.
        /// </summary>
        public static class ColName
        {
            public static readonly string PJOB = "PJOB";
            public static readonly string PEXTRA = "PEXTRA";
            public static readonly string PHASE = "PHASE";
            public static readonly string PDESC = "PDESC";
            public static readonly string PSTATUS = "PSTATUS";
            public static readonly string PGPHASE = "PGPHASE";
        }

        /// <summary>
        /// CreateEntitySetup sets this, and the base calls it before the row loop. Until then it is
        /// false, so IsType would compare against PCTYPE.
        /// </summary>
        private bool _bUsingCategories;
        /// <summary>
        /// Holds the category rows for the lifetime of this provider instance; the Categories
        /// property fills it on first access.
        /// </summary>
        private DataTable _dtCategories = null;

        protected override string EntityName => "[18I]";

        protected override string EntitiesName => "[18IP]";

        protected override string DataFileType => JCM.FileType;
        protected override string ApplicationName => JCM.Application;
        protected override string ApplAbbr => JCM.ApplAbbr;

        /// <summary>
        /// Loads the categories through a fresh JCCategoryListProvider only when IsType first needs
        /// them, then reuses them for every later row. A null result is not stored, so the next
        /// access tries again.
        /// </summary>
        private DataTable Categories
        {
            get
            {
                if (_dtCategories == null)
                {
                    JCCategoryListProvider provider = new JCCategoryListProvider();
                    _dtCategories = provider.GetCategoriesDataTable();
                }
                
                return _dtCategories;
            }
        }

        protected override CommandProviderBase CommandProvider => new JCCommandProvider();

        protected override string StoredProcedureName => "spJCAllCostCodesForSCA";

        /// <summary>
        /// PEXTRA is quote-doubled by MakeStringSafeForSQL, so a quote in the extra appears twice
        /// in the label. The extra is left out when it is empty.
        /// </summary>
        internal override string GetRowKeyValues(DataRow row)
        {
            string strListMsgBlock = string.Empty;
            string strPJob = row[ColName.PJOB].ToString();
            string strPExtra = MakeStringSafeForSQL(row[ColName.PEXTRA].ToString());
            string strPhase = row[ColName.PHASE].ToString();
            if (string.IsNullOrEmpty(strPExtra))
            {
                strListMsgBlock = $"[16I] {strPJob}, [18I] {strPhase}";
            }
            else
            {
                strListMsgBlock = $"[16I] {strPJob}, [15I] {strPExtra}, [18I] {strPhase}";
            }

            return strListMsgBlock;
        }

        /// <summary>
        /// Reads the job-cost setting once per GetEntities call, before any row is converted, so
        /// every row of one list is judged by the same setting.
        /// </summary>
        public override void CreateEntitySetup()
        {
            JCSettings jcSettings = new JCSettings();
            _bUsingCategories = jcSettings.UsingCategories();
        }

        protected override Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts.CostCode CreateEntity(DataRow row)
        {

            // The arguments are job, extra, phase twice, description, status text and the PGPHASE
            // flag. One flag per cost type follows, in the order Labor, Material, Subcontract,
            // Equipment, Overhead, Other. Field<bool> needs PGPHASE to hold a value; a DBNull
            // there throws, and the base reports that error against this row's label.
            return new Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts.CostCode(
                row[ColName.PJOB].ToString(),
                row[ColName.PEXTRA].ToString(),
                row[ColName.PHASE].ToString(),
                row[ColName.PHASE].ToString(),
                row[ColName.PDESC].ToString(),
                JCJobListProvider.GetStatusValue(row[ColName.PSTATUS].ToString()),
                row.Field<bool>(ColName.PGPHASE),
                IsType(row, CostType.Labor),
                IsType(row, CostType.Material),
                IsType(row, CostType.Subcontract),
                IsType(row, CostType.Equipment),
                IsType(row, CostType.Overhead),
                IsType(row, CostType.Other));
        }

        /// <summary>
        /// Estimate columns in cost-type order. IsType reads entry (int)type - 1, so a type whose
        /// value is 1 reads PTLEST and one whose value is 6 reads PTOEST.
        /// </summary>
        private static readonly string[] CostCodeEstimateFields = { "PTLEST", "PTMEST", "PTSEST", "PTEEST", "PTBEST", "PTOEST" };

        /// <summary>
        /// A non-zero estimate for the type is enough. Otherwise, without categories, PCTYPE must
        /// equal the type value. With categories, some category row must share the job, extra and
        /// phase and carry that type in CCTYPE. For example, with categories off, a zero estimate
        /// and PCTYPE 2 make true only the type whose value is 2.
        /// </summary>
        internal bool IsType(DataRow row, CostType type)
        {
            bool isType = false;
            string strCostCodeEstimateField = CostCodeEstimateFields[((int)type)-1];

            /* Determine if the amount in the corresponding Estimated Cost Field is 0.00 or not */
            isType = row.Field<double>(strCostCodeEstimateField) != 0.0d;

            /* if no estimated cost, check the cost code type or its categories */
            if (!isType)
            { 
                if (!_bUsingCategories)
                {
                    int costCodeType = row.Field<short>("PCTYPE");
                    isType = ((int)type == costCodeType);
                }
                else
                {
                        string strPJob = row.Field<string>(ColName.PJOB);
                        string strPExtra = row.Field<string>(ColName.PEXTRA);
                        string strPPhase = row.Field<string>(ColName.PHASE);
                        // Each value is quote-doubled so that a quote inside a job, extra or phase
                        // stays inside the DataTable.Select string literal. A null job or phase is
                        // turned into an empty string first.
                        string filter = $"CJOB = '{MakeStringSafeForSQL(strPJob ?? string.Empty)}' and CEXTRA = '{MakeStringSafeForSQL(strPExtra)}' and CPHASE = '{MakeStringSafeForSQL(strPPhase ?? string.Empty)}' and CCTYPE = {(int)type}";
                        // Any matching category row is enough; the matched rows themselves are not
                        // inspected.
                        isType = Categories.Select(filter).Length > 0;
                }
            }

            return isType;
        }
    }

    /// <summary>  
    /// Override of List Provider Base
    /// </summary>	
    internal class JCCostCodeCodeProductionUnitListProvider : ListProviderBase<Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts.ProductionUnit>
    {
        /// <summary>
        /// Column names for the production-unit view of the same cost-code rows.
        /// </summary>
        public static class ColName
        {
            public static readonly string PJOB = "PJOB";
            public static readonly string PEXTRA = "PEXTRA";
            public static readonly string PHASE = "PHASE";
            public static readonly string PPUDESC = "PPUDESC"; 
        }

        protected override string EntityName => "[18I]";

        protected override string EntitiesName => "[18IP]";

        protected override string DataFileType => JCM.FileType;
        protected override string ApplicationName => JCM.Application;
        protected override string ApplAbbr => JCM.ApplAbbr;

        protected override CommandProviderBase CommandProvider => new JCCommandProvider();

        /// <summary>
        /// Reads the same procedure as JCCostCodeListProvider but maps each row to a
        /// ProductionUnit.
        /// </summary>
        protected override string StoredProcedureName => "spJCAllCostCodesForSCA";

        /// <summary>
        /// The label has the same shape as in the cost-code provider, but PEXTRA is shown as read,
        /// without quote doubling.
        /// </summary>
        internal override string GetRowKeyValues(DataRow row)
        {
            string strListMsgBlock = string.Empty;
            string strPJob = row[ ColName.PJOB].ToString();
            string strPExtra = row[ ColName.PEXTRA].ToString();
            string strPhase = row[ ColName.PHASE].ToString();
            if (string.IsNullOrEmpty(strPExtra))
            {
                strListMsgBlock = $"[16I] {strPJob}, [18I] {strPhase}";
            }
            else
            {
                strListMsgBlock = $"[16I] {strPJob}, [15I] {strPExtra}, [18I] {strPhase}";
            }

            return strListMsgBlock;
        }

        protected override Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts.ProductionUnit CreateEntity(DataRow row)
        {
            // Job, extra, phase and PPUDESC come from the row. The date is DateTime.Now taken as
            // each row is built, so entities from one list can carry slightly different times. The
            // last two arguments are fixed.
            return new ProductionUnit(
                    row[ColName.PJOB].ToString(),
                    row[ColName.PEXTRA].ToString(),
                    row[ColName.PHASE].ToString(),
                    row[ColName.PPUDESC].ToString(),
                    DateTime.Now,
                    11M,
                    null);
        }
    }

    /// <summary>  
    /// Override of List Provider Base
    /// </summary>	
    internal class JCJobListProvider : ListProviderBase<Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts.Job>
    {
        protected override string EntityName => "[16I]";

        protected override string EntitiesName => "[16IP]";

        protected override string DataFileType => JCM.FileType;
        protected override string ApplicationName => JCM.Application;
        protected override string ApplAbbr => JCM.ApplAbbr;

        protected override Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts.Job CreateEntity(DataRow row)
        {
            // JOB supplies both the identifier and the name, and JSTATUS becomes a name through
            // GetStatusValue. The returned Job is whatever GetAsJob produces from this contact.
            var job = new InternalContact
            {
                UniqueIdentifier = row["JOB"].ToString(),
                Name = row["JOB"].ToString(),
                Description = row["JDESC"].ToString(),
                Status = GetStatusValue(row["JSTATUS"].ToString()),
                Address1 = row["JADDR1"].ToString(),
                Address2 = row["JADDR2"].ToString(),
                City = row["JCITY"].ToString(),
                State = row["JSTATE"].ToString(),
                PostalCode = row["JZIP"].ToString(),
                Phone = row["JSPHN"].ToString(),
                Fax = row["JFPHN"].ToString(),
                Mobile = row["JPHN"].ToString()
            };

            return job.GetAsJob();
        }

        protected override CommandProviderBase CommandProvider => new JCCommandProvider();

        protected override string StoredProcedureName => "spJCAllJobsSummary";

        /// <summary>
        /// Only the job number, behind EntityName, identifies a job row in the error message.
        /// </summary>
        internal override string GetRowKeyValues(DataRow row)
        {
            string strJobId = row["Job"].ToString();
            string strListMsgBlock = string.Format("{0} {1}", EntityName, strJobId);

            return strListMsgBlock;
        }

        /// <summary>  
        /// Converts a numeric status code into its status name.
        /// </summary>
        /// <param name="statusAsString"></param>
        /// <returns></returns>
        internal static string GetStatusValue(string statusAsString)
        {
            string strStatus = string.Empty;
            int intStatus;
            // The category, cost-code and sub-job providers share this conversion. 1, 2 and 3 map
            // to Unstarted, In progress and Closed. Non-integer text and any other number yield an
            // empty string, so "3" gives Closed while "0" or "" gives empty.
            if (int.TryParse(statusAsString, out intStatus))
            {
                switch (intStatus)
                {
                    case 1:
                        strStatus = "Unstarted";
                        break;
                    case 2:
                        strStatus = "In progress";
                        break;
                    case 3:
                        strStatus = "Closed";
                        break;
                    default:
                        strStatus = string.Empty;
                        break;
                }
            }

            return strStatus;
        }
    }

    /// <summary>  
    /// Override of List Provider Base
    /// </summary>	
    internal class JCSubJobListProvider : ListProviderBase<Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts.SubJob>
    {
        protected override string EntityName => "[15I]";

        protected override string EntitiesName => "[15IP]";

        protected override string DataFileType => JCM.FileType;
        protected override string ApplicationName => JCM.Application;
        protected override string ApplAbbr => JCM.ApplAbbr;

        protected override CommandProviderBase CommandProvider => new JCCommandProvider();

        protected override string StoredProcedureName => "spJCAllExtrasGeneralInfo";

        internal override string GetRowKeyValues(DataRow row)
        {
            // A sub job is identified by its job and extra together, so job 100 with extra 2 gives
            // "[16I] 100, [15I] 2".
            string strXJob = row["XJOB"].ToString();
            string strExtra = row["EXTRA"].ToString();
            string strListMsgBlock = $"[16I] {strXJob}, [15I] {strExtra}";

            return strListMsgBlock;
        }

        protected override Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts.SubJob CreateEntity(DataRow row)
        {
            // EXTRA fills both the second and third arguments, followed by XDESC and the status
            // name from XSTATUS.
            return new Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts.SubJob(
                    row["XJOB"].ToString(),
                    row["EXTRA"].ToString(),
                    row["EXTRA"].ToString(),
                    row["XDESC"].ToString(),
                    JCJobListProvider.GetStatusValue(row["XSTATUS"].ToString()));
        }
    }
}
