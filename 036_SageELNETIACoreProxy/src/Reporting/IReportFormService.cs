/*
 * Declares the WCF operations on a print preview window held by the proxy, each naming the window
 * by the id string it takes first. They give it a report by that report's id, set its title, email
 * options and parent window, read its handle and closed state, and show, activate or close it.
 * ReportFormService implements them.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Sage.ELNETIA.DataContracts.Reporting;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
	/// <summary>
	/// The service contract of ReportFormService: the operations it offers to client processes.
	/// </summary>
	[ServiceContract(Namespace = "http://vendor.example/ELNETIA.ServiceContracts.Reporting")]
	public interface IReportFormService
	{
		[OperationContract]
		void SetReport(string strReportFormGUID, string strReportGUID);

		[OperationContract]
		void SetReportSource(string strReportFormGUID);

		[OperationContract]
		void SetTitleText(string strReportFormGUID, string strTitleText);

		[OperationContract]
		string GetTitleText(string strReportFormGUID);

		[OperationContract]
		void SetShowEmailPDFButton(string strReportFormGUID, bool bShow);

		[OperationContract]
		void AddEmailAddress(string strReportFormGUID, string strEmailAddress);

		[OperationContract]
		void SetEmailBodyText(string strReportFormGUID, string strEmailBodyText);

		[OperationContract]
		void SetKillProxyOnClose(string strReportFormGUID, bool bKillProxyOnClose);

		/// <summary>
		/// The parent handle and three message numbers arrive in one call, and ReportFormService
		/// stores all four on the window in a single step.
		/// </summary>
		[OperationContract]
		void SetParentWindowHandle(string strReportFormGUID, IntPtr hParentWindow, int nReportPrintedMessage, int nFormClosedMessage, int nActivateFormMessage);

		[OperationContract]
		IntPtr GetWindowHandle(string strReportFormGUID);

		[OperationContract]
		bool GetIsFormClosed(string strReportFormGUID);

		[OperationContract]
		void SetVisible(string strReportFormGUID, bool bVisible);

		[OperationContract]
		void Activate(string strReportFormGUID);

		[OperationContract]
		void Close(string strReportFormGUID);
	}
}
