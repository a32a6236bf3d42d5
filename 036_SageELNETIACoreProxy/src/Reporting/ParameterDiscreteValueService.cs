/*
 * Serves a single discrete parameter value over WCF, keyed by a GUID string, and returns the value
 * wrapped in an InternalParameterValue data contract; failures go to
 * Exceptions.ThrowFaultException with the GUID.
 */
using System;
using System.ServiceModel;

using Sage.ELNETIA.DataContracts.Reporting;
using MINOVIOReporting = Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting {
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single, UseSynchronizationContext = true)]
	public class ParameterDiscreteValueService : ServiceBase<ParameterDiscreteValueService, MINOVIOReporting.IParameterDiscreteValue>, IParameterDiscreteValueService {
		public ParameterDiscreteValueService() {
		}

		public InternalParameterValue GetDiscreteValue(string strParameterDiscreteValueGUID) {
			try {
				// The raw DiscreteValue is wrapped in InternalParameterValue, the contract type
				// the interface returns.
				return new InternalParameterValue(ServiceBase<ParameterDiscreteValueService, MINOVIOReporting.IParameterDiscreteValue>.GetObject(strParameterDiscreteValueGUID).DiscreteValue);
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterDiscreteValueGUID);
			}

			return null;
		}
	}
}
