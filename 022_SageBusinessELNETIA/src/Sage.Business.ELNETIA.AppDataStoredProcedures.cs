/*
 * Reads and writes three tables (CTL_TS_INTERFACES, CTL_TS_COMPANY_INFORMATION and
 * CTL_TS_FILE_LOCATIONS) through an IDataBridge, with four static methods per table: read, insert,
 * update and delete. Each read builds a column list, calls ExecuteScan, wraps the returned
 * DataTable in a DataSet and reports its row count. Each write packs its arguments into two
 * Hashtables, one keyed by column name for the values to store and one keyed by parameter name for
 * filter lookups. It then passes them, a filter string and a numeric query type to
 * ExecuteNonQuery. The methods share no state, but update and delete match rows by their current
 * values, so callers must supply the row's existing values as the Original arguments.
 */
using System.Data;
using System.Collections;
using System.Collections.Specialized;
using Sage.Data.ELNETIA;
using System;
using System;
namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// Holds only static methods and no fields, so every call depends only on its arguments and the
    /// connection passed in. The attributes on each method record the table it touches, a call
    /// string listing its parameters, alias and column lists, and the SQL text the method's logic
    /// follows. Change the attributes together with the method body so that they still describe the
    /// same columns and parameters.
    /// </summary>
    public class AppDataStoredProcedures
    {
        /// <summary>
        /// Returns every row of CTL_TS_INTERFACES with its five columns, wrapped as the only table
        /// of a new DataSet. The method takes no filter, so the scan receives an empty where-table,
        /// an empty order-table and an empty filter string. On return, recordsaffected holds the
        /// number of rows in that table, for example 3 when the scan yields three interface
        /// definitions.
        /// </summary>
        [StoredProcedureTableNameAttribute("CTL_TS_INTERFACES")]
        [StoredProcedureColumnsAttribute(new string[] {
        "SRCAPPL",
        "DSTAPPL",
        "CRTENTR",
        "UPDCTRL",
        "CTRLTOT"})]
        [StoredProcedureCallAttribute("call tspath://shared/Sage.Business.ELNETIA.AppDataStoredProcedures.dll;Sage.Business.ELNETIA.AppDataStoredProce" +
            "dures;CTLInterfaceDefs ")]
        [StoredProcedureAliasInformationAttribute(new string[] {
        "SRCAPPL",
        "DSTAPPL",
        "CRTENTR",
        "UPDCTRL",
        "CTRLTOT"}, new string[] {
        "SRCAPPL",
        "DSTAPPL",
        "CRTENTR",
        "UPDCTRL",
        "CTRLTOT"}, new string[] {
        "CTL_TS_INTERFACES"}, new string[] {
        "CTL_TS_INTERFACES"})]
        [StoredProcedureOriginalQueryAttribute("CREATE PROCEDURE CTLInterfaceDefs() AS SELECT  SRCAPPL, DSTAPPL, CRTENTR, UPDCTRL, CTRLTOT FROM    CTL_TS_INTERFACES")]
        public static DataSet CTLInterfaceDefs(IDataBridge dbconnection, out int recordsaffected)
        {
            // The connection check comes before any allocation, so a null bridge fails at once
            // with StoredProcedureException and the out argument is never assigned.
            if(dbconnection == null)
            {
                throw new StoredProcedureException("Bad Connection");
            }
            DataSet __resultSetCollection = new DataSet();
            // The column names here must match those in the StoredProcedureColumnsAttribute and
            // the SELECT text above, and they are added in the same order, so the scan asks for
            // exactly the columns the attributes advertise.
            System.Collections.Specialized.StringCollection sColl = new System.Collections.Specialized.StringCollection();
            sColl.Add("SRCAPPL");
            sColl.Add("DSTAPPL");
            sColl.Add("CRTENTR");
            sColl.Add("UPDCTRL");
            sColl.Add("CTRLTOT");
            // These three tables stay empty: with no WHERE or ORDER BY in the query text, the scan
            // gets no filter values, no ordering and no set values.
            System.Collections.Hashtable whereProps = new System.Collections.Hashtable();
            System.Collections.Hashtable orderProperties = new System.Collections.Hashtable();
            System.Collections.Hashtable hassetProperties = new System.Collections.Hashtable();
            recordsaffected = 0;
            System.Data.DataTable _resultTable = null;
            // LockAction 0 and the two empty strings are passed unchanged. Whatever rows and
            // columns the bridge returns become the method's result without further filtering
            // here.
            _resultTable = dbconnection.ExecuteScan("CTL_TS_INTERFACES", "", whereProps, orderProperties, sColl, hassetProperties, (Sage.Data.ELNETIA.LockAction)(0), "");
            // The scanned table becomes Tables[0] of the DataSet, which is the index the next
            // lines and callers read from.
            __resultSetCollection.Tables.Add(_resultTable);
            if(_resultTable != null)
            {
                // An empty Sort string gives the default view no sort order, so the view shows
                // rows in the order the scan returned them.
                __resultSetCollection.Tables[0].DefaultView.Sort = "";
                // The row count of the scanned table is the only value written to recordsaffected
                // in this method.
                recordsaffected = __resultSetCollection.Tables[0].Rows.Count;
            }
            return __resultSetCollection;
        }
        
        /// <summary>
        /// Adds one row to CTL_TS_INTERFACES from the five column values passed in. Callers must
        /// pass UPDCTRL as a 16-bit signed value, within -32768 to 32767. A string argument may be
        /// null, because Hashtable accepts null values. The method returns the result table only if
        /// the bridge gave it columns; otherwise it returns null, so callers must check for null
        /// before use.
        /// </summary>
        [StoredProcedureOriginalQueryAttribute("CREATE PROCEDURE CTLInterfaceDefs_INSERT (@SRCAPPL System.String,@DSTAPPL System.String,@CRTENTR System.Boolean,@UPDCTRL System.Int16,@CTRLTOT System.Boolean) AS insert into CTL_TS_INTERFACES ( SRCAPPL, DSTAPPL, CRTENTR, UPDCTRL, CTRLTOT)  VALUES( @SRCAPPL, @DSTAPPL, @CRTENTR, @UPDCTRL, @CTRLTOT)")]
        [StoredProcedureTableName("CTL_TS_INTERFACES")]
        [StoredProcedureCall("call tspath://shared/Sage.Business.ELNETIA.AppDataStoredProcedures.dll;Sage.Business.ELNETIA.AppDataStoredProce" +
            "dures;CTLInterfaceDefs_INSERT [!String:SRCAPPL:Default:@SRCAPPL], [!String:DSTAPP" +
            "L:Default:@DSTAPPL], [!Boolean:CRTENTR:Default:@CRTENTR], [!Int16:UPDCTRL:Default" +
            ":@UPDCTRL], [!Boolean:CTRLTOT:Default:@CTRLTOT]")]
        [StoredProcedureAliasInformation(new string[0], new string[0], new string[] {
        "CTL_TS_INTERFACES"}, new string[] {
        "CTL_TS_INTERFACES"})]
        public static DataTable CTLInterfaceDefs_INSERT(System.String __paramSRCAPPL, System.String __paramDSTAPPL, System.Boolean __paramCRTENTR, System.Int16 __paramUPDCTRL, System.Boolean __paramCTRLTOT, IDataBridge dbconnection, out int recordsaffected)
        {
            if(dbconnection == null)
            {
                throw new StoredProcedureException("Bad Connection");
            }
            recordsaffected = 0;
            // The keys are column names, and the bridge reads the values to write from them. Every
            // key is a distinct literal, so Hashtable.Add never meets a duplicate here.
            System.Collections.Hashtable setProperties = new System.Collections.Hashtable();
            setProperties.Add("SRCAPPL", __paramSRCAPPL);
            setProperties.Add("DSTAPPL", __paramDSTAPPL);
            setProperties.Add("CRTENTR", __paramCRTENTR);
            setProperties.Add("UPDCTRL", __paramUPDCTRL);
            setProperties.Add("CTRLTOT", __paramCTRLTOT);
            // The same five values are also keyed by their parameter names. An insert's filter
            // string is empty, so none of these keys appears in a filter, but the table is still
            // passed to the bridge.
            System.Collections.Hashtable whereProperties = new System.Collections.Hashtable();
            whereProperties.Add("__paramSRCAPPL", __paramSRCAPPL);
            whereProperties.Add("__paramDSTAPPL", __paramDSTAPPL);
            whereProperties.Add("__paramCRTENTR", __paramCRTENTR);
            whereProperties.Add("__paramUPDCTRL", __paramUPDCTRL);
            whereProperties.Add("__paramCTRLTOT", __paramCTRLTOT);
            // A fresh, empty table is handed to the bridge so it can fill in any output. Its
            // column count afterwards decides whether the method returns it.
            System.Data.DataTable _resultTable = new System.Data.DataTable();
            // Query type 0 with an empty filter string marks this call apart from the update and
            // delete calls below, which pass 1 and 2 with a filter. The out argument replaces the
            // 0 set above with the bridge's count.
            dbconnection.ExecuteNonQuery("CTL_TS_INTERFACES", "", whereProperties, setProperties, (Sage.Data.ELNETIA.QueryType)(0), _resultTable, out recordsaffected);
            {
                DataTable _temp = _resultTable;
                // A table the bridge left with no columns counts as no result, and the method
                // returns null instead of an empty table.
                if(_resultTable.Columns.Count > 0)
                {
                    return _temp;
                }
                return null;
            }
        }
        
        /// <summary>
        /// Rewrites rows of CTL_TS_INTERFACES whose five columns equal the Original arguments,
        /// setting them to the new arguments. A caller that changes one field must still pass all
        /// ten values. For example, to change CTRLTOT from false to true, both CRTENTR arguments
        /// take the row's current value and only the CTRLTOT pair differs. The row is matched only
        /// if no column has changed since the caller read it.
        /// </summary>
        [StoredProcedureCallAttribute("call tspath://shared/Sage.Business.ELNETIA.AppDataStoredProcedures.dll;Sage.Business.ELNETIA.AppDataStoredProce" +
            "dures;CTLInterfaceDefs_UPDATE [!String:SRCAPPL:Default:@SRCAPPL], [!String:SRCAPPL" +
            ":Original:@Original_SRCAPPL], [!String:DSTAPPL:Default:@DSTAPPL], [!String:DSTAPP" +
            "L:Original:@Original_DSTAPPL], [!Boolean:CRTENTR:Default:@CRTENTR], [!Boolean:CRTE" +
            "NTR:Original:@Original_CRTENTR], [!Int16:UPDCTRL:Default:@UPDCTRL], [!Int16:UPDCTRL" +
            ":Original:@Original_UPDCTRL], [!Boolean:CTRLTOT:Default:@CTRLTOT], [!Boolean:CTRLT" +
            "OT:Original:@Original_CTRLTOT]")]
        [StoredProcedureOriginalQueryAttribute("CREATE PROCEDURE CTLInterfaceDefs_UPDATE (@SRCAPPL System.String,@Original_SRCAPPL System.String,@DSTAPPL System.String,@Original_DSTAPPL System.String,@CRTENTR System.Boolean,@Original_CRTENTR System.Boolean,@UPDCTRL System.Int16,@Original_UPDCTRL System.Int16,@CTRLTOT System.Boolean,@Original_CTRLTOT System.Boolean) AS update CTL_TS_INTERFACES SET  SRCAPPL=@SRCAPPL, DSTAPPL=@DSTAPPL, CRTENTR=@CRTENTR, UPDCTRL=@UPDCTRL, CTRLTOT=@CTRLTOT  WHERE  SRCAPPL=@Original_SRCAPPL and DSTAPPL=@Original_DSTAPPL and CRTENTR=@Original_CRTENTR and UPDCTRL=@Original_UPDCTRL and CTRLTOT=@Original_CTRLTOT")]
        [StoredProcedureTableNameAttribute("CTL_TS_INTERFACES")]
        [StoredProcedureAliasInformationAttribute(new string[0], new string[0], new string[] {
        "CTL_TS_INTERFACES"}, new string[] {
        "CTL_TS_INTERFACES"})]
        public static DataTable CTLInterfaceDefs_UPDATE(System.String __paramSRCAPPL, System.String __paramOriginal_SRCAPPL, System.String __paramDSTAPPL, System.String __paramOriginal_DSTAPPL, System.Boolean __paramCRTENTR, System.Boolean __paramOriginal_CRTENTR, System.Int16 __paramUPDCTRL, System.Int16 __paramOriginal_UPDCTRL, System.Boolean __paramCTRLTOT, System.Boolean __paramOriginal_CTRLTOT, IDataBridge dbconnection, out int recordsaffected)
        {
            if(dbconnection == null)
            {
                throw new StoredProcedureException("Bad Connection");
            }
            recordsaffected = 0;
            // The set table holds only the new values, keyed by column name, and these are the
            // values written to the matched rows.
            System.Collections.Hashtable setProperties = new System.Collections.Hashtable();
            setProperties.Add("SRCAPPL", __paramSRCAPPL);
            setProperties.Add("DSTAPPL", __paramDSTAPPL);
            setProperties.Add("CRTENTR", __paramCRTENTR);
            setProperties.Add("UPDCTRL", __paramUPDCTRL);
            setProperties.Add("CTRLTOT", __paramCTRLTOT);
            // Both new and original values are keyed here, but the filter string below names only
            // the __paramOriginal_ keys, which is why each Original parameter name must match its
            // filter reference exactly.
            System.Collections.Hashtable whereProperties = new System.Collections.Hashtable();
            whereProperties.Add("__paramSRCAPPL", __paramSRCAPPL);
            whereProperties.Add("__paramOriginal_SRCAPPL", __paramOriginal_SRCAPPL);
            whereProperties.Add("__paramDSTAPPL", __paramDSTAPPL);
            whereProperties.Add("__paramOriginal_DSTAPPL", __paramOriginal_DSTAPPL);
            whereProperties.Add("__paramCRTENTR", __paramCRTENTR);
            whereProperties.Add("__paramOriginal_CRTENTR", __paramOriginal_CRTENTR);
            whereProperties.Add("__paramUPDCTRL", __paramUPDCTRL);
            whereProperties.Add("__paramOriginal_UPDCTRL", __paramOriginal_UPDCTRL);
            whereProperties.Add("__paramCTRLTOT", __paramCTRLTOT);
            whereProperties.Add("__paramOriginal_CTRLTOT", __paramOriginal_CTRLTOT);
            System.Data.DataTable _resultTable = new System.Data.DataTable();
            // The filter compares each column with its __paramOriginal_ entry, joined by AND, as
            // in the WHERE clause of the update query text. If any one original value differs from
            // what is stored, for example UPDCTRL given as 2 while the row holds 5, the filter
            // text does not describe that row.
            dbconnection.ExecuteNonQuery("CTL_TS_INTERFACES", " SRCAPPL = __paramOriginal_SRCAPPL" +
                    "   AND   DSTAPPL = __paramOriginal_DSTAPPL   AND   CRTENTR = __paramOriginal_CRT" +
                    "ENTR   AND   UPDCTRL = __paramOriginal_UPDCTRL   AND   CTRLTOT = __paramOrigina" +
                    "l_CTRLTOT ", whereProperties, setProperties, (Sage.Data.ELNETIA.QueryType)(1), _resultTable, out recordsaffected);
            {
                DataTable _temp = _resultTable;
                // As with the insert, a result table without columns is turned into a null return,
                // so callers should rely on recordsaffected for the outcome.
                if(_resultTable.Columns.Count > 0)
                {
                    return _temp;
                }
                return null;
            }
        }
        
        /// <summary>
        /// Removes rows of CTL_TS_INTERFACES whose five columns equal the given Original values.
        /// The method returns nothing; its only output is recordsaffected from the bridge. Every
        /// column takes part in the match, so a caller holding a stale copy of any one field does
        /// not match the stored row through this filter.
        /// </summary>
        [StoredProcedureCallAttribute("call tspath://shared/Sage.Business.ELNETIA.AppDataStoredProcedures.dll;Sage.Business.ELNETIA.AppDataStoredProce" +
            "dures;CTLInterfaceDefs_DELETE [!String:SRCAPPL:Original:@Original_SRCAPPL], [!Stri" +
            "ng:DSTAPPL:Original:@Original_DSTAPPL], [!Boolean:CRTENTR:Original:@Original_CRTE" +
            "NTR], [!Int16:UPDCTRL:Original:@Original_UPDCTRL], [!Boolean:CTRLTOT:Original:@Ori" +
            "ginal_CTRLTOT]")]
        [StoredProcedureOriginalQueryAttribute("CREATE PROCEDURE CTLInterfaceDefs_DELETE (@Original_SRCAPPL System.String,@Original_DSTAPPL System.String,@Original_CRTENTR System.Boolean,@Original_UPDCTRL System.Int16,@Original_CTRLTOT System.Boolean) AS delete from CTL_TS_INTERFACES   WHERE  SRCAPPL=@Original_SRCAPPL and DSTAPPL=@Original_DSTAPPL and CRTENTR=@Original_CRTENTR and UPDCTRL=@Original_UPDCTRL and CTRLTOT=@Original_CTRLTOT")]
        [StoredProcedureAliasInformation(new string[0], new string[0], new string[] {
        "CTL_TS_INTERFACES"}, new string[] {
        "CTL_TS_INTERFACES"})]
        [StoredProcedureTableName("CTL_TS_INTERFACES")]
        public static void CTLInterfaceDefs_DELETE(System.String __paramOriginal_SRCAPPL, System.String __paramOriginal_DSTAPPL, System.Boolean __paramOriginal_CRTENTR, System.Int16 __paramOriginal_UPDCTRL, System.Boolean __paramOriginal_CTRLTOT, IDataBridge dbconnection, out int recordsaffected)
        {
            if(dbconnection == null)
            {
                throw new StoredProcedureException("Bad Connection");
            }
            // Only original values are needed, because a delete writes nothing. The keys must
            // match the __paramOriginal_ names used in the filter string below.
            System.Collections.Hashtable whereProperties = new System.Collections.Hashtable();
            whereProperties.Add("__paramOriginal_SRCAPPL", __paramOriginal_SRCAPPL);
            whereProperties.Add("__paramOriginal_DSTAPPL", __paramOriginal_DSTAPPL);
            whereProperties.Add("__paramOriginal_CRTENTR", __paramOriginal_CRTENTR);
            whereProperties.Add("__paramOriginal_UPDCTRL", __paramOriginal_UPDCTRL);
            whereProperties.Add("__paramOriginal_CTRLTOT", __paramOriginal_CTRLTOT);
            recordsaffected = 0;
            // The overload used here takes no result table, and the set table is null because
            // there are no values to write. Query type 2 and the filter that ANDs all five columns
            // select the rows to remove.
            dbconnection.ExecuteNonQuery("CTL_TS_INTERFACES", " SRCAPPL = __paramOriginal_SRCAPPL" +
                    "   AND   DSTAPPL = __paramOriginal_DSTAPPL   AND   CRTENTR = __paramOriginal_CRT" +
                    "ENTR   AND   UPDCTRL = __paramOriginal_UPDCTRL   AND   CTRLTOT = __paramOrigina" +
                    "l_CTRLTOT ", whereProperties, null, (Sage.Data.ELNETIA.QueryType)(2), out recordsaffected);
        }
        
        /// <summary>
        /// Returns all rows of CTL_TS_COMPANY_INFORMATION with its sixteen columns, following the
        /// same path as the interface read: column list, empty filter tables, ExecuteScan, a
        /// one-table DataSet and a row count in recordsaffected.
        /// </summary>
        [StoredProcedureTableNameAttribute("CTL_TS_COMPANY_INFORMATION")]
        [StoredProcedureColumnsAttribute(new string[] {
        "CMPNAME",
        "ADDR1",
        "ADDR2",
        "CMPCITY",
        "CMPSTAT",
        "CMPZIP",
        "CMPPHN",
        "ACTMTHD",
        "BTCHTOT",
        "SECID",
        "DFTYPE",
        "CMPFAX",
        "CMPEML",
        "CMPWA",
        "DATAFID",
        "DFDESC"})]
        [StoredProcedureCallAttribute("call tspath://shared/Sage.Business.ELNETIA.AppDataStoredProcedures.dll;Sage.Business.ELNETIA.AppDataStoredProce" +
            "dures;CTLCompanyInfo ")]
        [StoredProcedureAliasInformationAttribute(new string[] {
        "CMPNAME",
        "ADDR1",
        "ADDR2",
        "CMPCITY",
        "CMPSTAT",
        "CMPZIP",
        "CMPPHN",
        "ACTMTHD",
        "BTCHTOT",
        "SECID",
        "DFTYPE",
        "CMPFAX",
        "CMPEML",
        "CMPWA",
        "DATAFID",
        "DFDESC"}, new string[] {
        "CMPNAME",
        "ADDR1",
        "ADDR2",
        "CMPCITY",
        "CMPSTAT",
        "CMPZIP",
        "CMPPHN",
        "ACTMTHD",
        "BTCHTOT",
        "SECID",
        "DFTYPE",
        "CMPFAX",
        "CMPEML",
        "CMPWA",
        "DATAFID",
        "DFDESC"}, new string[] {
        "CTL_TS_COMPANY_INFORMATION"}, new string[] {
        "CTL_TS_COMPANY_INFORMATION"})]
        [StoredProcedureOriginalQueryAttribute("CREATE PROCEDURE CTLCompanyInfo () AS SELECT CMPNAME, ADDR1, ADDR2, CMPCITY, CMPSTAT, CMPZIP, CMPPHN, ACTMTHD, BTCHTOT, SECID, DFTYPE, CMPFAX, CMPEML, CMPWA, DATAFID, DFDESC FROM CTL_TS_COMPANY_INFORMATION")]
        public static DataSet CTLCompanyInfo(IDataBridge dbconnection, out int recordsaffected)
        {
            if(dbconnection == null)
            {
                throw new StoredProcedureException("Bad Connection");
            }
            DataSet __resultSetCollection = new DataSet();
            // The sixteen names are added in the order of the column attribute and the SELECT
            // text, so the returned table holds the same set of fields those attributes list.
            System.Collections.Specialized.StringCollection sColl = new System.Collections.Specialized.StringCollection();
            sColl.Add("CMPNAME");
            sColl.Add("ADDR1");
            sColl.Add("ADDR2");
            sColl.Add("CMPCITY");
            sColl.Add("CMPSTAT");
            sColl.Add("CMPZIP");
            sColl.Add("CMPPHN");
            sColl.Add("ACTMTHD");
            sColl.Add("BTCHTOT");
            sColl.Add("SECID");
            sColl.Add("DFTYPE");
            sColl.Add("CMPFAX");
            sColl.Add("CMPEML");
            sColl.Add("CMPWA");
            sColl.Add("DATAFID");
            sColl.Add("DFDESC");
            System.Collections.Hashtable whereProps = new System.Collections.Hashtable();
            System.Collections.Hashtable orderProperties = new System.Collections.Hashtable();
            System.Collections.Hashtable hassetProperties = new System.Collections.Hashtable();
            recordsaffected = 0;
            System.Data.DataTable _resultTable = null;
            // LockAction 0 and the empty filter are the same arguments the other two reads pass,
            // so this read also takes every row of its table.
            _resultTable = dbconnection.ExecuteScan("CTL_TS_COMPANY_INFORMATION", "", whereProps, orderProperties, sColl, hassetProperties, (Sage.Data.ELNETIA.LockAction)(0), "");
            __resultSetCollection.Tables.Add(_resultTable);
            if(_resultTable != null)
            {
                __resultSetCollection.Tables[0].DefaultView.Sort = "";
                // recordsaffected here counts returned rows, for example 1 if the table holds a
                // single company record.
                recordsaffected = __resultSetCollection.Tables[0].Rows.Count;
            }
            return __resultSetCollection;
        }
        
        /// <summary>
        /// Overwrites rows of CTL_TS_COMPANY_INFORMATION that match all sixteen Original values
        /// with the sixteen new values, taking 32 value arguments in new/original pairs. ACTMTHD
        /// and DFTYPE are Int16 and BTCHTOT is Boolean; the rest are strings and may be null.
        /// Because every column is compared, even an unchanged field must be passed twice with the
        /// row's current value.
        /// </summary>
        [StoredProcedureOriginalQueryAttribute("CREATE PROCEDURE CTLCompanyInfo_UPDATE( @CMPNAME System.String, @Original_CMPNAME System.String, @ADDR1 System.String, @Original_ADDR1 System.String, @ADDR2 System.String, @Original_ADDR2 System.String, @CMPCITY System.String, @Original_CMPCITY System.String, @CMPSTAT System.String, @Original_CMPSTAT System.String, @CMPZIP System.String, @Original_CMPZIP System.String, @CMPPHN System.String, @Original_CMPPHN System.String, @ACTMTHD System.Int16, @Original_ACTMTHD System.Int16, @BTCHTOT System.Boolean, @Original_BTCHTOT System.Boolean, @SECID System.String, @Original_SECID System.String, @DFTYPE System.Int16, @Original_DFTYPE System.Int16, @CMPFAX System.String, @Original_CMPFAX System.String, @CMPEML System.String, @Original_CMPEML System.String, @CMPWA System.String, @Original_CMPWA System.String, @DATAFID System.String, @Original_DATAFID System.String, @DFDESC System.String, @Original_DFDESC System.String) AS UPDATE CTL_TS_COMPANY_INFORMATION SET  CMPNAME=@CMPNAME, ADDR1=@ADDR1, ADDR2=@ADDR2, CMPCITY=@CMPCITY, CMPSTAT=@CMPSTAT, CMPZIP=@CMPZIP, CMPPHN=@CMPPHN, ACTMTHD=@ACTMTHD, BTCHTOT=@BTCHTOT, SECID=@SECID, DFTYPE=@DFTYPE, CMPFAX=@CMPFAX, CMPEML=@CMPEML, CMPWA=@CMPWA, DATAFID=@DATAFID, DFDESC=@DFDESC WHERE CMPNAME=@Original_CMPNAME and ADDR1=@Original_ADDR1 and ADDR2=@Original_ADDR2 and CMPCITY=@Original_CMPCITY and CMPSTAT=@Original_CMPSTAT and CMPZIP=@Original_CMPZIP and CMPPHN=@Original_CMPPHN and ACTMTHD=@Original_ACTMTHD and BTCHTOT=@Original_BTCHTOT and SECID=@Original_SECID and DFTYPE=@Original_DFTYPE and CMPFAX=@Original_CMPFAX and CMPEML=@Original_CMPEML and CMPWA=@Original_CMPWA and DATAFID=@Original_DATAFID and DFDESC=@Original_DFDESC")]
        [StoredProcedureCallAttribute("call tspath://shared/Sage.Business.ELNETIA.AppDataStoredProcedures.dll;Sage.Business.ELNETIA.AppDataStoredProce" +
            "dures;CTLCompanyInfo_UPDATE [!String:CMPNAME:Default:@CMPNAME], [!String:CMPNAME:O" +
            "riginal:@Original_CMPNAME], [!String:ADDR1:Default:@ADDR1], [!String:ADDR1:Origina" +
            "l:@Original_ADDR1], [!String:ADDR2:Default:@ADDR2], [!String:ADDR2:Original:@Origi" +
            "nal_ADDR2], [!String:CMPCITY:Default:@CMPCITY], [!String:CMPCITY:Original:@Origina" +
            "l_CMPCITY], [!String:CMPSTAT:Default:@CMPSTAT], [!String:CMPSTAT:Original:@Origina" +
            "l_CMPSTAT], [!String:CMPZIP:Default:@CMPZIP], [!String:CMPZIP:Original:@Original_C" +
            "MPZIP], [!String:CMPPHN:Default:@CMPPHN], [!String:CMPPHN:Original:@Original_CMPPH" +
            "N], [!Int16:ACTMTHD:Default:@ACTMTHD], [!Int16:ACTMTHD:Original:@Original_ACTMTHD]" +
            ", [!Boolean:BTCHTOT:Default:@BTCHTOT], [!Boolean:BTCHTOT:Original:@Original_BTCHTO" +
            "T], [!String:SECID:Default:@SECID], [!String:SECID:Original:@Original_SECID], [!In" +
            "t16:DFTYPE:Default:@DFTYPE], [!Int16:DFTYPE:Original:@Original_DFTYPE], [!String:C" +
            "MPFAX:Default:@CMPFAX], [!String:CMPFAX:Original:@Original_CMPFAX], [!String:CMPEM" +
            "L:Default:@CMPEML], [!String:CMPEML:Original:@Original_CMPEML], [!String:CMPWA:Def" +
            "ault:@CMPWA], [!String:CMPWA:Original:@Original_CMPWA], [!String:DATAFID:Default:@" +
            "DATAFID], [!String:DATAFID:Original:@Original_DATAFID], [!String:DFDESC:Default:@DF" +
            "DESC], [!String:DFDESC:Original:@Original_DFDESC]")]
        [StoredProcedureAliasInformation(new string[0], new string[0], new string[] {
        "CTL_TS_COMPANY_INFORMATION"}, new string[] {
        "CTL_TS_COMPANY_INFORMATION"})]
        [StoredProcedureTableName("CTL_TS_COMPANY_INFORMATION")]
        public static DataTable CTLCompanyInfo_UPDATE(System.String __paramCMPNAME, System.String __paramOriginal_CMPNAME, System.String __paramADDR1, System.String __paramOriginal_ADDR1, System.String __paramADDR2, System.String __paramOriginal_ADDR2, System.String __paramCMPCITY, System.String __paramOriginal_CMPCITY, System.String __paramCMPSTAT, System.String __paramOriginal_CMPSTAT, System.String __paramCMPZIP, System.String __paramOriginal_CMPZIP, System.String __paramCMPPHN, System.String __paramOriginal_CMPPHN, System.Int16 __paramACTMTHD, System.Int16 __paramOriginal_ACTMTHD, System.Boolean __paramBTCHTOT, System.Boolean __paramOriginal_BTCHTOT, System.String __paramSECID, System.String __paramOriginal_SECID, System.Int16 __paramDFTYPE, System.Int16 __paramOriginal_DFTYPE, System.String __paramCMPFAX, System.String __paramOriginal_CMPFAX, System.String __paramCMPEML, System.String __paramOriginal_CMPEML, System.String __paramCMPWA, System.String __paramOriginal_CMPWA, System.String __paramDATAFID, System.String __paramOriginal_DATAFID, System.String __paramDFDESC, System.String __paramOriginal_DFDESC, IDataBridge dbconnection, out int recordsaffected)
        {
            if(dbconnection == null)
            {
                throw new StoredProcedureException("Bad Connection");
            }
            recordsaffected = 0;
            // The set table keys the new values by column name, one entry per column, sixteen in
            // all.
            System.Collections.Hashtable setProperties = new System.Collections.Hashtable();
            setProperties.Add("CMPNAME", __paramCMPNAME);
            setProperties.Add("ADDR1", __paramADDR1);
            setProperties.Add("ADDR2", __paramADDR2);
            setProperties.Add("CMPCITY", __paramCMPCITY);
            setProperties.Add("CMPSTAT", __paramCMPSTAT);
            setProperties.Add("CMPZIP", __paramCMPZIP);
            setProperties.Add("CMPPHN", __paramCMPPHN);
            setProperties.Add("ACTMTHD", __paramACTMTHD);
            setProperties.Add("BTCHTOT", __paramBTCHTOT);
            setProperties.Add("SECID", __paramSECID);
            setProperties.Add("DFTYPE", __paramDFTYPE);
            setProperties.Add("CMPFAX", __paramCMPFAX);
            setProperties.Add("CMPEML", __paramCMPEML);
            setProperties.Add("CMPWA", __paramCMPWA);
            setProperties.Add("DATAFID", __paramDATAFID);
            setProperties.Add("DFDESC", __paramDFDESC);
            // Thirty-two entries, a new and an original value for each column, are keyed by
            // parameter name. The filter below refers only to the sixteen __paramOriginal_ keys.
            System.Collections.Hashtable whereProperties = new System.Collections.Hashtable();
            whereProperties.Add("__paramCMPNAME", __paramCMPNAME);
            whereProperties.Add("__paramOriginal_CMPNAME", __paramOriginal_CMPNAME);
            whereProperties.Add("__paramADDR1", __paramADDR1);
            whereProperties.Add("__paramOriginal_ADDR1", __paramOriginal_ADDR1);
            whereProperties.Add("__paramADDR2", __paramADDR2);
            whereProperties.Add("__paramOriginal_ADDR2", __paramOriginal_ADDR2);
            whereProperties.Add("__paramCMPCITY", __paramCMPCITY);
            whereProperties.Add("__paramOriginal_CMPCITY", __paramOriginal_CMPCITY);
            whereProperties.Add("__paramCMPSTAT", __paramCMPSTAT);
            whereProperties.Add("__paramOriginal_CMPSTAT", __paramOriginal_CMPSTAT);
            whereProperties.Add("__paramCMPZIP", __paramCMPZIP);
            whereProperties.Add("__paramOriginal_CMPZIP", __paramOriginal_CMPZIP);
            whereProperties.Add("__paramCMPPHN", __paramCMPPHN);
            whereProperties.Add("__paramOriginal_CMPPHN", __paramOriginal_CMPPHN);
            whereProperties.Add("__paramACTMTHD", __paramACTMTHD);
            whereProperties.Add("__paramOriginal_ACTMTHD", __paramOriginal_ACTMTHD);
            whereProperties.Add("__paramBTCHTOT", __paramBTCHTOT);
            whereProperties.Add("__paramOriginal_BTCHTOT", __paramOriginal_BTCHTOT);
            whereProperties.Add("__paramSECID", __paramSECID);
            whereProperties.Add("__paramOriginal_SECID", __paramOriginal_SECID);
            whereProperties.Add("__paramDFTYPE", __paramDFTYPE);
            whereProperties.Add("__paramOriginal_DFTYPE", __paramOriginal_DFTYPE);
            whereProperties.Add("__paramCMPFAX", __paramCMPFAX);
            whereProperties.Add("__paramOriginal_CMPFAX", __paramOriginal_CMPFAX);
            whereProperties.Add("__paramCMPEML", __paramCMPEML);
            whereProperties.Add("__paramOriginal_CMPEML", __paramOriginal_CMPEML);
            whereProperties.Add("__paramCMPWA", __paramCMPWA);
            whereProperties.Add("__paramOriginal_CMPWA", __paramOriginal_CMPWA);
            whereProperties.Add("__paramDATAFID", __paramDATAFID);
            whereProperties.Add("__paramOriginal_DATAFID", __paramOriginal_DATAFID);
            whereProperties.Add("__paramDFDESC", __paramDFDESC);
            whereProperties.Add("__paramOriginal_DFDESC", __paramOriginal_DFDESC);
            System.Data.DataTable _resultTable = new System.Data.DataTable();
            // The filter ANDs sixteen comparisons, one per column, in the same order as the WHERE
            // clause in the query text. A change to the column set must be made in the set table,
            // the where table, this string and the attributes together, or the match and the write
            // will cover different columns.
            dbconnection.ExecuteNonQuery("CTL_TS_COMPANY_INFORMATION", " CMPNAME = __paramOrig" +
                    "inal_CMPNAME   AND   ADDR1 = __paramOriginal_ADDR1   AND   ADDR2 = __paramOrigi" +
                    "nal_ADDR2   AND   CMPCITY = __paramOriginal_CMPCITY   AND   CMPSTAT = __paramOr" +
                    "iginal_CMPSTAT   AND   CMPZIP = __paramOriginal_CMPZIP   AND   CMPPHN = __paramO" +
                    "riginal_CMPPHN   AND   ACTMTHD = __paramOriginal_ACTMTHD   AND   BTCHTOT = __pa" +
                    "ramOriginal_BTCHTOT   AND   SECID = __paramOriginal_SECID   AND   DFTYPE = __par" +
                    "amOriginal_DFTYPE   AND   CMPFAX = __paramOriginal_CMPFAX   AND   CMPEML = __para" +
                    "mOriginal_CMPEML   AND   CMPWA = __paramOriginal_CMPWA   AND   DATAFID = __paramO" +
                    "riginal_DATAFID   AND   DFDESC = __paramOriginal_DFDESC ", whereProperties, setProperties, (Sage.Data.ELNETIA.QueryType)(1), _resultTable, out recordsaffected);
            {
                DataTable _temp = _resultTable;
                // The returned table is non-null only when the bridge gave it columns; an update
                // that leaves it empty yields null.
                if(_resultTable.Columns.Count > 0)
                {
                    return _temp;
                }
                return null;
            }
        }
        
        /// <summary>
        /// Adds one row to CTL_TS_COMPANY_INFORMATION from sixteen values, passed in the column
        /// order of the INSERT text. Query type 0 and an empty filter are used, as in the other
        /// inserts, and the result table is returned only if it has columns.
        /// </summary>
        [StoredProcedureOriginalQueryAttribute("CREATE PROCEDURE CTLCompanyInfo_INSERT ( @CMPNAME System.String, @ADDR1 System.String, @ADDR2 System.String, @CMPCITY System.String, @CMPSTAT System.String, @CMPZIP System.String, @CMPPHN System.String, @ACTMTHD System.Int16, @BTCHTOT System.Boolean, @SECID System.String, @DFTYPE System.Int16, @CMPFAX System.String, @CMPEML System.String, @CMPWA System.String, @DATAFID System.String, @DFDESC System.String) AS INSERT INTO CTL_TS_COMPANY_INFORMATION (CMPNAME, ADDR1, ADDR2, CMPCITY, CMPSTAT, CMPZIP, CMPPHN, ACTMTHD, BTCHTOT, SECID, DFTYPE, CMPFAX, CMPEML, CMPWA, DATAFID, DFDESC) VALUES(@CMPNAME, @ADDR1, @ADDR2, @CMPCITY, @CMPSTAT, @CMPZIP, @CMPPHN, @ACTMTHD, @BTCHTOT, @SECID, @DFTYPE, @CMPFAX, @CMPEML, @CMPWA, @DATAFID, @DFDESC)")]
        [StoredProcedureAliasInformation(new string[0], new string[0], new string[] {
        "CTL_TS_COMPANY_INFORMATION"}, new string[] {
        "CTL_TS_COMPANY_INFORMATION"})]
        [StoredProcedureTableName("CTL_TS_COMPANY_INFORMATION")]
        [StoredProcedureCall("call tspath://shared/Sage.Business.ELNETIA.AppDataStoredProcedures.dll;Sage.Business.ELNETIA.AppDataStoredProce" +
            "dures;CTLCompanyInfo_INSERT [!String:CMPNAME:Default:@CMPNAME], [!String:ADDR1:Def" +
            "ault:@ADDR1], [!String:ADDR2:Default:@ADDR2], [!String:CMPCITY:Default:@CMPCITY], " +
            "[!String:CMPSTAT:Default:@CMPSTAT], [!String:CMPZIP:Default:@CMPZIP], [!String:CMP" +
            "PHN:Default:@CMPPHN], [!Int16:ACTMTHD:Default:@ACTMTHD], [!Boolean:BTCHTOT:Default" +
            ":@BTCHTOT], [!String:SECID:Default:@SECID], [!Int16:DFTYPE:Default:@DFTYPE], [!Str" +
            "ing:CMPFAX:Default:@CMPFAX], [!String:CMPEML:Default:@CMPEML], [!String:CMPWA:Defa" +
            "ult:@CMPWA], [!String:DATAFID:Default:@DATAFID], [!String:DFDESC:Default:@DFDESC]")]
        public static DataTable CTLCompanyInfo_INSERT(System.String __paramCMPNAME, System.String __paramADDR1, System.String __paramADDR2, System.String __paramCMPCITY, System.String __paramCMPSTAT, System.String __paramCMPZIP, System.String __paramCMPPHN, System.Int16 __paramACTMTHD, System.Boolean __paramBTCHTOT, System.String __paramSECID, System.Int16 __paramDFTYPE, System.String __paramCMPFAX, System.String __paramCMPEML, System.String __paramCMPWA, System.String __paramDATAFID, System.String __paramDFDESC, IDataBridge dbconnection, out int recordsaffected)
        {
            if(dbconnection == null)
            {
                throw new StoredProcedureException("Bad Connection");
            }
            recordsaffected = 0;
            // These sixteen column-keyed values are what the bridge writes into the new row.
            System.Collections.Hashtable setProperties = new System.Collections.Hashtable();
            setProperties.Add("CMPNAME", __paramCMPNAME);
            setProperties.Add("ADDR1", __paramADDR1);
            setProperties.Add("ADDR2", __paramADDR2);
            setProperties.Add("CMPCITY", __paramCMPCITY);
            setProperties.Add("CMPSTAT", __paramCMPSTAT);
            setProperties.Add("CMPZIP", __paramCMPZIP);
            setProperties.Add("CMPPHN", __paramCMPPHN);
            setProperties.Add("ACTMTHD", __paramACTMTHD);
            setProperties.Add("BTCHTOT", __paramBTCHTOT);
            setProperties.Add("SECID", __paramSECID);
            setProperties.Add("DFTYPE", __paramDFTYPE);
            setProperties.Add("CMPFAX", __paramCMPFAX);
            setProperties.Add("CMPEML", __paramCMPEML);
            setProperties.Add("CMPWA", __paramCMPWA);
            setProperties.Add("DATAFID", __paramDATAFID);
            setProperties.Add("DFDESC", __paramDFDESC);
            // The where table repeats each value under its parameter name. With an empty filter
            // string none of these entries is referred to, but the bridge receives them all the
            // same.
            System.Collections.Hashtable whereProperties = new System.Collections.Hashtable();
            whereProperties.Add("__paramCMPNAME", __paramCMPNAME);
            whereProperties.Add("__paramADDR1", __paramADDR1);
            whereProperties.Add("__paramADDR2", __paramADDR2);
            whereProperties.Add("__paramCMPCITY", __paramCMPCITY);
            whereProperties.Add("__paramCMPSTAT", __paramCMPSTAT);
            whereProperties.Add("__paramCMPZIP", __paramCMPZIP);
            whereProperties.Add("__paramCMPPHN", __paramCMPPHN);
            whereProperties.Add("__paramACTMTHD", __paramACTMTHD);
            whereProperties.Add("__paramBTCHTOT", __paramBTCHTOT);
            whereProperties.Add("__paramSECID", __paramSECID);
            whereProperties.Add("__paramDFTYPE", __paramDFTYPE);
            whereProperties.Add("__paramCMPFAX", __paramCMPFAX);
            whereProperties.Add("__paramCMPEML", __paramCMPEML);
            whereProperties.Add("__paramCMPWA", __paramCMPWA);
            whereProperties.Add("__paramDATAFID", __paramDATAFID);
            whereProperties.Add("__paramDFDESC", __paramDFDESC);
            System.Data.DataTable _resultTable = new System.Data.DataTable();
            // recordsaffected comes back from the bridge through the out argument, replacing the 0
            // assigned before the call.
            dbconnection.ExecuteNonQuery("CTL_TS_COMPANY_INFORMATION", "", whereProperties, setProperties, (Sage.Data.ELNETIA.QueryType)(0), _resultTable, out recordsaffected);
            {
                DataTable _temp = _resultTable;
                // A null return means the bridge left the result table without columns, not that
                // the insert failed; check recordsaffected or catch exceptions from the bridge for
                // that.
                if(_resultTable.Columns.Count > 0)
                {
                    return _temp;
                }
                return null;
            }
        }
        
        /// <summary>
        /// Removes rows of CTL_TS_COMPANY_INFORMATION whose sixteen columns all equal the Original
        /// arguments. There are no new values, so only the sixteen original values are passed, and
        /// the method returns nothing beyond recordsaffected.
        /// </summary>
        [StoredProcedureOriginalQueryAttribute("CREATE PROCEDURE CTLCompanyInfo_DELETE ( @Original_CMPNAME System.String, @Original_ADDR1 System.String, @Original_ADDR2 System.String, @Original_CMPCITY System.String, @Original_CMPSTAT System.String, @Original_CMPZIP System.String, @Original_CMPPHN System.String, @Original_ACTMTHD System.Int16, @Original_BTCHTOT System.Boolean, @Original_SECID System.String, @Original_DFTYPE System.Int16, @Original_CMPFAX System.String, @Original_CMPEML System.String, @Original_CMPWA System.String, @Original_DATAFID System.String, @Original_DFDESC System.String) AS DELETE FROM CTL_TS_COMPANY_INFORMATION WHERE CMPNAME=@Original_CMPNAME and ADDR1=@Original_ADDR1 and ADDR2=@Original_ADDR2 and CMPCITY=@Original_CMPCITY and CMPSTAT=@Original_CMPSTAT and CMPZIP=@Original_CMPZIP and CMPPHN=@Original_CMPPHN and ACTMTHD=@Original_ACTMTHD and BTCHTOT=@Original_BTCHTOT and SECID=@Original_SECID and DFTYPE=@Original_DFTYPE and CMPFAX=@Original_CMPFAX and CMPEML=@Original_CMPEML and CMPWA=@Original_CMPWA and DATAFID=@Original_DATAFID and DFDESC=@Original_DFDESC")]
        [StoredProcedureAliasInformation(new string[0], new string[0], new string[] {
        "CTL_TS_COMPANY_INFORMATION"}, new string[] {
        "CTL_TS_COMPANY_INFORMATION"})]
        [StoredProcedureTableName("CTL_TS_COMPANY_INFORMATION")]
        [StoredProcedureCall("call tspath://shared/Sage.Business.ELNETIA.AppDataStoredProcedures.dll;Sage.Business.ELNETIA.AppDataStoredProce" +
            "dures;CTLCompanyInfo_DELETE [!String:CMPNAME:Original:@Original_CMPNAME], [!String" +
            ":ADDR1:Original:@Original_ADDR1], [!String:ADDR2:Original:@Original_ADDR2], [!Stri" +
            "ng:CMPCITY:Original:@Original_CMPCITY], [!String:CMPSTAT:Original:@Original_CMPSTA" +
            "T], [!String:CMPZIP:Original:@Original_CMPZIP], [!String:CMPPHN:Original:@Original" +
            "_CMPPHN], [!Int16:ACTMTHD:Original:@Original_ACTMTHD], [!Boolean:BTCHTOT:Original:" +
            "@Original_BTCHTOT], [!String:SECID:Original:@Original_SECID], [!Int16:DFTYPE:Origi" +
            "nal:@Original_DFTYPE], [!String:CMPFAX:Original:@Original_CMPFAX], [!String:CMPEML:" +
            "Original:@Original_CMPEML], [!String:CMPWA:Original:@Original_CMPWA], [!String:DATA" +
            "FID:Original:@Original_DATAFID], [!String:DFDESC:Original:@Original_DFDESC]")]
        public static void CTLCompanyInfo_DELETE(System.String __paramOriginal_CMPNAME, System.String __paramOriginal_ADDR1, System.String __paramOriginal_ADDR2, System.String __paramOriginal_CMPCITY, System.String __paramOriginal_CMPSTAT, System.String __paramOriginal_CMPZIP, System.String __paramOriginal_CMPPHN, System.Int16 __paramOriginal_ACTMTHD, System.Boolean __paramOriginal_BTCHTOT, System.String __paramOriginal_SECID, System.Int16 __paramOriginal_DFTYPE, System.String __paramOriginal_CMPFAX, System.String __paramOriginal_CMPEML, System.String __paramOriginal_CMPWA, System.String __paramOriginal_DATAFID, System.String __paramOriginal_DFDESC, IDataBridge dbconnection, out int recordsaffected)
        {
            if(dbconnection == null)
            {
                throw new StoredProcedureException("Bad Connection");
            }
            // Each key is the __paramOriginal_ name the filter string below refers to, one for
            // each of the sixteen columns.
            System.Collections.Hashtable whereProperties = new System.Collections.Hashtable();
            whereProperties.Add("__paramOriginal_CMPNAME", __paramOriginal_CMPNAME);
            whereProperties.Add("__paramOriginal_ADDR1", __paramOriginal_ADDR1);
            whereProperties.Add("__paramOriginal_ADDR2", __paramOriginal_ADDR2);
            whereProperties.Add("__paramOriginal_CMPCITY", __paramOriginal_CMPCITY);
            whereProperties.Add("__paramOriginal_CMPSTAT", __paramOriginal_CMPSTAT);
            whereProperties.Add("__paramOriginal_CMPZIP", __paramOriginal_CMPZIP);
            whereProperties.Add("__paramOriginal_CMPPHN", __paramOriginal_CMPPHN);
            whereProperties.Add("__paramOriginal_ACTMTHD", __paramOriginal_ACTMTHD);
            whereProperties.Add("__paramOriginal_BTCHTOT", __paramOriginal_BTCHTOT);
            whereProperties.Add("__paramOriginal_SECID", __paramOriginal_SECID);
            whereProperties.Add("__paramOriginal_DFTYPE", __paramOriginal_DFTYPE);
            whereProperties.Add("__paramOriginal_CMPFAX", __paramOriginal_CMPFAX);
            whereProperties.Add("__paramOriginal_CMPEML", __paramOriginal_CMPEML);
            whereProperties.Add("__paramOriginal_CMPWA", __paramOriginal_CMPWA);
            whereProperties.Add("__paramOriginal_DATAFID", __paramOriginal_DATAFID);
            whereProperties.Add("__paramOriginal_DFDESC", __paramOriginal_DFDESC);
            recordsaffected = 0;
            // Query type 2 with a null set table and the sixteen-column AND filter selects the
            // rows to remove. If a row has a null or changed value in any column, the caller's
            // value must equal it exactly for the filter text to describe that row.
            dbconnection.ExecuteNonQuery("CTL_TS_COMPANY_INFORMATION", " CMPNAME = __paramOrig" +
                    "inal_CMPNAME   AND   ADDR1 = __paramOriginal_ADDR1   AND   ADDR2 = __paramOrigi" +
                    "nal_ADDR2   AND   CMPCITY = __paramOriginal_CMPCITY   AND   CMPSTAT = __paramOr" +
                    "iginal_CMPSTAT   AND   CMPZIP = __paramOriginal_CMPZIP   AND   CMPPHN = __paramO" +
                    "riginal_CMPPHN   AND   ACTMTHD = __paramOriginal_ACTMTHD   AND   BTCHTOT = __pa" +
                    "ramOriginal_BTCHTOT   AND   SECID = __paramOriginal_SECID   AND   DFTYPE = __par" +
                    "amOriginal_DFTYPE   AND   CMPFAX = __paramOriginal_CMPFAX   AND   CMPEML = __para" +
                    "mOriginal_CMPEML   AND   CMPWA = __paramOriginal_CMPWA   AND   DATAFID = __paramO" +
                    "riginal_DATAFID   AND   DFDESC = __paramOriginal_DFDESC ", whereProperties, null, (Sage.Data.ELNETIA.QueryType)(2), out recordsaffected);
        }
        
        /// <summary>
        /// Returns every row of CTL_TS_FILE_LOCATIONS. Unlike the other two reads, the attributes
        /// list "*" instead of named columns, and the column collection passed to the scan is left
        /// empty, so the returned table's columns are whatever the bridge supplies for that table.
        /// </summary>
        [StoredProcedureTableNameAttribute("CTL_TS_FILE_LOCATIONS")]
        [StoredProcedureColumnsAttribute(new string[] {
        "*"})]
        [StoredProcedureCallAttribute("call tspath://shared/Sage.Business.ELNETIA.AppDataStoredProcedures.dll;Sage.Business.ELNETIA.AppDataStoredProce" +
            "dures;CTLFileLocations ")]
        [StoredProcedureAliasInformationAttribute(new string[] {
        "*"}, new string[] {
        "*"}, new string[] {
        "CTL_TS_FILE_LOCATIONS"}, new string[] {
        "CTL_TS_FILE_LOCATIONS"})]
        [StoredProcedureOriginalQueryAttribute("CREATE PROCEDURE CTLFileLocations () AS SELECT * FROM CTL_TS_FILE_LOCATIONS")]
        public static DataSet CTLFileLocations(IDataBridge dbconnection, out int recordsaffected)
        {
            if(dbconnection == null)
            {
                throw new StoredProcedureException("Bad Connection");
            }
            DataSet __resultSetCollection = new DataSet();
            // No names are added to this collection, which matches the "*" in the column and alias
            // attributes rather than a fixed list.
            System.Collections.Specialized.StringCollection sColl = new System.Collections.Specialized.StringCollection();
            System.Collections.Hashtable whereProps = new System.Collections.Hashtable();
            System.Collections.Hashtable orderProperties = new System.Collections.Hashtable();
            System.Collections.Hashtable hassetProperties = new System.Collections.Hashtable();
            recordsaffected = 0;
            System.Data.DataTable _resultTable = null;
            // The call passes the same empty where, order and set tables as the other reads; only
            // the table name and the empty column list differ.
            _resultTable = dbconnection.ExecuteScan("CTL_TS_FILE_LOCATIONS", "", whereProps, orderProperties, sColl, hassetProperties, (Sage.Data.ELNETIA.LockAction)(0), "");
            __resultSetCollection.Tables.Add(_resultTable);
            if(_resultTable != null)
            {
                __resultSetCollection.Tables[0].DefaultView.Sort = "";
                // The count is taken from the table in the DataSet, for example 4 when four file
                // locations are stored.
                recordsaffected = __resultSetCollection.Tables[0].Rows.Count;
            }
            return __resultSetCollection;
        }
        
        /// <summary>
        /// Rewrites rows of CTL_TS_FILE_LOCATIONS that match all four Original values (FILEABR,
        /// FILECOD, ASKNAME and DATAPTH) with the new values. FILECOD is UInt16, so it must lie in
        /// 0 to 65535. For example, to move a location from one path to another, pass the old path
        /// as __paramOriginal_DATAPTH and the new one as __paramDATAPTH, with the other three pairs
        /// equal.
        /// </summary>
        [StoredProcedureTableNameAttribute("CTL_TS_FILE_LOCATIONS")]
        [StoredProcedureCallAttribute("call tspath://shared/Sage.Business.ELNETIA.AppDataStoredProcedures.dll;Sage.Business.ELNETIA.AppDataStoredProce" +
            "dures;CTLFileLocations_UPDATE [!String:FILEABR:Default:@FILEABR], [!String:FILEABR" +
            ":Original:@Original_FILEABR], [!UInt16:FILECOD:Default:@FILECOD], [!UInt16:FILECOD" +
            ":Original:@Original_FILECOD], [!Boolean:ASKNAME:Default:@ASKNAME], [!Boolean:ASKNA" +
            "ME:Original:@Original_ASKNAME], [!String:DATAPTH:Default:@DATAPTH], [!String:DATAP" +
            "TH:Original:@Original_DATAPTH]")]
        [StoredProcedureAliasInformationAttribute(new string[0], new string[0], new string[] {
        "CTL_TS_FILE_LOCATIONS"}, new string[] {
        "CTL_TS_FILE_LOCATIONS"})]
        [StoredProcedureOriginalQueryAttribute("CREATE PROCEDURE CTLFileLocations_UPDATE (@FILEABR System.String, @Original_FILEABR System.String, @FILECOD System.UInt16, @Original_FILECOD System.UInt16, @ASKNAME System.Boolean, @Original_ASKNAME System.Boolean, @DATAPTH System.String, @Original_DATAPTH System.String) AS UPDATE CTL_TS_FILE_LOCATIONS SET  FILEABR=@FILEABR, FILECOD=@FILECOD, ASKNAME=@ASKNAME, DATAPTH=@DATAPTH WHERE FILEABR=@Original_FILEABR and FILECOD=@Original_FILECOD and ASKNAME=@Original_ASKNAME and DATAPTH=@Original_DATAPTH")]
        public static DataTable CTLFileLocations_UPDATE(System.String __paramFILEABR, System.String __paramOriginal_FILEABR, System.UInt16 __paramFILECOD, System.UInt16 __paramOriginal_FILECOD, System.Boolean __paramASKNAME, System.Boolean __paramOriginal_ASKNAME, System.String __paramDATAPTH, System.String __paramOriginal_DATAPTH, IDataBridge dbconnection, out int recordsaffected)
        {
            if(dbconnection == null)
            {
                throw new StoredProcedureException("Bad Connection");
            }
            recordsaffected = 0;
            // Four column-keyed new values are what the update writes.
            System.Collections.Hashtable setProperties = new System.Collections.Hashtable();
            setProperties.Add("FILEABR", __paramFILEABR);
            setProperties.Add("FILECOD", __paramFILECOD);
            setProperties.Add("ASKNAME", __paramASKNAME);
            setProperties.Add("DATAPTH", __paramDATAPTH);
            // New and original values for the four columns give eight entries; the filter refers
            // only to the four __paramOriginal_ keys.
            System.Collections.Hashtable whereProperties = new System.Collections.Hashtable();
            whereProperties.Add("__paramFILEABR", __paramFILEABR);
            whereProperties.Add("__paramOriginal_FILEABR", __paramOriginal_FILEABR);
            whereProperties.Add("__paramFILECOD", __paramFILECOD);
            whereProperties.Add("__paramOriginal_FILECOD", __paramOriginal_FILECOD);
            whereProperties.Add("__paramASKNAME", __paramASKNAME);
            whereProperties.Add("__paramOriginal_ASKNAME", __paramOriginal_ASKNAME);
            whereProperties.Add("__paramDATAPTH", __paramDATAPTH);
            whereProperties.Add("__paramOriginal_DATAPTH", __paramOriginal_DATAPTH);
            System.Data.DataTable _resultTable = new System.Data.DataTable();
            // Query type 1 with a filter that ANDs the four original values follows the WHERE
            // clause in the UPDATE text, so a row changed in any of those columns since it was
            // read does not match this filter.
            dbconnection.ExecuteNonQuery("CTL_TS_FILE_LOCATIONS", " FILEABR = __paramOriginal" +
                    "_FILEABR   AND   FILECOD = __paramOriginal_FILECOD   AND   ASKNAME = __paramOri" +
                    "ginal_ASKNAME   AND   DATAPTH = __paramOriginal_DATAPTH ", whereProperties, setProperties, (Sage.Data.ELNETIA.QueryType)(1), _resultTable, out recordsaffected);
            {
                DataTable _temp = _resultTable;
                // The null return for a table without columns means callers need a null check even
                // after a call that did not throw.
                if(_resultTable.Columns.Count > 0)
                {
                    return _temp;
                }
                return null;
            }
        }
        
        /// <summary>
        /// Adds one row to CTL_TS_FILE_LOCATIONS from four values. The pattern is the same as the
        /// other inserts: column-keyed set values, a where table of the same values, query type 0,
        /// an empty filter, and a result table returned only if it has columns.
        /// </summary>
        [StoredProcedureOriginalQueryAttribute("CREATE PROCEDURE CTLFileLocations_INSERT (@FILEABR System.String, @FILECOD System.UInt16, @ASKNAME System.Boolean, @DATAPTH System.String) AS INSERT INTO CTL_TS_FILE_LOCATIONS (FILEABR, FILECOD, ASKNAME, DATAPTH) VALUES(@FILEABR, @FILECOD, @ASKNAME, @DATAPTH)")]
        [StoredProcedureCallAttribute("call tspath://shared/Sage.Business.ELNETIA.AppDataStoredProcedures.dll;Sage.Business.ELNETIA.AppDataStoredProce" +
            "dures;CTLFileLocations_INSERT [!String:FILEABR:Default:@FILEABR], [!UInt16:FILECOD:" +
            "Default:@FILECOD], [!Boolean:ASKNAME:Default:@ASKNAME], [!String:DATAPTH:Default:@" +
            "DATAPTH]")]
        [StoredProcedureTableNameAttribute("CTL_TS_FILE_LOCATIONS")]
        [StoredProcedureAliasInformationAttribute(new string[0], new string[0], new string[] {
        "CTL_TS_FILE_LOCATIONS"}, new string[] {
        "CTL_TS_FILE_LOCATIONS"})]
        public static DataTable CTLFileLocations_INSERT(System.String __paramFILEABR, System.UInt16 __paramFILECOD, System.Boolean __paramASKNAME, System.String __paramDATAPTH, IDataBridge dbconnection, out int recordsaffected)
        {
            if(dbconnection == null)
            {
                throw new StoredProcedureException("Bad Connection");
            }
            recordsaffected = 0;
            // The values are boxed into the Hashtable, so FILECOD reaches the bridge as a UInt16
            // object and ASKNAME as a Boolean object.
            System.Collections.Hashtable setProperties = new System.Collections.Hashtable();
            setProperties.Add("FILEABR", __paramFILEABR);
            setProperties.Add("FILECOD", __paramFILECOD);
            setProperties.Add("ASKNAME", __paramASKNAME);
            setProperties.Add("DATAPTH", __paramDATAPTH);
            // The where entries repeat the set values under parameter names, although the empty
            // filter below does not refer to them.
            System.Collections.Hashtable whereProperties = new System.Collections.Hashtable();
            whereProperties.Add("__paramFILEABR", __paramFILEABR);
            whereProperties.Add("__paramFILECOD", __paramFILECOD);
            whereProperties.Add("__paramASKNAME", __paramASKNAME);
            whereProperties.Add("__paramDATAPTH", __paramDATAPTH);
            System.Data.DataTable _resultTable = new System.Data.DataTable();
            // The bridge fills recordsaffected and may add columns to the result table; the method
            // does nothing else with the call's outcome.
            dbconnection.ExecuteNonQuery("CTL_TS_FILE_LOCATIONS", "", whereProperties, setProperties, (Sage.Data.ELNETIA.QueryType)(0), _resultTable, out recordsaffected);
            {
                DataTable _temp = _resultTable;
                // Returns the bridge-filled table, or null when it has no columns.
                if(_resultTable.Columns.Count > 0)
                {
                    return _temp;
                }
                return null;
            }
        }
        
        /// <summary>
        /// Removes rows of CTL_TS_FILE_LOCATIONS whose four columns equal the given Original values
        /// and reports the bridge's count in recordsaffected. The method returns nothing and takes
        /// no new values.
        /// </summary>
        [StoredProcedureCallAttribute("call tspath://shared/Sage.Business.ELNETIA.AppDataStoredProcedures.dll;Sage.Business.ELNETIA.AppDataStoredProce" +
            "dures;CTLFileLocations_DELETE [!String:FILEABR:Original:@Original_FILEABR], [!UInt" +
            "16:FILECOD:Original:@Original_FILECOD], [!Boolean:ASKNAME:Original:@Original_ASKNA" +
            "ME], [!String:DATAPTH:Original:@Original_DATAPTH]")]
        [StoredProcedureAliasInformationAttribute(new string[0], new string[0], new string[] {
        "CTL_TS_FILE_LOCATIONS"}, new string[] {
        "CTL_TS_FILE_LOCATIONS"})]
        [StoredProcedureOriginalQueryAttribute("CREATE PROCEDURE CTLFileLocations_DELETE (@Original_FILEABR System.String, @Original_FILECOD System.UInt16, @Original_ASKNAME System.Boolean, @Original_DATAPTH System.String) AS DELETE FROM CTL_TS_FILE_LOCATIONS WHERE FILEABR=@Original_FILEABR and FILECOD=@Original_FILECOD and ASKNAME=@Original_ASKNAME and DATAPTH=@Original_DATAPTH")]
        [StoredProcedureTableNameAttribute("CTL_TS_FILE_LOCATIONS")]
        public static void CTLFileLocations_DELETE(System.String __paramOriginal_FILEABR, System.UInt16 __paramOriginal_FILECOD, System.Boolean __paramOriginal_ASKNAME, System.String __paramOriginal_DATAPTH, IDataBridge dbconnection, out int recordsaffected)
        {
            if(dbconnection == null)
            {
                throw new StoredProcedureException("Bad Connection");
            }
            // The four keys use the __paramOriginal_ names so they line up with the filter string
            // in the call below.
            System.Collections.Hashtable whereProperties = new System.Collections.Hashtable();
            whereProperties.Add("__paramOriginal_FILEABR", __paramOriginal_FILEABR);
            whereProperties.Add("__paramOriginal_FILECOD", __paramOriginal_FILECOD);
            whereProperties.Add("__paramOriginal_ASKNAME", __paramOriginal_ASKNAME);
            whereProperties.Add("__paramOriginal_DATAPTH", __paramOriginal_DATAPTH);
            recordsaffected = 0;
            // Query type 2, a null set table and the overload without a result table make this the
            // delete form of ExecuteNonQuery. The filter ANDs all four original values, as in the
            // DELETE text of the attribute.
            dbconnection.ExecuteNonQuery("CTL_TS_FILE_LOCATIONS", " FILEABR = __paramOriginal" +
                    "_FILEABR   AND   FILECOD = __paramOriginal_FILECOD   AND   ASKNAME = __paramOri" +
                    "ginal_ASKNAME   AND   DATAPTH = __paramOriginal_DATAPTH ", whereProperties, null, (Sage.Data.ELNETIA.QueryType)(2), out recordsaffected);
        }
    }
}
