using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using Sage.LiveCode.CodeSpace;
using Sage.Data.ELNETIA.Interfaces;
namespace Sage.Data.ELNETIA.Shared
{
	/// <summary>
	/// Summary description for Stored Procedures
	/// </summary>
	public class StoredProcedures
	{

		// <doc>
		// <desc>Determine whether a ZZ_FILE_SCAN_DATA or ZZ_FILE_SCAN_CORRUPT_DATA file exists</desc>
		// <param name="filename">The name of the file to search for (no extension, no path)</param>
		// <param name="extension">The extension of the file to search for</param>
		// <return>CALL tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spFileExistsZZFileScanData [!String:filename:Default:@filename], [!String:extension:Default:@extension]</return>
		// </doc>
		[StoredProcedureOriginalQueryAttribute("CREATE PROCEDURE spFileExistsZZFileScanData(@filename String, @extension String) AS SELECT COUNT(FILENAME) FROM   ZZ_FILE_SCAN_DATA WHERE  FILENAME=@filename AND EXTENSION=@extension"),
		StoredProcedureCallAttribute("call tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spFileExistsZZFileScanData [!String:filename:Default:@filename], [!String:extension:Default:@extension]"),
		StoredProcedureColumnsAttribute(new String[]{ "FILENAME" }),
		StoredProcedureTableNameAttribute("ZZ_FILE_SCAN_DATA"),
		StoredProcedureAliasInformationAttribute(new String[]{"FILENAME"},new String[]{"FILENAME"},new String[]{"ZZ_FILE_SCAN_DATA"},new String[]{"ZZ_FILE_SCAN_DATA"})]
		public static DataSet spFileExistsZZFileScanData(string __paramfilename, string __paramextension, IDataBridge dbconnection, out int recordsaffected){
			// Every procedure here needs a bridge to scan or update through, so a missing one
			// fails at once rather than returning an empty result.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}

			//Create the resultset
			DataSet _results = new DataSet();

			// Create and Populate Select Fields:
				StringCollection _selectfields = new StringCollection();
			    // Only FILENAME is fetched, which is enough here because the caller gets back a
			    // row count, not the row data.
			    _selectfields.Add("FILENAME");

			// Create and Populate Parameters Hashtable:
				Hashtable _parameters = new Hashtable();
				// The keys must match the names used in the filter text passed to ExecuteScan,
				// which refers to the parameters by these exact names.
				_parameters.Add("__paramfilename", __paramfilename);
				_parameters.Add("__paramextension", __paramextension);

			// Create and Populate Join Fields Hashtable:
				Hashtable _joinfields = new Hashtable();
				Hashtable fieldaliases = new Hashtable();

			// set return variables to default values
			recordsaffected = 0;

			DataTable _resulttable = null;
			// The filter text names the parameters rather than holding their values, so the bridge
			// supplies the values from _parameters. Reads take no lock.
			_resulttable = dbconnection.ExecuteScan("ZZ_FILE_SCAN_DATA"," FILENAME = __paramfilename   AND   EXTENSION = __paramextension ", _parameters, _joinfields, _selectfields, fieldaliases, LockAction.NOLOCK, "");


			// Add the new table to the result set.
			_results.Tables.Add(_resulttable);


			// Sort if there are results
			if (_resulttable != null)
			{
				_results.Tables[0].DefaultView.Sort = "";
				
				// recordsaffected must be read before Aggregates.COUNT runs, because COUNT removes
				// this table from the data set.
				recordsaffected = _results.Tables[0].Rows.Count;

			}

			// This replaces the scanned rows with one table holding a single COUNT_RESULTS row.
			// For example, three matching files give one row with the value 3. Callers get that
			// count, not the file rows.
			Aggregates.COUNT(_results);
			return _results;
		}

