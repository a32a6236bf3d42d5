using System;
using System.IO;
using System.Windows.Controls;
using System.Xml;
using Sage.Business.Reporting;
using Sage.UI.AppShell;

namespace ELNETIA300.Shell
{
	/// <summary>
	/// A report viewer for a shell content window: it opens the report file and shows its title (the
	/// Crystal Reports viewer that draws the report over the company data can't be had), and reports
	/// the report as settings (the title as DocumentTitle, the file in XML).
	/// </summary>
	public class ReportUserControl : UserControl, IDisposable
	{
		private readonly TextBlock _view = new TextBlock();
		private string _reportFilename;

		/// <param name="dataFolder">The company data folder the report's data comes from.</param>
		/// <param name="crystalReportsFromContentPaneAllowed">Whether the shell lets reports open from its content pane.</param>
		public ReportUserControl(string dataFolder, string userID, string password, string reportFilename, bool crystalReportsFromContentPaneAllowed)
		{
			Content = _view;
			LoadReport(reportFilename);
		}

		public event EventHandler<SettingsChangedEventArguments> SettingsChanged;

		public bool IsUsable { get; set; }

		public bool IsActive { get; set; }

		public string DocumentTitle { get; set; }

		/// <summary>The settings: &lt;Report File="..."/&gt;. Setting it opens that report.</summary>
		public string XML
		{
			get
			{
				XmlDocument document = new XmlDocument();
				XmlElement element = document.CreateElement("Report");
				element.SetAttribute("File", _reportFilename ?? string.Empty);
				document.AppendChild(element);
				return document.OuterXml;
			}
			set
			{
				XmlDocument document = new XmlDocument();
				document.LoadXml(value);
				LoadReport(document.DocumentElement.GetAttribute("File"));
			}
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// Opens the report; the title comes from its summary, else from the file name. A file that
		/// is not a report leaves the control unusable.
		/// </summary>
		private void LoadReport(string reportFilename)
		{
			if (string.IsNullOrEmpty(reportFilename))
				return;

			_reportFilename = reportFilename;
			Report report = new Report();
			IsUsable = report.Load(reportFilename);
			DocumentTitle = IsUsable && !string.IsNullOrEmpty(report.Document.SummaryInfo.ReportTitle)
				? report.Document.SummaryInfo.ReportTitle
				: Path.GetFileNameWithoutExtension(reportFilename);
			_view.Text = DocumentTitle;

			EventHandler<SettingsChangedEventArguments> handler = SettingsChanged;
			if (handler != null)
			{
				handler(this, new SettingsChangedEventArguments());
			}
		}
	}
}
