/*
 * Maps a parameter field definition from the reporting core onto GUID-addressed WCF operations,
 * one per property or action. Every method resolves the GUID with GetObject, then reads a
 * property, sets one, or calls a method of the definition. Any exception goes to
 * Exceptions.ThrowFaultException together with the GUID and any arguments. Single values cross the
 * boundary as InternalParameterValue wrappers and are unwrapped with GetValue on the way in.
 * Arrays of parameter values go back as string references created through the base class
 * instantiated for ParameterValueService.
 */
using System;
using System.ServiceModel;

using Sage.ELNETIA.DataContracts.Reporting;
using MINOVIOReporting = Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting {
	/// <summary>
	/// One shared instance serves every client, and ConcurrencyMode.Single lets only one call run
	/// at a time, so calls on different GUIDs also queue behind each other.
	/// UseSynchronizationContext dispatches them on the context captured when the host was opened.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single, UseSynchronizationContext = true)]
	public class ParameterFieldDefinitionService : ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>, IParameterFieldDefinitionService {
		public ParameterFieldDefinitionService() {
		}

		public string GetName(string strParameterFieldDefinitionGUID) {
			try {
				return ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).Name;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}

			// This is reached only if ThrowFaultException returns rather than throwing; C#
			// requires a value on that path, so the client then receives null.
			return null;
		}

		public string GetParameterFieldName(string strParameterFieldDefinitionGUID) {
			try {
				return ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).ParameterFieldName;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}

			return null;
		}

		public string GetReportName(string strParameterFieldDefinitionGUID) {
			try {
				return ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).ReportName;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}

			return null;
		}

		public string GetPromptText(string strParameterFieldDefinitionGUID) {
			try {
				return ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).PromptText;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}

			return null;
		}

		public MINOVIOReporting.ParameterDiscreteOrRangeKind GetDiscreteOrRangeKind(string strParameterFieldDefinitionGUID) {
			try {
				return ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).DiscreteOrRangeKind;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}

			// If the fault helper returns instead of throwing, DiscreteValue is reported, which a
			// caller cannot tell apart from the answer for a genuinely discrete parameter.
			return MINOVIOReporting.ParameterDiscreteOrRangeKind.DiscreteValue;
		}

		public void SetAllowNullValue(string strParameterFieldDefinitionGUID, bool bAllow) {
			try {
				ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).AllowNullValue = bAllow;
			} catch ( Exception e ) {
				// The new flag travels as an extra argument next to the GUID.
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID, new Object[] { bAllow });
			}
		}

		public bool GetAllowNullValue(string strParameterFieldDefinitionGUID) {
			try {
				return ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).AllowNullValue;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}

			// false is the fallback for every boolean getter in this class, so it cannot be told
			// apart from a real false.
			return false;
		}

		public bool GetEnableAllowEditingDefaultValue(string strParameterFieldDefinitionGUID) {
			try {
				return ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).EnableAllowEditingDefaultValue;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}

			return false;
		}

		public bool GetEnableAllowMultipleValue(string strParameterFieldDefinitionGUID) {
			try {
				return ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).EnableAllowMultipleValue;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}

			return false;
		}

		public bool GetIsLinked(string strParameterFieldDefinitionGUID) {
			try {
				return ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).IsLinked;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}

			return false;
		}

		public void SetIsOptionalPrompt(string strParameterFieldDefinitionGUID, bool bOptional) {
			try {
				ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).IsOptionalPrompt = bOptional;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID, new Object[] { bOptional });
			}
		}

		public bool GetIsOptionalPrompt(string strParameterFieldDefinitionGUID) {
			try {
				return ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).IsOptionalPrompt;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}

			return false;
		}

		public bool GetInUse(string strParameterFieldDefinitionGUID) {
			try {
				return ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).InUse;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}

			return false;
		}

		public bool GetIsTSRange(string strParameterFieldDefinitionGUID) {
			try {
				return ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).IsTSRange;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}

			return false;
		}

		public bool GetIsDefaultValueSet(string strParameterFieldDefinitionGUID) {
			try {
				return ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).IsDefaultValueSet;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}

			return false;
		}

		/// <summary>
		/// The count comes from the definition's own NumberOfDefaultValues, not from the length of
		/// the array that GetDefaultValues returns.
		/// </summary>
		public int GetNumberOfDefaultValues(string strParameterFieldDefinitionGUID) {
			try {
				return ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).NumberOfDefaultValues;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}

			// 0 is the fallback count, the same as for a definition with no default values.
			return 0;
		}

		public System.String[] GetDefaultValues(string strParameterFieldDefinitionGUID) {
			try {
				// DefaultValues is read once into a local, so the null check and the reference
				// creation use the same array.
				MINOVIOReporting.IParameterValue[] ParameterValue = ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).DefaultValues;
				// A null array passes through as null. Otherwise CreateReferences receives this
				// definition's GUID as its first argument and the values, and the strings it
				// returns are sent back in place of the values themselves.
				return ( ParameterValue == null ) ? null : ServiceBase<ParameterValueService, MINOVIOReporting.IParameterValue>.CreateReferences(strParameterFieldDefinitionGUID, ParameterValue);
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}

			return null;
		}

		public InternalParameterValue GetFirstDefaultValue(string strParameterFieldDefinitionGUID) {
			try {
				// FirstDefaultValue is wrapped without a null check, unlike the array in
				// GetDefaultValues; what happens with null is decided by the
				// InternalParameterValue constructor.
				return new InternalParameterValue(ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).FirstDefaultValue);
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}

			return null;
		}

		public bool GetHasCurrentValue(string strParameterFieldDefinitionGUID) {
			try {
				return ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).HasCurrentValue;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}

			return false;
		}

		/// <summary>
		/// As with defaults, this count is read from the definition and is independent of the array
		/// GetCurrentValues builds.
		/// </summary>
		public int GetNumberOfCurrentValues(string strParameterFieldDefinitionGUID) {
			try {
				return ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).NumberOfCurrentValues;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}

			return 0;
		}

		public void AddCurrentDiscreteValue(string strParameterFieldDefinitionGUID, InternalParameterValue ipvValue) {
			try {
				// ipvValue is unwrapped with GetValue before it reaches the definition. A null
				// ipvValue raises NullReferenceException inside the try, so it ends at
				// ThrowFaultException like any other failure.
				ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).AddCurrentDiscreteValue(ipvValue.GetValue());
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID, new Object[] { ipvValue });
			}
		}

		public void AddCurrentRangeValue(string strParameterFieldDefinitionGUID, InternalParameterValue ipvStartValue, InternalParameterValue ipvEndValue) {
			try {
				// GetObject runs first, then the start and end values are unwrapped in that order.
				// If either wrapper is null, the exception occurs before AddCurrentRangeValue is
				// called, so nothing is added.
				ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).AddCurrentRangeValue(ipvStartValue.GetValue(), ipvEndValue.GetValue());
			} catch ( Exception e ) {
				// Both wrappers go along as extra arguments, start first.
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID, new Object[] { ipvStartValue, ipvEndValue });
			}
		}

		public void AddNullCurrentDiscreteValue(string strParameterFieldDefinitionGUID) {
			try {
				// No value argument is taken, since the definition itself creates the null entry
				// and there is nothing to unwrap.
				ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).AddNullCurrentDiscreteValue();
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}
		}

		public void ClearCurrentValues(string strParameterFieldDefinitionGUID) {
			try {
				ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).ClearCurrentValues();
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}
		}

		public void ApplyCurrentValues(string strParameterFieldDefinitionGUID) {
			try {
				ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).ApplyCurrentValues();
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}
		}

		public System.String[] GetCurrentValues(string strParameterFieldDefinitionGUID) {
			try {
				// This follows the same pattern as GetDefaultValues, but over CurrentValues: null
				// stays null, and otherwise the values become references under this definition's
				// GUID.
				MINOVIOReporting.IParameterValue[] ParameterValue = ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).CurrentValues;
				return ( ParameterValue == null ) ? null : ServiceBase<ParameterValueService, MINOVIOReporting.IParameterValue>.CreateReferences(strParameterFieldDefinitionGUID, ParameterValue);
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}

			return null;
		}

		public void SetCurrentValuesAsStrings(string strParameterFieldDefinitionGUID, System.Collections.Generic.IEnumerable<string> listValues) {
			try {
				// The client's sequence is handed to CurrentValuesAsStrings as is, and no copy is
				// made here.
				ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).CurrentValuesAsStrings = listValues;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID, new Object[] { listValues });
			}
		}

		public System.Collections.Generic.IEnumerable<string> GetCurrentValuesAsStrings(string strParameterFieldDefinitionGUID) {
			try {
				// WCF serializes the returned sequence after this method returns, so errors raised
				// while enumerating it happen outside this try block.
				return ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).CurrentValuesAsStrings;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}

			return null;
		}

		public MINOVIOReporting.FieldValueType GetValueType(string strParameterFieldDefinitionGUID) {
			try {
				return ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).ValueType;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID);
			}

			// None is the fallback, as in FormulaFieldDefinitionService.GetValueType.
			return MINOVIOReporting.FieldValueType.None;
		}

		public void SetCurrentValue(string strParameterFieldDefinitionGUID, InternalParameterValue ipvValue) {
			try {
				// This assigns CurrentValue directly instead of adding to the list. A null
				// ipvValue fails in GetValue before the assignment, which leaves the current value
				// unchanged.
				ServiceBase<ParameterFieldDefinitionService, MINOVIOReporting.IParameterFieldDefinition>.GetObject(strParameterFieldDefinitionGUID).CurrentValue = ipvValue.GetValue();
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strParameterFieldDefinitionGUID, new Object[] { ipvValue });
			}
		}
	}
}
