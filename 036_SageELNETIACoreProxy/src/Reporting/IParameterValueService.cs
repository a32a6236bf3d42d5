/*
 * Declares the WCF operations that read one report parameter value, named by the id string each
 * takes: its description, whether it is a range, and its value in typed and in string forms.
 * GetDiscreteValue hands the value back wrapped in InternalParameterValue.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Sage.ELNETIA.DataContracts.Reporting;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
	/// <summary>
	/// The service contract of ParameterValueService: the operations it offers to client processes.
	/// </summary>
	[ServiceContract(Namespace = "http://vendor.example/ELNETIA.ServiceContracts.Reporting")]
	public interface IParameterValueService
	{
		[OperationContract]
		string GetDescription(string strParameterValueGUID);

		[OperationContract]
		bool GetIsRange(string strParameterValueGUID);

		[OperationContract]
		InternalParameterValue GetDiscreteValue(string strParameterValueGUID);

		[OperationContract]
		string GetAsParameterDiscreteValue(string strParameterValueGUID);

		[OperationContract]
		string GetAsParameterRangeValue(string strParameterValueGUID);
	}
}
