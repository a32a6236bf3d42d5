using System.IO;
using System.Security;
using System.Text;
using System.Xml;
using Sage.Business.ELNETIA.SetupCentral;

namespace Sage.Business.ELNETIA.AppDataServices
{
	/// <summary>
	/// Shows the default settings that Setup Central sets for an application: Setup Central's
	/// DefaultOverrides.xml lists them as &lt;Application Abbreviation="AP"&gt; with one
	/// &lt;Setting Name="..." Value="..." /&gt; each; the page for one application is written as an
	/// HTML table.
	/// </summary>
	public class DefaultOverridesXmlCreator
	{
		/// <summary>The path of the page that lists the application's default settings.</summary>
		public string GetAbbreviationSpecificXmlFile(string abbreviation)
		{
			StringBuilder html = new StringBuilder("<html><body><table>");
			string path = Path.Combine(ConfigurationService.SetupCentralSupportingFilesFolder, "DefaultOverrides.xml");
			if (File.Exists(path))
			{
				XmlDocument document = new XmlDocument();
				document.Load(path);
				foreach (XmlElement application in document.SelectNodes("//Application"))
				{
					if (application.GetAttribute("Abbreviation") != abbreviation)
					{
						continue;
					}
					foreach (XmlElement setting in application.SelectNodes("Setting"))
					{
						html.AppendFormat("<tr><td>{0}</td><td>{1}</td></tr>", SecurityElement.Escape(setting.GetAttribute("Name")), SecurityElement.Escape(setting.GetAttribute("Value")));
					}
				}
			}
			html.Append("</table></body></html>");
			string file = Path.Combine(Path.GetTempPath(), "DefaultOverrides" + abbreviation + ".html");
			File.WriteAllText(file, html.ToString());
			return file;
		}
	}
}
