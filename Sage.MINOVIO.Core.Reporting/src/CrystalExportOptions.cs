/*
 * Plain settable export options with no checks. CrystalReport.Export reads DestinationType,
 * FormatType and DiskFileName from them, and a new instance holds each enum's default value.
 */
namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// The export options of a CrystalReport.
	/// </summary>
	internal class CrystalExportOptions : IExportOptions
	{
		public string MailToList { get; set; }

		public string MailSubject { get; set; }

		public string MailMessage { get; set; }

		public ExportDestinationType DestinationType { get; set; }

		public ExportFormatType FormatType { get; set; }

		public string HTMLFileName { get; set; }

		public string XMLFileName { get; set; }

		public string DiskFileName { get; set; }
	}
}