		// <doc>
		// <desc>Determine whether a file exists in the location table and if we should ask the user for the file location</desc>
		// <param name="fileAbbreviation">The name or abbreviation of the file</param>
		// <return>CALL tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spFileIsNamed [!String:fileAbbreviation:Default:@fileAbbreviation]</return>
		// </doc>
		[
		 StoredProcedureOriginalQuery("CREATE PROCEDURE spFileIsNamed(@fileAbbreviation String) AS SELECT COUNT(*) FROM CTL_TS_FILE_LOCATIONS WHERE FILEABR=@fileAbbreviation AND ASKNAME=true"),
		 StoredProcedureCall("call tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spFileIsNamed [!String:fileAbbreviation:Default:@fileAbbreviation]"),
		 StoredProcedureColumns(new String[]{ "*" }),
		 StoredProcedureTableName("CTL_TS_FILE_LOCATIONS"),
		 StoredProcedureAliasInformation(new String[]{"*"},new String[]{"*"},new String[]{"CTL_TS_FILE_LOCATIONS"},new String[]{"CTL_TS_FILE_LOCATIONS"})
		 ]
		 public static DataSet spFileIsNamed(string __paramfileAbbreviation, IDataBridge dbconnection, out int recordsaffected){
			// Same contract as spFileExistsZZFileScanData: a null bridge throws
			// StoredProcedureException.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}

			//Create the resultset
			DataSet _results = new DataSet();

			// Create and Populate Select Fields:
				StringCollection _selectfields = new StringCollection();

			// Create and Populate Parameters Hashtable:
				Hashtable _parameters = new Hashtable();
				// The key has to match the parameter name used in the filter text below.
				_parameters.Add("__paramfileAbbreviation", __paramfileAbbreviation);

			// Create and Populate Join Fields Hashtable:
				Hashtable _joinfields = new Hashtable();
				Hashtable fieldaliases = new Hashtable();

			// set return variables to default values
			recordsaffected = 0;

			DataTable _resulttable = null;
			// Only rows with ASKNAME set to true are counted, so a file that is listed but not
			// prompted for gives a count of 0.
			_resulttable = dbconnection.ExecuteScan("CTL_TS_FILE_LOCATIONS"," FILEABR = __paramfileAbbreviation   AND   ASKNAME = true ", _parameters, _joinfields, _selectfields, fieldaliases, LockAction.NOLOCK, "");


			// Add the new table to the result set.
			_results.Tables.Add(_resulttable);


			// Sort if there are results
			if (_resulttable != null)
			{
				_results.Tables[0].DefaultView.Sort = "";
				
				// Taken before COUNT clears the tables, so this is the number of matching rows.
				recordsaffected = _results.Tables[0].Rows.Count;

			}

			// Turns the result into a single COUNT_RESULTS value, so 0 means the user should not
			// be prompted for this file.
			Aggregates.COUNT(_results);
			return _results;
		}

