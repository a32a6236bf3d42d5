/*
 * Wraps one IDatabaseTable per identifier behind a WCF contract. A client can set logon details,
 * connection properties, data source, location and qualified name. It can read back name, DLL
 * name, logon server and connection type. Each method looks the table up again with the inherited
 * GetObject, and the class has no fields, so no table state is held here. Every exception goes to
 * Exceptions.ThrowFaultException with the identifier and the call's arguments. SetLogonInfo and
 * ApplyLogonInfo are separate operations, and this class imposes no order between them.
 */
using System;
using System.Linq;
using System.ServiceModel;

using Sage.MINOVIO.Core;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
    /// <summary>
    /// InstanceContextMode.Single makes one service instance serve all clients, and
    /// ConcurrencyMode.Single lets only one call run at a time. UseSynchronizationContext
    /// dispatches calls on the synchronization context captured when the host opened, such as a UI
    /// thread.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single, UseSynchronizationContext = true)]
    public class DatabaseTableService : ServiceBase<DatabaseTableService, IDatabaseTable>, IDatabaseTableService
    {
        public DatabaseTableService()
        {
        }

        public void SetLogonInfo(string strDatabaseTableGUID, string strServerName, string strDatabaseName, string strUserID, string strUserPassword)
        {
            try
            {
                GetObject(strDatabaseTableGUID).SetLogonInfo(strServerName, strDatabaseName, strUserID, strUserPassword);
            }
            catch (Exception e)
            {
                // The password is replaced by a fixed mask in the fault data, so its real value
                // never appears in the fault. Server, database and user ID are still included.
                Exceptions.ThrowFaultException(e, strDatabaseTableGUID, strServerName, strDatabaseName, strUserID, "********");
            }
        }

        public void SetDataSourceFromRecordsetXML(string strDatabaseTableGUID, string strXML)
        {
            try
            {
                GetObject(strDatabaseTableGUID).SetDataSourceFromRecordsetXML(strXML);
            }
            catch (Exception e)
            {
                // The whole XML string goes into the fault data, so a large recordset makes the
                // fault just as large.
                Exceptions.ThrowFaultException(e, strDatabaseTableGUID, strXML);
            }
        }

        public void AddConnectionProperty(string strDatabaseTableGUID, string strName, string strValue)
        {
            try
            {
                GetObject(strDatabaseTableGUID).AddConnectionProperty(strName, strValue);
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strDatabaseTableGUID, strName, strValue);
            }
        }
        
        public void DeleteConnectionProperty(string strDatabaseTableGUID, string strName)
        {
            try
            {
                GetObject(strDatabaseTableGUID).DeleteConnectionProperty(strName);
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strDatabaseTableGUID, strName);
            }
        }

        public void DeleteAllConnectionProperties(string strDatabaseTableGUID)
        {
            try
            {
                // Clears all connection properties in one call, unlike DeleteConnectionProperty,
                // which removes one by name.
                GetObject(strDatabaseTableGUID).DeleteAllConnectionProperties();
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strDatabaseTableGUID);
            }
        }

        public void ApplyLogonInfo(string strDatabaseTableGUID)
        {
            try
            {
                GetObject(strDatabaseTableGUID).ApplyLogonInfo();
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strDatabaseTableGUID);
            }
        }

        public bool TestConnectivity(string strDatabaseTableGUID)
        {
            try
            {
                return GetObject(strDatabaseTableGUID).TestConnectivity();
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strDatabaseTableGUID);
                // If ThrowFaultException returns instead of throwing, the caller gets false, which
                // looks the same as a failed connectivity test.
                return false;
            }
        }

        public string GetName(string strDatabaseTableGUID)
        {
            try
            {
                // Getters pass only the identifier to the fault because they take no other
                // argument, and null is the fallback for every string getter.
                return GetObject(strDatabaseTableGUID).Name;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strDatabaseTableGUID);
                return null;
            }
        }

        public void SetLocation(string strDatabaseTableGUID, string strLocation)
        {
            try
            {
                // Location is a plain property on the table; the new value goes into the fault
                // data, so a rejected value can be seen.
                GetObject(strDatabaseTableGUID).Location = strLocation;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strDatabaseTableGUID, strLocation);
            }
        }

        public string GetLocation(string strDatabaseTableGUID)
        {
            try
            {
                return GetObject(strDatabaseTableGUID).Location;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strDatabaseTableGUID);
                return null;
            }
        }

        public void SetQualifiedName(string strDatabaseTableGUID, string strQualifiedName)
        {
            try
            {
                GetObject(strDatabaseTableGUID).QualifiedName = strQualifiedName;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strDatabaseTableGUID, strQualifiedName);
            }
        }

        public string GetQualifiedName(string strDatabaseTableGUID)
        {
            try
            {
                return GetObject(strDatabaseTableGUID).QualifiedName;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strDatabaseTableGUID);
                return null;
            }
        }

        public string GetDLLName(string strDatabaseTableGUID)
        {
            try
            {
                return GetObject(strDatabaseTableGUID).DLLName;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strDatabaseTableGUID);
                return null;
            }
        }

        public string GetLogOnServerName(string strDatabaseTableGUID)
        {
            try
            {
                return GetObject(strDatabaseTableGUID).LogOnServerName;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strDatabaseTableGUID);
                return null;
            }
        }

        public ConnectionInfoType GetConnectionType(string strDatabaseTableGUID)
        {
            try
            {
                return GetObject(strDatabaseTableGUID).ConnectionType;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strDatabaseTableGUID);
                // This fallback applies when ThrowFaultException returns: it reports the unknown
                // connection type rather than any real one.
                return ConnectionInfoType.CrConnectionTypeUnknown;
            }
        }
    }
}
