/*
 * Exposes proxy-level settings over WCF by GUID: whether the proxy is killed when a report closes,
 * which report that applies to, and how many report forms are open. This service supplies its own
 * CreateObject, and every operation casts the looked-up object to the concrete ProxyInformation
 * before touching its members. The report is linked in by GUID through ReportService's base class
 * and handed back the same way, as a string reference.
 */
using System;
using System.ServiceModel;

using Sage.ELNETIA.DataContracts.Reporting;
using MINOVIOReporting = Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting {
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single, UseSynchronizationContext = true)]
	public class ProxyInformationService : ServiceBase<ProxyInformationService, MINOVIOReporting.IProxyInformation>, IProxyInformationService {
		public ProxyInformationService() {
		}

		/// <summary>
		/// This hides the base's static CreateObject with one that builds a ProxyInformation, the
		/// concrete type the casts below require. An object of another type under a GUID would make
		/// a cast throw InvalidCastException inside the try, and that exception goes to
		/// ThrowFaultException.
		/// </summary>
		public new static MINOVIOReporting.IProxyInformation CreateObject() {
			return new ProxyInformation();
		}

		public void SetKillProxyOnReportClose(string strProxyInformationGUID, bool bKillProxyOnReportClose) {
			try {
				( (ProxyInformation)ServiceBase<ProxyInformationService, MINOVIOReporting.IProxyInformation>.GetObject(strProxyInformationGUID) ).KillProxyOnReportClose = bKillProxyOnReportClose;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strProxyInformationGUID);
			}
		}

		public bool GetKillProxyOnReportClose(string strProxyInformationGUID) {
			try {
				return ( (ProxyInformation)ServiceBase<ProxyInformationService, MINOVIOReporting.IProxyInformation>.GetObject(strProxyInformationGUID) ).KillProxyOnReportClose;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strProxyInformationGUID);
			}

			// false is the fallback if the fault helper returns, and it cannot be told apart from
			// the setting being off.
			return false;
		}

		public void SetKillProxyOnReportCloseReport(string strProxyInformationGUID, string strReportGUID) {
			try {
				// The report is looked up before the proxy information, so if that lookup throws,
				// the stored report is left as it was.
				MINOVIOReporting.IReport ReportKillProxyOnReportClose = ServiceBase<ReportService, MINOVIOReporting.IReport>.GetObject(strReportGUID);

				( (ProxyInformation)ServiceBase<ProxyInformationService, MINOVIOReporting.IProxyInformation>.GetObject(strProxyInformationGUID) ).KillProxyOnReportCloseReport = ReportKillProxyOnReportClose;
			} catch ( Exception e ) {
				// Unlike SetKillProxyOnReportClose, this passes its second argument, the report
				// GUID, along with the fault.
				Exceptions.ThrowFaultException(e, strProxyInformationGUID, new Object[] { strReportGUID });
			}
		}

		public string GetKillProxyOnReportCloseReport(string strProxyInformationGUID) {
			try {
				MINOVIOReporting.IReport ReportKillProxyOnReportClose = ( (ProxyInformation)ServiceBase<ProxyInformationService, MINOVIOReporting.IProxyInformation>.GetObject(strProxyInformationGUID) ).KillProxyOnReportCloseReport;
				// An unset report gives null. Otherwise the report is turned back into a string
				// reference with null as the first argument, where the other services pass the
				// GUID they were called with.
				return ( ReportKillProxyOnReportClose == null ) ? null : ServiceBase<ReportService, MINOVIOReporting.IReport>.GetReference(null, ReportKillProxyOnReportClose);
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strProxyInformationGUID);
			}

			return null;
		}

		public int GetNumberReportFormsOpen(string strProxyInformationGUID) {
			try {
				return ( (ProxyInformation)ServiceBase<ProxyInformationService, MINOVIOReporting.IProxyInformation>.GetObject(strProxyInformationGUID) ).NumberReportFormsOpen;
			} catch ( Exception e ) {
				Exceptions.ThrowFaultException(e, strProxyInformationGUID);
			}

			// 0 is the fallback if ThrowFaultException returns, the same value as no forms being
			// open.
			return 0;
		}
	}
}
