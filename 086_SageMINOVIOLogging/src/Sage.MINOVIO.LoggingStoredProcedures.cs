/*
 * Runs named queries on the QLM_MASTER_LOG, QLM_MASTER_LOG_TYPE and QXM_MASTER_LOG tables through
 * an IDataBridge connection that the caller passes in. Each method first refuses a null connection
 * with a StoredProcedureException. It then packs its arguments into Hashtables, keyed by column
 * name for values to write or by a __param-prefixed name for values the condition text refers to,
 * and hands them to GetRecordCount, ExecuteScan or ExecuteNonQuery. Reads return a DataSet holding
 * the one table fetched; inserts and updates return a DataTable or null; deletes return nothing.
 * The recordsaffected out parameter holds the rows fetched for scans, the bridge's figure for
 * writes, and 0 for the two record counts. The methods share no state, so they can be called in
 * any order.
 */
using System;
using System.Collections.Specialized;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using Sage.Data.ELNETIA;

namespace Sage.MINOVIO.Logging
{
	/// <summary>
	/// Has no fields and only static methods, so it keeps no state between calls; each method
	/// builds fresh collections per call and leaves all database work to the IDataBridge it is
	/// given. The StoredProcedure* attributes on each method record a table name, a column list,
	/// the query text the method stands for, and a call descriptor. The descriptor's typed
	/// parameters appear in the same order as the method's own arguments, so any change to a
	/// signature has to be mirrored in its descriptor to keep the two aligned.
	/// </summary>
	public class StoredProcedures
	{

