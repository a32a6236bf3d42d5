/*
 * Declares the WCF operations on one formula field of a report, named by its GUID string: its
 * name, its formula text and its value type.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Sage.ELNETIA.DataContracts.Reporting;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
	/// <summary>
	/// The service contract of FormulaFieldDefinitionService: the operations it offers to client processes.
	/// </summary>
	[ServiceContract(Namespace = "http://vendor.example/ELNETIA.ServiceContracts.Reporting")]
	public interface IFormulaFieldDefinitionService
	{
		[OperationContract]
		string GetName(string strFormulaFieldDefinitionGUID);

		/// <summary>
		/// The formula text is the only value here that can be set; name and value type are read
		/// only.
		/// </summary>
		[OperationContract]
		void SetText(string strFormulaFieldDefinitionGUID, string strText);

		[OperationContract]
		string GetText(string strFormulaFieldDefinitionGUID);

		[OperationContract]
		FieldValueType GetValueType(string strFormulaFieldDefinitionGUID);
	}
}