		// <doc>
		// <desc>Determine whether a ZZ_FILE_SCAN_DATA or ZZ_FILE_SCAN_CORRUPT_DATA file exists</desc>
		// <param name="filename">The name of the file to search for (no extension, no path)</param>
		// <param name="extension">The extension of the file to search for</param>
		// <return>CALL tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spFileExistsZZFileScanCorruptData [!String:filename:Default:@filename], [!String:extension:Default:@extension]</return>
		// </doc>
		[
		 StoredProcedureOriginalQuery("CREATE PROCEDURE spFileExistsZZFileScanCorruptData(@filename String, @extension String) AS SELECT COUNT(FILENAME) FROM   ZZ_FILE_SCAN_CORRUPT_DATA WHERE  FILENAME=@filename AND EXTENSION=@extension"),
		 StoredProcedureCall("call tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spFileExistsZZFileScanCorruptData [!String:filename:Default:@filename], [!String:extension:Default:@extension]"),
		 StoredProcedureColumns(new String[]{ "FILENAME" }),
		 StoredProcedureTableName("ZZ_FILE_SCAN_CORRUPT_DATA"),
		 StoredProcedureAliasInformation(new String[]{"FILENAME"},new String[]{"FILENAME"},new String[]{"ZZ_FILE_SCAN_CORRUPT_DATA"},new String[]{"ZZ_FILE_SCAN_CORRUPT_DATA"})
		 ]
		 public static DataSet spFileExistsZZFileScanCorruptData(string __paramfilename, string __paramextension, IDataBridge dbconnection, out int recordsaffected){
			// Same contract as the other scans: a null bridge throws StoredProcedureException.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}

			//Create the resultset
			DataSet _results = new DataSet();

			// Create and Populate Select Fields:
				StringCollection _selectfields = new StringCollection();
			    _selectfields.Add("FILENAME");

			// Create and Populate Parameters Hashtable:
				Hashtable _parameters = new Hashtable();
				// The keys must match the parameter names in the filter text below.
				_parameters.Add("__paramfilename", __paramfilename);
				_parameters.Add("__paramextension", __paramextension);

			// Create and Populate Join Fields Hashtable:
				Hashtable _joinfields = new Hashtable();
				Hashtable fieldaliases = new Hashtable();

			// set return variables to default values
			recordsaffected = 0;

			DataTable _resulttable = null;
			// This mirrors the ZZ_FILE_SCAN_DATA check, but it reads the corrupt-data table
			// instead.
			_resulttable = dbconnection.ExecuteScan("ZZ_FILE_SCAN_CORRUPT_DATA"," FILENAME = __paramfilename   AND   EXTENSION = __paramextension ", _parameters, _joinfields, _selectfields, fieldaliases, LockAction.NOLOCK, "");


			// Add the new table to the result set.
			_results.Tables.Add(_resulttable);


			// Sort if there are results
			if (_resulttable != null)
			{
				_results.Tables[0].DefaultView.Sort = "";
				
				// This must be read before COUNT replaces the table.
				recordsaffected = _results.Tables[0].Rows.Count;

			}

			// Callers get one COUNT_RESULTS row. A value above 0 means at least one record has
			// this name and extension.
			Aggregates.COUNT(_results);
			return _results;
		}

		// <doc>
		// <desc>Simple enable/disabler of file dialog prompts for files.</desc>
		// <param name="fileAbbreviation">The file abbreviation or full description of the file</param>
		// <param name="enable">True or False, should we prompt the user for a file?</param>
		// <return></return>
		// </doc>
		[
		 StoredProcedureOriginalQuery("CREATE PROCEDURE spEnableNamedFile(@fileAbbreviation String, @enable Boolean) AS UPDATE CTL_TS_FILE_LOCATIONS SET ASKNAME=@enable WHERE FILEABR=@fileAbbreviation"),
		 StoredProcedureCall("call tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spEnableNamedFile [!String:fileAbbreviation:Default:@fileAbbreviation], [!Boolean:enable:Default:@enable]"),
		 StoredProcedureTableName("CTL_TS_FILE_LOCATIONS"),
		 StoredProcedureAliasInformation(new String[]{},new String[]{},new String[]{"CTL_TS_FILE_LOCATIONS"},new String[]{"CTL_TS_FILE_LOCATIONS"})
		 ]
		 public static DataTable spEnableNamedFile(string __paramfileAbbreviation, bool __paramenable, IDataBridge dbconnection, out int recordsaffected){
			// Checked before any update is built, so nothing is sent without a bridge.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}

			// set return variables to default values
			recordsaffected = 0;


			// Create and Populate Data Hashtable:
			Hashtable _data = new Hashtable();
			// The data table maps the column to its new value. ASKNAME is the only column this
			// update writes.
			_data.Add("ASKNAME", __paramenable);

			// Create and Populate Parameters Hashtable:
			Hashtable _parameters = new Hashtable();
			_parameters.Add("__paramfileAbbreviation", __paramfileAbbreviation);
			// This value goes into ASKNAME through _data, and the filter below uses only the
			// abbreviation.
			_parameters.Add("__paramenable", __paramenable);

			// The bridge fills this table as an output of the update, and it starts out with no
			// columns.
			DataTable _results = new DataTable();
			// Every row whose FILEABR matches is updated, and recordsaffected is set by the bridge
			// from the update.
			dbconnection.ExecuteNonQuery("CTL_TS_FILE_LOCATIONS"," FILEABR = __paramfileAbbreviation ", _parameters, _data, QueryType.UPDATE, _results, out recordsaffected );

			// A table with no columns means the bridge returned no result shape, and callers get
			// null instead of an empty table.
			if (_results.Columns.Count > 0)
				return _results;
			else
				return null;
		}

