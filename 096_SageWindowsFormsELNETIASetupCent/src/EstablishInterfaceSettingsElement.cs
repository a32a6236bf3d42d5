/*
 * When the wizard reaches this step, it turns each ActivateInterface element of the supporting
 * file into one activation call on the company's accounting connection, in document order. If the
 * file is missing, no interface is activated. In either case control then passes on through the
 * base activation.
 */
using System;
using System.IO;
using System.Xml;
using Sage.Business.ELNETIA;
using Sage.Business.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	/// <summary>
	/// Welcome wizard step that activates the initial module interfaces that Setup Central's
	/// InterfaceSettings.xml lists (ActivateInterface Source, Dest, CreateEntries, PostingSetting,
	/// ControlTotals).
	/// </summary>
	public class EstablishInterfaceSettingsElement : NonUIElementsBase
	{
		public EstablishInterfaceSettingsElement(object oWorkingSet) : base(oWorkingSet)
		{
		}

		public override bool OnElementActivate()
		{
			string path = Path.Combine(ConfigurationService.SetupCentralSupportingFilesFolder, "InterfaceSettings.xml");
			if (File.Exists(path))
			{
				XmlDocument document = new XmlDocument();
				document.Load(path);
				AppInterfaceServices interfaces = new AppInterfaceServices(SharedStaticHelpers.GetAccountingConnection(WorkingSetReference()));
				foreach (XmlElement setting in document.SelectNodes("//ActivateInterface"))
				{
					// bool.Parse and Enum.Parse throw on an absent or misspelled attribute, an
					// empty one included. One bad element therefore stops the loop, and the
					// interfaces of earlier elements stay activated.
					interfaces.ActivateInterface(setting.GetAttribute("Source"), setting.GetAttribute("Dest"), bool.Parse(setting.GetAttribute("CreateEntries")),
						(PostingSettingEnum)Enum.Parse(typeof(PostingSettingEnum), setting.GetAttribute("PostingSetting")), bool.Parse(setting.GetAttribute("ControlTotals")));
				}
			}
			return base.OnElementActivate();
		}
	}
}
