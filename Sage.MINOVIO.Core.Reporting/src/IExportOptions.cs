namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// How and where a report is exported.
	/// </summary>
	public interface IExportOptions
	{
		string MailToList { get; set; }

		string MailSubject { get; set; }

		string MailMessage { get; set; }

		ExportDestinationType DestinationType { get; set; }

		ExportFormatType FormatType { get; set; }

		string HTMLFileName { get; set; }

		string XMLFileName { get; set; }

		string DiskFileName { get; set; }
	}
}
