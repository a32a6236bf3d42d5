using System;

namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// A TSRange parameter lets the user pick its values from the rows of a data file. Its name starts with
	/// TSRangeParameterNamePrefix, and the formula field named after it with TSRangeLookupFormulaSuffix holds its
	/// lookup criteria: "extension,table id,id field,key number,description field".
	/// </summary>
	public static class TSRangeParameterInfo
	{
		public const string TSRangeParameterNamePrefix = "TSRange";

		public const string TSRangeLookupFormulaSuffix = "Lookup";

		public static bool IsTSRangeParameterName(string parameterFieldName)
		{
			return parameterFieldName != null && parameterFieldName.Length > TSRangeParameterNamePrefix.Length
				&& parameterFieldName.StartsWith(TSRangeParameterNamePrefix, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>The name of the parameter's lookup formula; false when it is no TSRange parameter.</summary>
		public static bool GetTSRangeLookupCriteriaFormulaName(string parameterFieldName, ref string formulaName)
		{
			if (!IsTSRangeParameterName(parameterFieldName))
				return false;
			formulaName = parameterFieldName + TSRangeLookupFormulaSuffix;
			return true;
		}

		/// <summary>Parses the lookup formula's text; false when it doesn't have the five parts.</summary>
		public static bool GetTSRangeLookupCriteria(string criteria, ref string tableFilenameExtension, ref int tableId, ref string idFieldName, ref int keyNumber, ref string descriptionFieldName)
		{
			string[] parts = (criteria ?? "").Trim().Trim('"').Split(',');
			int id, key;
			if (parts.Length != 5 || !int.TryParse(parts[1].Trim(), out id) || !int.TryParse(parts[3].Trim(), out key))
				return false;
			tableFilenameExtension = parts[0].Trim();
			tableId = id;
			idFieldName = parts[2].Trim();
			keyNumber = key;
			descriptionFieldName = parts[4].Trim();
			return true;
		}
	}
}
