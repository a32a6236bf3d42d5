using System.IO;
using System.Xml;
using Sage.Business.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	/// <summary>
	/// Welcome wizard step that records the default settings of Setup Central's DefaultOverrides.xml
	/// (the settings SetupSubWizardDefaultSettingsPage shows) in the data folder's settings, section
	/// DefaultSettings, key "abbreviation/name".
	/// </summary>
	public class EstablishDefaultSettingsElement : NonUIElementsBase
	{
		public EstablishDefaultSettingsElement(object oWorkingSet) : base(oWorkingSet)
		{
		}

		public override bool OnElementActivate()
		{
			string path = Path.Combine(ConfigurationService.SetupCentralSupportingFilesFolder, "DefaultOverrides.xml");
			if (File.Exists(path))
			{
				XmlDocument document = new XmlDocument();
				document.Load(path);
				Sage.Business.ELNETIA.DataFolderStore store = new ConfigurationService().DataFolderSettings.DataStore;
				foreach (XmlElement setting in document.SelectNodes("//Application/Setting"))
				{
					store.SetValue("DefaultSettings", ((XmlElement)setting.ParentNode).GetAttribute("Abbreviation") + "/" + setting.GetAttribute("Name"), setting.GetAttribute("Value"));
				}
			}
			return base.OnElementActivate();
		}
	}
}