		// <doc>
		// <desc>Determine whether an interface exists from the source application to the destination application</desc>
		// <param name="sourceApp">The abbreviation of the client source application.</param>
		// <param name="destApp">The abbreviation for the destination application.</param>
		// <return>CALL tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spInterfaceActive [!String:sourceApp:Default:@sourceApp], [!String:destApp:Default:@destApp]</return>
		// </doc>
		[
		 StoredProcedureOriginalQuery("CREATE PROCEDURE spInterfaceActive (@sourceApp String, @destApp String) AS SELECT COUNT(SRCAPPL) FROM   CTL_TS_INTERFACES WHERE  SRCAPPL=@sourceApp AND DSTAPPL=@destApp"),
		 StoredProcedureCall("call tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spInterfaceActive [!String:sourceApp:Default:@sourceApp], [!String:destApp:Default:@destApp]"),
		 StoredProcedureColumns(new String[]{ "SRCAPPL" }),
		 StoredProcedureTableName("CTL_TS_INTERFACES"),
		 StoredProcedureAliasInformation(new String[]{"SRCAPPL"},new String[]{"SRCAPPL"},new String[]{"CTL_TS_INTERFACES"},new String[]{"CTL_TS_INTERFACES"})
		 ]
		 public static DataSet spInterfaceActive(string __paramsourceApp, string __paramdestApp, IDataBridge dbconnection, out int recordsaffected){
			// Same contract as the other scans: a null bridge throws StoredProcedureException.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}

			//Create the resultset
			DataSet _results = new DataSet();

			// Create and Populate Select Fields:
				StringCollection _selectfields = new StringCollection();
			    _selectfields.Add("SRCAPPL");

			// Create and Populate Parameters Hashtable:
				Hashtable _parameters = new Hashtable();
				// The keys must match the parameter names in the filter text below.
				_parameters.Add("__paramsourceApp", __paramsourceApp);
				_parameters.Add("__paramdestApp", __paramdestApp);

			// Create and Populate Join Fields Hashtable:
				Hashtable _joinfields = new Hashtable();
				Hashtable fieldaliases = new Hashtable();

			// set return variables to default values
			recordsaffected = 0;

			DataTable _resulttable = null;
			// Both applications must match, so an interface is directional. Source A to
			// destination B does not count as B to A.
			_resulttable = dbconnection.ExecuteScan("CTL_TS_INTERFACES"," SRCAPPL = __paramsourceApp   AND   DSTAPPL = __paramdestApp ", _parameters, _joinfields, _selectfields, fieldaliases, LockAction.NOLOCK, "");


			// Add the new table to the result set.
			_results.Tables.Add(_resulttable);


			// Sort if there are results
			if (_resulttable != null)
			{
				_results.Tables[0].DefaultView.Sort = "";
				
				// This must be read before COUNT clears the table.
				recordsaffected = _results.Tables[0].Rows.Count;

			}

			// Replaced with a single COUNT_RESULTS row. A value above 0 means the interface
			// exists.
			Aggregates.COUNT(_results);
			return _results;
		}

