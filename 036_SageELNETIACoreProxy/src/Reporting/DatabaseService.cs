/*
 * Serves an IDatabase to WCF clients and returns its tables as string references, not as objects.
 * Lookup and fault handling follow the same pattern as the other reporting services: identifier,
 * then GetObject, then ThrowFaultException.
 */
using System;
using System.Linq;
using System.ServiceModel;

using Sage.MINOVIO.Core;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
    //--------------------------------------------------------------------------
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single, 
        UseSynchronizationContext = true)]
    //--------------------------------------------------------------------------
    public class DatabaseService : ServiceBase<DatabaseService, IDatabase>, IDatabaseService
    {
        public DatabaseService()
        {
        }

        public string[] GetDatabaseTables(string strDatabaseGUID)
        {
            try
            {
                IDatabaseTable[] tables = GetObject(strDatabaseGUID).DatabaseTables;

                // A null table array is returned as null without calling CreateReferences, but an
                // empty array still goes through it.
                return tables == null ? null : DatabaseTableService.CreateReferences(strDatabaseGUID, tables);
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strDatabaseGUID);
                return null;
            }
        }
    } //DatabaseService
}
