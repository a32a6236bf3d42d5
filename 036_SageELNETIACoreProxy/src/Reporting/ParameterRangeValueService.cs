/*
 * Serves the start and end of a parameter range value over WCF, addressed by GUID. Each end is
 * read from the object that GetObject returns and wrapped in an InternalParameterValue, and
 * failures go to Exceptions.ThrowFaultException.
 */
using System;
using System.ServiceModel;

using Sage.ELNETIA.DataContracts.Reporting;
using MINOVIOReporting = Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting {
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single, UseSynchronizationContext = true)]
	public class ParameterRangeValueService : ServiceBase<ParameterRangeValueService, MINOVIOReporting.IParameterRangeValue>, IParameterRangeValueService {
		public ParameterRangeValueService() {
		}

		public InternalParameterValue GetStartValue(string strParameterRangeValueGUID) {
			try {
				// Only StartValue is read here, so a client needs a second call to GetEndValue for
				// the full range, and each call looks the object up again.
				return new InternalParameterValue(ServiceBase<ParameterRangeValueService, MINOVIOReporting.IParameterRangeValue>.GetObject(strParameterRangeValueGUID).StartValue);
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterRangeValueGUID);
			}

			return null;
		}

		public InternalParameterValue GetEndValue(string strParameterRangeValueGUID) {
			try {
				return new InternalParameterValue(ServiceBase<ParameterRangeValueService, MINOVIOReporting.IParameterRangeValue>.GetObject(strParameterRangeValueGUID).EndValue);
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterRangeValueGUID);
			}

			// null is the fallback if the fault helper returns instead of throwing.
			return null;
		}
	}
}