		// <doc>
		// <desc>See if the application is listed in the interface file</desc>
		// <param name="abbr">The abbreviation for the application</param>
		// <return>CALL tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spApplicationInterface [!String:abbr:Default:@abbr]</return>
		// </doc>
		[
		 StoredProcedureOriginalQuery("CREATE PROCEDURE spApplicationInterface (@abbr String) AS SELECT COUNT(SRCAPPL) FROM   CTL_TS_INTERFACES WHERE  SRCAPPL=@abbr"),
		 StoredProcedureCall("call tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spApplicationInterface [!String:abbr:Default:@abbr]"),
		 StoredProcedureColumns(new String[]{ "SRCAPPL" }),
		 StoredProcedureTableName("CTL_TS_INTERFACES"),
		 StoredProcedureAliasInformation(new String[]{"SRCAPPL"},new String[]{"SRCAPPL"},new String[]{"CTL_TS_INTERFACES"},new String[]{"CTL_TS_INTERFACES"})
		 ]
		 public static DataSet spApplicationInterface(string __paramabbr, IDataBridge dbconnection, out int recordsaffected){
			// Same contract as the other scans: a null bridge throws StoredProcedureException.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}

			//Create the resultset
			DataSet _results = new DataSet();

			// Create and Populate Select Fields:
				StringCollection _selectfields = new StringCollection();
			    _selectfields.Add("SRCAPPL");

			// Create and Populate Parameters Hashtable:
				Hashtable _parameters = new Hashtable();
				// The key must match the parameter name in the filter text below.
				_parameters.Add("__paramabbr", __paramabbr);

			// Create and Populate Join Fields Hashtable:
				Hashtable _joinfields = new Hashtable();
				Hashtable fieldaliases = new Hashtable();

			// set return variables to default values
			recordsaffected = 0;

			DataTable _resulttable = null;
			// Only the source side is checked, so an application that appears only as a
			// destination gives 0.
			_resulttable = dbconnection.ExecuteScan("CTL_TS_INTERFACES"," SRCAPPL = __paramabbr ", _parameters, _joinfields, _selectfields, fieldaliases, LockAction.NOLOCK, "");


			// Add the new table to the result set.
			_results.Tables.Add(_resulttable);


			// Sort if there are results
			if (_resulttable != null)
			{
				_results.Tables[0].DefaultView.Sort = "";
				
				// This must be read before COUNT clears the table.
				recordsaffected = _results.Tables[0].Rows.Count;

			}

			// The caller gets one COUNT_RESULTS value instead of the interface rows.
			Aggregates.COUNT(_results);
			return _results;
		}

		// <doc>
		// <desc>used by get data to determine if an interface is present and to get the particular interface rule</desc>
		// <return>CALL tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spAllInterfaces </return>
		// </doc>
		[
		 StoredProcedureOriginalQuery("CREATE PROCEDURE spAllInterfaces() as SELECT * FROM   CTL_TS_INTERFACES"),
		 StoredProcedureCall("call tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spAllInterfaces "),
		 StoredProcedureColumns(new String[]{ "*" }),
		 StoredProcedureTableName("CTL_TS_INTERFACES"),
		 StoredProcedureAliasInformation(new String[]{"*"},new String[]{"*"},new String[]{"CTL_TS_INTERFACES"},new String[]{"CTL_TS_INTERFACES"})
		 ]
		 public static DataSet spAllInterfaces(IDataBridge dbconnection, out int recordsaffected){
			// Same contract as the other scans: a null bridge throws StoredProcedureException.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}

			//Create the resultset
			DataSet _results = new DataSet();

			// Create and Populate Select Fields:
				StringCollection _selectfields = new StringCollection();

			// Create and Populate Parameters Hashtable:
				Hashtable _parameters = new Hashtable();

			// Create and Populate Join Fields Hashtable:
				Hashtable _joinfields = new Hashtable();
				// No select fields and no filter are given, so every column of every interface row
				// is returned.
				Hashtable fieldaliases = new Hashtable();

			// set return variables to default values
			recordsaffected = 0;

			DataTable _resulttable = null;
			// The empty filter text means the scan has no condition.
			_resulttable = dbconnection.ExecuteScan("CTL_TS_INTERFACES", "", _parameters, _joinfields, _selectfields, fieldaliases, LockAction.NOLOCK, "");


			// Add the new table to the result set.
			_results.Tables.Add(_resulttable);


			// Sort if there are results
			if (_resulttable != null)
			{
				_results.Tables[0].DefaultView.Sort = "";
				
				recordsaffected = _results.Tables[0].Rows.Count;

			}

    		// No aggregate is applied here, so the caller gets the full interface rows and not a
    		// count.
    		return _results;
		}

