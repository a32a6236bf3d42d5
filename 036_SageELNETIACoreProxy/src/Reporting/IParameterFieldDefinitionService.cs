/*
 * Declares the WCF operations on one parameter field of a report, named by its GUID string. They
 * read its names, prompt text and kind, read or set flags such as allowing a null value and
 * optional prompting, report its default values, and manage its current values: adding discrete,
 * range or null values, clearing and applying them, and setting or reading them as strings.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Sage.ELNETIA.DataContracts.Reporting;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
	/// <summary>
	/// The service contract of ParameterFieldDefinitionService: the operations it offers to client processes.
	/// </summary>
	[ServiceContract(Namespace = "http://vendor.example/ELNETIA.ServiceContracts.Reporting")]
	public interface IParameterFieldDefinitionService
	{
		[OperationContract]
		string GetName(string strParameterFieldDefinitionGUID);

		[OperationContract]
		string GetParameterFieldName(string strParameterFieldDefinitionGUID);

		[OperationContract]
		string GetReportName(string strParameterFieldDefinitionGUID);

		[OperationContract]
		string GetPromptText(string strParameterFieldDefinitionGUID);

		/// <summary>
		/// Returns the parameter's kind as a ParameterDiscreteOrRangeKind value.
		/// </summary>
		[OperationContract]
		ParameterDiscreteOrRangeKind GetDiscreteOrRangeKind(string strParameterFieldDefinitionGUID);

		/// <summary>
		/// Allowing a null value and optional prompting are the only flags with setters here; the
		/// others are only read.
		/// </summary>
		[OperationContract]
		void SetAllowNullValue(string strParameterFieldDefinitionGUID, bool bAllow);

		[OperationContract]
		bool GetAllowNullValue(string strParameterFieldDefinitionGUID);

		[OperationContract]
		bool GetEnableAllowEditingDefaultValue(string strParameterFieldDefinitionGUID);

		[OperationContract]
		bool GetEnableAllowMultipleValue(string strParameterFieldDefinitionGUID);

		[OperationContract]
		bool GetIsLinked(string strParameterFieldDefinitionGUID);

		[OperationContract]
		void SetIsOptionalPrompt(string strParameterFieldDefinitionGUID, bool bOptional);

		[OperationContract]
		bool GetIsOptionalPrompt(string strParameterFieldDefinitionGUID);

		[OperationContract]
		bool GetInUse(string strParameterFieldDefinitionGUID);

		[OperationContract]
		bool GetIsTSRange(string strParameterFieldDefinitionGUID);

		[OperationContract]
		bool GetIsDefaultValueSet(string strParameterFieldDefinitionGUID);

		/// <summary>
		/// Defaults are offered as a count, as an array of strings, or as the first value alone in
		/// typed form.
		/// </summary>
		[OperationContract]
		int GetNumberOfDefaultValues(string strParameterFieldDefinitionGUID);

		[OperationContract]
		System.String[] GetDefaultValues(string strParameterFieldDefinitionGUID);

		[OperationContract]
		InternalParameterValue GetFirstDefaultValue(string strParameterFieldDefinitionGUID);

		[OperationContract]
		bool GetHasCurrentValue(string strParameterFieldDefinitionGUID);

		[OperationContract]
		int GetNumberOfCurrentValues(string strParameterFieldDefinitionGUID);

		/// <summary>
		/// Discrete values are added one typed value at a time; a range takes its start and end as
		/// two typed values.
		/// </summary>
		[OperationContract]
		void AddCurrentDiscreteValue(string strParameterFieldDefinitionGUID, InternalParameterValue ipvValue);

		[OperationContract]
		void AddCurrentRangeValue(string strParameterFieldDefinitionGUID, InternalParameterValue ipvStartValue, InternalParameterValue ipvEndValue);

		[OperationContract]
		void AddNullCurrentDiscreteValue(string strParameterFieldDefinitionGUID);

		/// <summary>
		/// Clearing and applying the current values are operations of their own, separate from
		/// adding them.
		/// </summary>
		[OperationContract]
		void ClearCurrentValues(string strParameterFieldDefinitionGUID);

		[OperationContract]
		void ApplyCurrentValues(string strParameterFieldDefinitionGUID);

		[OperationContract]
		System.String[] GetCurrentValues(string strParameterFieldDefinitionGUID);

		/// <summary>
		/// Current values can also be set or read as a sequence of strings, and a single typed
		/// value can be set with SetCurrentValue.
		/// </summary>
		[OperationContract]
		void SetCurrentValuesAsStrings(string strParameterFieldDefinitionGUID, System.Collections.Generic.IEnumerable<string> listValues);

		[OperationContract]
		System.Collections.Generic.IEnumerable<string> GetCurrentValuesAsStrings(string strParameterFieldDefinitionGUID);

		[OperationContract]
		FieldValueType GetValueType(string strParameterFieldDefinitionGUID);

		[OperationContract]
		void SetCurrentValue(string strParameterFieldDefinitionGUID, InternalParameterValue ipvValue);
	}
}
