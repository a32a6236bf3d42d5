using System.Collections.Generic;

namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// A parameter field of a report.
	/// </summary>
	public interface IParameterFieldDefinition
	{
		string Name { get; }

		string ParameterFieldName { get; }

		/// <summary>The report (or subreport) the parameter belongs to.</summary>
		string ReportName { get; }

		string PromptText { get; }

		ParameterDiscreteOrRangeKind DiscreteOrRangeKind { get; }

		bool AllowNullValue { get; set; }

		bool EnableAllowEditingDefaultValue { get; }

		bool EnableAllowMultipleValue { get; }

		bool IsLinked { get; }

		bool IsOptionalPrompt { get; set; }

		bool InUse { get; }

		/// <summary>True for a TSRange parameter (see TSRangeParameterInfo).</summary>
		bool IsTSRange { get; }

		bool IsDefaultValueSet { get; }

		int NumberOfDefaultValues { get; }

		IParameterValue[] DefaultValues { get; }

		object FirstDefaultValue { get; }

		bool HasCurrentValue { get; }

		int NumberOfCurrentValues { get; }

		void AddCurrentDiscreteValue(object value);

		void AddCurrentRangeValue(object startValue, object endValue);

		void AddNullCurrentDiscreteValue();

		void ClearCurrentValues();

		/// <summary>Hands the current values to the report.</summary>
		void ApplyCurrentValues();

		IParameterValue[] CurrentValues { get; }

		/// <summary>The parameter's current values, as text.</summary>
		IEnumerable<string> CurrentValuesAsStrings { get; set; }

		FieldValueType ValueType { get; }

		/// <summary>Replaces the current values by one discrete value.</summary>
		object CurrentValue { set; }
	}
}