		// <doc>
		// <desc>determine if sections with a length greater than 0 exist and section is not equal to zero for a particular field code.</desc>
		// <param name="fieldCode">the field code to locate</param>
		// <return>CALL tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spFieldCodeSectionCount [!UInt16:fieldCode:Default:@fieldCode]</return>
		// </doc>
		[
		 StoredProcedureOriginalQuery("CREATE PROCEDURE spFieldCodeSectionCount(@fieldCode UInt16) AS SELECT COUNT(*) FROM   CTL_TS_SECTIONS WHERE  FLDCODE=@fieldCode AND CSLEN>0 AND SECTION<>0"),
		 StoredProcedureCall("call tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spFieldCodeSectionCount [!UInt16:fieldCode:Default:@fieldCode]"),
		 StoredProcedureColumns(new String[]{ "*" }),
		 StoredProcedureTableName("CTL_TS_SECTIONS"),
		 StoredProcedureAliasInformation(new String[]{"*"},new String[]{"*"},new String[]{"CTL_TS_SECTIONS"},new String[]{"CTL_TS_SECTIONS"})
		 ]
		 public static DataSet spFieldCodeSectionCount(ushort __paramfieldCode, IDataBridge dbconnection, out int recordsaffected){
			// Same contract as the other scans: a null bridge throws StoredProcedureException.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}

			//Create the resultset
			DataSet _results = new DataSet();

			// Create and Populate Select Fields:
				StringCollection _selectfields = new StringCollection();

			// Create and Populate Parameters Hashtable:
				Hashtable _parameters = new Hashtable();
				// A ushort keeps the field code between 0 and 65535. The key must match the filter
				// text below.
				_parameters.Add("__paramfieldCode", __paramfieldCode);

			// Create and Populate Join Fields Hashtable:
				Hashtable _joinfields = new Hashtable();
				Hashtable fieldaliases = new Hashtable();

			// set return variables to default values
			recordsaffected = 0;

			DataTable _resulttable = null;
			// Sections numbered 0 and sections with a length of 0 or less are left out of the
			// count.
			_resulttable = dbconnection.ExecuteScan("CTL_TS_SECTIONS"," FLDCODE = __paramfieldCode   AND   CSLEN > 0   AND   SECTION <> 0 ", _parameters, _joinfields, _selectfields, fieldaliases, LockAction.NOLOCK, "");


			// Add the new table to the result set.
			_results.Tables.Add(_resulttable);


			// Sort if there are results
			if (_resulttable != null)
			{
				_results.Tables[0].DefaultView.Sort = "";
				
				// This must be read before COUNT clears the table.
				recordsaffected = _results.Tables[0].Rows.Count;

			}

			// Returns a single COUNT_RESULTS value. A value of 0 means the field code has no
			// usable sections.
			Aggregates.COUNT(_results);
			return _results;
		}

		// <doc>
		// <desc>determine if a record exists for the field code</desc>
		// <param name="fieldCode">the field code we are looking for</param>
		// <return>CALL tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spFieldCodeSections [!UInt16:fieldCode:Default:@fieldCode]</return>
		// </doc>
		[
		 StoredProcedureOriginalQuery("CREATE PROCEDURE spFieldCodeSections(@fieldCode UInt16) AS SELECT * FROM   CTL_TS_SECTIONS WHERE  FLDCODE=@fieldCode"),
		 StoredProcedureCall("call tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spFieldCodeSections [!UInt16:fieldCode:Default:@fieldCode]"),
		 StoredProcedureColumns(new String[]{ "*" }),
		 StoredProcedureTableName("CTL_TS_SECTIONS"),
		 StoredProcedureAliasInformation(new String[]{"*"},new String[]{"*"},new String[]{"CTL_TS_SECTIONS"},new String[]{"CTL_TS_SECTIONS"})
		 ]
		 public static DataSet spFieldCodeSections(ushort __paramfieldCode, IDataBridge dbconnection, out int recordsaffected){
			// Same contract as the other scans: a null bridge throws StoredProcedureException.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}

			//Create the resultset
			DataSet _results = new DataSet();

			// Create and Populate Select Fields:
				StringCollection _selectfields = new StringCollection();

			// Create and Populate Parameters Hashtable:
				Hashtable _parameters = new Hashtable();
				// The key must match the parameter name in the filter text below.
				_parameters.Add("__paramfieldCode", __paramfieldCode);

			// Create and Populate Join Fields Hashtable:
				Hashtable _joinfields = new Hashtable();
				Hashtable fieldaliases = new Hashtable();

			// set return variables to default values
			recordsaffected = 0;

			DataTable _resulttable = null;
			// Unlike spFieldCodeSectionCount, this keeps section 0 and zero-length sections.
			_resulttable = dbconnection.ExecuteScan("CTL_TS_SECTIONS"," FLDCODE = __paramfieldCode ", _parameters, _joinfields, _selectfields, fieldaliases, LockAction.NOLOCK, "");


			// Add the new table to the result set.
			_results.Tables.Add(_resulttable);


			// Sort if there are results
			if (_resulttable != null)
			{
				_results.Tables[0].DefaultView.Sort = "";
				
				recordsaffected = _results.Tables[0].Rows.Count;

			}

    		// The rows are returned as they are, with no count applied.
    		return _results;
		}

