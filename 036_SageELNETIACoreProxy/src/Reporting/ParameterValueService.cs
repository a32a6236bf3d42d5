/*
 * Exposes a single parameter value over WCF by GUID: its description, whether it is a range, its
 * discrete value, and conversions to the discrete or range form. The conversions return no data.
 * Instead they return a string reference created through the base class instantiated for
 * ParameterDiscreteValueService or ParameterRangeValueService, which is the same instantiation
 * those services use in GetObject.
 */
using System;
using System.ServiceModel;

using Sage.ELNETIA.DataContracts.Reporting;
using MINOVIOReporting = Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting {
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single, UseSynchronizationContext = true)]
	public class ParameterValueService : ServiceBase<ParameterValueService, MINOVIOReporting.IParameterValue>, IParameterValueService {
		public ParameterValueService() {
		}

		public string GetDescription(string strParameterValueGUID) {
			try {
				return ServiceBase<ParameterValueService, MINOVIOReporting.IParameterValue>.GetObject(strParameterValueGUID).Description;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterValueGUID);
			}

			return null;
		}

		public bool GetIsRange(string strParameterValueGUID) {
			try {
				return ServiceBase<ParameterValueService, MINOVIOReporting.IParameterValue>.GetObject(strParameterValueGUID).IsRange;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterValueGUID);
			}

			return false;
		}

		public InternalParameterValue GetDiscreteValue(string strParameterValueGUID) {
			try {
				// DiscreteValue is wrapped without checking IsRange first; GetIsRange lets a
				// caller choose between this and GetAsParameterRangeValue.
				return new InternalParameterValue(ServiceBase<ParameterValueService, MINOVIOReporting.IParameterValue>.GetObject(strParameterValueGUID).DiscreteValue);
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterValueGUID);
			}

			return null;
		}

		public string GetAsParameterDiscreteValue(string strParameterValueGUID) {
			try {
				MINOVIOReporting.IParameterDiscreteValue ParameterDiscreteValue = ServiceBase<ParameterValueService, MINOVIOReporting.IParameterValue>.GetObject(strParameterValueGUID).GetAsParameterDiscreteValue();
				// A null conversion result comes back as null. Otherwise GetReference is given
				// this value's GUID and the converted object, and the string it returns goes to
				// the client.
				return ( ParameterDiscreteValue == null ) ? null : ServiceBase<ParameterDiscreteValueService, MINOVIOReporting.IParameterDiscreteValue>.GetReference(strParameterValueGUID, ParameterDiscreteValue);
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterValueGUID);
			}

			return null;
		}

		public string GetAsParameterRangeValue(string strParameterValueGUID) {
			try {
				MINOVIOReporting.IParameterRangeValue ParameterRangeValue = ServiceBase<ParameterValueService, MINOVIOReporting.IParameterValue>.GetObject(strParameterValueGUID).GetAsParameterRangeValue();
				// This is the same as the discrete case, but the reference is created under the
				// ParameterRangeValueService instantiation, whose GetStartValue and GetEndValue
				// then read it.
				return ( ParameterRangeValue == null ) ? null : ServiceBase<ParameterRangeValueService, MINOVIOReporting.IParameterRangeValue>.GetReference(strParameterValueGUID, ParameterRangeValue);
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterValueGUID);
			}

			return null;
		}
	}
}
