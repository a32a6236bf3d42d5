using System;
using System.Runtime.InteropServices;

namespace VelreLor.WordDocumentPlugin.TableRelationshipFunctions
{
	/// <summary>
	/// Native method calls from TSPrint.dll library.
	/// </summary>
	internal static class NativeMethods
	{
		/// <summary>
		/// DLL file name shared by every DllImport in this class. It has to be a const because
		/// attribute arguments must be compile-time constants. Changing it retargets all of the
		/// imports below at once.
		/// </summary>
		private const string _strTSPrintDLLFilename = @"TSPrint.dll";

		/// <summary>Initializes table relationships interface</summary>
		/// <param name="bCreateApplicationInstance">if true, Table Relationships Task will create an instance of the TabBusinessApp class; if false, no such instance will be created(the instance is needed if functions like GetDatabaseSchema will be called)</param>
		[DllImport(_strTSPrintDLLFilename, CallingConvention = CallingConvention.Cdecl)]
		public static extern void InitializeTableRelationshipsTask(Boolean bCreateApplicationInstance);
		/// <summary>Cleans up table relationships interface</summary>
		[DllImport(_strTSPrintDLLFilename, CallingConvention = CallingConvention.Cdecl)]
		public static extern void CleanUpTableRelationshipsTask();
		/// <summary>Gets the number of application definitions that are in the application definitions DLL</summary>
		/// <returns>number of application definitions contained in the application definitions XML</returns>
		[DllImport(_strTSPrintDLLFilename, CallingConvention = CallingConvention.Cdecl)]
		public static extern int GetNumberApplicationDefinitions();
		/// <summary>Gets the application definition at the specified index</summary>
		/// <param name="nApplicationIndex">index to get, must be greater than or equal to zero and less than number of application defintions</param>
		/// <param name="rstrApplicationAbbreviation">application abbreviation of the application</param>
		/// <param name="rnTableBaseID">table base ID of the application</param>
		/// <returns>true if application definition was succesfully retrieved, false otherwise</returns>
		[DllImport(_strTSPrintDLLFilename, CallingConvention = CallingConvention.Cdecl)]
		public static extern Boolean GetApplicationDefinition(
			Int32 nApplicationIndex,
			[MarshalAs(UnmanagedType.BStr)] ref String rstrApplicationAbbreviation,
			ref Int32 rnTableBaseID);
		/// <summary>Gets the application definitions XML that is contained in the application definitions
		/// DLL in the directory specified if one exists, otherwise the interface version of the application
		/// definitions XML is returned</summary>
		/// <param name="rstrApplicationDefinitionsXML">application definitions XML that is contained in the application definitions DLL in the directory specified; no XML returned if file exists but does not currently contain expected XML</param>
		/// <returns>true if application definitions are succesfully retrieved, false on error</returns>
		[DllImport(_strTSPrintDLLFilename, CallingConvention = CallingConvention.Cdecl)]
		public static extern Boolean GetApplicationDefinitions(
			[MarshalAs(UnmanagedType.BStr)] ref String rstrApplicationDefinitionsXML);

