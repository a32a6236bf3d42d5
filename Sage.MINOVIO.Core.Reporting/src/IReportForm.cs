/*
 * Declares a report's print preview window, which holds the report it shows and its title. It also
 * carries email addresses, subject and body text, visibility, opacity, a parent window handle,
 * three message numbers and a closed flag.
 */
using System;

namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// A print preview window of a report.
	/// </summary>
	public interface IReportForm
	{
		int ActivateFormMessage { get; set; }

		int ReportPrintedMessage { get; set; }

		int FormClosedMessage { get; set; }

		bool IsFormClosed { get; set; }

		IntPtr GetWindowHandle();

		string TitleText { get; set; }

		void SetReportSource();

		IReport Report { get; set; }

		bool ShowEmailPDFButton { get; set; }

		bool Visible { get; set; }

		double Opacity { get; set; }

		IntPtr ParentWindowHandle { get; set; }

		bool KillProxyOnClose { get; set; }

		void AddEmailAddress(string emailAddress);

		string EmailSubjectText { get; set; }

		string EmailBodyText { get; set; }

		void Activate();

		void Close();
	}
}
