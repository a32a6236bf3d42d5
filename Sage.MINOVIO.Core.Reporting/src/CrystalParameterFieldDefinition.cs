/*
 * Gathers the current values of one report parameter in a list and passes them to the report
 * document only when ApplyCurrentValues runs, whether called directly or through the
 * CurrentValuesAsStrings setter. The Add methods and the CurrentValue setter change only the list,
 * so a caller that sets values must apply them afterwards, as CrystalReport.Export does for every
 * parameter. Most other members return fixed answers: no default values, not linked, always in
 * use.
 */
using System.Collections.Generic;
using System.Linq;
using CrystalDecisions.CrystalReports.Engine;

namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// IParameterFieldDefinition over a parameter field of a Crystal report. Its current values are kept here until
	/// ApplyCurrentValues hands them to the report; the report's parameters have no default values.
	/// </summary>
	internal class CrystalParameterFieldDefinition : IParameterFieldDefinition
	{
		private readonly ReportDocument _document;
		/// <summary>
		/// Keeps the order in which values are added. Discrete, range and null entries can be
		/// mixed, and an empty list means the parameter has no current value.
		/// </summary>
		private readonly List<CrystalParameterValue> _currentValues = new List<CrystalParameterValue>();

		public CrystalParameterFieldDefinition(ReportDocument document, string name)
		{
			_document = document;
			Name = name;
		}

		public string Name { get; private set; }

		public string ParameterFieldName
		{
			get { return Name; }
		}

		public string ReportName
		{
			get { return ""; }
		}

		public string PromptText
		{
			get { return Name; }
		}

		public ParameterDiscreteOrRangeKind DiscreteOrRangeKind
		{
			get { return ParameterDiscreteOrRangeKind.DiscreteAndRangeValue; }
		}

		public bool AllowNullValue { get; set; }

		public bool EnableAllowEditingDefaultValue
		{
			get { return true; }
		}

		public bool EnableAllowMultipleValue
		{
			get { return true; }
		}

		public bool IsLinked
		{
			get { return false; }
		}

		public bool IsOptionalPrompt { get; set; }

		public bool InUse
		{
			get { return true; }
		}

		public bool IsTSRange
		{
			get { return TSRangeParameterInfo.IsTSRangeParameterName(Name); }
		}

		public bool IsDefaultValueSet
		{
			get { return false; }
		}

		public int NumberOfDefaultValues
		{
			get { return 0; }
		}

		public IParameterValue[] DefaultValues
		{
			get { return new IParameterValue[0]; }
		}

		public object FirstDefaultValue
		{
			get { return null; }
		}

		public bool HasCurrentValue
		{
			get { return _currentValues.Count > 0; }
		}

		public int NumberOfCurrentValues
		{
			get { return _currentValues.Count; }
		}

		public void AddCurrentDiscreteValue(object value)
		{
			_currentValues.Add(new CrystalParameterValue(value));
		}

		public void AddCurrentRangeValue(object startValue, object endValue)
		{
			_currentValues.Add(new CrystalParameterValue(startValue, endValue));
		}

		public void AddNullCurrentDiscreteValue()
		{
			_currentValues.Add(new CrystalParameterValue(null));
		}

		public void ClearCurrentValues()
		{
			_currentValues.Clear();
		}

		/// <summary>One value goes to the report as it is, several as their texts.</summary>
		public void ApplyCurrentValues()
		{
			// A single discrete value goes to the report as the object itself; a range, or two or
			// more values, go as a list of their Description texts. Example: values 5 and 7 pass a
			// two-item list of their descriptions. An empty list sends nothing, so the report
			// keeps whatever value it already had.
			if (_currentValues.Count == 1 && !_currentValues[0].IsRange)
				_document.SetParameterValue(Name, _currentValues[0].DiscreteValue);
			else if (_currentValues.Count > 0)
				_document.SetParameterValue(Name, _currentValues.Select(v => v.Description).ToList());
		}

		public IParameterValue[] CurrentValues
		{
			get { return _currentValues.ToArray(); }
		}

		public IEnumerable<string> CurrentValuesAsStrings
		{
			get { return _currentValues.Select(v => v.Description).ToList(); }
			set
			{
				ClearCurrentValues();
				// A null sequence counts as empty: the values are cleared and then nothing is sent
				// to the report.
				foreach (string text in value ?? Enumerable.Empty<string>())
					AddCurrentDiscreteValue(text);
				ApplyCurrentValues();
			}
		}

		public FieldValueType ValueType
		{
			get { return FieldValueType.String; }
		}

		public object CurrentValue
		{
			set
			{
				ClearCurrentValues();
				// Unlike the CurrentValuesAsStrings setter, this does not apply the value to the
				// report.
				AddCurrentDiscreteValue(value);
			}
		}
	}
}
