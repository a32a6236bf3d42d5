/*
 * Builds a three-level tree of unions, their locals and each local's classes from three stored
 * procedures. GetEntities replaces the base listing: it reads spUnion and calls CreateEntity for
 * each union row. CreateEntity calls GetUnionLocalsForUnionID, which reads all of spUnionLocal and
 * keeps the rows whose LOCUNID matches. Each kept local calls GetUnionClassesForUnionLocal, which
 * reads all of spUnionClass and filters on both the union ID and the local ID. Every lookup opens
 * its own DataAccessor and WorkingSet, so the locals and classes procedures run again for each
 * union and each local.
 */
using System.Collections.Generic;
using System.Data;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;
using DataAccessor = Sage.Data.AOF.DataAccessor;
using WorkingSet = Sage.AOF.WorkingSet;
using ELNETIASessionFactory = Sage.Data.ELNETIA.ELNETIASessionFactory;

namespace Sage.MINOVIO.CloudIntegration.Common
{
    internal class PRUnionListProvider : ListProviderBase<Union>
    {
        protected override string EntityName { get { return "[46I]"; } }
        protected override string EntitiesName { get { return "[46IP]"; } }
        protected override string DataFileType { get { return PRS.FileType; } }
        protected override string ApplicationName { get { return PRS.Application; } }
        protected override string ApplAbbr { get { return PRS.ApplAbbr; } }
        protected override DataConnectionProvider.CommandProviderBase CommandProvider { get { return new MINOVIO.CloudIntegration.Data.PRCommandProvider(); } }
        protected override string StoredProcedureName { get { return "spUnion"; } }

        internal override string GetRowKeyValues(DataRow row)
        {
            var keyPart1 = row["UNID"].ToString();
            return string.Format("{0} {1}", EntityName, keyPart1);
        }

        protected override Union CreateEntity(DataRow row)
        {
            Union item;

            // The union ID is passed both as the identifier and as the name, and UNDESC supplies
            // the description.
            item = new Union
                (
                    row["UNID"].ToString(),
                    row["UNID"].ToString(),
                    row["UNDESC"].ToString(),
                    GetUnionLocalsForUnionID(row["UNID"].ToString())
                );

            return item;
        }

        public override Union[] GetEntities()
        {
            var entityList = new List<Union>();

            // The accessor is built on the session's company data folder connection. The working
            // set is disposed right after the table is read, before any rows are converted.
            var dataAccessor = new DataAccessor(ELNETIASessionFactory.GetELNETIASession().CompanyDataFolderConnection);
            var cmdProvider = CommandProvider;
            var workingSet = new WorkingSet();
            var dataTable = dataAccessor.GetDataTable(cmdProvider.Command(StoredProcedureName), workingSet);
            workingSet.Dispose();

            // Each union row triggers fresh reads of its locals and classes, so the cost grows
            // with the number of unions. An empty result yields an empty array.
            foreach (DataRow row in dataTable.Rows)
            {
                entityList.Add(CreateEntity(row));
            }


            return entityList.ToArray();
        }

        private UnionLocal[] GetUnionLocalsForUnionID(string unionID)
        {
            var localsForUnionList = new List<UnionLocal>();

            //get the list of union locals
            var dataAccessor = new DataAccessor(ELNETIASessionFactory.GetELNETIASession().CompanyDataFolderConnection);
            var cmdProvider = CommandProvider;
            var workingSet = new WorkingSet();
            var dataTable = dataAccessor.GetDataTable(cmdProvider.Command("spUnionLocal"), workingSet);
            workingSet.Dispose();

            foreach (DataRow row in dataTable.Rows)
            {
                // only get the local for the union
                if (row["LOCUNID"].ToString() == unionID)
                {
                   // Locals, like unions, reuse their ID as the name. Their classes are looked up
                   // with both the local's union ID and its local ID.
                   var localRow = new UnionLocal(
                            //LOCID,LOCUNID,LOCDESC
                            row["LOCID"].ToString(),
                            row["LOCID"].ToString(),
                            row["LOCDESC"].ToString(),
                            GetUnionClassesForUnionLocal(row["LOCUNID"].ToString(), row["LOCID"].ToString())
                        );

                    localsForUnionList.Add(localRow);
                }
            }

            return localsForUnionList.ToArray();
        }

        private UnionClass[] GetUnionClassesForUnionLocal(string unionID, string unionLocalID)
        {
            var classesForUnionLocalList = new List<UnionClass>();

            //get the list of union classes for the union local
            var dataAccessor = new DataAccessor(ELNETIASessionFactory.GetELNETIASession().CompanyDataFolderConnection);
            var cmdProvider = CommandProvider;
            var workingSet = new WorkingSet();
            var dataTable = dataAccessor.GetDataTable(cmdProvider.Command("spUnionClass"), workingSet);
            workingSet.Dispose();

            foreach (DataRow row in dataTable.Rows)
            {
                // only get the class for the union local
                if (row["CLUNID"].ToString() == unionID && row["CLLOCID"].ToString() == unionLocalID)
                {
                    // Classes reuse CLID as both the identifier and the name, with CLDESC as the
                    // description. This is the deepest level, and nothing further is read.
                    var uClassItem = new UnionClass(
                        //CLID,CLLOCID,CLUNID,CLDESC
                            row["CLID"].ToString(),
                            row["CLID"].ToString(),
                            row["CLDESC"].ToString()
                        );

                    classesForUnionLocalList.Add(uClassItem);
                }
            }
            return classesForUnionLocalList.ToArray();
        }
    }
}