		/// <summary>
		/// Counts QLM_MASTER_LOG rows by asking the bridge's GetRecordCount for the whole table and
		/// wrapping the returned DataTable as the only table of a new DataSet. Unlike the scan
		/// methods it never reads a row count back, so recordsaffected stays at the 0 set below for
		/// any table size, and the count itself is found only inside the returned table.
		/// </summary>
		[StoredProcedureColumns("*")]
		[StoredProcedureTableName("QLM_MASTER_LOG")]
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;Log__Count_AllRowsForGrid [!String:WhereClause:Default:@WhereClause]")]
		[StoredProcedureAliasInformation(new string[] { "*" }, new string[] { "*" }, new string[] { "QLM_MASTER_LOG" }, new string[] { "QLM_MASTER_LOG" })]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE Log__Count_AllRowsForGrid ( @WhereClause System.String ) as SELECT COUNT(*) FROM QLM_MASTER_LOG")]
		public static System.Data.DataSet Log__Count_AllRowsForGrid( System.String __paramWhereClause, IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			// A null bridge is refused before any collection is built, so nothing reaches the
			// database; the same check and message open each method in the class.
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			DataSet dataSet = new DataSet();
			StringCollection _ScanList = new StringCollection();
			Hashtable _WhereParams = new Hashtable();
			_WhereParams.Add("__paramWhereClause",__paramWhereClause);
			Hashtable _ValueParams = new Hashtable();
			Hashtable _PositionalParams = new Hashtable();
			// recordsaffected is an out parameter that C# requires to be assigned before
			// returning, and in this method this 0 is also its final value.
			recordsaffected = 0;

			DataTable dataTable = null;
			// GetRecordCount is given nothing but the table name, so no condition can narrow the
			// count; it covers the entire table.
			dataTable = ((IDataBridge)dbconnection).GetRecordCount("QLM_MASTER_LOG");;

			// The counted table becomes Tables[0] of the new DataSet.
			dataSet.Tables.Add(dataTable);
			return dataSet;
		}
		/// <summary>
		/// Scans QLM_MASTER_LOG for the same fifteen columns that Log__Insert_CreateEntry writes,
		/// under a condition that compares LLOGID with NULL. In standard SQL an equality test
		/// against NULL is never true, so if the bridge passes the condition through, the DataSet
		/// comes back with the column layout of a log row, no rows, and a recordsaffected of 0.
		/// </summary>
		[StoredProcedureAliasInformation(new string[] { "LLOGID", "LLOGTYP", "LLTYPID", "LLOGSEV", "LLSEVID", "LTASK", "LMSG", "LDTLS", "LDTLSS", "LCOMPTR", "LAPPL", "LCR8USR", "LWINUSR", "LPID", "LDBID" }, new string[] { "LLOGID", "LLOGTYP", "LLTYPID", "LLOGSEV", "LLSEVID", "LTASK", "LMSG", "LDTLS", "LDTLSS", "LCOMPTR", "LAPPL", "LCR8USR", "LWINUSR", "LPID", "LDBID" }, new string[] { "QLM_MASTER_LOG" }, new string[] { "QLM_MASTER_LOG" })]
		[StoredProcedureTableName("QLM_MASTER_LOG")]
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;Log__Select_CreateEntry ")]
		[StoredProcedureColumns("LLOGID", "LLOGTYP", "LLTYPID", "LLOGSEV", "LLSEVID", "LTASK", "LMSG", "LDTLS", "LDTLSS", "LCOMPTR", "LAPPL", "LCR8USR", "LWINUSR", "LPID", "LDBID")]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE Log__Select_CreateEntry() AS SELECT LLOGID, LLOGTYP, LLTYPID, LLOGSEV, LLSEVID, LTASK, LMSG, LDTLS, LDTLSS, LCOMPTR, LAPPL, LCR8USR, LWINUSR, LPID, LDBID FROM QLM_MASTER_LOG WHERE LLOGID = NULL")]
		public static System.Data.DataSet Log__Select_CreateEntry(IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			DataSet dataSet = new DataSet();
			StringCollection _ScanList = new StringCollection();
			// The scan list names the columns to fetch, in the order given by the
			// StoredProcedureColumns attribute; a StringCollection keeps insertion order, so it is
			// handed to the bridge in exactly this order.
			_ScanList.Add("LLOGID");
			_ScanList.Add("LLOGTYP");
			_ScanList.Add("LLTYPID");
			_ScanList.Add("LLOGSEV");
			_ScanList.Add("LLSEVID");
			_ScanList.Add("LTASK");
			_ScanList.Add("LMSG");
			_ScanList.Add("LDTLS");
			_ScanList.Add("LDTLSS");
			_ScanList.Add("LCOMPTR");
			_ScanList.Add("LAPPL");
			_ScanList.Add("LCR8USR");
			_ScanList.Add("LWINUSR");
			_ScanList.Add("LPID");
			_ScanList.Add("LDBID");
			// No __param bindings are needed here because the condition text holds only the
			// literal NULL and no placeholder.
			Hashtable _WhereParams = new Hashtable();
			Hashtable _ValueParams = new Hashtable();
			// _PositionalParams is passed empty to each ExecuteScan call in the class.
			Hashtable _PositionalParams = new Hashtable();
			recordsaffected = 0;

			DataTable dataTable = null;
			// Arguments run in this order: table, condition text, where bindings, value bindings,
			// column list, positional bindings, lock mode, order text. LockAction.None requests no
			// lock, and the empty final string requests no ordering.
			dataTable = ((IDataBridge)dbconnection).ExecuteScan("QLM_MASTER_LOG", 
				 @" LLOGID = NULL ", 
				 	_WhereParams, 
				 	_ValueParams,
				 	_ScanList, 
				 	_PositionalParams, 
				 	LockAction.None,
				 	@"");;

			dataSet.Tables.Add(dataTable);
			// The sort and the count below are both read from Tables[0], which is the table just
			// added to the DataSet.
			if (dataTable != null)
			{
				// An empty Sort string leaves DefaultView in the table's own row order.
				dataSet.Tables[0].DefaultView.Sort = "" ;
				// For scans, recordsaffected means rows fetched, not rows changed; given the NULL
				// comparison above this is normally 0.
				recordsaffected = dataSet.Tables[0].Rows.Count;
			}
			return dataSet;
		}
		/// <summary>
		/// Inserts one row into QLM_MASTER_LOG from fifteen arguments, one per column; LARCHIV,
		/// LCR8DT and LCR8TM are not among them and are not written by this call. The bridge
		/// receives the column values, a parallel set of __param bindings, an empty condition, and
		/// a DataTable it may fill. The method returns that table only if it ended up with at least
		/// one column, otherwise null, and recordsaffected is whatever the bridge reports.
		/// </summary>
		[StoredProcedureTableName("QLM_MASTER_LOG")]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE Log__Insert_CreateEntry ( @LLOGID System.String, @LLOGTYP System.String, @LLTYPID System.UInt16, @LLOGSEV System.String, @LLSEVID System.UInt16, @LTASK System.String, @LMSG System.String, @LDTLS System.Boolean, @LDTLSS System.String, @LCOMPTR System.String, @LAPPL System.String, @LCR8USR System.String, @LWINUSR System.String, @LPID System.UInt32, @LDBID System.String ) as INSERT INTO QLM_MASTER_LOG ( LLOGID, LLTYPID, LLOGTYP, LLSEVID, LLOGSEV, LTASK, LMSG, LDTLS, LDTLSS, LCOMPTR, LAPPL, LCR8USR, LWINUSR, LPID, LDBID ) VALUES ( @LLOGID, @LLTYPID, @LLOGTYP, @LLSEVID, @LLOGSEV, @LTASK, @LMSG, @LDTLS, @LDTLSS, @LCOMPTR, @LAPPL, @LCR8USR, @LWINUSR, @LPID, @LDBID )")]
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;Log__Insert_CreateEntry [!String:LLOGID:Default:@LLOGID], [!String:LLOGTYP:Default:@LLOGTYP], [!UInt16:LLTYPID:Default:@LLTYPID], [!String:LLOGSEV:Default:@LLOGSEV], [!UInt16:LLSEVID:Default:@LLSEVID], [!String:LTASK:Default:@LTASK], [!String:LMSG:Default:@LMSG], [!Boolean:LDTLS:Default:@LDTLS], [!String:LDTLSS:Default:@LDTLSS], [!String:LCOMPTR:Default:@LCOMPTR], [!String:LAPPL:Default:@LAPPL], [!String:LCR8USR:Default:@LCR8USR], [!String:LWINUSR:Default:@LWINUSR], [!UInt32:LPID:Default:@LPID], [!String:LDBID:Default:@LDBID]")]
		[StoredProcedureAliasInformation(new string[] { }, new string[] { }, new string[] { "QLM_MASTER_LOG" }, new string[] { "QLM_MASTER_LOG" })]
		public static System.Data.DataTable Log__Insert_CreateEntry( System.String __paramLLOGID,  System.String __paramLLOGTYP,  System.UInt16 __paramLLTYPID,  System.String __paramLLOGSEV,  System.UInt16 __paramLLSEVID,  System.String __paramLTASK,  System.String __paramLMSG,  System.Boolean __paramLDTLS,  System.String __paramLDTLSS,  System.String __paramLCOMPTR,  System.String __paramLAPPL,  System.String __paramLCR8USR,  System.String __paramLWINUSR,  System.UInt32 __paramLPID,  System.String __paramLDBID, IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			// The bridge call assigns recordsaffected through its own out argument; this 0 is only
			// the value held until then.
			recordsaffected = 0;
			// _ValueParams maps each column name to the value to store. Hashtable.Add throws
			// ArgumentException on a repeated key, so each column may appear only once, while a
			// null string is accepted as a value and passed on as null.
			Hashtable _ValueParams = new Hashtable();
			_ValueParams.Add("LLOGID", __paramLLOGID);
			// Entries follow the INSERT column order in the query attribute, with LLTYPID before
			// LLOGTYP, but a Hashtable keeps no insertion order, so this sequence carries no
			// meaning for the collection.
			_ValueParams.Add("LLTYPID", __paramLLTYPID);
			_ValueParams.Add("LLOGTYP", __paramLLOGTYP);
			_ValueParams.Add("LLSEVID", __paramLLSEVID);
			_ValueParams.Add("LLOGSEV", __paramLLOGSEV);
			_ValueParams.Add("LTASK", __paramLTASK);
			_ValueParams.Add("LMSG", __paramLMSG);
			// LDTLS is a bool and LPID a UInt32; both are boxed with their CLR types intact, so
			// the bridge receives System.Boolean and System.UInt32 values rather than strings.
			_ValueParams.Add("LDTLS", __paramLDTLS);
			_ValueParams.Add("LDTLSS", __paramLDTLSS);
			_ValueParams.Add("LCOMPTR", __paramLCOMPTR);
			_ValueParams.Add("LAPPL", __paramLAPPL);
			_ValueParams.Add("LCR8USR", __paramLCR8USR);
			_ValueParams.Add("LWINUSR", __paramLWINUSR);
			_ValueParams.Add("LPID", __paramLPID);
			_ValueParams.Add("LDBID", __paramLDBID);
			// _WhereParams holds every argument again under its __param-prefixed name, which is
			// the naming the other methods' condition texts use for placeholders.
			Hashtable _WhereParams = new Hashtable();
			_WhereParams.Add("__paramLLOGID",__paramLLOGID);
			_WhereParams.Add("__paramLLOGTYP",__paramLLOGTYP);
			_WhereParams.Add("__paramLLTYPID",__paramLLTYPID);
			_WhereParams.Add("__paramLLOGSEV",__paramLLOGSEV);
			_WhereParams.Add("__paramLLSEVID",__paramLLSEVID);
			_WhereParams.Add("__paramLTASK",__paramLTASK);
			_WhereParams.Add("__paramLMSG",__paramLMSG);
			_WhereParams.Add("__paramLDTLS",__paramLDTLS);
			_WhereParams.Add("__paramLDTLSS",__paramLDTLSS);
			_WhereParams.Add("__paramLCOMPTR",__paramLCOMPTR);
			_WhereParams.Add("__paramLAPPL",__paramLAPPL);
			_WhereParams.Add("__paramLCR8USR",__paramLCR8USR);
			_WhereParams.Add("__paramLWINUSR",__paramLWINUSR);
			_WhereParams.Add("__paramLPID",__paramLPID);
			_WhereParams.Add("__paramLDBID",__paramLDBID);

			// A fresh DataTable with no columns is handed to the bridge to receive any result of
			// the insert, and its column count afterwards decides what the method returns.
			DataTable dataTable = new DataTable();
			((IDataBridge) dbconnection).ExecuteNonQuery("QLM_MASTER_LOG", "", 
				_WhereParams, 
				_ValueParams, 
				QueryType.Insert, 
				dataTable, out recordsaffected);
			// Callers get null instead of an empty table when the bridge added no columns, so they
			// must check for null before reading any rows.
			if (dataTable.Columns.Count > 0) { return dataTable; } else { return null; }
		}
		/// <summary>
		/// Reads fifteen columns of QLM_MASTER_LOG with an empty condition text, ordered by LCR8DT
		/// and LCR8TM. LLTYPID, LLSEVID and LARCHIV are left out of the column list. The same order
		/// text goes both to ExecuteScan and to DefaultView.Sort, so a view bound to the table
		/// keeps that order even after rows are edited or added locally, because a DataView
		/// re-sorts on every change.
		/// </summary>
		[StoredProcedureAliasInformation(new string[] { "LLOGID", "LLOGTYP", "LLOGSEV", "LCR8DT", "LCR8TM", "LAPPL", "LTASK", "LCR8USR", "LWINUSR", "LCOMPTR", "LMSG", "LDTLS", "LDTLSS", "LDBID", "LPID" }, new string[] { "LLOGID", "LLOGTYP", "LLOGSEV", "LCR8DT", "LCR8TM", "LAPPL", "LTASK", "LCR8USR", "LWINUSR", "LCOMPTR", "LMSG", "LDTLS", "LDTLSS", "LDBID", "LPID" }, new string[] { "QLM_MASTER_LOG" }, new string[] { "QLM_MASTER_LOG" })]
		[StoredProcedureTableName("QLM_MASTER_LOG")]
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;Log__Select_AllRowsForGrid [!String:WhereClause:Default:@WhereClause]")]
		[StoredProcedureColumns("LLOGID", "LLOGTYP", "LLOGSEV", "LCR8DT", "LCR8TM", "LAPPL", "LTASK", "LCR8USR", "LWINUSR", "LCOMPTR", "LMSG", "LDTLS", "LDTLSS", "LDBID", "LPID")]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE Log__Select_AllRowsForGrid ( @WhereClause System.String ) as SELECT LLOGID, LLOGTYP, LLOGSEV, LCR8DT, LCR8TM, LAPPL, LTASK, LCR8USR, LWINUSR, LCOMPTR, LMSG, LDTLS, LDTLSS, LDBID, LPID FROM QLM_MASTER_LOG ORDER BY LCR8DT, LCR8TM DESC")]
		public static System.Data.DataSet Log__Select_AllRowsForGrid( System.String __paramWhereClause, IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			DataSet dataSet = new DataSet();
			// These are fifteen columns, without LLTYPID, LLSEVID or LARCHIV; code that reads the
			// returned table must not expect those three to be present.
			StringCollection _ScanList = new StringCollection();
			_ScanList.Add("LLOGID");
			_ScanList.Add("LLOGTYP");
			_ScanList.Add("LLOGSEV");
			// LCR8DT and LCR8TM must stay in this list, because the DefaultView sort below names
			// them and a DataView throws when its sort names a column the table lacks.
			_ScanList.Add("LCR8DT");
			_ScanList.Add("LCR8TM");
			_ScanList.Add("LAPPL");
			_ScanList.Add("LTASK");
			_ScanList.Add("LCR8USR");
			_ScanList.Add("LWINUSR");
			_ScanList.Add("LCOMPTR");
			_ScanList.Add("LMSG");
			_ScanList.Add("LDTLS");
			_ScanList.Add("LDTLSS");
			_ScanList.Add("LDBID");
			_ScanList.Add("LPID");
			Hashtable _WhereParams = new Hashtable();
			_WhereParams.Add("__paramWhereClause",__paramWhereClause);
			Hashtable _ValueParams = new Hashtable();
			Hashtable _PositionalParams = new Hashtable();
			recordsaffected = 0;

			DataTable dataTable = null;
			// The DESC applies only to LCR8TM, so rows come out ordered by LCR8DT ascending and,
			// within one LCR8DT, by LCR8TM descending. For example, with D1 < D2 and T1 < T2, rows
			// (D1,T1), (D1,T2), (D2,T1) come out as (D1,T2), (D1,T1), (D2,T1).
			dataTable = ((IDataBridge)dbconnection).ExecuteScan("QLM_MASTER_LOG", 
				 @"", 
				 	_WhereParams, 
				 	_ValueParams,
				 	_ScanList, 
				 	_PositionalParams, 
				 	LockAction.None,
				 	@"LCR8DT, LCR8TM DESC");;

			dataSet.Tables.Add(dataTable);
			if (dataTable != null)
			{
				// DataView.Sort accepts the same syntax, so the view repeats the order of the
				// scan; if this string and the order text above drift apart, the view and the
				// fetched order will no longer agree.
				dataSet.Tables[0].DefaultView.Sort = "LCR8DT, LCR8TM DESC" ;
				recordsaffected = dataSet.Tables[0].Rows.Count;
			}
			return dataSet;
		}
		/// <summary>
		/// Fetches the QLM_MASTER_LOG rows whose LLOGID equals the given id, using the same fifteen
		/// columns as Log__Select_AllRowsForGrid, so tables from either method share one layout.
		/// recordsaffected is the number of matches, for example 1 for an id stored once and 0 for
		/// an id not present.
		/// </summary>
		[StoredProcedureOriginalQuery("CREATE PROCEDURE Log__Select_OneRowWithDetails ( @logId System.String ) AS SELECT LLOGID, LLOGTYP, LLOGSEV, LCR8DT, LCR8TM, LAPPL, LTASK, LCR8USR, LWINUSR, LCOMPTR, LMSG, LDTLS, LDTLSS, LDBID, LPID FROM QLM_MASTER_LOG WHERE (LLOGID = @logId)")]
		[StoredProcedureAliasInformation(new string[] { "LLOGID", "LLOGTYP", "LLOGSEV", "LCR8DT", "LCR8TM", "LAPPL", "LTASK", "LCR8USR", "LWINUSR", "LCOMPTR", "LMSG", "LDTLS", "LDTLSS", "LDBID", "LPID" }, new string[] { "LLOGID", "LLOGTYP", "LLOGSEV", "LCR8DT", "LCR8TM", "LAPPL", "LTASK", "LCR8USR", "LWINUSR", "LCOMPTR", "LMSG", "LDTLS", "LDTLSS", "LDBID", "LPID" }, new string[] { "QLM_MASTER_LOG" }, new string[] { "QLM_MASTER_LOG" })]
		[StoredProcedureColumns("LLOGID", "LLOGTYP", "LLOGSEV", "LCR8DT", "LCR8TM", "LAPPL", "LTASK", "LCR8USR", "LWINUSR", "LCOMPTR", "LMSG", "LDTLS", "LDTLSS", "LDBID", "LPID")]
		[StoredProcedureTableName("QLM_MASTER_LOG")]
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;Log__Select_OneRowWithDetails [!String:logId:Default:@logId]")]
		public static System.Data.DataSet Log__Select_OneRowWithDetails( System.String __paramlogId, IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			DataSet dataSet = new DataSet();
			StringCollection _ScanList = new StringCollection();
			_ScanList.Add("LLOGID");
			_ScanList.Add("LLOGTYP");
			_ScanList.Add("LLOGSEV");
			_ScanList.Add("LCR8DT");
			_ScanList.Add("LCR8TM");
			_ScanList.Add("LAPPL");
			_ScanList.Add("LTASK");
			_ScanList.Add("LCR8USR");
			_ScanList.Add("LWINUSR");
			_ScanList.Add("LCOMPTR");
			_ScanList.Add("LMSG");
			_ScanList.Add("LDTLS");
			_ScanList.Add("LDTLSS");
			_ScanList.Add("LDBID");
			_ScanList.Add("LPID");
			Hashtable _WhereParams = new Hashtable();
			// The key "__paramlogId", including its lower-case "logId", is the exact placeholder
			// written in the condition below. Renaming one without the other leaves the
			// placeholder with no binding.
			_WhereParams.Add("__paramlogId",__paramlogId);
			Hashtable _ValueParams = new Hashtable();
			Hashtable _PositionalParams = new Hashtable();
			recordsaffected = 0;

			DataTable dataTable = null;
			// The condition is an expression over column names and __param placeholders, not SQL
			// with @ parameters; each placeholder name matches a key of the _WhereParams that goes
			// to the bridge alongside it.
			dataTable = ((IDataBridge)dbconnection).ExecuteScan("QLM_MASTER_LOG", 
				 @" (   LLOGID = __paramlogId   ) ", 
				 	_WhereParams, 
				 	_ValueParams,
				 	_ScanList, 
				 	_PositionalParams, 
				 	LockAction.None,
				 	@"");;

			dataSet.Tables.Add(dataTable);
			if (dataTable != null)
			{
				dataSet.Tables[0].DefaultView.Sort = "" ;
				recordsaffected = dataSet.Tables[0].Rows.Count;
			}
			return dataSet;
		}
		/// <summary>
		/// Reads all six columns of every QLM_MASTER_LOG_TYPE row, with empty condition and order
		/// texts. Unlike LogType__Select_ForSetup, rows whose LTSHWUI is false are included and the
		/// order is left to the database. recordsaffected is the number of types returned, for
		/// example 4 for a table holding four types.
		/// </summary>
		[StoredProcedureTableName("QLM_MASTER_LOG_TYPE")]
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;LogType__Select ")]
		[StoredProcedureColumns("LTID", "LTDESC", "LTACTIV", "LTCANBE", "LTSHWUI", "LTHELP")]
		[StoredProcedureAliasInformation(new string[] { "LTID", "LTDESC", "LTACTIV", "LTCANBE", "LTSHWUI", "LTHELP" }, new string[] { "LTID", "LTDESC", "LTACTIV", "LTCANBE", "LTSHWUI", "LTHELP" }, new string[] { "QLM_MASTER_LOG_TYPE" }, new string[] { "QLM_MASTER_LOG_TYPE" })]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE LogType__Select() as SELECT LTID, LTDESC, LTACTIV, LTCANBE, LTSHWUI, LTHELP FROM QLM_MASTER_LOG_TYPE")]
		public static System.Data.DataSet LogType__Select(IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			DataSet dataSet = new DataSet();
			StringCollection _ScanList = new StringCollection();
			// This column order follows this method's own column attribute, with LTDESC second,
			// whereas LogType__Select_ForSetup puts LTACTIV second. Code that reads these columns
			// by position must know which of the two methods filled the table.
			_ScanList.Add("LTID");
			_ScanList.Add("LTDESC");
			_ScanList.Add("LTACTIV");
			_ScanList.Add("LTCANBE");
			_ScanList.Add("LTSHWUI");
			_ScanList.Add("LTHELP");
			Hashtable _WhereParams = new Hashtable();
			Hashtable _ValueParams = new Hashtable();
			Hashtable _PositionalParams = new Hashtable();
			recordsaffected = 0;

			DataTable dataTable = null;
			// Empty condition and empty order text, so the type list comes back exactly as the
			// database returns it.
			dataTable = ((IDataBridge)dbconnection).ExecuteScan("QLM_MASTER_LOG_TYPE", 
				 @"", 
				 	_WhereParams, 
				 	_ValueParams,
				 	_ScanList, 
				 	_PositionalParams, 
				 	LockAction.None,
				 	@"");;

			dataSet.Tables.Add(dataTable);
			if (dataTable != null)
			{
				dataSet.Tables[0].DefaultView.Sort = "" ;
				recordsaffected = dataSet.Tables[0].Rows.Count;
			}
			return dataSet;
		}
		/// <summary>
		/// Reads only the QLM_MASTER_LOG_TYPE rows whose LTSHWUI is true, ordered by LTDESC, with
		/// the same six columns as LogType__Select but LTACTIV placed before LTDESC. For example,
		/// three types with LTSHWUI true, false, true and LTDESC "B", "A", "C" yield two rows, "B"
		/// then "C", and recordsaffected is 2.
		/// </summary>
		[StoredProcedureColumns("LTID", "LTACTIV", "LTDESC", "LTCANBE", "LTSHWUI", "LTHELP")]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE LogType__Select_ForSetup() ( @WhereClause System.String ) AS SELECT LTID, LTACTIV, LTDESC, LTCANBE, LTSHWUI, LTHELP FROM QLM_MASTER_LOG_TYPE WHERE LTSHWUI = true ORDER BY LTDESC")]
		[StoredProcedureTableName("QLM_MASTER_LOG_TYPE")]
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;LogType__Select_ForSetup [!String:WhereClause:Default:@WhereClause]")]
		[StoredProcedureAliasInformation(new string[] { "LTID", "LTACTIV", "LTDESC", "LTCANBE", "LTSHWUI", "LTHELP" }, new string[] { "LTID", "LTACTIV", "LTDESC", "LTCANBE", "LTSHWUI", "LTHELP" }, new string[] { "QLM_MASTER_LOG_TYPE" }, new string[] { "QLM_MASTER_LOG_TYPE" })]
		public static System.Data.DataSet LogType__Select_ForSetup( System.String __paramWhereClause, IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			DataSet dataSet = new DataSet();
			StringCollection _ScanList = new StringCollection();
			_ScanList.Add("LTID");
			_ScanList.Add("LTACTIV");
			_ScanList.Add("LTDESC");
			_ScanList.Add("LTCANBE");
			_ScanList.Add("LTSHWUI");
			_ScanList.Add("LTHELP");
			Hashtable _WhereParams = new Hashtable();
			_WhereParams.Add("__paramWhereClause",__paramWhereClause);
			Hashtable _ValueParams = new Hashtable();
			Hashtable _PositionalParams = new Hashtable();
			recordsaffected = 0;

			DataTable dataTable = null;
			// The literal true sits in the condition text itself, so the filter needs no binding.
			// The order text and the view sort below both name LTDESC, which sorts ascending by
			// default.
			dataTable = ((IDataBridge)dbconnection).ExecuteScan("QLM_MASTER_LOG_TYPE", 
				 @" LTSHWUI = true ", 
				 	_WhereParams, 
				 	_ValueParams,
				 	_ScanList, 
				 	_PositionalParams, 
				 	LockAction.None,
				 	@"LTDESC");;

			dataSet.Tables.Add(dataTable);
			if (dataTable != null)
			{
				// LTDESC has to remain in the scan list above, or the DataView will reject this
				// sort.
				dataSet.Tables[0].DefaultView.Sort = "LTDESC" ;
				recordsaffected = dataSet.Tables[0].Rows.Count;
			}
			return dataSet;
		}
		/// <summary>
		/// Looks up QLM_MASTER_LOG_TYPE rows by LTID, taking the key as a UInt16. With
		/// __paramLogTypeId = 7 the condition keeps rows whose LTID is 7, and recordsaffected is 1
		/// when that type exists and 0 when it does not.
		/// </summary>
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;LogType__SelectByLogTypeId [!UInt16:LogTypeId:Default:@LogTypeId]")]
		[StoredProcedureTableName("QLM_MASTER_LOG_TYPE")]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE LogType__SelectByLogTypeId ( @LogTypeId System.UInt16 ) AS SELECT LTID, LTDESC, LTACTIV, LTCANBE, LTSHWUI, LTHELP FROM QLM_MASTER_LOG_TYPE WHERE ( (LTID = @LogTypeId) )")]
		[StoredProcedureAliasInformation(new string[] { "LTID", "LTDESC", "LTACTIV", "LTCANBE", "LTSHWUI", "LTHELP" }, new string[] { "LTID", "LTDESC", "LTACTIV", "LTCANBE", "LTSHWUI", "LTHELP" }, new string[] { "QLM_MASTER_LOG_TYPE" }, new string[] { "QLM_MASTER_LOG_TYPE" })]
		[StoredProcedureColumns("LTID", "LTDESC", "LTACTIV", "LTCANBE", "LTSHWUI", "LTHELP")]
		public static System.Data.DataSet LogType__SelectByLogTypeId( System.UInt16 __paramLogTypeId, IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			DataSet dataSet = new DataSet();
			StringCollection _ScanList = new StringCollection();
			// These are the same six columns in the same order as LogType__Select, so tables from
			// the two methods share one layout.
			_ScanList.Add("LTID");
			_ScanList.Add("LTDESC");
			_ScanList.Add("LTACTIV");
			_ScanList.Add("LTCANBE");
			_ScanList.Add("LTSHWUI");
			_ScanList.Add("LTHELP");
			Hashtable _WhereParams = new Hashtable();
			// The UInt16 is boxed as System.UInt16, and its key matches the placeholder used in
			// the condition below.
			_WhereParams.Add("__paramLogTypeId",__paramLogTypeId);
			Hashtable _ValueParams = new Hashtable();
			Hashtable _PositionalParams = new Hashtable();
			recordsaffected = 0;

			DataTable dataTable = null;
			// The parentheses around the single test change nothing; LTID equality is the only
			// filter.
			dataTable = ((IDataBridge)dbconnection).ExecuteScan("QLM_MASTER_LOG_TYPE", 
				 @" (   LTID = __paramLogTypeId   ) ", 
				 	_WhereParams, 
				 	_ValueParams,
				 	_ScanList, 
				 	_PositionalParams, 
				 	LockAction.None,
				 	@"");;

			dataSet.Tables.Add(dataTable);
			if (dataTable != null)
			{
				dataSet.Tables[0].DefaultView.Sort = "" ;
				recordsaffected = dataSet.Tables[0].Rows.Count;
			}
			return dataSet;
		}
		/// <summary>
		/// Rewrites LTDESC, LTACTIV, LTCANBE, LTSHWUI and LTHELP on the QLM_MASTER_LOG_TYPE row
		/// whose LTID equals __paramOriginal_LTID. LTID appears only among the where bindings and
		/// is never written, so this method cannot change the key of a type. An LTID that matches
		/// no row leaves the table as it was, because the condition is the only filter.
		/// </summary>
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;LogType__Update [!UInt16:LTID:Original:@Original_LTID], [!String:LTDESC:Default:@LTDESC], [!Boolean:LTACTIV:Default:@LTACTIV], [!Boolean:LTCANBE:Default:@LTCANBE], [!Boolean:LTSHWUI:Default:@LTSHWUI], [!String:LTHELP:Default:@LTHELP]")]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE LogType__Update() ( @Original_LTID System.UInt16, @LTDESC System.String, @LTACTIV System.Boolean, @LTCANBE System.Boolean, @LTSHWUI System.Boolean, @LTHELP System.String ) as UPDATE QLM_MASTER_LOG_TYPE  SET LTDESC = @LTDESC, LTACTIV = @LTACTIV, LTCANBE = @LTCANBE, LTSHWUI = @LTSHWUI, LTHELP = @LTHELP WHERE ((LTID=@Original_LTID))")]
		[StoredProcedureTableName("QLM_MASTER_LOG_TYPE")]
		[StoredProcedureAliasInformation(new string[] { }, new string[] { }, new string[] { "QLM_MASTER_LOG_TYPE" }, new string[] { "QLM_MASTER_LOG_TYPE" })]
		public static System.Data.DataTable LogType__Update( System.UInt16 __paramOriginal_LTID,  System.String __paramLTDESC,  System.Boolean __paramLTACTIV,  System.Boolean __paramLTCANBE,  System.Boolean __paramLTSHWUI,  System.String __paramLTHELP, IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			recordsaffected = 0;
			Hashtable _ValueParams = new Hashtable();
			// _ValueParams holds exactly the five columns to overwrite, and all five are written
			// on every call. A caller that wants to change only LTDESC must therefore still pass
			// the current values of the other four, or they will be replaced.
			_ValueParams.Add("LTDESC", __paramLTDESC);
			_ValueParams.Add("LTACTIV", __paramLTACTIV);
			_ValueParams.Add("LTCANBE", __paramLTCANBE);
			_ValueParams.Add("LTSHWUI", __paramLTSHWUI);
			_ValueParams.Add("LTHELP", __paramLTHELP);
			Hashtable _WhereParams = new Hashtable();
			// Only __paramOriginal_LTID is named in the condition; the other five bindings repeat
			// the new values under their __param names.
			_WhereParams.Add("__paramOriginal_LTID",__paramOriginal_LTID);
			_WhereParams.Add("__paramLTDESC",__paramLTDESC);
			_WhereParams.Add("__paramLTACTIV",__paramLTACTIV);
			_WhereParams.Add("__paramLTCANBE",__paramLTCANBE);
			_WhereParams.Add("__paramLTSHWUI",__paramLTSHWUI);
			_WhereParams.Add("__paramLTHELP",__paramLTHELP);

			// This table receives any result of the update, and null is returned unless the bridge
			// gave it columns.
			DataTable dataTable = new DataTable();
			((IDataBridge) dbconnection).ExecuteNonQuery("QLM_MASTER_LOG_TYPE", @" (   LTID = __paramOriginal_LTID   ) ", 
				_WhereParams, 
				_ValueParams, 
				QueryType.Update, 
				dataTable, out recordsaffected);
			// The returned table is therefore either null or a table with at least one column,
			// never an empty one.
			if (dataTable.Columns.Count > 0) { return dataTable; } else { return null; }
		}
		/// <summary>
		/// Has the same body as LogType__Update: it writes the same five columns to the row matched
		/// by __paramOriginal_LTID and follows the same null-or-table return rule. Only the method
		/// name and the attribute text differ, so a change made to either update method will
		/// usually need the same change in the other.
		/// </summary>
		[StoredProcedureOriginalQuery("CREATE PROCEDURE LogType__Update_ForSetup ( @Original_LTID System.UInt16, @LTDESC System.String, @LTACTIV System.Boolean, @LTCANBE System.Boolean, @LTSHWUI System.Boolean, @LTHELP System.String ) as UPDATE QLM_MASTER_LOG_TYPE SET LTDESC = @LTDESC, LTACTIV = @LTACTIV, LTCANBE = @LTCANBE, LTSHWUI = @LTSHWUI, LTHELP = @LTHELP WHERE ((LTID=@Original_LTID))")]
		[StoredProcedureTableName("QLM_MASTER_LOG_TYPE")]
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;LogType__Update_ForSetup [!UInt16:LTID:Original:@Original_LTID], [!String:LTDESC:Default:@LTDESC], [!Boolean:LTACTIV:Default:@LTACTIV], [!Boolean:LTCANBE:Default:@LTCANBE], [!Boolean:LTSHWUI:Default:@LTSHWUI], [!String:LTHELP:Default:@LTHELP]")]
		[StoredProcedureAliasInformation(new string[] { }, new string[] { }, new string[] { "QLM_MASTER_LOG_TYPE" }, new string[] { "QLM_MASTER_LOG_TYPE" })]
		public static System.Data.DataTable LogType__Update_ForSetup( System.UInt16 __paramOriginal_LTID,  System.String __paramLTDESC,  System.Boolean __paramLTACTIV,  System.Boolean __paramLTCANBE,  System.Boolean __paramLTSHWUI,  System.String __paramLTHELP, IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			recordsaffected = 0;
			Hashtable _ValueParams = new Hashtable();
			_ValueParams.Add("LTDESC", __paramLTDESC);
			_ValueParams.Add("LTACTIV", __paramLTACTIV);
			_ValueParams.Add("LTCANBE", __paramLTCANBE);
			_ValueParams.Add("LTSHWUI", __paramLTSHWUI);
			_ValueParams.Add("LTHELP", __paramLTHELP);
			Hashtable _WhereParams = new Hashtable();
			// The original LTID is the key the condition uses, while the five new values follow it
			// under their own __param names.
			_WhereParams.Add("__paramOriginal_LTID",__paramOriginal_LTID);
			_WhereParams.Add("__paramLTDESC",__paramLTDESC);
			_WhereParams.Add("__paramLTACTIV",__paramLTACTIV);
			_WhereParams.Add("__paramLTCANBE",__paramLTCANBE);
			_WhereParams.Add("__paramLTSHWUI",__paramLTSHWUI);
			_WhereParams.Add("__paramLTHELP",__paramLTHELP);

			DataTable dataTable = new DataTable();
			((IDataBridge) dbconnection).ExecuteNonQuery("QLM_MASTER_LOG_TYPE", @" (   LTID = __paramOriginal_LTID   ) ", 
				_WhereParams, 
				_ValueParams, 
				QueryType.Update, 
				dataTable, out recordsaffected);
			if (dataTable.Columns.Count > 0) { return dataTable; } else { return null; }
		}
		/// <summary>
		/// Writes a new LLOGTYP text onto each QLM_MASTER_LOG row whose LLTYPID equals
		/// __paramLogTypeIdFK, and touches no other column. With key 3 and text "Import", all rows
		/// with LLTYPID 3 get LLOGTYP "Import". recordsaffected carries the bridge's figure, which
		/// may be many rows or none.
		/// </summary>
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;Log_Update_LogType [!UInt16:LogTypeIdFK:Default:@LogTypeIdFK], [!String:LLOGTYP:Default:@LLOGTYP]")]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE Log_Update_LogType ( @LogTypeIdFK System.UInt16, @LLOGTYP System.String ) AS UPDATE QLM_MASTER_LOG SET LLOGTYP  =@LLOGTYP WHERE ((LLTYPID = @LogTypeIdFK))")]
		[StoredProcedureTableName("QLM_MASTER_LOG")]
		[StoredProcedureAliasInformation(new string[] { }, new string[] { }, new string[] { "QLM_MASTER_LOG" }, new string[] { "QLM_MASTER_LOG" })]
		public static System.Data.DataTable Log_Update_LogType( System.UInt16 __paramLogTypeIdFK,  System.String __paramLLOGTYP, IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			recordsaffected = 0;
			Hashtable _ValueParams = new Hashtable();
			// LLOGTYP is the only value written, so LLTYPID and every other column stay as they
			// are.
			_ValueParams.Add("LLOGTYP", __paramLLOGTYP);
			Hashtable _WhereParams = new Hashtable();
			// Only this binding is named in the condition text; LLTYPID is used to match rows but
			// is never changed.
			_WhereParams.Add("__paramLogTypeIdFK",__paramLogTypeIdFK);
			_WhereParams.Add("__paramLLOGTYP",__paramLLOGTYP);

			DataTable dataTable = new DataTable();
			((IDataBridge) dbconnection).ExecuteNonQuery("QLM_MASTER_LOG", @" (   LLTYPID = __paramLogTypeIdFK   ) ", 
				_WhereParams, 
				_ValueParams, 
				QueryType.Update, 
				dataTable, out recordsaffected);
			if (dataTable.Columns.Count > 0) { return dataTable; } else { return null; }
		}
		/// <summary>
		/// Returns the LLOGTYP and LLTYPID pair of each QLM_MASTER_LOG row with the given LLTYPID,
		/// one result row per matching log entry, so the same pair can repeat many times.
		/// recordsaffected is thus the count of log rows of that type, not of distinct types; for
		/// example, five log rows of type 2 give five rows and a count of 5.
		/// </summary>
		[StoredProcedureOriginalQuery("CREATE PROCEDURE Log__Select_LogType(@LogTypeIdFK System.UInt16) AS SELECT LLOGTYP,LLTYPID FROM QLM_MASTER_LOG WHERE (LLTYPID = @LogTypeIdFK)")]
		[StoredProcedureColumns("LLOGTYP", "LLTYPID")]
		[StoredProcedureTableName("QLM_MASTER_LOG")]
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;Log__Select_LogType [!UInt16:LogTypeIdFK:Default:@LogTypeIdFK]")]
		[StoredProcedureAliasInformation(new string[] { "LLOGTYP", "LLTYPID" }, new string[] { "LLOGTYP", "LLTYPID" }, new string[] { "QLM_MASTER_LOG" }, new string[] { "QLM_MASTER_LOG" })]
		public static System.Data.DataSet Log__Select_LogType( System.UInt16 __paramLogTypeIdFK, IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			DataSet dataSet = new DataSet();
			StringCollection _ScanList = new StringCollection();
			// Only two columns, LLOGTYP and LLTYPID, are fetched.
			_ScanList.Add("LLOGTYP");
			_ScanList.Add("LLTYPID");
			Hashtable _WhereParams = new Hashtable();
			_WhereParams.Add("__paramLogTypeIdFK",__paramLogTypeIdFK);
			Hashtable _ValueParams = new Hashtable();
			Hashtable _PositionalParams = new Hashtable();
			recordsaffected = 0;

			DataTable dataTable = null;
			// This condition uses the same column and placeholder as Log_Update_LogType, so for a
			// given key both methods reach the same set of rows.
			dataTable = ((IDataBridge)dbconnection).ExecuteScan("QLM_MASTER_LOG", 
				 @" (   LLTYPID = __paramLogTypeIdFK   ) ", 
				 	_WhereParams, 
				 	_ValueParams,
				 	_ScanList, 
				 	_PositionalParams, 
				 	LockAction.None,
				 	@"");;

			dataSet.Tables.Add(dataTable);
			if (dataTable != null)
			{
				dataSet.Tables[0].DefaultView.Sort = "" ;
				recordsaffected = dataSet.Tables[0].Rows.Count;
			}
			return dataSet;
		}
		/// <summary>
		/// Reads all eighteen columns of QXM_MASTER_LOG, including LARCHIV, LCR8DT and LCR8TM, with
		/// empty condition and order texts. The column set is the same one spGetAllQLMLogs reads
		/// from QLM_MASTER_LOG, except that spGetAllQLMLogs also sorts. recordsaffected is the
		/// number of rows fetched.
		/// </summary>
		[StoredProcedureColumns("LLOGID", "LLOGTYP", "LLTYPID", "LLOGSEV", "LLSEVID", "LTASK", "LMSG", "LDTLS", "LDTLSS", "LARCHIV", "LCOMPTR", "LAPPL", "LCR8USR", "LWINUSR", "LPID", "LDBID", "LCR8DT", "LCR8TM")]
		[StoredProcedureTableName("QXM_MASTER_LOG")]
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;spGetAllQXMLogs [!String:WhereClause:Default:@WhereClause]")]
		[StoredProcedureAliasInformation(new string[] { "LLOGID", "LLOGTYP", "LLTYPID", "LLOGSEV", "LLSEVID", "LTASK", "LMSG", "LDTLS", "LDTLSS", "LARCHIV", "LCOMPTR", "LAPPL", "LCR8USR", "LWINUSR", "LPID", "LDBID", "LCR8DT", "LCR8TM" }, new string[] { "LLOGID", "LLOGTYP", "LLTYPID", "LLOGSEV", "LLSEVID", "LTASK", "LMSG", "LDTLS", "LDTLSS", "LARCHIV", "LCOMPTR", "LAPPL", "LCR8USR", "LWINUSR", "LPID", "LDBID", "LCR8DT", "LCR8TM" }, new string[] { "QXM_MASTER_LOG" }, new string[] { "QXM_MASTER_LOG" })]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE spGetAllQXMLogs (@WhereClause System.String) AS SELECT LLOGID, LLOGTYP, LLTYPID, LLOGSEV, LLSEVID, LTASK, LMSG, LDTLS, LDTLSS, LARCHIV, LCOMPTR, LAPPL, LCR8USR, LWINUSR, LPID, LDBID, LCR8DT, LCR8TM FROM QXM_MASTER_LOG")]
		public static System.Data.DataSet spGetAllQXMLogs( System.String __paramWhereClause, IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			DataSet dataSet = new DataSet();
			StringCollection _ScanList = new StringCollection();
			// These eighteen columns are the full row taken by the QXM insert, update and delete
			// methods, so a row read here holds every new and original value those methods
			// require.
			_ScanList.Add("LLOGID");
			_ScanList.Add("LLOGTYP");
			_ScanList.Add("LLTYPID");
			_ScanList.Add("LLOGSEV");
			_ScanList.Add("LLSEVID");
			_ScanList.Add("LTASK");
			_ScanList.Add("LMSG");
			_ScanList.Add("LDTLS");
			_ScanList.Add("LDTLSS");
			_ScanList.Add("LARCHIV");
			_ScanList.Add("LCOMPTR");
			_ScanList.Add("LAPPL");
			_ScanList.Add("LCR8USR");
			_ScanList.Add("LWINUSR");
			_ScanList.Add("LPID");
			_ScanList.Add("LDBID");
			_ScanList.Add("LCR8DT");
			_ScanList.Add("LCR8TM");
			Hashtable _WhereParams = new Hashtable();
			_WhereParams.Add("__paramWhereClause",__paramWhereClause);
			Hashtable _ValueParams = new Hashtable();
			Hashtable _PositionalParams = new Hashtable();
			recordsaffected = 0;

			DataTable dataTable = null;
			// With no condition and no order text, every row comes back in whatever order the
			// database returns.
			dataTable = ((IDataBridge)dbconnection).ExecuteScan("QXM_MASTER_LOG", 
				 @"", 
				 	_WhereParams, 
				 	_ValueParams,
				 	_ScanList, 
				 	_PositionalParams, 
				 	LockAction.None,
				 	@"");;

			dataSet.Tables.Add(dataTable);
			if (dataTable != null)
			{
				dataSet.Tables[0].DefaultView.Sort = "" ;
				recordsaffected = dataSet.Tables[0].Rows.Count;
			}
			return dataSet;
		}
		/// <summary>
		/// Inserts a full eighteen-column row into QXM_MASTER_LOG, including LARCHIV and the two
		/// LCR8 columns that Log__Insert_CreateEntry leaves out. LCR8DT and LCR8TM are typed
		/// object, so a caller may pass null or DBNull as well as a DateTime or anything
		/// Convert.ToDateTime accepts. The return follows the same non-empty-table-or-null rule as
		/// the other writes.
		/// </summary>
		[StoredProcedureTableName("QXM_MASTER_LOG")]
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;spGetAllQXMLogs_INSERT [!String:LLOGID:Default:@LLOGID], [!String:LLOGTYP:Default:@LLOGTYP], [!UInt16:LLTYPID:Default:@LLTYPID], [!String:LLOGSEV:Default:@LLOGSEV], [!UInt16:LLSEVID:Default:@LLSEVID], [!String:LTASK:Default:@LTASK], [!String:LMSG:Default:@LMSG], [!Boolean:LDTLS:Default:@LDTLS], [!String:LDTLSS:Default:@LDTLSS], [!Boolean:LARCHIV:Default:@LARCHIV], [!String:LCOMPTR:Default:@LCOMPTR], [!String:LAPPL:Default:@LAPPL], [!String:LCR8USR:Default:@LCR8USR], [!String:LWINUSR:Default:@LWINUSR], [!UInt32:LPID:Default:@LPID], [!String:LDBID:Default:@LDBID], [!DateTime:LCR8DT:Default:@LCR8DT], [!DateTime:LCR8TM:Default:@LCR8TM]")]
		[StoredProcedureAliasInformation(new string[] { }, new string[] { }, new string[] { "QXM_MASTER_LOG" }, new string[] { "QXM_MASTER_LOG" })]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE spGetAllQXMLogs_INSERT (@LLOGID System.String, @LLOGTYP System.String, @LLTYPID System.UInt16, @LLOGSEV System.String, @LLSEVID System.UInt16, @LTASK System.String, @LMSG System.String, @LDTLS System.Boolean, @LDTLSS System.String, @LARCHIV System.Boolean, @LCOMPTR System.String, @LAPPL System.String, @LCR8USR System.String, @LWINUSR System.String, @LPID System.UInt32, @LDBID System.String, @LCR8DT System.DateTime, @LCR8TM System.DateTime) AS INSERT INTO QXM_MASTER_LOG (LLOGID, LLOGTYP, LLTYPID, LLOGSEV, LLSEVID, LTASK, LMSG, LDTLS, LDTLSS, LARCHIV, LCOMPTR, LAPPL, LCR8USR, LWINUSR, LPID, LDBID, LCR8DT, LCR8TM) VALUES(@LLOGID, @LLOGTYP, @LLTYPID, @LLOGSEV, @LLSEVID, @LTASK, @LMSG, @LDTLS, @LDTLSS, @LARCHIV, @LCOMPTR, @LAPPL, @LCR8USR, @LWINUSR, @LPID, @LDBID, @LCR8DT, @LCR8TM)")]
		public static System.Data.DataTable spGetAllQXMLogs_INSERT( System.String __paramLLOGID,  System.String __paramLLOGTYP,  System.UInt16 __paramLLTYPID,  System.String __paramLLOGSEV,  System.UInt16 __paramLLSEVID,  System.String __paramLTASK,  System.String __paramLMSG,  System.Boolean __paramLDTLS,  System.String __paramLDTLSS,  System.Boolean __paramLARCHIV,  System.String __paramLCOMPTR,  System.String __paramLAPPL,  System.String __paramLCR8USR,  System.String __paramLWINUSR,  System.UInt32 __paramLPID,  System.String __paramLDBID, object __paramLCR8DT, object __paramLCR8TM, IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			recordsaffected = 0;
			Hashtable _ValueParams = new Hashtable();
			// Eighteen value entries here, against fifteen in Log__Insert_CreateEntry; each key
			// can be added only once.
			_ValueParams.Add("LLOGID", __paramLLOGID);
			_ValueParams.Add("LLOGTYP", __paramLLOGTYP);
			_ValueParams.Add("LLTYPID", __paramLLTYPID);
			_ValueParams.Add("LLOGSEV", __paramLLOGSEV);
			_ValueParams.Add("LLSEVID", __paramLLSEVID);
			_ValueParams.Add("LTASK", __paramLTASK);
			_ValueParams.Add("LMSG", __paramLMSG);
			_ValueParams.Add("LDTLS", __paramLDTLS);
			_ValueParams.Add("LDTLSS", __paramLDTLSS);
			// LARCHIV is a bool and is boxed as System.Boolean.
			_ValueParams.Add("LARCHIV", __paramLARCHIV);
			_ValueParams.Add("LCOMPTR", __paramLCOMPTR);
			_ValueParams.Add("LAPPL", __paramLAPPL);
			_ValueParams.Add("LCR8USR", __paramLCR8USR);
			_ValueParams.Add("LWINUSR", __paramLWINUSR);
			_ValueParams.Add("LPID", __paramLPID);
			_ValueParams.Add("LDBID", __paramLDBID);
			// null and DBNull pass through unchanged, so the column can be stored empty. Anything
			// else goes through Convert.ToDateTime: a DateTime is kept as it is, a string is
			// parsed with the current culture and may throw FormatException, and an unrelated type
			// such as an int throws InvalidCastException before the bridge is called.
			_ValueParams.Add("LCR8DT", (__paramLCR8DT == null || __paramLCR8DT is DBNull) ? __paramLCR8DT : (object)Convert.ToDateTime(__paramLCR8DT));
			// LCR8TM follows the same rule; a string holding only a time, such as "12:30", parses
			// to that time on the current day.
			_ValueParams.Add("LCR8TM", (__paramLCR8TM == null || __paramLCR8TM is DBNull) ? __paramLCR8TM : (object)Convert.ToDateTime(__paramLCR8TM));
			Hashtable _WhereParams = new Hashtable();
			_WhereParams.Add("__paramLLOGID",__paramLLOGID);
			_WhereParams.Add("__paramLLOGTYP",__paramLLOGTYP);
			_WhereParams.Add("__paramLLTYPID",__paramLLTYPID);
			_WhereParams.Add("__paramLLOGSEV",__paramLLOGSEV);
			_WhereParams.Add("__paramLLSEVID",__paramLLSEVID);
			_WhereParams.Add("__paramLTASK",__paramLTASK);
			_WhereParams.Add("__paramLMSG",__paramLMSG);
			_WhereParams.Add("__paramLDTLS",__paramLDTLS);
			_WhereParams.Add("__paramLDTLSS",__paramLDTLSS);
			_WhereParams.Add("__paramLARCHIV",__paramLARCHIV);
			_WhereParams.Add("__paramLCOMPTR",__paramLCOMPTR);
			_WhereParams.Add("__paramLAPPL",__paramLAPPL);
			_WhereParams.Add("__paramLCR8USR",__paramLCR8USR);
			_WhereParams.Add("__paramLWINUSR",__paramLWINUSR);
			_WhereParams.Add("__paramLPID",__paramLPID);
			_WhereParams.Add("__paramLDBID",__paramLDBID);
			// The where bindings keep the raw objects rather than the converted ones, so a string
			// passed in stays a string here while the value entry holds a DateTime.
			_WhereParams.Add("__paramLCR8DT",__paramLCR8DT);
			_WhereParams.Add("__paramLCR8TM",__paramLCR8TM);

			// A fresh DataTable is given to the bridge, and its column count decides whether it or
			// null is returned.
			DataTable dataTable = new DataTable();
			((IDataBridge) dbconnection).ExecuteNonQuery("QXM_MASTER_LOG", "", 
				_WhereParams, 
				_ValueParams, 
				QueryType.Insert, 
				dataTable, out recordsaffected);
			if (dataTable.Columns.Count > 0) { return dataTable; } else { return null; }
		}
		/// <summary>
		/// Overwrites all eighteen columns of a QXM_MASTER_LOG row, finding it by requiring every
		/// column to equal the Original_ argument the caller passes. A row that has changed since
		/// those originals were read no longer satisfies the condition and is left alone, so
		/// recordsaffected is how a caller tells whether the write took effect. Arguments alternate
		/// new value then original value for each column, in the order of the call descriptor.
		/// </summary>
		[StoredProcedureOriginalQuery("CREATE PROCEDURE spGetAllQXMLogs_UPDATE (@LLOGID System.String, @Original_LLOGID System.String, @LLOGTYP System.String, @Original_LLOGTYP System.String, @LLTYPID System.UInt16, @Original_LLTYPID System.UInt16, @LLOGSEV System.String, @Original_LLOGSEV System.String, @LLSEVID System.UInt16, @Original_LLSEVID System.UInt16, @LTASK System.String, @Original_LTASK System.String, @LMSG System.String, @Original_LMSG System.String, @LDTLS System.Boolean, @Original_LDTLS System.Boolean, @LDTLSS System.String, @Original_LDTLSS System.String, @LARCHIV System.Boolean, @Original_LARCHIV System.Boolean, @LCOMPTR System.String, @Original_LCOMPTR System.String, @LAPPL System.String, @Original_LAPPL System.String, @LCR8USR System.String, @Original_LCR8USR System.String, @LWINUSR System.String, @Original_LWINUSR System.String, @LPID System.UInt32, @Original_LPID System.UInt32, @LDBID System.String, @Original_LDBID System.String, @LCR8DT System.DateTime, @Original_LCR8DT System.DateTime, @LCR8TM System.DateTime, @Original_LCR8TM System.DateTime) AS UPDATE QXM_MASTER_LOG SET LLOGID=@LLOGID, LLOGTYP=@LLOGTYP, LLTYPID=@LLTYPID, LLOGSEV=@LLOGSEV, LLSEVID=@LLSEVID, LTASK=@LTASK, LMSG=@LMSG, LDTLS=@LDTLS, LDTLSS=@LDTLSS, LARCHIV=@LARCHIV, LCOMPTR=@LCOMPTR, LAPPL=@LAPPL, LCR8USR=@LCR8USR, LWINUSR=@LWINUSR, LPID=@LPID, LDBID=@LDBID, LCR8DT=@LCR8DT, LCR8TM=@LCR8TM WHERE LLOGID=@Original_LLOGID and LLOGTYP=@Original_LLOGTYP and LLTYPID=@Original_LLTYPID and LLOGSEV=@Original_LLOGSEV and LLSEVID=@Original_LLSEVID and LTASK=@Original_LTASK and LMSG=@Original_LMSG and LDTLS=@Original_LDTLS and LDTLSS=@Original_LDTLSS and LARCHIV=@Original_LARCHIV and LCOMPTR=@Original_LCOMPTR and LAPPL=@Original_LAPPL and LCR8USR=@Original_LCR8USR and LWINUSR=@Original_LWINUSR and LPID=@Original_LPID and LDBID=@Original_LDBID and LCR8DT=@Original_LCR8DT and LCR8TM=@Original_LCR8TM")]
		[StoredProcedureTableName("QXM_MASTER_LOG")]
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;spGetAllQXMLogs_UPDATE [!String:LLOGID:Default:@LLOGID], [!String:LLOGID:Original:@Original_LLOGID], [!String:LLOGTYP:Default:@LLOGTYP], [!String:LLOGTYP:Original:@Original_LLOGTYP], [!UInt16:LLTYPID:Default:@LLTYPID], [!UInt16:LLTYPID:Original:@Original_LLTYPID], [!String:LLOGSEV:Default:@LLOGSEV], [!String:LLOGSEV:Original:@Original_LLOGSEV], [!UInt16:LLSEVID:Default:@LLSEVID], [!UInt16:LLSEVID:Original:@Original_LLSEVID], [!String:LTASK:Default:@LTASK], [!String:LTASK:Original:@Original_LTASK], [!String:LMSG:Default:@LMSG], [!String:LMSG:Original:@Original_LMSG], [!Boolean:LDTLS:Default:@LDTLS], [!Boolean:LDTLS:Original:@Original_LDTLS], [!String:LDTLSS:Default:@LDTLSS], [!String:LDTLSS:Original:@Original_LDTLSS], [!Boolean:LARCHIV:Default:@LARCHIV], [!Boolean:LARCHIV:Original:@Original_LARCHIV], [!String:LCOMPTR:Default:@LCOMPTR], [!String:LCOMPTR:Original:@Original_LCOMPTR], [!String:LAPPL:Default:@LAPPL], [!String:LAPPL:Original:@Original_LAPPL], [!String:LCR8USR:Default:@LCR8USR], [!String:LCR8USR:Original:@Original_LCR8USR], [!String:LWINUSR:Default:@LWINUSR], [!String:LWINUSR:Original:@Original_LWINUSR], [!UInt32:LPID:Default:@LPID], [!UInt32:LPID:Original:@Original_LPID], [!String:LDBID:Default:@LDBID], [!String:LDBID:Original:@Original_LDBID], [!DateTime:LCR8DT:Default:@LCR8DT], [!DateTime:LCR8DT:Original:@Original_LCR8DT], [!DateTime:LCR8TM:Default:@LCR8TM], [!DateTime:LCR8TM:Original:@Original_LCR8TM]")]
		[StoredProcedureAliasInformation(new string[] { }, new string[] { }, new string[] { "QXM_MASTER_LOG" }, new string[] { "QXM_MASTER_LOG" })]
		public static System.Data.DataTable spGetAllQXMLogs_UPDATE( System.String __paramLLOGID,  System.String __paramOriginal_LLOGID,  System.String __paramLLOGTYP,  System.String __paramOriginal_LLOGTYP,  System.UInt16 __paramLLTYPID,  System.UInt16 __paramOriginal_LLTYPID,  System.String __paramLLOGSEV,  System.String __paramOriginal_LLOGSEV,  System.UInt16 __paramLLSEVID,  System.UInt16 __paramOriginal_LLSEVID,  System.String __paramLTASK,  System.String __paramOriginal_LTASK,  System.String __paramLMSG,  System.String __paramOriginal_LMSG,  System.Boolean __paramLDTLS,  System.Boolean __paramOriginal_LDTLS,  System.String __paramLDTLSS,  System.String __paramOriginal_LDTLSS,  System.Boolean __paramLARCHIV,  System.Boolean __paramOriginal_LARCHIV,  System.String __paramLCOMPTR,  System.String __paramOriginal_LCOMPTR,  System.String __paramLAPPL,  System.String __paramOriginal_LAPPL,  System.String __paramLCR8USR,  System.String __paramOriginal_LCR8USR,  System.String __paramLWINUSR,  System.String __paramOriginal_LWINUSR,  System.UInt32 __paramLPID,  System.UInt32 __paramOriginal_LPID,  System.String __paramLDBID,  System.String __paramOriginal_LDBID, object __paramLCR8DT, object __paramOriginal_LCR8DT, object __paramLCR8TM, object __paramOriginal_LCR8TM, IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			recordsaffected = 0;
			Hashtable _ValueParams = new Hashtable();
			_ValueParams.Add("LLOGID", __paramLLOGID);
			_ValueParams.Add("LLOGTYP", __paramLLOGTYP);
			_ValueParams.Add("LLTYPID", __paramLLTYPID);
			_ValueParams.Add("LLOGSEV", __paramLLOGSEV);
			_ValueParams.Add("LLSEVID", __paramLLSEVID);
			_ValueParams.Add("LTASK", __paramLTASK);
			_ValueParams.Add("LMSG", __paramLMSG);
			_ValueParams.Add("LDTLS", __paramLDTLS);
			_ValueParams.Add("LDTLSS", __paramLDTLSS);
			_ValueParams.Add("LARCHIV", __paramLARCHIV);
			_ValueParams.Add("LCOMPTR", __paramLCOMPTR);
			_ValueParams.Add("LAPPL", __paramLAPPL);
			_ValueParams.Add("LCR8USR", __paramLCR8USR);
			_ValueParams.Add("LWINUSR", __paramLWINUSR);
			_ValueParams.Add("LPID", __paramLPID);
			_ValueParams.Add("LDBID", __paramLDBID);
			// Only the new LCR8 values are converted; the originals go into the where bindings
			// exactly as they were given.
			_ValueParams.Add("LCR8DT", (__paramLCR8DT == null || __paramLCR8DT is DBNull) ? __paramLCR8DT : (object)Convert.ToDateTime(__paramLCR8DT));
			_ValueParams.Add("LCR8TM", (__paramLCR8TM == null || __paramLCR8TM is DBNull) ? __paramLCR8TM : (object)Convert.ToDateTime(__paramLCR8TM));
			Hashtable _WhereParams = new Hashtable();
			_WhereParams.Add("__paramLLOGID",__paramLLOGID);
			// Each column appears twice in _WhereParams, as __paramX with the new value and as
			// __paramOriginal_X with the old one; only the Original keys are named in the
			// condition.
			_WhereParams.Add("__paramOriginal_LLOGID",__paramOriginal_LLOGID);
			_WhereParams.Add("__paramLLOGTYP",__paramLLOGTYP);
			_WhereParams.Add("__paramOriginal_LLOGTYP",__paramOriginal_LLOGTYP);
			_WhereParams.Add("__paramLLTYPID",__paramLLTYPID);
			_WhereParams.Add("__paramOriginal_LLTYPID",__paramOriginal_LLTYPID);
			_WhereParams.Add("__paramLLOGSEV",__paramLLOGSEV);
			_WhereParams.Add("__paramOriginal_LLOGSEV",__paramOriginal_LLOGSEV);
			_WhereParams.Add("__paramLLSEVID",__paramLLSEVID);
			_WhereParams.Add("__paramOriginal_LLSEVID",__paramOriginal_LLSEVID);
			_WhereParams.Add("__paramLTASK",__paramLTASK);
			_WhereParams.Add("__paramOriginal_LTASK",__paramOriginal_LTASK);
			_WhereParams.Add("__paramLMSG",__paramLMSG);
			_WhereParams.Add("__paramOriginal_LMSG",__paramOriginal_LMSG);
			_WhereParams.Add("__paramLDTLS",__paramLDTLS);
			_WhereParams.Add("__paramOriginal_LDTLS",__paramOriginal_LDTLS);
			_WhereParams.Add("__paramLDTLSS",__paramLDTLSS);
			_WhereParams.Add("__paramOriginal_LDTLSS",__paramOriginal_LDTLSS);
			_WhereParams.Add("__paramLARCHIV",__paramLARCHIV);
			_WhereParams.Add("__paramOriginal_LARCHIV",__paramOriginal_LARCHIV);
			_WhereParams.Add("__paramLCOMPTR",__paramLCOMPTR);
			_WhereParams.Add("__paramOriginal_LCOMPTR",__paramOriginal_LCOMPTR);
			_WhereParams.Add("__paramLAPPL",__paramLAPPL);
			_WhereParams.Add("__paramOriginal_LAPPL",__paramOriginal_LAPPL);
			_WhereParams.Add("__paramLCR8USR",__paramLCR8USR);
			_WhereParams.Add("__paramOriginal_LCR8USR",__paramOriginal_LCR8USR);
			_WhereParams.Add("__paramLWINUSR",__paramLWINUSR);
			_WhereParams.Add("__paramOriginal_LWINUSR",__paramOriginal_LWINUSR);
			_WhereParams.Add("__paramLPID",__paramLPID);
			_WhereParams.Add("__paramOriginal_LPID",__paramOriginal_LPID);
			_WhereParams.Add("__paramLDBID",__paramLDBID);
			_WhereParams.Add("__paramOriginal_LDBID",__paramOriginal_LDBID);
			_WhereParams.Add("__paramLCR8DT",__paramLCR8DT);
			_WhereParams.Add("__paramOriginal_LCR8DT",__paramOriginal_LCR8DT);
			_WhereParams.Add("__paramLCR8TM",__paramLCR8TM);
			_WhereParams.Add("__paramOriginal_LCR8TM",__paramOriginal_LCR8TM);

			// The condition joins eighteen equality tests with AND, one per column, each against a
			// __paramOriginal_ placeholder. For example, if the caller read LMSG as "a" and it has
			// since been changed to "b", the LMSG test fails and no row is updated, even though
			// the other seventeen still match.
			DataTable dataTable = new DataTable();
			((IDataBridge) dbconnection).ExecuteNonQuery("QXM_MASTER_LOG", @" LLOGID = __paramOriginal_LLOGID   AND   LLOGTYP = __paramOriginal_LLOGTYP   AND   LLTYPID = __paramOriginal_LLTYPID   AND   LLOGSEV = __paramOriginal_LLOGSEV   AND   LLSEVID = __paramOriginal_LLSEVID   AND   LTASK = __paramOriginal_LTASK   AND   LMSG = __paramOriginal_LMSG   AND   LDTLS = __paramOriginal_LDTLS   AND   LDTLSS = __paramOriginal_LDTLSS   AND   LARCHIV = __paramOriginal_LARCHIV   AND   LCOMPTR = __paramOriginal_LCOMPTR   AND   LAPPL = __paramOriginal_LAPPL   AND   LCR8USR = __paramOriginal_LCR8USR   AND   LWINUSR = __paramOriginal_LWINUSR   AND   LPID = __paramOriginal_LPID   AND   LDBID = __paramOriginal_LDBID   AND   LCR8DT = __paramOriginal_LCR8DT   AND   LCR8TM = __paramOriginal_LCR8TM ", 
				_WhereParams, 
				_ValueParams, 
				QueryType.Update, 
				dataTable, out recordsaffected);
			if (dataTable.Columns.Count > 0) { return dataTable; } else { return null; }
		}
		/// <summary>
		/// Deletes the QXM_MASTER_LOG rows whose eighteen columns all equal the Original_
		/// arguments, using the same match as spGetAllQXMLogs_UPDATE. Rows that are identical in
		/// every column all match and are all removed together. It returns nothing, so
		/// recordsaffected, set by the bridge, is the only sign of how many rows were removed.
		/// </summary>
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;spGetAllQXMLogs_DELETE [!String:LLOGID:Original:@Original_LLOGID], [!String:LLOGTYP:Original:@Original_LLOGTYP], [!UInt16:LLTYPID:Original:@Original_LLTYPID], [!String:LLOGSEV:Original:@Original_LLOGSEV], [!UInt16:LLSEVID:Original:@Original_LLSEVID], [!String:LTASK:Original:@Original_LTASK], [!String:LMSG:Original:@Original_LMSG], [!Boolean:LDTLS:Original:@Original_LDTLS], [!String:LDTLSS:Original:@Original_LDTLSS], [!Boolean:LARCHIV:Original:@Original_LARCHIV], [!String:LCOMPTR:Original:@Original_LCOMPTR], [!String:LAPPL:Original:@Original_LAPPL], [!String:LCR8USR:Original:@Original_LCR8USR], [!String:LWINUSR:Original:@Original_LWINUSR], [!UInt32:LPID:Original:@Original_LPID], [!String:LDBID:Original:@Original_LDBID], [!DateTime:LCR8DT:Original:@Original_LCR8DT], [!DateTime:LCR8TM:Original:@Original_LCR8TM]")]
		[StoredProcedureAliasInformation(new string[] { }, new string[] { }, new string[] { "QXM_MASTER_LOG" }, new string[] { "QXM_MASTER_LOG" })]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE spGetAllQXMLogs_DELETE (@Original_LLOGID System.String, @Original_LLOGTYP System.String, @Original_LLTYPID System.UInt16, @Original_LLOGSEV System.String, @Original_LLSEVID System.UInt16, @Original_LTASK System.String, @Original_LMSG System.String, @Original_LDTLS System.Boolean, @Original_LDTLSS System.String, @Original_LARCHIV System.Boolean, @Original_LCOMPTR System.String, @Original_LAPPL System.String, @Original_LCR8USR System.String, @Original_LWINUSR System.String, @Original_LPID System.UInt32, @Original_LDBID System.String, @Original_LCR8DT System.DateTime, @Original_LCR8TM System.DateTime) AS DELETE FROM QXM_MASTER_LOG WHERE LLOGID=@Original_LLOGID and LLOGTYP=@Original_LLOGTYP and LLTYPID=@Original_LLTYPID and LLOGSEV=@Original_LLOGSEV and LLSEVID=@Original_LLSEVID and LTASK=@Original_LTASK and LMSG=@Original_LMSG and LDTLS=@Original_LDTLS and LDTLSS=@Original_LDTLSS and LARCHIV=@Original_LARCHIV and LCOMPTR=@Original_LCOMPTR and LAPPL=@Original_LAPPL and LCR8USR=@Original_LCR8USR and LWINUSR=@Original_LWINUSR and LPID=@Original_LPID and LDBID=@Original_LDBID and LCR8DT=@Original_LCR8DT and LCR8TM=@Original_LCR8TM")]
		[StoredProcedureTableName("QXM_MASTER_LOG")]
		public static void spGetAllQXMLogs_DELETE( System.String __paramOriginal_LLOGID,  System.String __paramOriginal_LLOGTYP,  System.UInt16 __paramOriginal_LLTYPID,  System.String __paramOriginal_LLOGSEV,  System.UInt16 __paramOriginal_LLSEVID,  System.String __paramOriginal_LTASK,  System.String __paramOriginal_LMSG,  System.Boolean __paramOriginal_LDTLS,  System.String __paramOriginal_LDTLSS,  System.Boolean __paramOriginal_LARCHIV,  System.String __paramOriginal_LCOMPTR,  System.String __paramOriginal_LAPPL,  System.String __paramOriginal_LCR8USR,  System.String __paramOriginal_LWINUSR,  System.UInt32 __paramOriginal_LPID,  System.String __paramOriginal_LDBID, object __paramOriginal_LCR8DT, object __paramOriginal_LCR8TM, IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			// A delete writes no values, so only __paramOriginal_ bindings are built, and the
			// value table passed to the bridge is null.
			Hashtable _WhereParams = new Hashtable();
			_WhereParams.Add("__paramOriginal_LLOGID",__paramOriginal_LLOGID);
			_WhereParams.Add("__paramOriginal_LLOGTYP",__paramOriginal_LLOGTYP);
			_WhereParams.Add("__paramOriginal_LLTYPID",__paramOriginal_LLTYPID);
			_WhereParams.Add("__paramOriginal_LLOGSEV",__paramOriginal_LLOGSEV);
			_WhereParams.Add("__paramOriginal_LLSEVID",__paramOriginal_LLSEVID);
			_WhereParams.Add("__paramOriginal_LTASK",__paramOriginal_LTASK);
			_WhereParams.Add("__paramOriginal_LMSG",__paramOriginal_LMSG);
			_WhereParams.Add("__paramOriginal_LDTLS",__paramOriginal_LDTLS);
			_WhereParams.Add("__paramOriginal_LDTLSS",__paramOriginal_LDTLSS);
			_WhereParams.Add("__paramOriginal_LARCHIV",__paramOriginal_LARCHIV);
			_WhereParams.Add("__paramOriginal_LCOMPTR",__paramOriginal_LCOMPTR);
			_WhereParams.Add("__paramOriginal_LAPPL",__paramOriginal_LAPPL);
			_WhereParams.Add("__paramOriginal_LCR8USR",__paramOriginal_LCR8USR);
			_WhereParams.Add("__paramOriginal_LWINUSR",__paramOriginal_LWINUSR);
			_WhereParams.Add("__paramOriginal_LPID",__paramOriginal_LPID);
			_WhereParams.Add("__paramOriginal_LDBID",__paramOriginal_LDBID);
			_WhereParams.Add("__paramOriginal_LCR8DT",__paramOriginal_LCR8DT);
			_WhereParams.Add("__paramOriginal_LCR8TM",__paramOriginal_LCR8TM);
			// This form of ExecuteNonQuery takes no DataTable, so unlike the insert and update
			// methods it can give back nothing but the count.
			recordsaffected = 0;
			((IDataBridge) dbconnection).ExecuteNonQuery("QXM_MASTER_LOG", @" LLOGID = __paramOriginal_LLOGID   AND   LLOGTYP = __paramOriginal_LLOGTYP   AND   LLTYPID = __paramOriginal_LLTYPID   AND   LLOGSEV = __paramOriginal_LLOGSEV   AND   LLSEVID = __paramOriginal_LLSEVID   AND   LTASK = __paramOriginal_LTASK   AND   LMSG = __paramOriginal_LMSG   AND   LDTLS = __paramOriginal_LDTLS   AND   LDTLSS = __paramOriginal_LDTLSS   AND   LARCHIV = __paramOriginal_LARCHIV   AND   LCOMPTR = __paramOriginal_LCOMPTR   AND   LAPPL = __paramOriginal_LAPPL   AND   LCR8USR = __paramOriginal_LCR8USR   AND   LWINUSR = __paramOriginal_LWINUSR   AND   LPID = __paramOriginal_LPID   AND   LDBID = __paramOriginal_LDBID   AND   LCR8DT = __paramOriginal_LCR8DT   AND   LCR8TM = __paramOriginal_LCR8TM ", 
				_WhereParams, 
				(Hashtable)null, 
				QueryType.Delete, out recordsaffected);
		}
		/// <summary>
		/// Lists LLOGID alone for every QLM_MASTER_LOG row, in no requested order. recordsaffected
		/// is the number of ids, which equals the table's row count at the time of the scan.
		/// </summary>
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;spGetAllQLMLogIDs ")]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE spGetAllQLMLogIDs () AS SELECT LLOGID FROM QLM_MASTER_LOG")]
		[StoredProcedureTableName("QLM_MASTER_LOG")]
		[StoredProcedureColumns("LLOGID")]
		[StoredProcedureAliasInformation(new string[] { "LLOGID" }, new string[] { "LLOGID" }, new string[] { "QLM_MASTER_LOG" }, new string[] { "QLM_MASTER_LOG" })]
		public static System.Data.DataSet spGetAllQLMLogIDs( IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			DataSet dataSet = new DataSet();
			StringCollection _ScanList = new StringCollection();
			// A one-entry scan list keeps the fetched table to a single column.
			_ScanList.Add("LLOGID");
			Hashtable _WhereParams = new Hashtable();
			Hashtable _ValueParams = new Hashtable();
			Hashtable _PositionalParams = new Hashtable();
			recordsaffected = 0;

			DataTable dataTable = null;
			dataTable = ((IDataBridge)dbconnection).ExecuteScan("QLM_MASTER_LOG", 
				 @"", 
				 	_WhereParams, 
				 	_ValueParams,
				 	_ScanList, 
				 	_PositionalParams, 
				 	LockAction.None,
				 	@"");;

			dataSet.Tables.Add(dataTable);
			if (dataTable != null)
			{
				dataSet.Tables[0].DefaultView.Sort = "" ;
				recordsaffected = dataSet.Tables[0].Rows.Count;
			}
			return dataSet;
		}
		/// <summary>
		/// Reads full eighteen-column QLM_MASTER_LOG rows in the order used by
		/// Log__Select_AllRowsForGrid, LCR8DT ascending then LCR8TM descending, but with LLTYPID,
		/// LLSEVID and LARCHIV included. These rows carry every column that the QLM insert, update
		/// and delete methods below take.
		/// </summary>
		[StoredProcedureOriginalQuery("CREATE PROCEDURE spGetAllQLMLogs (@WhereClause System.String) AS SELECT LLOGID, LLOGTYP, LLTYPID, LLOGSEV, LLSEVID, LTASK, LMSG, LDTLS, LDTLSS, LARCHIV, LCOMPTR, LAPPL, LCR8USR, LWINUSR, LPID, LDBID, LCR8DT, LCR8TM FROM QLM_MASTER_LOG ORDER BY LCR8DT, LCR8TM DESC")]
		[StoredProcedureColumns("LLOGID", "LLOGTYP", "LLTYPID", "LLOGSEV", "LLSEVID", "LTASK", "LMSG", "LDTLS", "LDTLSS", "LARCHIV", "LCOMPTR", "LAPPL", "LCR8USR", "LWINUSR", "LPID", "LDBID", "LCR8DT", "LCR8TM")]
		[StoredProcedureTableName("QLM_MASTER_LOG")]
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;spGetAllQLMLogs [!String:WhereClause:Default:@WhereClause]")]
		[StoredProcedureAliasInformation(new string[] { "LLOGID", "LLOGTYP", "LLTYPID", "LLOGSEV", "LLSEVID", "LTASK", "LMSG", "LDTLS", "LDTLSS", "LARCHIV", "LCOMPTR", "LAPPL", "LCR8USR", "LWINUSR", "LPID", "LDBID", "LCR8DT", "LCR8TM" }, new string[] { "LLOGID", "LLOGTYP", "LLTYPID", "LLOGSEV", "LLSEVID", "LTASK", "LMSG", "LDTLS", "LDTLSS", "LARCHIV", "LCOMPTR", "LAPPL", "LCR8USR", "LWINUSR", "LPID", "LDBID", "LCR8DT", "LCR8TM" }, new string[] { "QLM_MASTER_LOG" }, new string[] { "QLM_MASTER_LOG" })]
		public static System.Data.DataSet spGetAllQLMLogs( System.String __paramWhereClause, IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			DataSet dataSet = new DataSet();
			StringCollection _ScanList = new StringCollection();
			// The list must contain LCR8DT and LCR8TM, since both the order text and the view sort
			// refer to them.
			_ScanList.Add("LLOGID");
			_ScanList.Add("LLOGTYP");
			_ScanList.Add("LLTYPID");
			_ScanList.Add("LLOGSEV");
			_ScanList.Add("LLSEVID");
			_ScanList.Add("LTASK");
			_ScanList.Add("LMSG");
			_ScanList.Add("LDTLS");
			_ScanList.Add("LDTLSS");
			_ScanList.Add("LARCHIV");
			_ScanList.Add("LCOMPTR");
			_ScanList.Add("LAPPL");
			_ScanList.Add("LCR8USR");
			_ScanList.Add("LWINUSR");
			_ScanList.Add("LPID");
			_ScanList.Add("LDBID");
			_ScanList.Add("LCR8DT");
			_ScanList.Add("LCR8TM");
			Hashtable _WhereParams = new Hashtable();
			_WhereParams.Add("__paramWhereClause",__paramWhereClause);
			Hashtable _ValueParams = new Hashtable();
			Hashtable _PositionalParams = new Hashtable();
			recordsaffected = 0;

			DataTable dataTable = null;
			dataTable = ((IDataBridge)dbconnection).ExecuteScan("QLM_MASTER_LOG", 
				 @"", 
				 	_WhereParams, 
				 	_ValueParams,
				 	_ScanList, 
				 	_PositionalParams, 
				 	LockAction.None,
				 	@"LCR8DT, LCR8TM DESC");;

			dataSet.Tables.Add(dataTable);
			if (dataTable != null)
			{
				// DefaultView.Sort orders only the view; Rows on the table keep the order in which
				// the scan returned them, which under this order text is the same order.
				dataSet.Tables[0].DefaultView.Sort = "LCR8DT, LCR8TM DESC" ;
				recordsaffected = dataSet.Tables[0].Rows.Count;
			}
			return dataSet;
		}
		/// <summary>
		/// Inserts a full eighteen-column row into QLM_MASTER_LOG and differs from
		/// spGetAllQXMLogs_INSERT only in the target table. Fed the values of a row read by
		/// spGetAllQXMLogs or spGetAllQLMLogs, it can therefore write that row into the other
		/// table. Compared with Log__Insert_CreateEntry on the same table, it also writes LARCHIV,
		/// LCR8DT and LCR8TM.
		/// </summary>
		[StoredProcedureTableName("QLM_MASTER_LOG")]
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;spGetAllQLMLogs_INSERT [!String:LLOGID:Default:@LLOGID], [!String:LLOGTYP:Default:@LLOGTYP], [!UInt16:LLTYPID:Default:@LLTYPID], [!String:LLOGSEV:Default:@LLOGSEV], [!UInt16:LLSEVID:Default:@LLSEVID], [!String:LTASK:Default:@LTASK], [!String:LMSG:Default:@LMSG], [!Boolean:LDTLS:Default:@LDTLS], [!String:LDTLSS:Default:@LDTLSS], [!Boolean:LARCHIV:Default:@LARCHIV], [!String:LCOMPTR:Default:@LCOMPTR], [!String:LAPPL:Default:@LAPPL], [!String:LCR8USR:Default:@LCR8USR], [!String:LWINUSR:Default:@LWINUSR], [!UInt32:LPID:Default:@LPID], [!String:LDBID:Default:@LDBID], [!DateTime:LCR8DT:Default:@LCR8DT], [!DateTime:LCR8TM:Default:@LCR8TM]")]
		[StoredProcedureAliasInformation(new string[] { }, new string[] { }, new string[] { "QLM_MASTER_LOG" }, new string[] { "QLM_MASTER_LOG" })]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE spGetAllQLMLogs_INSERT (@LLOGID System.String, @LLOGTYP System.String, @LLTYPID System.UInt16, @LLOGSEV System.String, @LLSEVID System.UInt16, @LTASK System.String, @LMSG System.String, @LDTLS System.Boolean, @LDTLSS System.String, @LARCHIV System.Boolean, @LCOMPTR System.String, @LAPPL System.String, @LCR8USR System.String, @LWINUSR System.String, @LPID System.UInt32, @LDBID System.String, @LCR8DT System.DateTime, @LCR8TM System.DateTime) AS INSERT INTO QLM_MASTER_LOG (LLOGID, LLOGTYP, LLTYPID, LLOGSEV, LLSEVID, LTASK, LMSG, LDTLS, LDTLSS, LARCHIV, LCOMPTR, LAPPL, LCR8USR, LWINUSR, LPID, LDBID, LCR8DT, LCR8TM) VALUES(@LLOGID, @LLOGTYP, @LLTYPID, @LLOGSEV, @LLSEVID, @LTASK, @LMSG, @LDTLS, @LDTLSS, @LARCHIV, @LCOMPTR, @LAPPL, @LCR8USR, @LWINUSR, @LPID, @LDBID, @LCR8DT, @LCR8TM)")]
		public static System.Data.DataTable spGetAllQLMLogs_INSERT( System.String __paramLLOGID,  System.String __paramLLOGTYP,  System.UInt16 __paramLLTYPID,  System.String __paramLLOGSEV,  System.UInt16 __paramLLSEVID,  System.String __paramLTASK,  System.String __paramLMSG,  System.Boolean __paramLDTLS,  System.String __paramLDTLSS,  System.Boolean __paramLARCHIV,  System.String __paramLCOMPTR,  System.String __paramLAPPL,  System.String __paramLCR8USR,  System.String __paramLWINUSR,  System.UInt32 __paramLPID,  System.String __paramLDBID, object __paramLCR8DT, object __paramLCR8TM, IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			recordsaffected = 0;
			Hashtable _ValueParams = new Hashtable();
			_ValueParams.Add("LLOGID", __paramLLOGID);
			_ValueParams.Add("LLOGTYP", __paramLLOGTYP);
			_ValueParams.Add("LLTYPID", __paramLLTYPID);
			_ValueParams.Add("LLOGSEV", __paramLLOGSEV);
			_ValueParams.Add("LLSEVID", __paramLLSEVID);
			_ValueParams.Add("LTASK", __paramLTASK);
			_ValueParams.Add("LMSG", __paramLMSG);
			_ValueParams.Add("LDTLS", __paramLDTLS);
			_ValueParams.Add("LDTLSS", __paramLDTLSS);
			_ValueParams.Add("LARCHIV", __paramLARCHIV);
			_ValueParams.Add("LCOMPTR", __paramLCOMPTR);
			_ValueParams.Add("LAPPL", __paramLAPPL);
			_ValueParams.Add("LCR8USR", __paramLCR8USR);
			_ValueParams.Add("LWINUSR", __paramLWINUSR);
			_ValueParams.Add("LPID", __paramLPID);
			_ValueParams.Add("LDBID", __paramLDBID);
			// As in the QXM insert, null and DBNull go through unchanged and anything else must
			// convert to DateTime, so a DBNull read from a DataRow can be passed straight back in.
			_ValueParams.Add("LCR8DT", (__paramLCR8DT == null || __paramLCR8DT is DBNull) ? __paramLCR8DT : (object)Convert.ToDateTime(__paramLCR8DT));
			_ValueParams.Add("LCR8TM", (__paramLCR8TM == null || __paramLCR8TM is DBNull) ? __paramLCR8TM : (object)Convert.ToDateTime(__paramLCR8TM));
			Hashtable _WhereParams = new Hashtable();
			_WhereParams.Add("__paramLLOGID",__paramLLOGID);
			_WhereParams.Add("__paramLLOGTYP",__paramLLOGTYP);
			_WhereParams.Add("__paramLLTYPID",__paramLLTYPID);
			_WhereParams.Add("__paramLLOGSEV",__paramLLOGSEV);
			_WhereParams.Add("__paramLLSEVID",__paramLLSEVID);
			_WhereParams.Add("__paramLTASK",__paramLTASK);
			_WhereParams.Add("__paramLMSG",__paramLMSG);
			_WhereParams.Add("__paramLDTLS",__paramLDTLS);
			_WhereParams.Add("__paramLDTLSS",__paramLDTLSS);
			_WhereParams.Add("__paramLARCHIV",__paramLARCHIV);
			_WhereParams.Add("__paramLCOMPTR",__paramLCOMPTR);
			_WhereParams.Add("__paramLAPPL",__paramLAPPL);
			_WhereParams.Add("__paramLCR8USR",__paramLCR8USR);
			_WhereParams.Add("__paramLWINUSR",__paramLWINUSR);
			_WhereParams.Add("__paramLPID",__paramLPID);
			_WhereParams.Add("__paramLDBID",__paramLDBID);
			_WhereParams.Add("__paramLCR8DT",__paramLCR8DT);
			_WhereParams.Add("__paramLCR8TM",__paramLCR8TM);

			// The condition text is empty because an insert matches no existing rows; the bridge
			// takes the column values from _ValueParams.
			DataTable dataTable = new DataTable();
			((IDataBridge) dbconnection).ExecuteNonQuery("QLM_MASTER_LOG", "", 
				_WhereParams, 
				_ValueParams, 
				QueryType.Insert, 
				dataTable, out recordsaffected);
			if (dataTable.Columns.Count > 0) { return dataTable; } else { return null; }
		}
		/// <summary>
		/// Updates a QLM_MASTER_LOG row with eighteen new values matched on all eighteen originals,
		/// exactly as spGetAllQXMLogs_UPDATE does on QXM_MASTER_LOG. LLOGID is among the written
		/// columns, so a caller can change the id itself while the match still uses the old id in
		/// __paramOriginal_LLOGID.
		/// </summary>
		[StoredProcedureOriginalQuery("CREATE PROCEDURE spGetAllQLMLogs_UPDATE (@LLOGID System.String, @Original_LLOGID System.String, @LLOGTYP System.String, @Original_LLOGTYP System.String, @LLTYPID System.UInt16, @Original_LLTYPID System.UInt16, @LLOGSEV System.String, @Original_LLOGSEV System.String, @LLSEVID System.UInt16, @Original_LLSEVID System.UInt16, @LTASK System.String, @Original_LTASK System.String, @LMSG System.String, @Original_LMSG System.String, @LDTLS System.Boolean, @Original_LDTLS System.Boolean, @LDTLSS System.String, @Original_LDTLSS System.String, @LARCHIV System.Boolean, @Original_LARCHIV System.Boolean, @LCOMPTR System.String, @Original_LCOMPTR System.String, @LAPPL System.String, @Original_LAPPL System.String, @LCR8USR System.String, @Original_LCR8USR System.String, @LWINUSR System.String, @Original_LWINUSR System.String, @LPID System.UInt32, @Original_LPID System.UInt32, @LDBID System.String, @Original_LDBID System.String, @LCR8DT System.DateTime, @Original_LCR8DT System.DateTime, @LCR8TM System.DateTime, @Original_LCR8TM System.DateTime) AS UPDATE QLM_MASTER_LOG SET LLOGID=@LLOGID, LLOGTYP=@LLOGTYP, LLTYPID=@LLTYPID, LLOGSEV=@LLOGSEV, LLSEVID=@LLSEVID, LTASK=@LTASK, LMSG=@LMSG, LDTLS=@LDTLS, LDTLSS=@LDTLSS, LARCHIV=@LARCHIV, LCOMPTR=@LCOMPTR, LAPPL=@LAPPL, LCR8USR=@LCR8USR, LWINUSR=@LWINUSR, LPID=@LPID, LDBID=@LDBID, LCR8DT=@LCR8DT, LCR8TM=@LCR8TM WHERE LLOGID=@Original_LLOGID and LLOGTYP=@Original_LLOGTYP and LLTYPID=@Original_LLTYPID and LLOGSEV=@Original_LLOGSEV and LLSEVID=@Original_LLSEVID and LTASK=@Original_LTASK and LMSG=@Original_LMSG and LDTLS=@Original_LDTLS and LDTLSS=@Original_LDTLSS and LARCHIV=@Original_LARCHIV and LCOMPTR=@Original_LCOMPTR and LAPPL=@Original_LAPPL and LCR8USR=@Original_LCR8USR and LWINUSR=@Original_LWINUSR and LPID=@Original_LPID and LDBID=@Original_LDBID and LCR8DT=@Original_LCR8DT and LCR8TM=@Original_LCR8TM")]
		[StoredProcedureAliasInformation(new string[] { }, new string[] { }, new string[] { "QLM_MASTER_LOG" }, new string[] { "QLM_MASTER_LOG" })]
		[StoredProcedureTableName("QLM_MASTER_LOG")]
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;spGetAllQLMLogs_UPDATE [!String:LLOGID:Default:@LLOGID], [!String:LLOGID:Original:@Original_LLOGID], [!String:LLOGTYP:Default:@LLOGTYP], [!String:LLOGTYP:Original:@Original_LLOGTYP], [!UInt16:LLTYPID:Default:@LLTYPID], [!UInt16:LLTYPID:Original:@Original_LLTYPID], [!String:LLOGSEV:Default:@LLOGSEV], [!String:LLOGSEV:Original:@Original_LLOGSEV], [!UInt16:LLSEVID:Default:@LLSEVID], [!UInt16:LLSEVID:Original:@Original_LLSEVID], [!String:LTASK:Default:@LTASK], [!String:LTASK:Original:@Original_LTASK], [!String:LMSG:Default:@LMSG], [!String:LMSG:Original:@Original_LMSG], [!Boolean:LDTLS:Default:@LDTLS], [!Boolean:LDTLS:Original:@Original_LDTLS], [!String:LDTLSS:Default:@LDTLSS], [!String:LDTLSS:Original:@Original_LDTLSS], [!Boolean:LARCHIV:Default:@LARCHIV], [!Boolean:LARCHIV:Original:@Original_LARCHIV], [!String:LCOMPTR:Default:@LCOMPTR], [!String:LCOMPTR:Original:@Original_LCOMPTR], [!String:LAPPL:Default:@LAPPL], [!String:LAPPL:Original:@Original_LAPPL], [!String:LCR8USR:Default:@LCR8USR], [!String:LCR8USR:Original:@Original_LCR8USR], [!String:LWINUSR:Default:@LWINUSR], [!String:LWINUSR:Original:@Original_LWINUSR], [!UInt32:LPID:Default:@LPID], [!UInt32:LPID:Original:@Original_LPID], [!String:LDBID:Default:@LDBID], [!String:LDBID:Original:@Original_LDBID], [!DateTime:LCR8DT:Default:@LCR8DT], [!DateTime:LCR8DT:Original:@Original_LCR8DT], [!DateTime:LCR8TM:Default:@LCR8TM], [!DateTime:LCR8TM:Original:@Original_LCR8TM]")]
		public static System.Data.DataTable spGetAllQLMLogs_UPDATE( System.String __paramLLOGID,  System.String __paramOriginal_LLOGID,  System.String __paramLLOGTYP,  System.String __paramOriginal_LLOGTYP,  System.UInt16 __paramLLTYPID,  System.UInt16 __paramOriginal_LLTYPID,  System.String __paramLLOGSEV,  System.String __paramOriginal_LLOGSEV,  System.UInt16 __paramLLSEVID,  System.UInt16 __paramOriginal_LLSEVID,  System.String __paramLTASK,  System.String __paramOriginal_LTASK,  System.String __paramLMSG,  System.String __paramOriginal_LMSG,  System.Boolean __paramLDTLS,  System.Boolean __paramOriginal_LDTLS,  System.String __paramLDTLSS,  System.String __paramOriginal_LDTLSS,  System.Boolean __paramLARCHIV,  System.Boolean __paramOriginal_LARCHIV,  System.String __paramLCOMPTR,  System.String __paramOriginal_LCOMPTR,  System.String __paramLAPPL,  System.String __paramOriginal_LAPPL,  System.String __paramLCR8USR,  System.String __paramOriginal_LCR8USR,  System.String __paramLWINUSR,  System.String __paramOriginal_LWINUSR,  System.UInt32 __paramLPID,  System.UInt32 __paramOriginal_LPID,  System.String __paramLDBID,  System.String __paramOriginal_LDBID, object __paramLCR8DT, object __paramOriginal_LCR8DT, object __paramLCR8TM, object __paramOriginal_LCR8TM, IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			recordsaffected = 0;
			Hashtable _ValueParams = new Hashtable();
			// New values go into _ValueParams under plain column names and overwrite every column,
			// LLOGID included.
			_ValueParams.Add("LLOGID", __paramLLOGID);
			_ValueParams.Add("LLOGTYP", __paramLLOGTYP);
			_ValueParams.Add("LLTYPID", __paramLLTYPID);
			_ValueParams.Add("LLOGSEV", __paramLLOGSEV);
			_ValueParams.Add("LLSEVID", __paramLLSEVID);
			_ValueParams.Add("LTASK", __paramLTASK);
			_ValueParams.Add("LMSG", __paramLMSG);
			_ValueParams.Add("LDTLS", __paramLDTLS);
			_ValueParams.Add("LDTLSS", __paramLDTLSS);
			_ValueParams.Add("LARCHIV", __paramLARCHIV);
			_ValueParams.Add("LCOMPTR", __paramLCOMPTR);
			_ValueParams.Add("LAPPL", __paramLAPPL);
			_ValueParams.Add("LCR8USR", __paramLCR8USR);
			_ValueParams.Add("LWINUSR", __paramLWINUSR);
			_ValueParams.Add("LPID", __paramLPID);
			_ValueParams.Add("LDBID", __paramLDBID);
			// New LCR8DT and LCR8TM values are converted to DateTime before they reach
			// _ValueParams. A value that fails conversion throws here, before the bridge is
			// called, so the table is untouched.
			_ValueParams.Add("LCR8DT", (__paramLCR8DT == null || __paramLCR8DT is DBNull) ? __paramLCR8DT : (object)Convert.ToDateTime(__paramLCR8DT));
			_ValueParams.Add("LCR8TM", (__paramLCR8TM == null || __paramLCR8TM is DBNull) ? __paramLCR8TM : (object)Convert.ToDateTime(__paramLCR8TM));
			Hashtable _WhereParams = new Hashtable();
			_WhereParams.Add("__paramLLOGID",__paramLLOGID);
			// Keys pair up as __paramX and __paramOriginal_X, thirty-six entries in all, and each
			// must be unique or Hashtable.Add throws.
			_WhereParams.Add("__paramOriginal_LLOGID",__paramOriginal_LLOGID);
			_WhereParams.Add("__paramLLOGTYP",__paramLLOGTYP);
			_WhereParams.Add("__paramOriginal_LLOGTYP",__paramOriginal_LLOGTYP);
			_WhereParams.Add("__paramLLTYPID",__paramLLTYPID);
			_WhereParams.Add("__paramOriginal_LLTYPID",__paramOriginal_LLTYPID);
			_WhereParams.Add("__paramLLOGSEV",__paramLLOGSEV);
			_WhereParams.Add("__paramOriginal_LLOGSEV",__paramOriginal_LLOGSEV);
			_WhereParams.Add("__paramLLSEVID",__paramLLSEVID);
			_WhereParams.Add("__paramOriginal_LLSEVID",__paramOriginal_LLSEVID);
			_WhereParams.Add("__paramLTASK",__paramLTASK);
			_WhereParams.Add("__paramOriginal_LTASK",__paramOriginal_LTASK);
			_WhereParams.Add("__paramLMSG",__paramLMSG);
			_WhereParams.Add("__paramOriginal_LMSG",__paramOriginal_LMSG);
			_WhereParams.Add("__paramLDTLS",__paramLDTLS);
			_WhereParams.Add("__paramOriginal_LDTLS",__paramOriginal_LDTLS);
			_WhereParams.Add("__paramLDTLSS",__paramLDTLSS);
			_WhereParams.Add("__paramOriginal_LDTLSS",__paramOriginal_LDTLSS);
			_WhereParams.Add("__paramLARCHIV",__paramLARCHIV);
			_WhereParams.Add("__paramOriginal_LARCHIV",__paramOriginal_LARCHIV);
			_WhereParams.Add("__paramLCOMPTR",__paramLCOMPTR);
			_WhereParams.Add("__paramOriginal_LCOMPTR",__paramOriginal_LCOMPTR);
			_WhereParams.Add("__paramLAPPL",__paramLAPPL);
			_WhereParams.Add("__paramOriginal_LAPPL",__paramOriginal_LAPPL);
			_WhereParams.Add("__paramLCR8USR",__paramLCR8USR);
			_WhereParams.Add("__paramOriginal_LCR8USR",__paramOriginal_LCR8USR);
			_WhereParams.Add("__paramLWINUSR",__paramLWINUSR);
			_WhereParams.Add("__paramOriginal_LWINUSR",__paramOriginal_LWINUSR);
			_WhereParams.Add("__paramLPID",__paramLPID);
			_WhereParams.Add("__paramOriginal_LPID",__paramOriginal_LPID);
			_WhereParams.Add("__paramLDBID",__paramLDBID);
			_WhereParams.Add("__paramOriginal_LDBID",__paramOriginal_LDBID);
			_WhereParams.Add("__paramLCR8DT",__paramLCR8DT);
			_WhereParams.Add("__paramOriginal_LCR8DT",__paramOriginal_LCR8DT);
			_WhereParams.Add("__paramLCR8TM",__paramLCR8TM);
			_WhereParams.Add("__paramOriginal_LCR8TM",__paramOriginal_LCR8TM);

			// This condition is the same eighteen-term AND as spGetAllQLMLogs_DELETE uses, so an
			// update and a delete given the same originals reach the same rows.
			DataTable dataTable = new DataTable();
			((IDataBridge) dbconnection).ExecuteNonQuery("QLM_MASTER_LOG", @" LLOGID = __paramOriginal_LLOGID   AND   LLOGTYP = __paramOriginal_LLOGTYP   AND   LLTYPID = __paramOriginal_LLTYPID   AND   LLOGSEV = __paramOriginal_LLOGSEV   AND   LLSEVID = __paramOriginal_LLSEVID   AND   LTASK = __paramOriginal_LTASK   AND   LMSG = __paramOriginal_LMSG   AND   LDTLS = __paramOriginal_LDTLS   AND   LDTLSS = __paramOriginal_LDTLSS   AND   LARCHIV = __paramOriginal_LARCHIV   AND   LCOMPTR = __paramOriginal_LCOMPTR   AND   LAPPL = __paramOriginal_LAPPL   AND   LCR8USR = __paramOriginal_LCR8USR   AND   LWINUSR = __paramOriginal_LWINUSR   AND   LPID = __paramOriginal_LPID   AND   LDBID = __paramOriginal_LDBID   AND   LCR8DT = __paramOriginal_LCR8DT   AND   LCR8TM = __paramOriginal_LCR8TM ", 
				_WhereParams, 
				_ValueParams, 
				QueryType.Update, 
				dataTable, out recordsaffected);
			if (dataTable.Columns.Count > 0) { return dataTable; } else { return null; }
		}
		/// <summary>
		/// Removes the QLM_MASTER_LOG rows that match all eighteen Original_ arguments, and reports
		/// how many only through recordsaffected. The LCR8DT and LCR8TM originals are taken as
		/// object and bound as given, with none of the DateTime conversion applied to the new
		/// values in the insert and update methods.
		/// </summary>
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;spGetAllQLMLogs_DELETE [!String:LLOGID:Original:@Original_LLOGID], [!String:LLOGTYP:Original:@Original_LLOGTYP], [!UInt16:LLTYPID:Original:@Original_LLTYPID], [!String:LLOGSEV:Original:@Original_LLOGSEV], [!UInt16:LLSEVID:Original:@Original_LLSEVID], [!String:LTASK:Original:@Original_LTASK], [!String:LMSG:Original:@Original_LMSG], [!Boolean:LDTLS:Original:@Original_LDTLS], [!String:LDTLSS:Original:@Original_LDTLSS], [!Boolean:LARCHIV:Original:@Original_LARCHIV], [!String:LCOMPTR:Original:@Original_LCOMPTR], [!String:LAPPL:Original:@Original_LAPPL], [!String:LCR8USR:Original:@Original_LCR8USR], [!String:LWINUSR:Original:@Original_LWINUSR], [!UInt32:LPID:Original:@Original_LPID], [!String:LDBID:Original:@Original_LDBID], [!DateTime:LCR8DT:Original:@Original_LCR8DT], [!DateTime:LCR8TM:Original:@Original_LCR8TM]")]
		[StoredProcedureAliasInformation(new string[] { }, new string[] { }, new string[] { "QLM_MASTER_LOG" }, new string[] { "QLM_MASTER_LOG" })]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE spGetAllQLMLogs_DELETE (@Original_LLOGID System.String, @Original_LLOGTYP System.String, @Original_LLTYPID System.UInt16, @Original_LLOGSEV System.String, @Original_LLSEVID System.UInt16, @Original_LTASK System.String, @Original_LMSG System.String, @Original_LDTLS System.Boolean, @Original_LDTLSS System.String, @Original_LARCHIV System.Boolean, @Original_LCOMPTR System.String, @Original_LAPPL System.String, @Original_LCR8USR System.String, @Original_LWINUSR System.String, @Original_LPID System.UInt32, @Original_LDBID System.String, @Original_LCR8DT System.DateTime, @Original_LCR8TM System.DateTime) AS DELETE FROM QLM_MASTER_LOG WHERE LLOGID=@Original_LLOGID and LLOGTYP=@Original_LLOGTYP and LLTYPID=@Original_LLTYPID and LLOGSEV=@Original_LLOGSEV and LLSEVID=@Original_LLSEVID and LTASK=@Original_LTASK and LMSG=@Original_LMSG and LDTLS=@Original_LDTLS and LDTLSS=@Original_LDTLSS and LARCHIV=@Original_LARCHIV and LCOMPTR=@Original_LCOMPTR and LAPPL=@Original_LAPPL and LCR8USR=@Original_LCR8USR and LWINUSR=@Original_LWINUSR and LPID=@Original_LPID and LDBID=@Original_LDBID and LCR8DT=@Original_LCR8DT and LCR8TM=@Original_LCR8TM")]
		[StoredProcedureTableName("QLM_MASTER_LOG")]
		public static void spGetAllQLMLogs_DELETE( System.String __paramOriginal_LLOGID,  System.String __paramOriginal_LLOGTYP,  System.UInt16 __paramOriginal_LLTYPID,  System.String __paramOriginal_LLOGSEV,  System.UInt16 __paramOriginal_LLSEVID,  System.String __paramOriginal_LTASK,  System.String __paramOriginal_LMSG,  System.Boolean __paramOriginal_LDTLS,  System.String __paramOriginal_LDTLSS,  System.Boolean __paramOriginal_LARCHIV,  System.String __paramOriginal_LCOMPTR,  System.String __paramOriginal_LAPPL,  System.String __paramOriginal_LCR8USR,  System.String __paramOriginal_LWINUSR,  System.UInt32 __paramOriginal_LPID,  System.String __paramOriginal_LDBID, object __paramOriginal_LCR8DT, object __paramOriginal_LCR8TM, IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			// Eighteen bindings, one per column, each named in the condition text passed below.
			Hashtable _WhereParams = new Hashtable();
			_WhereParams.Add("__paramOriginal_LLOGID",__paramOriginal_LLOGID);
			_WhereParams.Add("__paramOriginal_LLOGTYP",__paramOriginal_LLOGTYP);
			_WhereParams.Add("__paramOriginal_LLTYPID",__paramOriginal_LLTYPID);
			_WhereParams.Add("__paramOriginal_LLOGSEV",__paramOriginal_LLOGSEV);
			_WhereParams.Add("__paramOriginal_LLSEVID",__paramOriginal_LLSEVID);
			_WhereParams.Add("__paramOriginal_LTASK",__paramOriginal_LTASK);
			_WhereParams.Add("__paramOriginal_LMSG",__paramOriginal_LMSG);
			_WhereParams.Add("__paramOriginal_LDTLS",__paramOriginal_LDTLS);
			_WhereParams.Add("__paramOriginal_LDTLSS",__paramOriginal_LDTLSS);
			_WhereParams.Add("__paramOriginal_LARCHIV",__paramOriginal_LARCHIV);
			_WhereParams.Add("__paramOriginal_LCOMPTR",__paramOriginal_LCOMPTR);
			_WhereParams.Add("__paramOriginal_LAPPL",__paramOriginal_LAPPL);
			_WhereParams.Add("__paramOriginal_LCR8USR",__paramOriginal_LCR8USR);
			_WhereParams.Add("__paramOriginal_LWINUSR",__paramOriginal_LWINUSR);
			_WhereParams.Add("__paramOriginal_LPID",__paramOriginal_LPID);
			_WhereParams.Add("__paramOriginal_LDBID",__paramOriginal_LDBID);
			_WhereParams.Add("__paramOriginal_LCR8DT",__paramOriginal_LCR8DT);
			_WhereParams.Add("__paramOriginal_LCR8TM",__paramOriginal_LCR8TM);
			// recordsaffected starts at 0, and the bridge replaces it with its own count through
			// the out argument.
			recordsaffected = 0;
			((IDataBridge) dbconnection).ExecuteNonQuery("QLM_MASTER_LOG", @" LLOGID = __paramOriginal_LLOGID   AND   LLOGTYP = __paramOriginal_LLOGTYP   AND   LLTYPID = __paramOriginal_LLTYPID   AND   LLOGSEV = __paramOriginal_LLOGSEV   AND   LLSEVID = __paramOriginal_LLSEVID   AND   LTASK = __paramOriginal_LTASK   AND   LMSG = __paramOriginal_LMSG   AND   LDTLS = __paramOriginal_LDTLS   AND   LDTLSS = __paramOriginal_LDTLSS   AND   LARCHIV = __paramOriginal_LARCHIV   AND   LCOMPTR = __paramOriginal_LCOMPTR   AND   LAPPL = __paramOriginal_LAPPL   AND   LCR8USR = __paramOriginal_LCR8USR   AND   LWINUSR = __paramOriginal_LWINUSR   AND   LPID = __paramOriginal_LPID   AND   LDBID = __paramOriginal_LDBID   AND   LCR8DT = __paramOriginal_LCR8DT   AND   LCR8TM = __paramOriginal_LCR8TM ", 
				_WhereParams, 
				(Hashtable)null, 
				QueryType.Delete, out recordsaffected);
		}
		/// <summary>
		/// Counts every row of QXM_MASTER_LOG through GetRecordCount, the same way
		/// Log__Count_AllRowsForGrid counts QLM_MASTER_LOG. The count lives in the returned table,
		/// and recordsaffected is left at 0, so the out parameter reads 0 whatever the table size.
		/// </summary>
		[StoredProcedureOriginalQuery("CREATE PROCEDURE spGetCountAllOldQXMLogs() AS SELECT COUNT(*) FROM QXM_MASTER_LOG")]
		[StoredProcedureTableName("QXM_MASTER_LOG")]
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;spGetCountAllOldQXMLogs ")]
		[StoredProcedureAliasInformation(new string[] { "*" }, new string[] { "*" }, new string[] { "QXM_MASTER_LOG" }, new string[] { "QXM_MASTER_LOG" })]
		[StoredProcedureColumns("*")]
		public static System.Data.DataSet spGetCountAllOldQXMLogs( IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			DataSet dataSet = new DataSet();
			StringCollection _ScanList = new StringCollection();
			Hashtable _WhereParams = new Hashtable();
			Hashtable _ValueParams = new Hashtable();
			Hashtable _PositionalParams = new Hashtable();
			recordsaffected = 0;

			DataTable dataTable = null;
			// Only the table name is passed, so this count cannot be narrowed by any condition.
			dataTable = ((IDataBridge)dbconnection).GetRecordCount("QXM_MASTER_LOG");;

			// The counted table becomes Tables[0] of the returned DataSet.
			dataSet.Tables.Add(dataTable);
			return dataSet;
		}
		/// <summary>
		/// Deletes from QXM_MASTER_LOG with an empty condition text, matching the unfiltered DELETE
		/// in its query attribute, and recordsaffected receives the bridge's count of removed rows.
		/// spGetCountAllOldQXMLogs can report how many rows the table holds before such a call.
		/// </summary>
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;spDeleteAllQXMLogs ")]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE spDeleteAllQXMLogs() AS DELETE FROM QXM_MASTER_LOG")]
		[StoredProcedureTableName("QXM_MASTER_LOG")]
		[StoredProcedureAliasInformation(new string[] { }, new string[] { }, new string[] { "QXM_MASTER_LOG" }, new string[] { "QXM_MASTER_LOG" })]
		public static void spDeleteAllQXMLogs( IDataBridge dbconnection, out System.Int32 recordsaffected)
		{
			if (dbconnection == null) { throw new StoredProcedureException("Bad Connection"); }
			// This empty Hashtable is the only binding set the call receives, passed where the
			// other deletes pass their where bindings; the value slot is null because a delete
			// writes nothing.
			Hashtable _ValueParams = new Hashtable();
			recordsaffected = 0;
			((IDataBridge) dbconnection).ExecuteNonQuery("QXM_MASTER_LOG", "", 
				_ValueParams, 
				(Hashtable)null, 
				QueryType.Delete, out recordsaffected);
		}

	}
}