		// <doc>
		// <desc>Determine if the field has a length greater than 0 (can contain data to be sent to a site) - hint for us that we should run this check if the value returns true</desc>
		// <param name="fieldCode">the field code we are checking for</param>
		// <param name="fieldSection">the section corresponding to the field code</param>
		// <return>CALL tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spFieldCodeSectionLength [!UInt16:fieldCode:Default:@fieldCode], [!UInt16:fieldSection:Default:@fieldSection]</return>
		// </doc>
		[
		 StoredProcedureOriginalQuery("CREATE PROCEDURE spFieldCodeSectionLength(@fieldCode UInt16, @fieldSection UInt16) AS SELECT CSLEN, FLDCODE, SECTION FROM  CTL_TS_SECTIONS WHERE FLDCODE=@fieldCode AND SECTION=@fieldSection"),
		 StoredProcedureCall("call tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spFieldCodeSectionLength [!UInt16:fieldCode:Default:@fieldCode], [!UInt16:fieldSection:Default:@fieldSection]"),
		 StoredProcedureColumns(new String[]{ "CSLEN", "FLDCODE", "SECTION" }),
		 StoredProcedureTableName("CTL_TS_SECTIONS"),
		 StoredProcedureAliasInformation(new String[]{"CSLEN","FLDCODE","SECTION"},new String[]{"CSLEN","FLDCODE","SECTION"},new String[]{"CTL_TS_SECTIONS"},new String[]{"CTL_TS_SECTIONS"})
		 ]
		 public static DataSet spFieldCodeSectionLength(ushort __paramfieldCode, ushort __paramfieldSection, IDataBridge dbconnection, out int recordsaffected){
			// Same contract as the other scans: a null bridge throws StoredProcedureException.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}

			//Create the resultset
			DataSet _results = new DataSet();

			// Create and Populate Select Fields:
				StringCollection _selectfields = new StringCollection();
			    // These three columns match the StoredProcedureColumns list above.
			    _selectfields.Add("CSLEN");
			    _selectfields.Add("FLDCODE");
			    _selectfields.Add("SECTION");

			// Create and Populate Parameters Hashtable:
				Hashtable _parameters = new Hashtable();
				_parameters.Add("__paramfieldCode", __paramfieldCode);
				_parameters.Add("__paramfieldSection", __paramfieldSection);

			// Create and Populate Join Fields Hashtable:
				Hashtable _joinfields = new Hashtable();
				Hashtable fieldaliases = new Hashtable();

			// set return variables to default values
			recordsaffected = 0;

			DataTable _resulttable = null;
			// Both the field code and the section number must match.
			_resulttable = dbconnection.ExecuteScan("CTL_TS_SECTIONS"," FLDCODE = __paramfieldCode   AND   SECTION = __paramfieldSection ", _parameters, _joinfields, _selectfields, fieldaliases, LockAction.NOLOCK, "");


			// Add the new table to the result set.
			_results.Tables.Add(_resulttable);


			// Sort if there are results
			if (_resulttable != null)
			{
				_results.Tables[0].DefaultView.Sort = "";
				
				// recordsaffected is the number of matching rows, and those rows stay in the
				// result for the caller to read CSLEN from.
				recordsaffected = _results.Tables[0].Rows.Count;

			}

    		return _results;
		}
	}
}
