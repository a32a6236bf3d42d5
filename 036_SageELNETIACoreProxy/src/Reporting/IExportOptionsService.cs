/*
 * Declares the WCF operations that read and write one set of report export options, named by its
 * GUID string. They cover the mail recipients, subject and message, the destination and format
 * types, and the file names for HTML, XML and disk export.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Sage.ELNETIA.DataContracts.Reporting;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
	/// <summary>
	/// The service contract of ExportOptionsService: the operations it offers to client processes.
	/// </summary>
	[ServiceContract(Namespace = "http://vendor.example/ELNETIA.ServiceContracts.Reporting")]
	public interface IExportOptionsService
	{
		/// <summary>
		/// Every option has a Set and Get pair; the recipient list travels as one string.
		/// </summary>
		[OperationContract]
		void SetMailToList(string strExportOptionsGUID, string strList);

		[OperationContract]
		string GetMailToList(string strExportOptionsGUID);

		[OperationContract]
		void SetMailSubject(string strExportOptionsGUID, string strSubject);

		[OperationContract]
		string GetMailSubject(string strExportOptionsGUID);

		[OperationContract]
		void SetMailMessage(string strExportOptionsGUID, string strMessage);

		[OperationContract]
		string GetMailMessage(string strExportOptionsGUID);

		/// <summary>
		/// Destination and format are enumeration values from the shared reporting types.
		/// </summary>
		[OperationContract]
		void SetDestinationType(string strExportOptionsGUID, ExportDestinationType eType);

		[OperationContract]
		ExportDestinationType GetDestinationType(string strExportOptionsGUID);

		[OperationContract]
		void SetFormatType(string strExportOptionsGUID, ExportFormatType eType);

		[OperationContract]
		ExportFormatType GetFormatType(string strExportOptionsGUID);

		/// <summary>
		/// The HTML, XML and disk file names are three separate settings, each with its own pair of
		/// operations.
		/// </summary>
		[OperationContract]
		void SetHTMLFileName(string strExportOptionsGUID, string strFilename);

		[OperationContract]
		string GetHTMLFileName(string strExportOptionsGUID);

		[OperationContract]
		void SetXMLFileName(string strExportOptionsGUID, string strFilename);

		[OperationContract]
		string GetXMLFileName(string strExportOptionsGUID);

		[OperationContract]
		void SetDiskFileName(string strExportOptionsGUID, string strFilename);

		[OperationContract]
		string GetDiskFileName(string strExportOptionsGUID);
	}
}
