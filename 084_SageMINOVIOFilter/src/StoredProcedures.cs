/*
 * Reads and writes rows of QYM_MASTER_FILTER_REFERENCE and four related tables: QYM_MASTER_FILTER,
 * QYM_MASTER_FILTERABLE_COLUMN, QYM_MASTER_FILTER_CRITERIA_TERM and
 * QYM_MASTER_FILTER_CRITERIA_TERMVALUE. Each read takes a name and returns a DataSet, filtering on
 * that name directly or through a join on the reference table's FRID. Inserts, updates and deletes
 * pass a column-to-value map and a table of named parameters to IDataBridge.ExecuteNonQuery.
 * Updates and deletes pick the target row by requiring every column to equal its Original_ value.
 * No state is shared between calls, and every method reports a count through recordsaffected.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using Sage.Data.ELNETIA;

namespace Sage.MINOVIO.Filter
{
	/// <summary>
	/// Holds only static methods and no fields, so calls need no instance and share nothing. Every
	/// method follows one pattern: reject a null bridge, build its own Hashtables, make one bridge
	/// call, then report a count through the out parameter recordsaffected.
	/// </summary>
	public class StoredProcedures
	{
		/// <summary>
		/// Reads the QYM_MASTER_FILTER_REFERENCE rows whose FRNAME equals the given name. The
		/// attributes above the method describe its columns, aliases and procedure text, but only
		/// the collections built in the body reach ExecuteScan. A change to the column set must
		/// therefore be made both here and in the attributes.
		/// </summary>
		[StoredProcedureColumns( 
			new string[]{@"FRID",@"FRNAME",@"FRDESC",@"FREDESC",@"FRAUF",@"FRINSEL",@"FRPRSEL"})]
		[StoredProcedureTableName("QYM_MASTER_FILTER_REFERENCE")]
		[StoredProcedureCall(@"call tspath://shared/Sage.MINOVIO.FilterStoredProcedures.dll;Sage.MINOVIO.Filter.StoredProcedures;FilterReference__SelectByName [!String:Name:Default:@Name]")]
		[StoredProcedureAliasInformation(new string[]{@"FilterReferenceId", @"Name", @"Description", @"EntityDescription", @"AllowUnfiltered", @"InitialSelection", @"PersistSelection"}, new string[]{@"FRID",@"FRNAME",@"FRDESC",@"FREDESC",@"FRAUF",@"FRINSEL",@"FRPRSEL"}, new string[]{@"QYM_MASTER_FILTER_REFERENCE"}, new string[]{ @"QYM_MASTER_FILTER_REFERENCE"})]
		[StoredProcedureOriginalQuery(@"CREATE PROCEDURE FilterReference__SelectByName (@Name System.String) AS SELECT FRID as FilterReferenceId, FRNAME as Name, FRDESC as Description, FREDESC as EntityDescription, FRAUF as AllowUnfiltered, FRINSEL as InitialSelection, FRPRSEL as PersistSelection FROM QYM_MASTER_FILTER_REFERENCE WHERE NAME = @Name")]
		public static DataSet FilterReference__SelectByName(string __paramName, IDataBridge dbconnection, out int recordsaffected)
		{
			// A null bridge fails at once with a StoredProcedureException, before any collection
			// is built or the out value is set.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			// The DataSet is the container that is returned. It holds the single table ExecuteScan
			// produces, which callers then reach as Tables[0].
			DataSet dataSet = new DataSet();
			// returnColumns lists the seven physical columns in a fixed order. The columns
			// Hashtable built below has no ordering, so this list is the only ordered record of
			// what is read.
			StringCollection returnColumns = new StringCollection();
			returnColumns.Add(@"FRID");
			returnColumns.Add(@"FRNAME");
			returnColumns.Add(@"FRDESC");
			returnColumns.Add(@"FREDESC");
			returnColumns.Add(@"FRAUF");
			returnColumns.Add(@"FRINSEL");
			returnColumns.Add(@"FRPRSEL");
			// queryParams pairs each placeholder with its value. The key __paramName is spelled
			// exactly like the token in the ExecuteScan condition string, so renaming one side
			// means renaming the other.
			Hashtable queryParams = new Hashtable();
			queryParams.Add(@"__paramName", __paramName);
			// joinParams goes to the bridge empty, because this read covers a single table.
			Hashtable joinParams = new Hashtable();
			// columns pairs each physical column with the alias it is exposed under, for example
			// FRAUF with AllowUnfiltered and FRID with FilterReferenceId. It covers the same seven
			// columns as returnColumns. Hashtable.Add throws on a repeated key, so a column can
			// appear only once.
			Hashtable columns = new Hashtable();
			columns.Add( @"FREDESC", @"EntityDescription" );
			columns.Add( @"FRID", @"FilterReferenceId" );
			columns.Add( @"FRINSEL", @"InitialSelection" );
			columns.Add( @"FRNAME", @"Name" );
			columns.Add( @"FRAUF", @"AllowUnfiltered" );
			columns.Add( @"FRDESC", @"Description" );
			columns.Add( @"FRPRSEL", @"PersistSelection" );
			// The out parameter must be assigned on every path. It stays 0 unless a table comes
			// back, and it then becomes that table's row count.
			recordsaffected = 0;
			DataTable dataTable = null;
			// The condition compares FRNAME with the placeholder __paramName, and the read passes
			// LockAction.None. The alias map and the ordered column list go in together, so the
			// bridge receives both the order and the names.
			dataTable = dbconnection.ExecuteScan(@"QYM_MASTER_FILTER_REFERENCE", @" FRNAME = __paramName ", queryParams, joinParams, returnColumns, columns, LockAction.None, "");
			dataSet.Tables.Add(dataTable);
			if(dataTable !=null)
			{
				// An empty Sort string keeps the default view in the table's own row order instead
				// of sorting it by any column.
				dataSet.Tables[0].DefaultView.Sort = "";
				// For a read, recordsaffected counts the matching rows. For example, two reference
				// rows that share the same FRNAME give 2.
				recordsaffected = dataSet.Tables[0].Rows.Count;
			}
			// The caller gets the DataSet itself, not the bare table, and reads the rows from its
			// first table.
			return dataSet;
		}
		/// <summary>
		/// Inserts one QYM_MASTER_FILTER_REFERENCE row built from the seven values given. The two
		/// bool values are stored as they arrive. Unlike the inserts for QYM_MASTER_FILTER and
		/// QYM_MASTER_FILTER_CRITERIA_TERM, nothing is cast here.
		/// </summary>
		[StoredProcedureOriginalQuery(@"CREATE PROCEDURE FilterReference_INSERT ( @FilterReferenceId System.String, @Name System.String, @Description System.String, @EntityDescription System.String, @AllowUnfiltered System.Boolean, @InitialSelection System.String, @PersistSelection System.Boolean) AS INSERT INTO QYM_MASTER_FILTER_REFERENCE (FRID, FRNAME, FRDESC, FREDESC, FRAUF, FRINSEL, FRPRSEL) VALUES(@FilterReferenceId, @Name, @Description, @EntityDescription, @AllowUnfiltered, @InitialSelection, @PersistSelection)")]
		[StoredProcedureTableName("QYM_MASTER_FILTER_REFERENCE")]
		[StoredProcedureCall(@"call tspath://shared/Sage.MINOVIO.FilterStoredProcedures.dll;Sage.MINOVIO.Filter.StoredProcedures;FilterReference_INSERT [!String:FilterReferenceId:Default:@FilterReferenceId], [!String:Name:Default:@Name], [!String:Description:Default:@Description], [!String:EntityDescription:Default:@EntityDescription], [!Boolean:AllowUnfiltered:Default:@AllowUnfiltered], [!String:InitialSelection:Default:@InitialSelection], [!Boolean:PersistSelection:Default:@PersistSelection]")]
		[StoredProcedureAliasInformation(new string[]{}, new string[]{}, new string[]{@"QYM_MASTER_FILTER_REFERENCE"}, new string[]{ @"QYM_MASTER_FILTER_REFERENCE"})]
		public static DataTable FilterReference_INSERT(string __paramFilterReferenceId, string __paramName, string __paramDescription, string __paramEntityDescription, bool __paramAllowUnfiltered, string __paramInitialSelection, bool __paramPersistSelection, IDataBridge dbconnection, out int recordsaffected)
		{
			// Rejecting a null bridge up front means the ExecuteNonQuery call below can run
			// without any further check on the connection.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			// The value is set before the call, and ExecuteNonQuery then overwrites it through its
			// own out parameter with the count it reports.
			recordsaffected = 0;
			// columns maps each bare column name of the single target table to the value written
			// into it. For an insert, this map is the whole new row.
			Hashtable columns = new Hashtable();
			columns.Add(@"FRID", __paramFilterReferenceId);
			columns.Add(@"FRNAME", __paramName);
			columns.Add(@"FRDESC", __paramDescription);
			columns.Add(@"FREDESC", __paramEntityDescription);
			columns.Add(@"FRAUF", __paramAllowUnfiltered);
			columns.Add(@"FRINSEL", __paramInitialSelection);
			columns.Add(@"FRPRSEL", __paramPersistSelection);
			// queryParams carries the same seven values under their __param keys, which is the
			// parameter-table form every method in this class hands to the bridge.
			Hashtable queryParams = new Hashtable();
			queryParams.Add(@"__paramFilterReferenceId", __paramFilterReferenceId);
			queryParams.Add(@"__paramName", __paramName);
			queryParams.Add(@"__paramDescription", __paramDescription);
			queryParams.Add(@"__paramEntityDescription", __paramEntityDescription);
			queryParams.Add(@"__paramAllowUnfiltered", __paramAllowUnfiltered);
			queryParams.Add(@"__paramInitialSelection", __paramInitialSelection);
			queryParams.Add(@"__paramPersistSelection", __paramPersistSelection);
			// resultTable starts with no columns and is handed to ExecuteNonQuery. Whether it
			// gains any columns decides what the method returns.
			DataTable resultTable = new DataTable();
			// An insert passes an empty condition string together with QueryType.insert, because a
			// new row is not matched against existing rows.
			dbconnection.ExecuteNonQuery(@"QYM_MASTER_FILTER_REFERENCE", "", queryParams, columns, QueryType.insert, resultTable, out recordsaffected);
			// A table is returned only if the call added at least one column to it; otherwise the
			// caller gets null. Callers must therefore check for null before using the result.
			if(resultTable.Columns.Count > 0)
			{
				return resultTable;
			}
			return null;
		}
		/// <summary>
		/// Overwrites the QYM_MASTER_FILTER_REFERENCE row that still holds all seven Original_
		/// values with the seven new values, FRID included. Every column is compared, so a row
		/// changed by anyone after the caller read it no longer meets the condition.
		/// recordsaffected then reports what ExecuteNonQuery counted.
		/// </summary>
		[StoredProcedureCall(@"call tspath://shared/Sage.MINOVIO.FilterStoredProcedures.dll;Sage.MINOVIO.Filter.StoredProcedures;FilterReference_UPDATE [!String:FilterReferenceId:Default:@FilterReferenceId], [!String:FilterReferenceId:Original:@Original_FilterReferenceId], [!String:Name:Default:@Name], [!String:Name:Original:@Original_Name], [!String:Description:Default:@Description], [!String:Description:Original:@Original_Description], [!String:EntityDescription:Default:@EntityDescription], [!String:EntityDescription:Original:@Original_EntityDescription], [!Boolean:AllowUnfiltered:Default:@AllowUnfiltered], [!Boolean:AllowUnfiltered:Original:@Original_AllowUnfiltered], [!String:InitialSelection:Default:@InitialSelection], [!String:InitialSelection:Original:@Original_InitialSelection], [!Boolean:PersistSelection:Default:@PersistSelection], [!Boolean:PersistSelection:Original:@Original_PersistSelection]")]
		[StoredProcedureOriginalQuery(@"CREATE PROCEDURE FilterReference_UPDATE ( @FilterReferenceId System.String, @Original_FilterReferenceId System.String, @Name System.String, @Original_Name System.String, @Description System.String, @Original_Description System.String, @EntityDescription System.String, @Original_EntityDescription System.String, @AllowUnfiltered System.Boolean, @Original_AllowUnfiltered System.Boolean, @InitialSelection System.String, @Original_InitialSelection System.String, @PersistSelection System.Boolean, @Original_PersistSelection System.Boolean) AS UPDATE QYM_MASTER_FILTER_REFERENCE SET FRID=@FilterReferenceId, FRNAME=@Name, FRDESC=@Description, FREDESC=@EntityDescription, FRAUF=@AllowUnfiltered, FRINSEL=@InitialSelection, FRPRSEL=@PersistSelection WHERE FRID=@Original_FilterReferenceId and FRNAME=@Original_Name and FRDESC=@Original_Description and FREDESC=@Original_EntityDescription and FRAUF=@Original_AllowUnfiltered and FRINSEL=@Original_InitialSelection and FRPRSEL=@Original_PersistSelection")]
		[StoredProcedureTableName("QYM_MASTER_FILTER_REFERENCE")]
		[StoredProcedureAliasInformation(new string[]{}, new string[]{}, new string[]{@"QYM_MASTER_FILTER_REFERENCE"}, new string[]{ @"QYM_MASTER_FILTER_REFERENCE"})]
		public static DataTable FilterReference_UPDATE(string __paramFilterReferenceId, string __paramOriginal_FilterReferenceId, string __paramName, string __paramOriginal_Name, string __paramDescription, string __paramOriginal_Description, string __paramEntityDescription, string __paramOriginal_EntityDescription, bool __paramAllowUnfiltered, bool __paramOriginal_AllowUnfiltered, string __paramInitialSelection, string __paramOriginal_InitialSelection, bool __paramPersistSelection, bool __paramOriginal_PersistSelection, IDataBridge dbconnection, out int recordsaffected)
		{
			// This guard runs before any parameter is gathered, so a missing bridge costs nothing
			// beyond the exception.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			// The method gives recordsaffected a value on its own first, as every update here
			// does. After that, ExecuteNonQuery replaces it.
			recordsaffected = 0;
			// columns holds only the new values. Because the Original_ values never enter this
			// map, they cannot be written into the row.
			Hashtable columns = new Hashtable();
			columns.Add(@"FRID", __paramFilterReferenceId);
			columns.Add(@"FRNAME", __paramName);
			columns.Add(@"FRDESC", __paramDescription);
			columns.Add(@"FREDESC", __paramEntityDescription);
			columns.Add(@"FRAUF", __paramAllowUnfiltered);
			columns.Add(@"FRINSEL", __paramInitialSelection);
			columns.Add(@"FRPRSEL", __paramPersistSelection);
			// queryParams holds both sets, the seven new values and their seven Original_
			// counterparts, fourteen keys in all. The condition below refers to the Original_
			// keys.
			Hashtable queryParams = new Hashtable();
			queryParams.Add(@"__paramFilterReferenceId", __paramFilterReferenceId);
			queryParams.Add(@"__paramOriginal_FilterReferenceId", __paramOriginal_FilterReferenceId);
			queryParams.Add(@"__paramName", __paramName);
			queryParams.Add(@"__paramOriginal_Name", __paramOriginal_Name);
			queryParams.Add(@"__paramDescription", __paramDescription);
			queryParams.Add(@"__paramOriginal_Description", __paramOriginal_Description);
			queryParams.Add(@"__paramEntityDescription", __paramEntityDescription);
			queryParams.Add(@"__paramOriginal_EntityDescription", __paramOriginal_EntityDescription);
			queryParams.Add(@"__paramAllowUnfiltered", __paramAllowUnfiltered);
			queryParams.Add(@"__paramOriginal_AllowUnfiltered", __paramOriginal_AllowUnfiltered);
			queryParams.Add(@"__paramInitialSelection", __paramInitialSelection);
			queryParams.Add(@"__paramOriginal_InitialSelection", __paramOriginal_InitialSelection);
			queryParams.Add(@"__paramPersistSelection", __paramPersistSelection);
			queryParams.Add(@"__paramOriginal_PersistSelection", __paramOriginal_PersistSelection);
			DataTable resultTable = new DataTable();
			// The condition joins seven equalities with AND, one per column and each against its
			// Original_ placeholder. For example, if FRNAME was read as A but the table now holds
			// B, FRNAME = __paramOriginal_Name does not hold and the row is not matched.
			dbconnection.ExecuteNonQuery(@"QYM_MASTER_FILTER_REFERENCE", @" FRID = __paramOriginal_FilterReferenceId   AND   FRNAME = __paramOriginal_Name   AND   FRDESC = __paramOriginal_Description   AND   FREDESC = __paramOriginal_EntityDescription   AND   FRAUF = __paramOriginal_AllowUnfiltered   AND   FRINSEL = __paramOriginal_InitialSelection   AND   FRPRSEL = __paramOriginal_PersistSelection ", queryParams, columns, QueryType.update, resultTable, out recordsaffected);
			// As with the insert, a result table with no columns makes the method return null
			// rather than an empty table.
			if(resultTable.Columns.Count > 0)
			{
				return resultTable;
			}
			return null;
		}
		/// <summary>
		/// Removes the QYM_MASTER_FILTER_REFERENCE row that matches all seven Original_ values. The
		/// method takes no new values and returns nothing, so recordsaffected is the only outcome
		/// the caller sees.
		/// </summary>
		[StoredProcedureCall(@"call tspath://shared/Sage.MINOVIO.FilterStoredProcedures.dll;Sage.MINOVIO.Filter.StoredProcedures;FilterReference_DELETE [!String:FilterReferenceId:Original:@Original_FilterReferenceId], [!String:Name:Original:@Original_Name], [!String:Description:Original:@Original_Description], [!String:EntityDescription:Original:@Original_EntityDescription], [!Boolean:AllowUnfiltered:Original:@Original_AllowUnfiltered], [!String:InitialSelection:Original:@Original_InitialSelection], [!Boolean:PersistSelection:Original:@Original_PersistSelection]")]
		[StoredProcedureTableName("QYM_MASTER_FILTER_REFERENCE")]
		[StoredProcedureAliasInformation(new string[]{}, new string[]{}, new string[]{@"QYM_MASTER_FILTER_REFERENCE"}, new string[]{ @"QYM_MASTER_FILTER_REFERENCE"})]
		[StoredProcedureOriginalQuery(@"CREATE PROCEDURE FilterReference_DELETE ( @Original_FilterReferenceId System.String, @Original_Name System.String, @Original_Description System.String, @Original_EntityDescription System.String, @Original_AllowUnfiltered System.Boolean, @Original_InitialSelection System.String, @Original_PersistSelection System.Boolean) AS DELETE FROM QYM_MASTER_FILTER_REFERENCE WHERE FRID=@Original_FilterReferenceId and FRNAME=@Original_Name and FRDESC=@Original_Description and FREDESC=@Original_EntityDescription and FRAUF=@Original_AllowUnfiltered and FRINSEL=@Original_InitialSelection and FRPRSEL=@Original_PersistSelection")]
		public static void FilterReference_DELETE(string __paramOriginal_FilterReferenceId, string __paramOriginal_Name, string __paramOriginal_Description, string __paramOriginal_EntityDescription, bool __paramOriginal_AllowUnfiltered, string __paramOriginal_InitialSelection, bool __paramOriginal_PersistSelection, IDataBridge dbconnection, out int recordsaffected)
		{
			// The same null-bridge guard as the other methods, placed before the parameter table
			// is built.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			// A delete writes no column values, so only the seven Original_ values used to find
			// the row are gathered.
			Hashtable queryParams = new Hashtable();
			queryParams.Add(@"__paramOriginal_FilterReferenceId", __paramOriginal_FilterReferenceId);
			queryParams.Add(@"__paramOriginal_Name", __paramOriginal_Name);
			queryParams.Add(@"__paramOriginal_Description", __paramOriginal_Description);
			queryParams.Add(@"__paramOriginal_EntityDescription", __paramOriginal_EntityDescription);
			queryParams.Add(@"__paramOriginal_AllowUnfiltered", __paramOriginal_AllowUnfiltered);
			queryParams.Add(@"__paramOriginal_InitialSelection", __paramOriginal_InitialSelection);
			queryParams.Add(@"__paramOriginal_PersistSelection", __paramOriginal_PersistSelection);
			// The count is set to 0 here, after the parameters are built, and ExecuteNonQuery then
			// writes its own count over it.
			recordsaffected = 0;
			// Deletes pass null for the column map and use the ExecuteNonQuery overload without a
			// result table. The condition text is identical to the one the update uses for this
			// table.
			dbconnection.ExecuteNonQuery(@"QYM_MASTER_FILTER_REFERENCE", @" FRID = __paramOriginal_FilterReferenceId   AND   FRNAME = __paramOriginal_Name   AND   FRDESC = __paramOriginal_Description   AND   FREDESC = __paramOriginal_EntityDescription   AND   FRAUF = __paramOriginal_AllowUnfiltered   AND   FRINSEL = __paramOriginal_InitialSelection   AND   FRPRSEL = __paramOriginal_PersistSelection ", queryParams, null, QueryType.delete, out recordsaffected);
		}
		/// <summary>
		/// Reads the QYM_MASTER_FILTER rows that belong to the reference with the given name by
		/// joining the two tables on FFRID = FRID. Only QYM_MASTER_FILTER columns come back. The
		/// reference table serves only to turn the name into its FRID.
		/// </summary>
		[StoredProcedureColumns( 
			new string[]{@"QYM_MASTER_FILTER.FID",@"QYM_MASTER_FILTER.FFRID",@"QYM_MASTER_FILTER.FDISNAM",@"QYM_MASTER_FILTER.FFILSRC"})]
		[StoredProcedureTableName("QYM_MASTER_FILTER_REFERENCE")]
		[StoredProcedureCall(@"call tspath://shared/Sage.MINOVIO.FilterStoredProcedures.dll;Sage.MINOVIO.Filter.StoredProcedures;Filter__SelectByFilterReferenceName [!String:Name:Default:@Name]")]
		[StoredProcedureAliasInformation(new string[]{@"FilterId", @"FilterReferenceId", @"DisplayName", @"FilterSourceId"}, new string[]{@"QYM_MASTER_FILTER.FID",@"QYM_MASTER_FILTER.FFRID",@"QYM_MASTER_FILTER.FDISNAM",@"QYM_MASTER_FILTER.FFILSRC"}, new string[]{@"QYM_MASTER_FILTER_REFERENCE", @"QYM_MASTER_FILTER"}, new string[]{ @"QYM_MASTER_FILTER_REFERENCE", @"QYM_MASTER_FILTER"})]
		[StoredProcedureOriginalQuery(@"CREATE PROCEDURE Filter__SelectByFilterReferenceName (@Name System.String) AS SELECT QYM_MASTER_FILTER.FID as FilterId, QYM_MASTER_FILTER.FFRID as FilterReferenceId, QYM_MASTER_FILTER.FDISNAM as DisplayName, QYM_MASTER_FILTER.FFILSRC as FilterSourceId FROM QYM_MASTER_FILTER_REFERENCE, QYM_MASTER_FILTER WHERE QYM_MASTER_FILTER_REFERENCE.FRNAME = @Name AND QYM_MASTER_FILTER.FFRID = QYM_MASTER_FILTER_REFERENCE.FRID")]
		public static DataSet Filter__SelectByFilterReferenceName(string __paramName, IDataBridge dbconnection, out int recordsaffected)
		{
			// Guard against a null bridge before the joined read is prepared.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			DataSet dataSet = new DataSet();
			// Every column is qualified with its table name because two tables take part in the
			// scan, and the qualifier fixes which table each value is read from.
			StringCollection returnColumns = new StringCollection();
			returnColumns.Add(@"QYM_MASTER_FILTER.FID");
			returnColumns.Add(@"QYM_MASTER_FILTER.FFRID");
			returnColumns.Add(@"QYM_MASTER_FILTER.FDISNAM");
			returnColumns.Add(@"QYM_MASTER_FILTER.FFILSRC");
			// The only value the read needs is the reference name, under the same placeholder key
			// the condition uses.
			Hashtable queryParams = new Hashtable();
			queryParams.Add(@"__paramName", __paramName);
			// joinParams goes in empty even though this read joins two tables. The join is written
			// as an equality inside the condition string instead.
			Hashtable joinParams = new Hashtable();
			// columns pairs each qualified column with its alias, for example
			// QYM_MASTER_FILTER.FFRID with FilterReferenceId, using the same four columns as
			// returnColumns.
			Hashtable columns = new Hashtable();
			columns.Add( @"QYM_MASTER_FILTER.FID", @"FilterId" );
			columns.Add( @"QYM_MASTER_FILTER.FFILSRC", @"FilterSourceId" );
			columns.Add( @"QYM_MASTER_FILTER.FDISNAM", @"DisplayName" );
			columns.Add( @"QYM_MASTER_FILTER.FFRID", @"FilterReferenceId" );
			recordsaffected = 0;
			DataTable dataTable = null;
			// The first argument names both tables separated by a comma, and the condition
			// combines the name test with the join FFRID = FRID. For example, a reference with
			// FRID R1 and three filters whose FFRID is R1 yields three rows.
			dataTable = dbconnection.ExecuteScan(@"QYM_MASTER_FILTER_REFERENCE,QYM_MASTER_FILTER", @" QYM_MASTER_FILTER_REFERENCE.FRNAME = __paramName   AND   QYM_MASTER_FILTER.FFRID = QYM_MASTER_FILTER_REFERENCE.FRID ", queryParams, joinParams, returnColumns, columns, LockAction.None, "");
			dataSet.Tables.Add(dataTable);
			if(dataTable !=null)
			{
				// An empty Sort leaves the joined rows in the order the table holds them.
				dataSet.Tables[0].DefaultView.Sort = "";
				// recordsaffected counts filters, not references. For the example above it is 3.
				recordsaffected = dataSet.Tables[0].Rows.Count;
			}
			return dataSet;
		}
		/// <summary>
		/// Inserts one QYM_MASTER_FILTER row. FilterSourceId arrives as a double, matching the
		/// System.Double in the attribute text, but it is written to FFILSRC as an int.
		/// </summary>
		[StoredProcedureOriginalQuery(@"CREATE PROCEDURE Filter_INSERT ( @FilterId System.String, @FilterReferenceId System.String, @DisplayName System.String, @FilterSourceId System.Double) AS INSERT INTO QYM_MASTER_FILTER (FID, FFRID, FDISNAM, FFILSRC) VALUES(@FilterId, @FilterReferenceId, @DisplayName, @FilterSourceId)")]
		[StoredProcedureCall(@"call tspath://shared/Sage.MINOVIO.FilterStoredProcedures.dll;Sage.MINOVIO.Filter.StoredProcedures;Filter_INSERT [!String:FilterId:Default:@FilterId], [!String:FilterReferenceId:Default:@FilterReferenceId], [!String:DisplayName:Default:@DisplayName], [!Double:FilterSourceId:Default:@FilterSourceId]")]
		[StoredProcedureTableName("QYM_MASTER_FILTER")]
		[StoredProcedureAliasInformation(new string[]{}, new string[]{}, new string[]{@"QYM_MASTER_FILTER"}, new string[]{ @"QYM_MASTER_FILTER"})]
		public static DataTable Filter_INSERT(string __paramFilterId, string __paramFilterReferenceId, string __paramDisplayName, double __paramFilterSourceId, IDataBridge dbconnection, out int recordsaffected)
		{
			// The null-bridge guard again, ahead of the cast and the maps.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			recordsaffected = 0;
			Hashtable columns = new Hashtable();
			// columns holds the four new values under their bare column names, ready to form the
			// inserted row.
			columns.Add(@"FID", __paramFilterId);
			columns.Add(@"FFRID", __paramFilterReferenceId);
			columns.Add(@"FDISNAM", __paramDisplayName);
			// The (int) cast truncates toward zero, so 2.7 is stored as 2 and -1.5 as -1, and any
			// fraction is lost before the bridge sees the value.
			columns.Add(@"FFILSRC", (int)__paramFilterSourceId);
			Hashtable queryParams = new Hashtable();
			queryParams.Add(@"__paramFilterId", __paramFilterId);
			queryParams.Add(@"__paramFilterReferenceId", __paramFilterReferenceId);
			queryParams.Add(@"__paramDisplayName", __paramDisplayName);
			// Here the source id stays a double, so the parameter table and the column map hold
			// different types for the same field.
			queryParams.Add(@"__paramFilterSourceId", __paramFilterSourceId);
			DataTable resultTable = new DataTable();
			// Empty condition and QueryType.insert, as with the other inserts. The table name
			// alone tells the bridge where the row goes.
			dbconnection.ExecuteNonQuery(@"QYM_MASTER_FILTER", "", queryParams, columns, QueryType.insert, resultTable, out recordsaffected);
			// Null comes back unless ExecuteNonQuery added columns to resultTable.
			if(resultTable.Columns.Count > 0)
			{
				return resultTable;
			}
			return null;
		}
		/// <summary>
		/// Rewrites the QYM_MASTER_FILTER row that still holds all four Original_ values, FID
		/// included. A row changed since it was read no longer meets the condition.
		/// </summary>
		[StoredProcedureOriginalQuery(@"CREATE PROCEDURE Filter_UPDATE ( @FilterId System.String, @Original_FilterId System.String, @FilterReferenceId System.String, @Original_FilterReferenceId System.String, @DisplayName System.String, @Original_DisplayName System.String, @FilterSourceId System.Double, @Original_FilterSourceId System.Double) AS UPDATE QYM_MASTER_FILTER SET FID=@FilterId, FFRID=@FilterReferenceId, FDISNAM=@DisplayName, FFILSRC=@FilterSourceId WHERE FID=@Original_FilterId and FFRID=@Original_FilterReferenceId and FDISNAM=@Original_DisplayName and FFILSRC=@Original_FilterSourceId")]
		[StoredProcedureAliasInformation(new string[]{}, new string[]{}, new string[]{@"QYM_MASTER_FILTER"}, new string[]{ @"QYM_MASTER_FILTER"})]
		[StoredProcedureTableName("QYM_MASTER_FILTER")]
		[StoredProcedureCall(@"call tspath://shared/Sage.MINOVIO.FilterStoredProcedures.dll;Sage.MINOVIO.Filter.StoredProcedures;Filter_UPDATE [!String:FilterId:Default:@FilterId], [!String:FilterId:Original:@Original_FilterId], [!String:FilterReferenceId:Default:@FilterReferenceId], [!String:FilterReferenceId:Original:@Original_FilterReferenceId], [!String:DisplayName:Default:@DisplayName], [!String:DisplayName:Original:@Original_DisplayName], [!Double:FilterSourceId:Default:@FilterSourceId], [!Double:FilterSourceId:Original:@Original_FilterSourceId]")]
		public static DataTable Filter_UPDATE(string __paramFilterId, string __paramOriginal_FilterId, string __paramFilterReferenceId, string __paramOriginal_FilterReferenceId, string __paramDisplayName, string __paramOriginal_DisplayName, double __paramFilterSourceId, double __paramOriginal_FilterSourceId, IDataBridge dbconnection, out int recordsaffected)
		{
			// The update stops here on a null bridge, before either map exists.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			recordsaffected = 0;
			Hashtable columns = new Hashtable();
			columns.Add(@"FID", __paramFilterId);
			columns.Add(@"FFRID", __paramFilterReferenceId);
			columns.Add(@"FDISNAM", __paramDisplayName);
			// The new source id is truncated to an int for the column map, so 5.9 is written as 5.
			columns.Add(@"FFILSRC", (int)__paramFilterSourceId);
			// queryParams holds eight keys: each new value next to its Original_ counterpart, with
			// both source ids kept as doubles.
			Hashtable queryParams = new Hashtable();
			queryParams.Add(@"__paramFilterId", __paramFilterId);
			queryParams.Add(@"__paramOriginal_FilterId", __paramOriginal_FilterId);
			queryParams.Add(@"__paramFilterReferenceId", __paramFilterReferenceId);
			queryParams.Add(@"__paramOriginal_FilterReferenceId", __paramOriginal_FilterReferenceId);
			queryParams.Add(@"__paramDisplayName", __paramDisplayName);
			queryParams.Add(@"__paramOriginal_DisplayName", __paramOriginal_DisplayName);
			queryParams.Add(@"__paramFilterSourceId", __paramFilterSourceId);
			queryParams.Add(@"__paramOriginal_FilterSourceId", __paramOriginal_FilterSourceId);
			DataTable resultTable = new DataTable();
			// The condition compares FFILSRC with __paramOriginal_FilterSourceId, which is held as
			// a double, while the new FFILSRC value in columns is an int. The other three columns
			// are compared as strings.
			dbconnection.ExecuteNonQuery(@"QYM_MASTER_FILTER", @" FID = __paramOriginal_FilterId   AND   FFRID = __paramOriginal_FilterReferenceId   AND   FDISNAM = __paramOriginal_DisplayName   AND   FFILSRC = __paramOriginal_FilterSourceId ", queryParams, columns, QueryType.update, resultTable, out recordsaffected);
			// A result table with no columns ends the call with null.
			if(resultTable.Columns.Count > 0)
			{
				return resultTable;
			}
			return null;
		}
		/// <summary>
		/// Deletes the QYM_MASTER_FILTER row that matches all four Original_ values and reports the
		/// outcome only through recordsaffected.
		/// </summary>
		[StoredProcedureCall(@"call tspath://shared/Sage.MINOVIO.FilterStoredProcedures.dll;Sage.MINOVIO.Filter.StoredProcedures;Filter_DELETE [!String:FilterId:Original:@Original_FilterId], [!String:FilterReferenceId:Original:@Original_FilterReferenceId], [!String:DisplayName:Original:@Original_DisplayName], [!Double:FilterSourceId:Original:@Original_FilterSourceId]")]
		[StoredProcedureAliasInformation(new string[]{}, new string[]{}, new string[]{@"QYM_MASTER_FILTER"}, new string[]{ @"QYM_MASTER_FILTER"})]
		[StoredProcedureOriginalQuery(@"CREATE PROCEDURE Filter_DELETE ( @Original_FilterId System.String, @Original_FilterReferenceId System.String, @Original_DisplayName System.String, @Original_FilterSourceId System.Double) AS DELETE FROM QYM_MASTER_FILTER WHERE FID=@Original_FilterId and FFRID=@Original_FilterReferenceId and FDISNAM=@Original_DisplayName and FFILSRC=@Original_FilterSourceId")]
		[StoredProcedureTableName("QYM_MASTER_FILTER")]
		public static void Filter_DELETE(string __paramOriginal_FilterId, string __paramOriginal_FilterReferenceId, string __paramOriginal_DisplayName, double __paramOriginal_FilterSourceId, IDataBridge dbconnection, out int recordsaffected)
		{
			// A null bridge is rejected before anything else is done.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			// Four Original_ keys are enough to locate the row. The source id stays a double and
			// is not cast.
			Hashtable queryParams = new Hashtable();
			queryParams.Add(@"__paramOriginal_FilterId", __paramOriginal_FilterId);
			queryParams.Add(@"__paramOriginal_FilterReferenceId", __paramOriginal_FilterReferenceId);
			queryParams.Add(@"__paramOriginal_DisplayName", __paramOriginal_DisplayName);
			queryParams.Add(@"__paramOriginal_FilterSourceId", __paramOriginal_FilterSourceId);
			// Set before the call, which then replaces it through its own out parameter.
			recordsaffected = 0;
			// The same four-column condition as the update, with null for the column map because a
			// delete writes nothing.
			dbconnection.ExecuteNonQuery(@"QYM_MASTER_FILTER", @" FID = __paramOriginal_FilterId   AND   FFRID = __paramOriginal_FilterReferenceId   AND   FDISNAM = __paramOriginal_DisplayName   AND   FFILSRC = __paramOriginal_FilterSourceId ", queryParams, null, QueryType.delete, out recordsaffected);
		}
		/// <summary>
		/// Reads the QYM_MASTER_FILTERABLE_COLUMN rows belonging to the reference with the given
		/// name by joining on FCFRID = FRID. Only the ten QYM_MASTER_FILTERABLE_COLUMN columns are
		/// returned.
		/// </summary>
		[StoredProcedureOriginalQuery(@"CREATE PROCEDURE FilterableColumn__SelectByFilterReferenceName (@Name System.String) AS SELECT QYM_MASTER_FILTERABLE_COLUMN.FCID as FilterableColumnId, QYM_MASTER_FILTERABLE_COLUMN.FCFRID as FilterReferenceId, QYM_MASTER_FILTERABLE_COLUMN.FCCNAME as ColumnName, QYM_MASTER_FILTERABLE_COLUMN.FCSPTM as StoredProcedureTableName, QYM_MASTER_FILTERABLE_COLUMN.FCSPCN as StoredProcedureColumnName, QYM_MASTER_FILTERABLE_COLUMN.FCDSTN as DataSourceTableName, QYM_MASTER_FILTERABLE_COLUMN.FCDSCN as DataSourceColumnName, QYM_MASTER_FILTERABLE_COLUMN.FCDTYPE as Datatype, QYM_MASTER_FILTERABLE_COLUMN.FCAVCMP as AvailabilityComponent, QYM_MASTER_FILTERABLE_COLUMN.FCDSNAM as DisplayName FROM QYM_MASTER_FILTER_REFERENCE, QYM_MASTER_FILTERABLE_COLUMN WHERE QYM_MASTER_FILTER_REFERENCE.FRNAME = @Name AND QYM_MASTER_FILTERABLE_COLUMN.FCFRID = QYM_MASTER_FILTER_REFERENCE.FRID")]
		[StoredProcedureTableName("QYM_MASTER_FILTER_REFERENCE")]
		[StoredProcedureCall(@"call tspath://shared/Sage.MINOVIO.FilterStoredProcedures.dll;Sage.MINOVIO.Filter.StoredProcedures;FilterableColumn__SelectByFilterReferenceName [!String:Name:Default:@Name]")]
		[StoredProcedureAliasInformation(new string[]{@"FilterableColumnId", @"FilterReferenceId", @"ColumnName", @"StoredProcedureTableName", @"StoredProcedureColumnName", @"DataSourceTableName", @"DataSourceColumnName", @"Datatype", @"AvailabilityComponent", @"DisplayName"}, new string[]{@"QYM_MASTER_FILTERABLE_COLUMN.FCID",@"QYM_MASTER_FILTERABLE_COLUMN.FCFRID",@"QYM_MASTER_FILTERABLE_COLUMN.FCCNAME",@"QYM_MASTER_FILTERABLE_COLUMN.FCSPTM",@"QYM_MASTER_FILTERABLE_COLUMN.FCSPCN",@"QYM_MASTER_FILTERABLE_COLUMN.FCDSTN",@"QYM_MASTER_FILTERABLE_COLUMN.FCDSCN",@"QYM_MASTER_FILTERABLE_COLUMN.FCDTYPE",@"QYM_MASTER_FILTERABLE_COLUMN.FCAVCMP",@"QYM_MASTER_FILTERABLE_COLUMN.FCDSNAM"}, new string[]{@"QYM_MASTER_FILTER_REFERENCE", @"QYM_MASTER_FILTERABLE_COLUMN"}, new string[]{ @"QYM_MASTER_FILTER_REFERENCE", @"QYM_MASTER_FILTERABLE_COLUMN"})]
		[StoredProcedureColumns( 
			new string[]{@"QYM_MASTER_FILTERABLE_COLUMN.FCID",@"QYM_MASTER_FILTERABLE_COLUMN.FCFRID",@"QYM_MASTER_FILTERABLE_COLUMN.FCCNAME",@"QYM_MASTER_FILTERABLE_COLUMN.FCSPTM",@"QYM_MASTER_FILTERABLE_COLUMN.FCSPCN",@"QYM_MASTER_FILTERABLE_COLUMN.FCDSTN",@"QYM_MASTER_FILTERABLE_COLUMN.FCDSCN",@"QYM_MASTER_FILTERABLE_COLUMN.FCDTYPE",@"QYM_MASTER_FILTERABLE_COLUMN.FCAVCMP",@"QYM_MASTER_FILTERABLE_COLUMN.FCDSNAM"})]
		public static DataSet FilterableColumn__SelectByFilterReferenceName(string __paramName, IDataBridge dbconnection, out int recordsaffected)
		{
			// Guard against a null bridge before this ten-column read is assembled.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			DataSet dataSet = new DataSet();
			// The ten qualified column names, listed in the order the read should keep. Each one
			// also appears once in the alias map below.
			StringCollection returnColumns = new StringCollection();
			returnColumns.Add(@"QYM_MASTER_FILTERABLE_COLUMN.FCID");
			returnColumns.Add(@"QYM_MASTER_FILTERABLE_COLUMN.FCFRID");
			returnColumns.Add(@"QYM_MASTER_FILTERABLE_COLUMN.FCCNAME");
			returnColumns.Add(@"QYM_MASTER_FILTERABLE_COLUMN.FCSPTM");
			returnColumns.Add(@"QYM_MASTER_FILTERABLE_COLUMN.FCSPCN");
			returnColumns.Add(@"QYM_MASTER_FILTERABLE_COLUMN.FCDSTN");
			returnColumns.Add(@"QYM_MASTER_FILTERABLE_COLUMN.FCDSCN");
			returnColumns.Add(@"QYM_MASTER_FILTERABLE_COLUMN.FCDTYPE");
			returnColumns.Add(@"QYM_MASTER_FILTERABLE_COLUMN.FCAVCMP");
			returnColumns.Add(@"QYM_MASTER_FILTERABLE_COLUMN.FCDSNAM");
			// The name is the read's only input, stored under the same key the condition string
			// names.
			Hashtable queryParams = new Hashtable();
			queryParams.Add(@"__paramName", __paramName);
			// No join entries are passed. The join sits in the condition text, as in the other
			// joined read.
			Hashtable joinParams = new Hashtable();
			// The alias map is filled in a different order from returnColumns, which is harmless
			// for a Hashtable. The ordered list above stays the reference for column order.
			Hashtable columns = new Hashtable();
			columns.Add( @"QYM_MASTER_FILTERABLE_COLUMN.FCFRID", @"FilterReferenceId" );
			columns.Add( @"QYM_MASTER_FILTERABLE_COLUMN.FCSPTM", @"StoredProcedureTableName" );
			columns.Add( @"QYM_MASTER_FILTERABLE_COLUMN.FCID", @"FilterableColumnId" );
			columns.Add( @"QYM_MASTER_FILTERABLE_COLUMN.FCAVCMP", @"AvailabilityComponent" );
			columns.Add( @"QYM_MASTER_FILTERABLE_COLUMN.FCDSTN", @"DataSourceTableName" );
			columns.Add( @"QYM_MASTER_FILTERABLE_COLUMN.FCSPCN", @"StoredProcedureColumnName" );
			columns.Add( @"QYM_MASTER_FILTERABLE_COLUMN.FCDSNAM", @"DisplayName" );
			columns.Add( @"QYM_MASTER_FILTERABLE_COLUMN.FCDSCN", @"DataSourceColumnName" );
			columns.Add( @"QYM_MASTER_FILTERABLE_COLUMN.FCDTYPE", @"Datatype" );
			columns.Add( @"QYM_MASTER_FILTERABLE_COLUMN.FCCNAME", @"ColumnName" );
			recordsaffected = 0;
			DataTable dataTable = null;
			// Two tables separated by a comma, and a condition that ties the name test to FCFRID =
			// FRID. For example, a reference with five filterable columns gives five rows.
			dataTable = dbconnection.ExecuteScan(@"QYM_MASTER_FILTER_REFERENCE,QYM_MASTER_FILTERABLE_COLUMN", @" QYM_MASTER_FILTER_REFERENCE.FRNAME = __paramName   AND   QYM_MASTER_FILTERABLE_COLUMN.FCFRID = QYM_MASTER_FILTER_REFERENCE.FRID ", queryParams, joinParams, returnColumns, columns, LockAction.None, "");
			dataSet.Tables.Add(dataTable);
			if(dataTable !=null)
			{
				// An empty Sort keeps the unsorted row order in the default view.
				dataSet.Tables[0].DefaultView.Sort = "";
				// recordsaffected becomes the number of filterable columns found for the name.
				recordsaffected = dataSet.Tables[0].Rows.Count;
			}
			return dataSet;
		}
		/// <summary>
		/// Inserts one QYM_MASTER_FILTERABLE_COLUMN row. All ten values are strings, so, unlike the
		/// filter and criteria-term inserts, nothing is cast.
		/// </summary>
		[StoredProcedureCall(@"call tspath://shared/Sage.MINOVIO.FilterStoredProcedures.dll;Sage.MINOVIO.Filter.StoredProcedures;FilterableColumn_INSERT [!String:FilterableColumnId:Default:@FilterableColumnId], [!String:FilterReferenceId:Default:@FilterReferenceId], [!String:ColumnName:Default:@ColumnName], [!String:StoredProcedureTableName:Default:@StoredProcedureTableName], [!String:StoredProcedureColumnName:Default:@StoredProcedureColumnName], [!String:DataSourceTableName:Default:@DataSourceTableName], [!String:DataSourceColumnName:Default:@DataSourceColumnName], [!String:Datatype:Default:@Datatype], [!String:AvailabilityComponent:Default:@AvailabilityComponent], [!String:DisplayName:Default:@DisplayName]")]
		[StoredProcedureOriginalQuery(@"CREATE PROCEDURE FilterableColumn_INSERT ( @FilterableColumnId System.String, @FilterReferenceId System.String, @ColumnName System.String, @StoredProcedureTableName System.String, @StoredProcedureColumnName System.String, @DataSourceTableName System.String, @DataSourceColumnName System.String, @Datatype System.String, @AvailabilityComponent System.String, @DisplayName System.String) AS INSERT INTO QYM_MASTER_FILTERABLE_COLUMN (FCID, FCFRID, FCCNAME, FCSPTM, FCSPCN, FCDSTN, FCDSCN, FCDTYPE, FCAVCMP, FCDSNAM) VALUES(@FilterableColumnId, @FilterReferenceId, @ColumnName, @StoredProcedureTableName, @StoredProcedureColumnName, @DataSourceTableName, @DataSourceColumnName, @Datatype, @AvailabilityComponent, @DisplayName)")]
		[StoredProcedureTableName("QYM_MASTER_FILTERABLE_COLUMN")]
		[StoredProcedureAliasInformation(new string[]{}, new string[]{}, new string[]{@"QYM_MASTER_FILTERABLE_COLUMN"}, new string[]{ @"QYM_MASTER_FILTERABLE_COLUMN"})]
		public static DataTable FilterableColumn_INSERT(string __paramFilterableColumnId, string __paramFilterReferenceId, string __paramColumnName, string __paramStoredProcedureTableName, string __paramStoredProcedureColumnName, string __paramDataSourceTableName, string __paramDataSourceColumnName, string __paramDatatype, string __paramAvailabilityComponent, string __paramDisplayName, IDataBridge dbconnection, out int recordsaffected)
		{
			// A null bridge is rejected before the ten-entry maps are built.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			recordsaffected = 0;
			// columns is the whole new row: ten bare column names, each paired with its incoming
			// value.
			Hashtable columns = new Hashtable();
			columns.Add(@"FCID", __paramFilterableColumnId);
			columns.Add(@"FCFRID", __paramFilterReferenceId);
			columns.Add(@"FCCNAME", __paramColumnName);
			columns.Add(@"FCSPTM", __paramStoredProcedureTableName);
			columns.Add(@"FCSPCN", __paramStoredProcedureColumnName);
			columns.Add(@"FCDSTN", __paramDataSourceTableName);
			columns.Add(@"FCDSCN", __paramDataSourceColumnName);
			columns.Add(@"FCDTYPE", __paramDatatype);
			columns.Add(@"FCAVCMP", __paramAvailabilityComponent);
			columns.Add(@"FCDSNAM", __paramDisplayName);
			// The same ten values are repeated under their __param keys for the bridge's parameter
			// table.
			Hashtable queryParams = new Hashtable();
			queryParams.Add(@"__paramFilterableColumnId", __paramFilterableColumnId);
			queryParams.Add(@"__paramFilterReferenceId", __paramFilterReferenceId);
			queryParams.Add(@"__paramColumnName", __paramColumnName);
			queryParams.Add(@"__paramStoredProcedureTableName", __paramStoredProcedureTableName);
			queryParams.Add(@"__paramStoredProcedureColumnName", __paramStoredProcedureColumnName);
			queryParams.Add(@"__paramDataSourceTableName", __paramDataSourceTableName);
			queryParams.Add(@"__paramDataSourceColumnName", __paramDataSourceColumnName);
			queryParams.Add(@"__paramDatatype", __paramDatatype);
			queryParams.Add(@"__paramAvailabilityComponent", __paramAvailabilityComponent);
			queryParams.Add(@"__paramDisplayName", __paramDisplayName);
			DataTable resultTable = new DataTable();
			// An insert has no condition, so the text is empty, and the target table is named
			// directly.
			dbconnection.ExecuteNonQuery(@"QYM_MASTER_FILTERABLE_COLUMN", "", queryParams, columns, QueryType.insert, resultTable, out recordsaffected);
			// The method returns the result table only if it gained columns; otherwise it returns
			// null.
			if(resultTable.Columns.Count > 0)
			{
				return resultTable;
			}
			return null;
		}
		/// <summary>
		/// Rewrites the QYM_MASTER_FILTERABLE_COLUMN row that still holds all ten Original_ values
		/// with the ten new values, FCID included. Every column takes part in the match, so a
		/// change to any one of them since the read means the row no longer matches.
		/// </summary>
		[StoredProcedureOriginalQuery(@"CREATE PROCEDURE FilterableColumn_UPDATE ( @FilterableColumnId System.String, @Original_FilterableColumnId System.String, @FilterReferenceId System.String, @Original_FilterReferenceId System.String, @ColumnName System.String, @Original_ColumnName System.String, @StoredProcedureTableName System.String, @Original_StoredProcedureTableName System.String, @StoredProcedureColumnName System.String, @Original_StoredProcedureColumnName System.String, @DataSourceTableName System.String, @Original_DataSourceTableName System.String, @DataSourceColumnName System.String, @Original_DataSourceColumnName System.String, @Datatype System.String, @Original_Datatype System.String, @AvailabilityComponent System.String, @Original_AvailabilityComponent System.String, @DisplayName System.String, @Original_DisplayName System.String) AS UPDATE QYM_MASTER_FILTERABLE_COLUMN SET FCID=@FilterableColumnId, FCFRID=@FilterReferenceId, FCCNAME=@ColumnName, FCSPTM=@StoredProcedureTableName, FCSPCN=@StoredProcedureColumnName, FCDSTN=@DataSourceTableName, FCDSCN=@DataSourceColumnName, FCDTYPE=@Datatype, FCAVCMP=@AvailabilityComponent, FCDSNAM=@DisplayName WHERE FCID=@Original_FilterableColumnId and FCFRID=@Original_FilterReferenceId and FCCNAME=@Original_ColumnName and FCSPTM=@Original_StoredProcedureTableName and FCSPCN=@Original_StoredProcedureColumnName and FCDSTN=@Original_DataSourceTableName and FCDSCN=@Original_DataSourceColumnName and FCDTYPE=@Original_Datatype and FCAVCMP=@Original_AvailabilityComponent and FCDSNAM=@Original_DisplayName")]
		[StoredProcedureCall(@"call tspath://shared/Sage.MINOVIO.FilterStoredProcedures.dll;Sage.MINOVIO.Filter.StoredProcedures;FilterableColumn_UPDATE [!String:FilterableColumnId:Default:@FilterableColumnId], [!String:FilterableColumnId:Original:@Original_FilterableColumnId], [!String:FilterReferenceId:Default:@FilterReferenceId], [!String:FilterReferenceId:Original:@Original_FilterReferenceId], [!String:ColumnName:Default:@ColumnName], [!String:ColumnName:Original:@Original_ColumnName], [!String:StoredProcedureTableName:Default:@StoredProcedureTableName], [!String:StoredProcedureTableName:Original:@Original_StoredProcedureTableName], [!String:StoredProcedureColumnName:Default:@StoredProcedureColumnName], [!String:StoredProcedureColumnName:Original:@Original_StoredProcedureColumnName], [!String:DataSourceTableName:Default:@DataSourceTableName], [!String:DataSourceTableName:Original:@Original_DataSourceTableName], [!String:DataSourceColumnName:Default:@DataSourceColumnName], [!String:DataSourceColumnName:Original:@Original_DataSourceColumnName], [!String:Datatype:Default:@Datatype], [!String:Datatype:Original:@Original_Datatype], [!String:AvailabilityComponent:Default:@AvailabilityComponent], [!String:AvailabilityComponent:Original:@Original_AvailabilityComponent], [!String:DisplayName:Default:@DisplayName], [!String:DisplayName:Original:@Original_DisplayName]")]
		[StoredProcedureTableName("QYM_MASTER_FILTERABLE_COLUMN")]
		[StoredProcedureAliasInformation(new string[]{}, new string[]{}, new string[]{@"QYM_MASTER_FILTERABLE_COLUMN"}, new string[]{ @"QYM_MASTER_FILTERABLE_COLUMN"})]
		public static DataTable FilterableColumn_UPDATE(string __paramFilterableColumnId, string __paramOriginal_FilterableColumnId, string __paramFilterReferenceId, string __paramOriginal_FilterReferenceId, string __paramColumnName, string __paramOriginal_ColumnName, string __paramStoredProcedureTableName, string __paramOriginal_StoredProcedureTableName, string __paramStoredProcedureColumnName, string __paramOriginal_StoredProcedureColumnName, string __paramDataSourceTableName, string __paramOriginal_DataSourceTableName, string __paramDataSourceColumnName, string __paramOriginal_DataSourceColumnName, string __paramDatatype, string __paramOriginal_Datatype, string __paramAvailabilityComponent, string __paramOriginal_AvailabilityComponent, string __paramDisplayName, string __paramOriginal_DisplayName, IDataBridge dbconnection, out int recordsaffected)
		{
			// Guard against a null bridge before twenty parameters are gathered.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			recordsaffected = 0;
			// Only the ten new values go into the column map, so the Original_ values can never be
			// written.
			Hashtable columns = new Hashtable();
			columns.Add(@"FCID", __paramFilterableColumnId);
			columns.Add(@"FCFRID", __paramFilterReferenceId);
			columns.Add(@"FCCNAME", __paramColumnName);
			columns.Add(@"FCSPTM", __paramStoredProcedureTableName);
			columns.Add(@"FCSPCN", __paramStoredProcedureColumnName);
			columns.Add(@"FCDSTN", __paramDataSourceTableName);
			columns.Add(@"FCDSCN", __paramDataSourceColumnName);
			columns.Add(@"FCDTYPE", __paramDatatype);
			columns.Add(@"FCAVCMP", __paramAvailabilityComponent);
			columns.Add(@"FCDSNAM", __paramDisplayName);
			// twenty keys: each new value followed by its Original_ counterpart. The condition
			// refers to the ten Original_ ones.
			Hashtable queryParams = new Hashtable();
			queryParams.Add(@"__paramFilterableColumnId", __paramFilterableColumnId);
			queryParams.Add(@"__paramOriginal_FilterableColumnId", __paramOriginal_FilterableColumnId);
			queryParams.Add(@"__paramFilterReferenceId", __paramFilterReferenceId);
			queryParams.Add(@"__paramOriginal_FilterReferenceId", __paramOriginal_FilterReferenceId);
			queryParams.Add(@"__paramColumnName", __paramColumnName);
			queryParams.Add(@"__paramOriginal_ColumnName", __paramOriginal_ColumnName);
			queryParams.Add(@"__paramStoredProcedureTableName", __paramStoredProcedureTableName);
			queryParams.Add(@"__paramOriginal_StoredProcedureTableName", __paramOriginal_StoredProcedureTableName);
			queryParams.Add(@"__paramStoredProcedureColumnName", __paramStoredProcedureColumnName);
			queryParams.Add(@"__paramOriginal_StoredProcedureColumnName", __paramOriginal_StoredProcedureColumnName);
			queryParams.Add(@"__paramDataSourceTableName", __paramDataSourceTableName);
			queryParams.Add(@"__paramOriginal_DataSourceTableName", __paramOriginal_DataSourceTableName);
			queryParams.Add(@"__paramDataSourceColumnName", __paramDataSourceColumnName);
			queryParams.Add(@"__paramOriginal_DataSourceColumnName", __paramOriginal_DataSourceColumnName);
			queryParams.Add(@"__paramDatatype", __paramDatatype);
			queryParams.Add(@"__paramOriginal_Datatype", __paramOriginal_Datatype);
			queryParams.Add(@"__paramAvailabilityComponent", __paramAvailabilityComponent);
			queryParams.Add(@"__paramOriginal_AvailabilityComponent", __paramOriginal_AvailabilityComponent);
			queryParams.Add(@"__paramDisplayName", __paramDisplayName);
			queryParams.Add(@"__paramOriginal_DisplayName", __paramOriginal_DisplayName);
			DataTable resultTable = new DataTable();
			// Ten equalities joined with AND, one per column. For example, if FCDTYPE was read as
			// one type name and has since been changed, the FCDTYPE test does not hold and the row
			// is not matched.
			dbconnection.ExecuteNonQuery(@"QYM_MASTER_FILTERABLE_COLUMN", @" FCID = __paramOriginal_FilterableColumnId   AND   FCFRID = __paramOriginal_FilterReferenceId   AND   FCCNAME = __paramOriginal_ColumnName   AND   FCSPTM = __paramOriginal_StoredProcedureTableName   AND   FCSPCN = __paramOriginal_StoredProcedureColumnName   AND   FCDSTN = __paramOriginal_DataSourceTableName   AND   FCDSCN = __paramOriginal_DataSourceColumnName   AND   FCDTYPE = __paramOriginal_Datatype   AND   FCAVCMP = __paramOriginal_AvailabilityComponent   AND   FCDSNAM = __paramOriginal_DisplayName ", queryParams, columns, QueryType.update, resultTable, out recordsaffected);
			// A result table with no columns makes the update return null.
			if(resultTable.Columns.Count > 0)
			{
				return resultTable;
			}
			return null;
		}
		/// <summary>
		/// Deletes the QYM_MASTER_FILTERABLE_COLUMN row that matches all ten Original_ values. It
		/// returns nothing beyond recordsaffected.
		/// </summary>
		[StoredProcedureOriginalQuery(@"CREATE PROCEDURE FilterableColumn_DELETE ( @Original_FilterableColumnId System.String, @Original_FilterReferenceId System.String, @Original_ColumnName System.String, @Original_StoredProcedureTableName System.String, @Original_StoredProcedureColumnName System.String, @Original_DataSourceTableName System.String, @Original_DataSourceColumnName System.String, @Original_Datatype System.String, @Original_AvailabilityComponent System.String, @Original_DisplayName System.String) AS DELETE FROM QYM_MASTER_FILTERABLE_COLUMN WHERE FCID=@Original_FilterableColumnId and FCFRID=@Original_FilterReferenceId and FCCNAME=@Original_ColumnName and FCSPTM=@Original_StoredProcedureTableName and FCSPCN=@Original_StoredProcedureColumnName and FCDSTN=@Original_DataSourceTableName and FCDSCN=@Original_DataSourceColumnName and FCDTYPE=@Original_Datatype and FCAVCMP=@Original_AvailabilityComponent and FCDSNAM=@Original_DisplayName")]
		[StoredProcedureAliasInformation(new string[]{}, new string[]{}, new string[]{@"QYM_MASTER_FILTERABLE_COLUMN"}, new string[]{ @"QYM_MASTER_FILTERABLE_COLUMN"})]
		[StoredProcedureCall(@"call tspath://shared/Sage.MINOVIO.FilterStoredProcedures.dll;Sage.MINOVIO.Filter.StoredProcedures;FilterableColumn_DELETE [!String:FilterableColumnId:Original:@Original_FilterableColumnId], [!String:FilterReferenceId:Original:@Original_FilterReferenceId], [!String:ColumnName:Original:@Original_ColumnName], [!String:StoredProcedureTableName:Original:@Original_StoredProcedureTableName], [!String:StoredProcedureColumnName:Original:@Original_StoredProcedureColumnName], [!String:DataSourceTableName:Original:@Original_DataSourceTableName], [!String:DataSourceColumnName:Original:@Original_DataSourceColumnName], [!String:Datatype:Original:@Original_Datatype], [!String:AvailabilityComponent:Original:@Original_AvailabilityComponent], [!String:DisplayName:Original:@Original_DisplayName]")]
		[StoredProcedureTableName("QYM_MASTER_FILTERABLE_COLUMN")]
		public static void FilterableColumn_DELETE(string __paramOriginal_FilterableColumnId, string __paramOriginal_FilterReferenceId, string __paramOriginal_ColumnName, string __paramOriginal_StoredProcedureTableName, string __paramOriginal_StoredProcedureColumnName, string __paramOriginal_DataSourceTableName, string __paramOriginal_DataSourceColumnName, string __paramOriginal_Datatype, string __paramOriginal_AvailabilityComponent, string __paramOriginal_DisplayName, IDataBridge dbconnection, out int recordsaffected)
		{
			// The same early null-bridge check as every other method.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			// A delete needs only the ten Original_ values that identify the row.
			Hashtable queryParams = new Hashtable();
			queryParams.Add(@"__paramOriginal_FilterableColumnId", __paramOriginal_FilterableColumnId);
			queryParams.Add(@"__paramOriginal_FilterReferenceId", __paramOriginal_FilterReferenceId);
			queryParams.Add(@"__paramOriginal_ColumnName", __paramOriginal_ColumnName);
			queryParams.Add(@"__paramOriginal_StoredProcedureTableName", __paramOriginal_StoredProcedureTableName);
			queryParams.Add(@"__paramOriginal_StoredProcedureColumnName", __paramOriginal_StoredProcedureColumnName);
			queryParams.Add(@"__paramOriginal_DataSourceTableName", __paramOriginal_DataSourceTableName);
			queryParams.Add(@"__paramOriginal_DataSourceColumnName", __paramOriginal_DataSourceColumnName);
			queryParams.Add(@"__paramOriginal_Datatype", __paramOriginal_Datatype);
			queryParams.Add(@"__paramOriginal_AvailabilityComponent", __paramOriginal_AvailabilityComponent);
			queryParams.Add(@"__paramOriginal_DisplayName", __paramOriginal_DisplayName);
			// Assigned before the call, which then replaces it with its own count.
			recordsaffected = 0;
			// Uses the same ten-column condition as the update, with null for the column map and
			// no result table.
			dbconnection.ExecuteNonQuery(@"QYM_MASTER_FILTERABLE_COLUMN", @" FCID = __paramOriginal_FilterableColumnId   AND   FCFRID = __paramOriginal_FilterReferenceId   AND   FCCNAME = __paramOriginal_ColumnName   AND   FCSPTM = __paramOriginal_StoredProcedureTableName   AND   FCSPCN = __paramOriginal_StoredProcedureColumnName   AND   FCDSTN = __paramOriginal_DataSourceTableName   AND   FCDSCN = __paramOriginal_DataSourceColumnName   AND   FCDTYPE = __paramOriginal_Datatype   AND   FCAVCMP = __paramOriginal_AvailabilityComponent   AND   FCDSNAM = __paramOriginal_DisplayName ", queryParams, null, QueryType.delete, out recordsaffected);
		}
		/// <summary>
		/// Reads the QYM_MASTER_FILTER_CRITERIA_TERM rows whose FCTFRN equals the given name.
		/// Unlike the filter and filterable-column reads, no join is needed, because this table
		/// holds the reference name itself.
		/// </summary>
		[StoredProcedureColumns( 
			new string[]{@"FCTID",@"FCTFID",@"FCTDORD",@"FCTFCID",@"FCTOPID",@"FCTCPID",@"FCTFRN"})]
		[StoredProcedureCall(@"call tspath://shared/Sage.MINOVIO.FilterStoredProcedures.dll;Sage.MINOVIO.Filter.StoredProcedures;FilterCriteriaTerm__SelectByFilterReferenceName [!String:Name:Default:@Name]")]
		[StoredProcedureAliasInformation(new string[]{@"FilterCriteriaTermId", @"FilterId", @"DisplayOrder", @"FilterableColumnId", @"LogicalOperatorId", @"ComparisonOperatorId", @"FilterReferenceName"}, new string[]{@"FCTID",@"FCTFID",@"FCTDORD",@"FCTFCID",@"FCTOPID",@"FCTCPID",@"FCTFRN"}, new string[]{@"QYM_MASTER_FILTER_CRITERIA_TERM"}, new string[]{ @"QYM_MASTER_FILTER_CRITERIA_TERM"})]
		[StoredProcedureTableName("QYM_MASTER_FILTER_CRITERIA_TERM")]
		[StoredProcedureOriginalQuery(@"CREATE PROCEDURE FilterCriteriaTerm__SelectByFilterReferenceName (@Name System.String) AS SELECT FCTID as FilterCriteriaTermId, FCTFID as FilterId, FCTDORD as DisplayOrder, FCTFCID as FilterableColumnId, FCTOPID as LogicalOperatorId, FCTCPID as ComparisonOperatorId, FCTFRN as FilterReferenceName FROM QYM_MASTER_FILTER_CRITERIA_TERM WHERE FCTFRN=@Name")]
		public static DataSet FilterCriteriaTerm__SelectByFilterReferenceName(string __paramName, IDataBridge dbconnection, out int recordsaffected)
		{
			// A null bridge stops the read before the DataSet is created.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			DataSet dataSet = new DataSet();
			// The seven unqualified column names, in the order the read keeps, because only one
			// table is scanned.
			StringCollection returnColumns = new StringCollection();
			returnColumns.Add(@"FCTID");
			returnColumns.Add(@"FCTFID");
			returnColumns.Add(@"FCTDORD");
			returnColumns.Add(@"FCTFCID");
			returnColumns.Add(@"FCTOPID");
			returnColumns.Add(@"FCTCPID");
			returnColumns.Add(@"FCTFRN");
			Hashtable queryParams = new Hashtable();
			queryParams.Add(@"__paramName", __paramName);
			Hashtable joinParams = new Hashtable();
			// The alias map pairs each column with its alias, for example FCTDORD with
			// DisplayOrder and FCTCPID with ComparisonOperatorId.
			Hashtable columns = new Hashtable();
			columns.Add( @"FCTCPID", @"ComparisonOperatorId" );
			columns.Add( @"FCTID", @"FilterCriteriaTermId" );
			columns.Add( @"FCTFRN", @"FilterReferenceName" );
			columns.Add( @"FCTDORD", @"DisplayOrder" );
			columns.Add( @"FCTFCID", @"FilterableColumnId" );
			columns.Add( @"FCTOPID", @"LogicalOperatorId" );
			columns.Add( @"FCTFID", @"FilterId" );
			recordsaffected = 0;
			DataTable dataTable = null;
			// The condition is the single equality FCTFRN = __paramName. There is no join, and
			// joinParams is empty.
			dataTable = dbconnection.ExecuteScan(@"QYM_MASTER_FILTER_CRITERIA_TERM", @" FCTFRN = __paramName ", queryParams, joinParams, returnColumns, columns, LockAction.None, "");
			dataSet.Tables.Add(dataTable);
			if(dataTable !=null)
			{
				// An empty Sort means the default view is not ordered by FCTDORD or any other
				// column. Any ordering by DisplayOrder is left to the caller.
				dataSet.Tables[0].DefaultView.Sort = "";
				// recordsaffected counts the criteria terms stored under the name.
				recordsaffected = dataSet.Tables[0].Rows.Count;
			}
			return dataSet;
		}
		/// <summary>
		/// Inserts one QYM_MASTER_FILTER_CRITERIA_TERM row. DisplayOrder, LogicalOperatorId and
		/// ComparisonOperatorId arrive as doubles, as in the attribute text, and are written as
		/// ints.
		/// </summary>
		[StoredProcedureOriginalQuery(@"CREATE PROCEDURE FilterCriteriaTerm_INSERT ( @FilterCriteriaTermId System.String, @FilterId System.String, @DisplayOrder System.Double, @FilterableColumnId System.String, @LogicalOperatorId System.Double, @ComparisonOperatorId System.Double, @FilterReferenceName System.String) AS INSERT INTO QYM_MASTER_FILTER_CRITERIA_TERM (FCTID, FCTFID, FCTDORD, FCTFCID, FCTOPID, FCTCPID, FCTFRN) VALUES(@FilterCriteriaTermId, @FilterId, @DisplayOrder, @FilterableColumnId, @LogicalOperatorId, @ComparisonOperatorId, @FilterReferenceName)")]
		[StoredProcedureTableName("QYM_MASTER_FILTER_CRITERIA_TERM")]
		[StoredProcedureCall(@"call tspath://shared/Sage.MINOVIO.FilterStoredProcedures.dll;Sage.MINOVIO.Filter.StoredProcedures;FilterCriteriaTerm_INSERT [!String:FilterCriteriaTermId:Default:@FilterCriteriaTermId], [!String:FilterId:Default:@FilterId], [!Double:DisplayOrder:Default:@DisplayOrder], [!String:FilterableColumnId:Default:@FilterableColumnId], [!Double:LogicalOperatorId:Default:@LogicalOperatorId], [!Double:ComparisonOperatorId:Default:@ComparisonOperatorId], [!String:FilterReferenceName:Default:@FilterReferenceName]")]
		[StoredProcedureAliasInformation(new string[]{}, new string[]{}, new string[]{@"QYM_MASTER_FILTER_CRITERIA_TERM"}, new string[]{ @"QYM_MASTER_FILTER_CRITERIA_TERM"})]
		public static DataTable FilterCriteriaTerm_INSERT(string __paramFilterCriteriaTermId, string __paramFilterId, double __paramDisplayOrder, string __paramFilterableColumnId, double __paramLogicalOperatorId, double __paramComparisonOperatorId, string __paramFilterReferenceName, IDataBridge dbconnection, out int recordsaffected)
		{
			// The null-bridge guard runs before any of the three casts.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			recordsaffected = 0;
			Hashtable columns = new Hashtable();
			columns.Add(@"FCTID", __paramFilterCriteriaTermId);
			columns.Add(@"FCTFID", __paramFilterId);
			// Each of the three casts truncates toward zero. For example, a DisplayOrder of 3.9 is
			// stored as 3, and operator ids of 1.0 and 2.0 become 1 and 2.
			columns.Add(@"FCTDORD", (int)__paramDisplayOrder);
			columns.Add(@"FCTFCID", __paramFilterableColumnId);
			columns.Add(@"FCTOPID", (int)__paramLogicalOperatorId);
			columns.Add(@"FCTCPID", (int)__paramComparisonOperatorId);
			columns.Add(@"FCTFRN", __paramFilterReferenceName);
			// queryParams keeps the three numeric values as doubles, so it holds different types
			// from columns for the same fields.
			Hashtable queryParams = new Hashtable();
			queryParams.Add(@"__paramFilterCriteriaTermId", __paramFilterCriteriaTermId);
			queryParams.Add(@"__paramFilterId", __paramFilterId);
			queryParams.Add(@"__paramDisplayOrder", __paramDisplayOrder);
			queryParams.Add(@"__paramFilterableColumnId", __paramFilterableColumnId);
			queryParams.Add(@"__paramLogicalOperatorId", __paramLogicalOperatorId);
			queryParams.Add(@"__paramComparisonOperatorId", __paramComparisonOperatorId);
			queryParams.Add(@"__paramFilterReferenceName", __paramFilterReferenceName);
			DataTable resultTable = new DataTable();
			// An empty condition with QueryType.insert adds the row to the criteria-term table.
			dbconnection.ExecuteNonQuery(@"QYM_MASTER_FILTER_CRITERIA_TERM", "", queryParams, columns, QueryType.insert, resultTable, out recordsaffected);
			// The caller gets null unless ExecuteNonQuery added columns to the result table.
			if(resultTable.Columns.Count > 0)
			{
				return resultTable;
			}
			return null;
		}
		/// <summary>
		/// Rewrites the QYM_MASTER_FILTER_CRITERIA_TERM row that still holds all seven Original_
		/// values, FCTID included. A row changed since it was read no longer meets the condition.
		/// </summary>
		[StoredProcedureOriginalQuery(@"CREATE PROCEDURE FilterCriteriaTerm_UPDATE ( @FilterCriteriaTermId System.String, @Original_FilterCriteriaTermId System.String, @FilterId System.String, @Original_FilterId System.String, @DisplayOrder System.Double, @Original_DisplayOrder System.Double, @FilterableColumnId System.String, @Original_FilterableColumnId System.String, @LogicalOperatorId System.Double, @Original_LogicalOperatorId System.Double, @ComparisonOperatorId System.Double, @Original_ComparisonOperatorId System.Double, @FilterReferenceName System.String, @Original_FilterReferenceName System.String) AS UPDATE QYM_MASTER_FILTER_CRITERIA_TERM SET FCTID=@FilterCriteriaTermId, FCTFID=@FilterId, FCTDORD=@DisplayOrder, FCTFCID=@FilterableColumnId, FCTOPID=@LogicalOperatorId, FCTCPID=@ComparisonOperatorId, FCTFRN=@FilterReferenceName WHERE FCTID=@Original_FilterCriteriaTermId and FCTFID=@Original_FilterId and FCTDORD=@Original_DisplayOrder and FCTFCID=@Original_FilterableColumnId and FCTOPID=@Original_LogicalOperatorId and FCTCPID=@Original_ComparisonOperatorId and FCTFRN=@Original_FilterReferenceName")]
		[StoredProcedureCall(@"call tspath://shared/Sage.MINOVIO.FilterStoredProcedures.dll;Sage.MINOVIO.Filter.StoredProcedures;FilterCriteriaTerm_UPDATE [!String:FilterCriteriaTermId:Default:@FilterCriteriaTermId], [!String:FilterCriteriaTermId:Original:@Original_FilterCriteriaTermId], [!String:FilterId:Default:@FilterId], [!String:FilterId:Original:@Original_FilterId], [!Double:DisplayOrder:Default:@DisplayOrder], [!Double:DisplayOrder:Original:@Original_DisplayOrder], [!String:FilterableColumnId:Default:@FilterableColumnId], [!String:FilterableColumnId:Original:@Original_FilterableColumnId], [!Double:LogicalOperatorId:Default:@LogicalOperatorId], [!Double:LogicalOperatorId:Original:@Original_LogicalOperatorId], [!Double:ComparisonOperatorId:Default:@ComparisonOperatorId], [!Double:ComparisonOperatorId:Original:@Original_ComparisonOperatorId], [!String:FilterReferenceName:Default:@FilterReferenceName], [!String:FilterReferenceName:Original:@Original_FilterReferenceName]")]
		[StoredProcedureTableName("QYM_MASTER_FILTER_CRITERIA_TERM")]
		[StoredProcedureAliasInformation(new string[]{}, new string[]{}, new string[]{@"QYM_MASTER_FILTER_CRITERIA_TERM"}, new string[]{ @"QYM_MASTER_FILTER_CRITERIA_TERM"})]
		public static DataTable FilterCriteriaTerm_UPDATE(string __paramFilterCriteriaTermId, string __paramOriginal_FilterCriteriaTermId, string __paramFilterId, string __paramOriginal_FilterId, double __paramDisplayOrder, double __paramOriginal_DisplayOrder, string __paramFilterableColumnId, string __paramOriginal_FilterableColumnId, double __paramLogicalOperatorId, double __paramOriginal_LogicalOperatorId, double __paramComparisonOperatorId, double __paramOriginal_ComparisonOperatorId, string __paramFilterReferenceName, string __paramOriginal_FilterReferenceName, IDataBridge dbconnection, out int recordsaffected)
		{
			// Guard against a null bridge before the maps and casts.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			recordsaffected = 0;
			Hashtable columns = new Hashtable();
			columns.Add(@"FCTID", __paramFilterCriteriaTermId);
			columns.Add(@"FCTFID", __paramFilterId);
			// The new numeric values are truncated to ints for writing, exactly as in the insert.
			columns.Add(@"FCTDORD", (int)__paramDisplayOrder);
			columns.Add(@"FCTFCID", __paramFilterableColumnId);
			columns.Add(@"FCTOPID", (int)__paramLogicalOperatorId);
			columns.Add(@"FCTCPID", (int)__paramComparisonOperatorId);
			columns.Add(@"FCTFRN", __paramFilterReferenceName);
			// Fourteen keys hold new and Original_ values side by side. The three numeric
			// Original_ values stay doubles.
			Hashtable queryParams = new Hashtable();
			queryParams.Add(@"__paramFilterCriteriaTermId", __paramFilterCriteriaTermId);
			queryParams.Add(@"__paramOriginal_FilterCriteriaTermId", __paramOriginal_FilterCriteriaTermId);
			queryParams.Add(@"__paramFilterId", __paramFilterId);
			queryParams.Add(@"__paramOriginal_FilterId", __paramOriginal_FilterId);
			queryParams.Add(@"__paramDisplayOrder", __paramDisplayOrder);
			queryParams.Add(@"__paramOriginal_DisplayOrder", __paramOriginal_DisplayOrder);
			queryParams.Add(@"__paramFilterableColumnId", __paramFilterableColumnId);
			queryParams.Add(@"__paramOriginal_FilterableColumnId", __paramOriginal_FilterableColumnId);
			queryParams.Add(@"__paramLogicalOperatorId", __paramLogicalOperatorId);
			queryParams.Add(@"__paramOriginal_LogicalOperatorId", __paramOriginal_LogicalOperatorId);
			queryParams.Add(@"__paramComparisonOperatorId", __paramComparisonOperatorId);
			queryParams.Add(@"__paramOriginal_ComparisonOperatorId", __paramOriginal_ComparisonOperatorId);
			queryParams.Add(@"__paramFilterReferenceName", __paramFilterReferenceName);
			queryParams.Add(@"__paramOriginal_FilterReferenceName", __paramOriginal_FilterReferenceName);
			DataTable resultTable = new DataTable();
			// Seven equalities joined with AND. FCTDORD, FCTOPID and FCTCPID are compared with
			// Original_ values held as doubles, while the new values for those columns are ints.
			dbconnection.ExecuteNonQuery(@"QYM_MASTER_FILTER_CRITERIA_TERM", @" FCTID = __paramOriginal_FilterCriteriaTermId   AND   FCTFID = __paramOriginal_FilterId   AND   FCTDORD = __paramOriginal_DisplayOrder   AND   FCTFCID = __paramOriginal_FilterableColumnId   AND   FCTOPID = __paramOriginal_LogicalOperatorId   AND   FCTCPID = __paramOriginal_ComparisonOperatorId   AND   FCTFRN = __paramOriginal_FilterReferenceName ", queryParams, columns, QueryType.update, resultTable, out recordsaffected);
			// A result table with no columns ends the call with null.
			if(resultTable.Columns.Count > 0)
			{
				return resultTable;
			}
			return null;
		}
		/// <summary>
		/// Deletes the QYM_MASTER_FILTER_CRITERIA_TERM row that matches all seven Original_ values.
		/// The signature and call string also list the seven new values, so callers pass fourteen
		/// values plus the bridge, but the row is found by the Original_ values.
		/// </summary>
		[StoredProcedureCall(@"call tspath://shared/Sage.MINOVIO.FilterStoredProcedures.dll;Sage.MINOVIO.Filter.StoredProcedures;FilterCriteriaTerm_DELETE [!String:FilterCriteriaTermId:Default:@FilterCriteriaTermId], [!String:FilterCriteriaTermId:Original:@Original_FilterCriteriaTermId], [!String:FilterId:Default:@FilterId], [!String:FilterId:Original:@Original_FilterId], [!Double:DisplayOrder:Default:@DisplayOrder], [!Double:DisplayOrder:Original:@Original_DisplayOrder], [!String:FilterableColumnId:Default:@FilterableColumnId], [!String:FilterableColumnId:Original:@Original_FilterableColumnId], [!Double:LogicalOperatorId:Default:@LogicalOperatorId], [!Double:LogicalOperatorId:Original:@Original_LogicalOperatorId], [!Double:ComparisonOperatorId:Default:@ComparisonOperatorId], [!Double:ComparisonOperatorId:Original:@Original_ComparisonOperatorId], [!String:FilterReferenceName:Default:@FilterReferenceName], [!String:FilterReferenceName:Original:@Original_FilterReferenceName]")]
		[StoredProcedureAliasInformation(new string[]{}, new string[]{}, new string[]{@"QYM_MASTER_FILTER_CRITERIA_TERM"}, new string[]{ @"QYM_MASTER_FILTER_CRITERIA_TERM"})]
		[StoredProcedureOriginalQuery(@"CREATE PROCEDURE FilterCriteriaTerm_DELETE ( @FilterCriteriaTermId System.String, @Original_FilterCriteriaTermId System.String, @FilterId System.String, @Original_FilterId System.String, @DisplayOrder System.Double, @Original_DisplayOrder System.Double, @FilterableColumnId System.String, @Original_FilterableColumnId System.String, @LogicalOperatorId System.Double, @Original_LogicalOperatorId System.Double, @ComparisonOperatorId System.Double, @Original_ComparisonOperatorId System.Double, @FilterReferenceName System.String, @Original_FilterReferenceName System.String) AS DELETE FROM QYM_MASTER_FILTER_CRITERIA_TERM WHERE FCTID=@Original_FilterCriteriaTermId and FCTFID=@Original_FilterId and FCTDORD=@Original_DisplayOrder and FCTFCID=@Original_FilterableColumnId and FCTOPID=@Original_LogicalOperatorId and FCTCPID=@Original_ComparisonOperatorId and FCTFRN=@Original_FilterReferenceName")]
		[StoredProcedureTableName("QYM_MASTER_FILTER_CRITERIA_TERM")]
		public static void FilterCriteriaTerm_DELETE(string __paramFilterCriteriaTermId, string __paramOriginal_FilterCriteriaTermId, string __paramFilterId, string __paramOriginal_FilterId, double __paramDisplayOrder, double __paramOriginal_DisplayOrder, string __paramFilterableColumnId, string __paramOriginal_FilterableColumnId, double __paramLogicalOperatorId, double __paramOriginal_LogicalOperatorId, double __paramComparisonOperatorId, double __paramOriginal_ComparisonOperatorId, string __paramFilterReferenceName, string __paramOriginal_FilterReferenceName, IDataBridge dbconnection, out int recordsaffected)
		{
			// A null bridge is rejected before the fourteen parameters are gathered.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			// All fourteen values go into the parameter table. No column map is built, because a
			// delete writes nothing.
			Hashtable queryParams = new Hashtable();
			queryParams.Add(@"__paramFilterCriteriaTermId", __paramFilterCriteriaTermId);
			queryParams.Add(@"__paramOriginal_FilterCriteriaTermId", __paramOriginal_FilterCriteriaTermId);
			queryParams.Add(@"__paramFilterId", __paramFilterId);
			queryParams.Add(@"__paramOriginal_FilterId", __paramOriginal_FilterId);
			queryParams.Add(@"__paramDisplayOrder", __paramDisplayOrder);
			queryParams.Add(@"__paramOriginal_DisplayOrder", __paramOriginal_DisplayOrder);
			queryParams.Add(@"__paramFilterableColumnId", __paramFilterableColumnId);
			queryParams.Add(@"__paramOriginal_FilterableColumnId", __paramOriginal_FilterableColumnId);
			queryParams.Add(@"__paramLogicalOperatorId", __paramLogicalOperatorId);
			queryParams.Add(@"__paramOriginal_LogicalOperatorId", __paramOriginal_LogicalOperatorId);
			queryParams.Add(@"__paramComparisonOperatorId", __paramComparisonOperatorId);
			queryParams.Add(@"__paramOriginal_ComparisonOperatorId", __paramOriginal_ComparisonOperatorId);
			queryParams.Add(@"__paramFilterReferenceName", __paramFilterReferenceName);
			queryParams.Add(@"__paramOriginal_FilterReferenceName", __paramOriginal_FilterReferenceName);
			// Assigned just before the call, which then writes its own count.
			recordsaffected = 0;
			// The same seven-column condition as the update, with null for the column map and no
			// result table.
			dbconnection.ExecuteNonQuery(@"QYM_MASTER_FILTER_CRITERIA_TERM", @" FCTID = __paramOriginal_FilterCriteriaTermId   AND   FCTFID = __paramOriginal_FilterId   AND   FCTDORD = __paramOriginal_DisplayOrder   AND   FCTFCID = __paramOriginal_FilterableColumnId   AND   FCTOPID = __paramOriginal_LogicalOperatorId   AND   FCTCPID = __paramOriginal_ComparisonOperatorId   AND   FCTFRN = __paramOriginal_FilterReferenceName ", queryParams, null, QueryType.delete, out recordsaffected);
		}
		/// <summary>
		/// Reads the QYM_MASTER_FILTER_CRITERIA_TERMVALUE rows whose FCTVFRN equals the given name.
		/// Like the criteria-term read, it needs no join.
		/// </summary>
		[StoredProcedureOriginalQuery(@"CREATE PROCEDURE FilterCriteriaTermValue__SelectByFilterReferenceName (@Name System.String) AS SELECT FCTVID as FilterCriteriaTermValueId, FCTVFCT as FilterCriteriaTermId, FCTVVAL as Value, FCTVFRN as FilterReferenceName FROM QYM_MASTER_FILTER_CRITERIA_TERMVALUE WHERE FCTVFRN = @Name")]
		[StoredProcedureTableName("QYM_MASTER_FILTER_CRITERIA_TERMVALUE")]
		[StoredProcedureCall(@"call tspath://shared/Sage.MINOVIO.FilterStoredProcedures.dll;Sage.MINOVIO.Filter.StoredProcedures;FilterCriteriaTermValue__SelectByFilterReferenceName [!String:Name:Default:@Name]")]
		[StoredProcedureAliasInformation(new string[]{@"FilterCriteriaTermValueId", @"FilterCriteriaTermId", @"Value", @"FilterReferenceName"}, new string[]{@"FCTVID",@"FCTVFCT",@"FCTVVAL",@"FCTVFRN"}, new string[]{@"QYM_MASTER_FILTER_CRITERIA_TERMVALUE"}, new string[]{ @"QYM_MASTER_FILTER_CRITERIA_TERMVALUE"})]
		[StoredProcedureColumns( 
			new string[]{@"FCTVID",@"FCTVFCT",@"FCTVVAL",@"FCTVFRN"})]
		public static DataSet FilterCriteriaTermValue__SelectByFilterReferenceName(string __paramName, IDataBridge dbconnection, out int recordsaffected)
		{
			// Guard against a null bridge before the read is built.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			DataSet dataSet = new DataSet();
			// Four unqualified columns, in the order the read keeps.
			StringCollection returnColumns = new StringCollection();
			returnColumns.Add(@"FCTVID");
			returnColumns.Add(@"FCTVFCT");
			returnColumns.Add(@"FCTVVAL");
			returnColumns.Add(@"FCTVFRN");
			Hashtable queryParams = new Hashtable();
			queryParams.Add(@"__paramName", __paramName);
			Hashtable joinParams = new Hashtable();
			// Aliases for the four columns. FCTVFCT is exposed as FilterCriteriaTermId, which
			// links each value to a row read by the criteria-term method.
			Hashtable columns = new Hashtable();
			columns.Add( @"FCTVID", @"FilterCriteriaTermValueId" );
			columns.Add( @"FCTVFCT", @"FilterCriteriaTermId" );
			columns.Add( @"FCTVFRN", @"FilterReferenceName" );
			columns.Add( @"FCTVVAL", @"Value" );
			recordsaffected = 0;
			DataTable dataTable = null;
			// The condition is the single equality FCTVFRN = __paramName, scanned without joins or
			// locking.
			dataTable = dbconnection.ExecuteScan(@"QYM_MASTER_FILTER_CRITERIA_TERMVALUE", @" FCTVFRN = __paramName ", queryParams, joinParams, returnColumns, columns, LockAction.None, "");
			dataSet.Tables.Add(dataTable);
			if(dataTable !=null)
			{
				// The default view is left unsorted.
				dataSet.Tables[0].DefaultView.Sort = "";
				// recordsaffected counts the values stored under the name across all of its terms.
				recordsaffected = dataSet.Tables[0].Rows.Count;
			}
			return dataSet;
		}
		/// <summary>
		/// Inserts one QYM_MASTER_FILTER_CRITERIA_TERMVALUE row from four strings, with no casting.
		/// </summary>
		[StoredProcedureAliasInformation(new string[]{}, new string[]{}, new string[]{@"QYM_MASTER_FILTER_CRITERIA_TERMVALUE"}, new string[]{ @"QYM_MASTER_FILTER_CRITERIA_TERMVALUE"})]
		[StoredProcedureOriginalQuery(@"CREATE PROCEDURE FilterCriteriaTermValue_INSERT ( @FilterCriteriaTermValueId System.String, @FilterCriteriaTermId System.String, @Value System.String, @FilterReferenceName System.String) AS INSERT INTO QYM_MASTER_FILTER_CRITERIA_TERMVALUE (FCTVID, FCTVFCT, FCTVVAL,FCTVFRN) VALUES(@FilterCriteriaTermValueId, @FilterCriteriaTermId, @Value, @FilterReferenceName)")]
		[StoredProcedureTableName("QYM_MASTER_FILTER_CRITERIA_TERMVALUE")]
		[StoredProcedureCall(@"call tspath://shared/Sage.MINOVIO.FilterStoredProcedures.dll;Sage.MINOVIO.Filter.StoredProcedures;FilterCriteriaTermValue_INSERT [!String:FilterCriteriaTermValueId:Default:@FilterCriteriaTermValueId], [!String:FilterCriteriaTermId:Default:@FilterCriteriaTermId], [!String:Value:Default:@Value], [!String:FilterReferenceName:Default:@FilterReferenceName]")]
		public static DataTable FilterCriteriaTermValue_INSERT(string __paramFilterCriteriaTermValueId, string __paramFilterCriteriaTermId, string __paramValue, string __paramFilterReferenceName, IDataBridge dbconnection, out int recordsaffected)
		{
			// A null bridge is rejected before the four-entry maps are built.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			recordsaffected = 0;
			// columns is the whole new row, with each value under its bare column name.
			Hashtable columns = new Hashtable();
			columns.Add(@"FCTVID", __paramFilterCriteriaTermValueId);
			columns.Add(@"FCTVFCT", __paramFilterCriteriaTermId);
			columns.Add(@"FCTVVAL", __paramValue);
			columns.Add(@"FCTVFRN", __paramFilterReferenceName);
			Hashtable queryParams = new Hashtable();
			queryParams.Add(@"__paramFilterCriteriaTermValueId", __paramFilterCriteriaTermValueId);
			queryParams.Add(@"__paramFilterCriteriaTermId", __paramFilterCriteriaTermId);
			queryParams.Add(@"__paramValue", __paramValue);
			queryParams.Add(@"__paramFilterReferenceName", __paramFilterReferenceName);
			DataTable resultTable = new DataTable();
			// An empty condition and QueryType.insert add the row to the term-value table.
			dbconnection.ExecuteNonQuery(@"QYM_MASTER_FILTER_CRITERIA_TERMVALUE", "", queryParams, columns, QueryType.insert, resultTable, out recordsaffected);
			// The method returns null unless the result table gained columns.
			if(resultTable.Columns.Count > 0)
			{
				return resultTable;
			}
			return null;
		}
		/// <summary>
		/// Rewrites the QYM_MASTER_FILTER_CRITERIA_TERMVALUE row that still holds all four
		/// Original_ values, FCTVID included. If FCTVVAL was changed since the read, the FCTVVAL
		/// test no longer holds.
		/// </summary>
		[StoredProcedureAliasInformation(new string[]{}, new string[]{}, new string[]{@"QYM_MASTER_FILTER_CRITERIA_TERMVALUE"}, new string[]{ @"QYM_MASTER_FILTER_CRITERIA_TERMVALUE"})]
		[StoredProcedureCall(@"call tspath://shared/Sage.MINOVIO.FilterStoredProcedures.dll;Sage.MINOVIO.Filter.StoredProcedures;FilterCriteriaTermValue_UPDATE [!String:FilterCriteriaTermValueId:Default:@FilterCriteriaTermValueId], [!String:FilterCriteriaTermValueId:Original:@Original_FilterCriteriaTermValueId], [!String:FilterCriteriaTermId:Default:@FilterCriteriaTermId], [!String:FilterCriteriaTermId:Original:@Original_FilterCriteriaTermId], [!String:Value:Default:@Value], [!String:Value:Original:@Original_Value], [!String:FilterReferenceName:Default:@FilterReferenceName], [!String:FilterReferenceName:Original:@Original_FilterReferenceName]")]
		[StoredProcedureTableName("QYM_MASTER_FILTER_CRITERIA_TERMVALUE")]
		[StoredProcedureOriginalQuery(@"CREATE PROCEDURE FilterCriteriaTermValue_UPDATE ( @FilterCriteriaTermValueId System.String, @Original_FilterCriteriaTermValueId System.String, @FilterCriteriaTermId System.String, @Original_FilterCriteriaTermId System.String, @Value System.String, @Original_Value System.String, @FilterReferenceName System.String, @Original_FilterReferenceName System.String) AS UPDATE QYM_MASTER_FILTER_CRITERIA_TERMVALUE SET FCTVID=@FilterCriteriaTermValueId, FCTVFCT=@FilterCriteriaTermId, FCTVVAL=@Value, FCTVFRN=@FilterReferenceName WHERE FCTVID=@Original_FilterCriteriaTermValueId and FCTVFCT=@Original_FilterCriteriaTermId and FCTVVAL=@Original_Value and FCTVFRN=@Original_FilterReferenceName")]
		public static DataTable FilterCriteriaTermValue_UPDATE(string __paramFilterCriteriaTermValueId, string __paramOriginal_FilterCriteriaTermValueId, string __paramFilterCriteriaTermId, string __paramOriginal_FilterCriteriaTermId, string __paramValue, string __paramOriginal_Value, string __paramFilterReferenceName, string __paramOriginal_FilterReferenceName, IDataBridge dbconnection, out int recordsaffected)
		{
			// Guard against a null bridge before the maps are filled.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			recordsaffected = 0;
			// Only the four new values go into the column map that is written.
			Hashtable columns = new Hashtable();
			columns.Add(@"FCTVID", __paramFilterCriteriaTermValueId);
			columns.Add(@"FCTVFCT", __paramFilterCriteriaTermId);
			columns.Add(@"FCTVVAL", __paramValue);
			columns.Add(@"FCTVFRN", __paramFilterReferenceName);
			// Eight keys, each new value followed by its Original_ counterpart.
			Hashtable queryParams = new Hashtable();
			queryParams.Add(@"__paramFilterCriteriaTermValueId", __paramFilterCriteriaTermValueId);
			queryParams.Add(@"__paramOriginal_FilterCriteriaTermValueId", __paramOriginal_FilterCriteriaTermValueId);
			queryParams.Add(@"__paramFilterCriteriaTermId", __paramFilterCriteriaTermId);
			queryParams.Add(@"__paramOriginal_FilterCriteriaTermId", __paramOriginal_FilterCriteriaTermId);
			queryParams.Add(@"__paramValue", __paramValue);
			queryParams.Add(@"__paramOriginal_Value", __paramOriginal_Value);
			queryParams.Add(@"__paramFilterReferenceName", __paramFilterReferenceName);
			queryParams.Add(@"__paramOriginal_FilterReferenceName", __paramOriginal_FilterReferenceName);
			DataTable resultTable = new DataTable();
			// Four equalities joined with AND, all string comparisons against the Original_
			// placeholders.
			dbconnection.ExecuteNonQuery(@"QYM_MASTER_FILTER_CRITERIA_TERMVALUE", @" FCTVID = __paramOriginal_FilterCriteriaTermValueId   AND   FCTVFCT = __paramOriginal_FilterCriteriaTermId   AND   FCTVVAL = __paramOriginal_Value   AND   FCTVFRN = __paramOriginal_FilterReferenceName ", queryParams, columns, QueryType.update, resultTable, out recordsaffected);
			// A result table with no columns makes the update return null.
			if(resultTable.Columns.Count > 0)
			{
				return resultTable;
			}
			return null;
		}
		/// <summary>
		/// Deletes the QYM_MASTER_FILTER_CRITERIA_TERMVALUE row that matches all four Original_
		/// values. Like the criteria-term delete, it takes the new values as well, eight values
		/// plus the bridge in all.
		/// </summary>
		[StoredProcedureTableName("QYM_MASTER_FILTER_CRITERIA_TERMVALUE")]
		[StoredProcedureCall(@"call tspath://shared/Sage.MINOVIO.FilterStoredProcedures.dll;Sage.MINOVIO.Filter.StoredProcedures;FilterCriteriaTermValue_DELETE [!String:FilterCriteriaTermValueId:Default:@FilterCriteriaTermValueId], [!String:FilterCriteriaTermValueId:Original:@Original_FilterCriteriaTermValueId], [!String:FilterCriteriaTermId:Default:@FilterCriteriaTermId], [!String:FilterCriteriaTermId:Original:@Original_FilterCriteriaTermId], [!String:Value:Default:@Value], [!String:Value:Original:@Original_Value], [!String:FilterReferenceName:Default:@FilterReferenceName], [!String:FilterReferenceName:Original:@Original_FilterReferenceName]")]
		[StoredProcedureAliasInformation(new string[]{}, new string[]{}, new string[]{@"QYM_MASTER_FILTER_CRITERIA_TERMVALUE"}, new string[]{ @"QYM_MASTER_FILTER_CRITERIA_TERMVALUE"})]
		[StoredProcedureOriginalQuery(@"CREATE PROCEDURE FilterCriteriaTermValue_DELETE ( @FilterCriteriaTermValueId System.String, @Original_FilterCriteriaTermValueId System.String, @FilterCriteriaTermId System.String, @Original_FilterCriteriaTermId System.String, @Value System.String, @Original_Value System.String, @FilterReferenceName System.String, @Original_FilterReferenceName System.String) AS DELETE FROM QYM_MASTER_FILTER_CRITERIA_TERMVALUE WHERE FCTVID=@Original_FilterCriteriaTermValueId and FCTVFCT=@Original_FilterCriteriaTermId and FCTVVAL=@Original_Value and FCTVFRN=@Original_FilterReferenceName")]
		public static void FilterCriteriaTermValue_DELETE(string __paramFilterCriteriaTermValueId, string __paramOriginal_FilterCriteriaTermValueId, string __paramFilterCriteriaTermId, string __paramOriginal_FilterCriteriaTermId, string __paramValue, string __paramOriginal_Value, string __paramFilterReferenceName, string __paramOriginal_FilterReferenceName, IDataBridge dbconnection, out int recordsaffected)
		{
			// The same null-bridge guard that opens every method in the class.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			// All eight values go into the parameter table. No column map is needed for a delete.
			Hashtable queryParams = new Hashtable();
			queryParams.Add(@"__paramFilterCriteriaTermValueId", __paramFilterCriteriaTermValueId);
			queryParams.Add(@"__paramOriginal_FilterCriteriaTermValueId", __paramOriginal_FilterCriteriaTermValueId);
			queryParams.Add(@"__paramFilterCriteriaTermId", __paramFilterCriteriaTermId);
			queryParams.Add(@"__paramOriginal_FilterCriteriaTermId", __paramOriginal_FilterCriteriaTermId);
			queryParams.Add(@"__paramValue", __paramValue);
			queryParams.Add(@"__paramOriginal_Value", __paramOriginal_Value);
			queryParams.Add(@"__paramFilterReferenceName", __paramFilterReferenceName);
			queryParams.Add(@"__paramOriginal_FilterReferenceName", __paramOriginal_FilterReferenceName);
			// Assigned before the call, which then replaces it with its own count.
			recordsaffected = 0;
			// The same four-column condition as the update, with null for the column map and no
			// result table, so the count is the only result.
			dbconnection.ExecuteNonQuery(@"QYM_MASTER_FILTER_CRITERIA_TERMVALUE", @" FCTVID = __paramOriginal_FilterCriteriaTermValueId   AND   FCTVFCT = __paramOriginal_FilterCriteriaTermId   AND   FCTVVAL = __paramOriginal_Value   AND   FCTVFRN = __paramOriginal_FilterReferenceName ", queryParams, null, QueryType.delete, out recordsaffected);
		}
	}
}
