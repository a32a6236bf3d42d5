/*
 * Exposes a formula field definition from the reporting core as a WCF service addressed by GUID
 * strings. Each operation resolves the GUID through the base class's GetObject, reads or writes
 * one property, and passes any exception with the GUID to Exceptions.ThrowFaultException. The
 * ServiceBehavior keeps one shared instance that handles one call at a time on the captured
 * synchronization context.
 */
using System;
using System.ServiceModel;

using Sage.ELNETIA.DataContracts.Reporting;
using MINOVIOReporting = Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting {
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single, UseSynchronizationContext = true)]
	public class FormulaFieldDefinitionService : ServiceBase<FormulaFieldDefinitionService, MINOVIOReporting.IFormulaFieldDefinition>, IFormulaFieldDefinitionService {
		public FormulaFieldDefinitionService() {
		}

		public string GetName(string strFormulaFieldDefinitionGUID) {
			try {
				return ServiceBase<FormulaFieldDefinitionService, MINOVIOReporting.IFormulaFieldDefinition>.GetObject(strFormulaFieldDefinitionGUID).Name;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strFormulaFieldDefinitionGUID);
			}

			// C# needs a value on the catch path, which is reached only if ThrowFaultException
			// returns instead of throwing; the client then receives null.
			return null;
		}

		/// <summary>
		/// The text goes straight to the object's Text property, and no check is made on it at this
		/// layer.
		/// </summary>
		public void SetText(string strFormulaFieldDefinitionGUID, string strText) {
			try {
				ServiceBase<FormulaFieldDefinitionService, MINOVIOReporting.IFormulaFieldDefinition>.GetObject(strFormulaFieldDefinitionGUID).Text = strText;
			} catch ( Exception e ) {
				// The new text is passed as an extra argument alongside the GUID.
				Exceptions.ThrowFaultException(e, strFormulaFieldDefinitionGUID, new Object[] { strText });
			}
		}

		public string GetText(string strFormulaFieldDefinitionGUID) {
			try {
				return ServiceBase<FormulaFieldDefinitionService, MINOVIOReporting.IFormulaFieldDefinition>.GetObject(strFormulaFieldDefinitionGUID).Text;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strFormulaFieldDefinitionGUID);
			}

			return null;
		}

		public MINOVIOReporting.FieldValueType GetValueType(string strFormulaFieldDefinitionGUID) {
			try {
				return ServiceBase<FormulaFieldDefinitionService, MINOVIOReporting.IFormulaFieldDefinition>.GetObject(strFormulaFieldDefinitionGUID).ValueType;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strFormulaFieldDefinitionGUID);
			}

			// None is the fallback if the fault helper returns without throwing.
			return MINOVIOReporting.FieldValueType.None;
		}
	}
}