		/// <summary>Gets the number of table relationships that are in the table relationships DLL</summary>
		/// <returns>number of table relationships contained in the table relationships XML</returns>
		[DllImport(_strTSPrintDLLFilename, CallingConvention = CallingConvention.Cdecl)]
		public static extern Int32 GetNumberTableRelationships();
		/// <summary>Gets the table relationship at the specified index</summary>
		/// <param name="nRelationshipIndex">index to get, must be greater than or equal to zero and less than number of relationships</param>
		/// <param name="rbIsDetailReference">is detail reference flag of the relationship to get if value to get is true</param>
		/// <param name="rnType">type of the relationship to get if value to get is true</param>
		/// <param name="rstrSourceApplicationAbbreviation">source application abbreviation of the relationship to get if value to get is true</param>
		/// <param name="strSourceFilename">source filename of the relationship to get if value to get is true</param>
		/// <param name="strSourceTableName">source table name of the relationship to get if value to get is true</param>
		/// <param name="strDefaultSourceTableName">default source table name of the relationship to get if value to get is true</param>
		/// <param name="rnSourceTableID">source table ID of the relationship to get if value to get is true</param>
		/// <param name="rnSourceID">source ID of the relationship to get if value to get is true</param>
		/// <param name="rnSourceFileNumber">source file number of the relationship to get if value to get is true</param>
		/// <param name="rnSourceRelationshipNumber">source relationship number of the relationship to get if value to get is true</param>
		/// <param name="rstrDestinationApplicationAbbreviation">destination application abbreviation of the relationship to get if value to get is true</param>
		/// <param name="rstrDestinationFilename">destination filename of the relationship to get if value to get is true</param>
		/// <param name="rstrDestinationTableName">destination table name of the relationship to get if value to get is true</param>
		/// <param name="rstrDefaultDestinationTableName">default destination table name of the relationship to get if value to get is true</param>
		/// <param name="rnDestinationTableID">destination table ID of the relationship to get if value to get is true</param>
		/// <param name="rnDestinationID">destination ID of the relationship to get if value to get is true</param>
		/// <param name="rnDestinationFileNumber">destination file number of the relationship to get if value to get is true</param>
		/// <param name="rnDestinationKeyNumber">destination key number of the relationship to get if value to get is true</param>
		/// <returns>true if relationship was succesfully retrieved, false otherwise</returns>
		[DllImport(_strTSPrintDLLFilename, CallingConvention = CallingConvention.Cdecl)]
		public static extern Boolean GetTableRelationship(
			Int32 nRelationshipIndex,
			ref Boolean rbIsDetailReference,
			ref Int32 rnType,
			[MarshalAs(UnmanagedType.BStr)] ref String rstrSourceApplicationAbbreviation,
			[MarshalAs(UnmanagedType.BStr)] ref String strSourceFilename,
			[MarshalAs(UnmanagedType.BStr)] ref String strSourceTableName,
			[MarshalAs(UnmanagedType.BStr)] ref String strDefaultSourceTableName,
			ref Int32 rnSourceTableID,
			ref Int32 rnSourceID,
			ref Int32 rnSourceFileNumber,
			ref Int32 rnSourceRelationshipNumber,
			[MarshalAs(UnmanagedType.BStr)] ref String rstrDestinationApplicationAbbreviation,
			[MarshalAs(UnmanagedType.BStr)] ref String rstrDestinationFilename,
			[MarshalAs(UnmanagedType.BStr)] ref String rstrDestinationTableName,
			[MarshalAs(UnmanagedType.BStr)] ref String rstrDefaultDestinationTableName,
			ref Int32 rnDestinationTableID,
			ref Int32 rnDestinationID,
			ref Int32 rnDestinationFileNumber,
			ref Int32 rnDestinationKeyNumber);
		/// <summary>Gets the current table relationships version from the table relationships interface which
		/// refers to the highest compatible super masters version which is supported by the table relationships
		/// interface</summary>
		/// <param name="rstrVersion">current table relationships version from the table relationships interface</param>
		[DllImport(_strTSPrintDLLFilename, CallingConvention = CallingConvention.Cdecl)]
		public static extern void GetCurrentTableRelationshipsVersion(
			[MarshalAs(UnmanagedType.BStr)] ref String rstrVersion);
		/// <summary>Gets the table relationships XML that is contained in the table relationships
		/// DLL in the directory specified if one exists, otherwise the interface version of the table
		/// relationships XML is returned</summary>
		/// <param name="rstrRelationshipsXML">table relationships XML that is contained in the table relationships DLL in the directory specified; no XML returned if file exists but does not currently contain expected XML or if nothing is to be returned</param>
		/// <returns>true</returns>
		[DllImport(_strTSPrintDLLFilename, CallingConvention = CallingConvention.Cdecl)]
		public static extern Boolean GetTableRelationships(
			[MarshalAs(UnmanagedType.BStr)] ref String rstrRelationshipsXML);

