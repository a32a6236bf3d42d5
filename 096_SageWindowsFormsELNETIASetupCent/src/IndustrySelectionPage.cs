using System.IO;
using System.Windows.Forms;
using System.Xml;
using Sage.Business.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	/// <summary>
	/// Welcome wizard page on which the user picks the data folder's industry among those of Setup
	/// Central's Industries.xml; the choice is kept as GeneralSettings/Industry, where the later
	/// steps read it.
	/// </summary>
	public class IndustrySelectionPage : UIElementsBase
	{
		private readonly ComboBox _industries = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300, Top = 30, Left = 20 };

		public IndustrySelectionPage(object oWorkingSet) : base(oWorkingSet)
		{
			Controls.Add(new Label { Text = "Select the industry of this company:", AutoSize = true, Top = 8, Left = 20 });
			Controls.Add(_industries);
			string path = Path.Combine(ConfigurationService.SetupCentralSupportingFilesFolder, "Industries.xml");
			if (File.Exists(path))
			{
				XmlDocument document = new XmlDocument();
				document.Load(path);
				foreach (XmlElement industry in document.SelectNodes("//Industry"))
				{
					_industries.Items.Add(industry.GetAttribute("Name"));
				}
			}
			if (_industries.Items.Count > 0)
			{
				_industries.SelectedIndex = 0;
			}
		}

		public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
		{
			if (eDirection == ElementDeactivationDirection.Next && _industries.SelectedItem != null)
			{
				new ConfigurationService().DataFolderSettings.DataStore.SetValue("GeneralSettings", "Industry", _industries.SelectedItem);
			}
			return base.OnElementDeactivate(eDirection);
		}
	}
}