		/// <summary>Gets the number of table relationship field mapping sets that are defined for the
		/// specified table relationship</summary>
		/// <param name="nRelationshipIndex">index of the table relationship to get the number of table relationship field mapping sets for, must be greater than or equal to zero and less than the number of relationships</param>
		/// <returns>the number of table relationship field mapping sets that are defined for the specified table relationship</returns>
		[DllImport(_strTSPrintDLLFilename, CallingConvention = CallingConvention.Cdecl)]
		public static extern Int32 GetNumberTableRelationshipFieldMappingSets(Int32 nRelationshipIndex);
		/// <summary>Gets the number of table relationship field set mappings that are defined for the
		/// specified table relationship field set mapping set</summary>
		/// <param name="nRelationshipIndex">index of the table relationship to get the number of table relationship field set mappings for, must be greater than or equal to zero and less than the number of relationships</param>
		/// <param name="nFieldMappingSetIndex">index of the table relationship field mapping set to get the number of table relationship field set mappings for, must be greater than or equal to zero and less than the number of table relationship field set mapping sets that are defined for the specified table relationship</param>
		/// <returns>the number of table relationship field set mappings that are defined for the specified table relationship field set mapping set</returns>
		[DllImport(_strTSPrintDLLFilename, CallingConvention = CallingConvention.Cdecl)]
		public static extern Int32 GetNumberTableRelationshipFieldSetMappings(
			Int32 nRelationshipIndex,
			Int32 nFieldMappingSetIndex);
		/// <summary>Gets the specified table relationship field set mapping that is defined for the specified
		/// table relationship field set mapping set for the specified table relationship</summary>
		/// <param name="nRelationshipIndex">index of the table relationship to get the table field mapping for, must be greater than or equal to zero and less than the number of relationships</param>
		/// <param name="nFieldMappingSetIndex">index of the table relationship field set mapping set to get the table field mapping for, must be greater than or equal to zero and less than the number of table relationship field set mapping sets that are defined for the specified table relationship</param>
		/// <param name="nFieldMappingIndex">index of the table relationship field set mapping to get in the table relationship field mapping set specified, must be greater than or equal to zero and less than the number of field set mappings that are defined for the specified field set mapping set in the specified table relationship</param>
		/// <param name="rstrSourceFieldName">source table field name for the specified table relationship field set mapping that is defined for the specified table relationship field set mapping set for the specified table relationship</param>
		/// <param name="rstrSourceFieldDescription">source table field description for the specified table relationship field set mapping that is defined for the specified table relationship field set mapping set for the specified table relationship</param>
		/// <param name="rnSourceFieldNumber">source table field number for the specified table relationship field set mapping that is defined for the specified table relationship field set mapping set for the specified table relationship</param>
		/// <param name="rstrDestinationFieldName">destination table field name for the specified table relationship field set mapping that is defined for the specified table relationship field set mapping set for the specified table relationship</param>
		/// <param name="rstrDestinationFieldDescription">destination table field description for the specified table relationship field set mapping that is defined for the specified table relationship field set mapping set for the specified table relationship</param>
		/// <param name="rnDestinationFieldNumber">destination table field number for the specified table relationship field set mapping that is defined for the specified table relationship field set mapping set for the specified table relationship</param>
		/// <returns>true if field set mappings for the specified table relationship field set mapping set and table relationship was successfully retrieved, false otherwise</returns>
		[DllImport(_strTSPrintDLLFilename, CallingConvention = CallingConvention.Cdecl)]
		public static extern Boolean GetFieldSetMapping(
			Int32 nRelationshipIndex,
			Int32 nFieldMappingSetIndex,
			Int32 nFieldMappingIndex,
			[MarshalAs(UnmanagedType.BStr)] ref String rstrSourceFieldName,
			[MarshalAs(UnmanagedType.BStr)] ref String rstrSourceFieldDescription,
			ref Int32 rnSourceFieldNumber,
			[MarshalAs(UnmanagedType.BStr)] ref String rstrDestinationFieldName,
			[MarshalAs(UnmanagedType.BStr)] ref String rstrDestinationFieldDescription,
			ref Int32 rnDestinationFieldNumber);

		/// <summary>Gets the number of fields for a given table, note that if the nTableID has
		/// a value of zero (0) that this function will return zero</summary>
		/// <param name="nTableID">table ID of the fields to get the number of table fields for</param>
		/// <returns>the number of fields that are in the specified table</returns>
		[DllImport(_strTSPrintDLLFilename, CallingConvention = CallingConvention.Cdecl)]
		public static extern Int32 GetNumberTableFields(Int32 nTableID);
		/// <summary>Gets the specified table field from the database structure for the specified
		/// table ID, note that if the nTableID has a value of zero (0) that this function will
		/// return false</summary>
		/// <param name="nTableID">table ID of the table to get the specifed table field for</param>
		/// <param name="nTableFieldIndex">table field index of the field to get, must be greater than or equal to zero and less than the number of table fields for the specified table ID</param>
		/// <param name="rnFieldType">field type of the field to get if value to get is true</param>
		/// <param name="rnFieldLength">field length of the field to get if value to get is true</param>
		/// <param name="rstrFieldName">field name of the field to get if value to get is true</param>
		/// <param name="rstrFieldDescription">field description of the field to get if value to get is true</param>
		/// <param name="rnFieldNumber">field number of the field to get if value to get is true</param>
		/// <returns>true if table field for the specified for the specified table ID was succesfully retrieved, false otherwise</returns>
		[DllImport(_strTSPrintDLLFilename, CallingConvention = CallingConvention.Cdecl)]
		public static extern Boolean GetTableField(
			Int32 nTableID,
			Int32 nTableFieldIndex,
			ref Int32 rnFieldType,
			ref Int32 rnFieldLength,
			[MarshalAs(UnmanagedType.BStr)] ref String rstrFieldName,
			[MarshalAs(UnmanagedType.BStr)] ref String rstrFieldDescription,
			ref Int32 rnFieldNumber);
		/// <summary>Gets the current database schema version from the table relationships interface which
		/// refers to the highest database schema that is supported by the table relationships interface</summary>
		/// <param name="rstrVersion">current database schema version from the table relationships interface; on error, value is NULL(C++)/Nothing(VB.NET)/null(C#)</param>
		[DllImport(_strTSPrintDLLFilename, CallingConvention = CallingConvention.Cdecl)]
		public static extern void GetCurrentDatabaseSchemaVersion(
			[MarshalAs(UnmanagedType.BStr)] ref String rstrVersion);

		/// <summary>Gets the database structure XML for the specified table ID</summary>
		/// <param name="strCompanyDataFolder">company data folder, must be fully qualified path, for example: M:\CompanyData_MAS90</param>
		/// <param name="strFilename">filename of the database structure XML to get, must not be empty string, for example: MAS_SYSTEM.100</param>
		/// <param name="nTableID">ID of the table to get the table structure XML for</param>
		/// <param name="rstrDatabaseSchemaXML">database schema XML for the specified table ID; on error, value is NULL(C++)/Nothing(VB.NET)/null(C#)</param>
		/// <returns>true</returns>
		[DllImport(_strTSPrintDLLFilename, CallingConvention = CallingConvention.Cdecl)]
		public static extern Boolean GetDatabaseSchema(
			[MarshalAs(UnmanagedType.BStr)] String strCompanyDataFolder,
			[MarshalAs(UnmanagedType.BStr)] String strFilename,
			Int32 nTableID,
			[MarshalAs(UnmanagedType.BStr)] ref String rstrDatabaseSchemaXML);

		/// <summary>Gets the table data for the specified table relationship and field mapping set</summary>
		/// <param name="nRelationshipIndex">index of the table relationship to get the specified field set mapping's table data for, must be greater than or equal to zero and less than the number of relationships</param>
		/// <param name="nFieldMappingSetIndex">index of the field set mapping to get the table data for, must be greater than or equal to zero and less than the number of table relationship field set mapping sets that are defined for the specified table relationship</param>
		/// <param name="rstraKeyValues">string array containing list of table keys to get the data for</param>
		/// <param name="rnaFieldNumbers">32-bit integer array containing the field numbers of the table data to be returned</param>
		/// <param name="rstrFieldValuesXML">XML containing the table data for the specified table relationship and field set mapping</param>
		/// <returns>true if table data for the specified table relationship and field set mapping were succesfully retrieved, false otherwise</returns>
		[DllImport(_strTSPrintDLLFilename, CallingConvention = CallingConvention.Cdecl)]
		public static extern Boolean GetTableData(
			Int32 nRelationshipIndex,
			Int32 nFieldMappingSetIndex,
			[MarshalAs(UnmanagedType.SafeArray,
			SafeArraySubType = VarEnum.VT_BSTR)] ref String[] rstraKeyValues,
			[MarshalAs(UnmanagedType.SafeArray,
			SafeArraySubType = VarEnum.VT_I4)] ref Int32[] rnaFieldNumbers,
			[MarshalAs(UnmanagedType.BStr)] out String rstrFieldValuesXML);
	}
}
