namespace Sage.Windows.Forms.Controls.WizardComponent
{
	using System;
	using System.Collections.Generic;
	using System.Xml;
	using Sage.Windows.Forms.Controls.WizardComponent.Properties;

	/// <summary>
	/// Reads a wizard's elements from a configuration file. The file holds one or more wizards,
	/// each with its ID and its elements in order:
	/// <code>
	/// &lt;WizardConfiguration&gt;
	///   &lt;Wizard ID="..."&gt;
	///     &lt;WizardElementProperties&gt;
	///       &lt;Element Assembly="X.dll" CodeBase="tspath://shared/" FullTypeName="Ns.Page"
	///         PageTitle="..." Description="..." NavLinkText="..." ParentLinkText="..."
	///         SubLevelElement="false" ApplicationTitle="..." /&gt;
	/// </code>
	/// </summary>
	public class WizardConfigFileReader
	{
		private readonly string _sConfigFile;
		private readonly string _sWizardId;

		/// <param name="sConfigFile">path of the configuration file</param>
		/// <param name="sWizardId">ID of the wizard within the file</param>
		public WizardConfigFileReader(string sConfigFile, string sWizardId)
		{
			_sConfigFile = sConfigFile;
			_sWizardId = sWizardId;
		}

		/// <summary>
		/// The wizard's elements in file order; empty when the file has no wizard of that ID.
		/// </summary>
		public List<WizardElementProperties> GetPropertiesCollection()
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(_sConfigFile);

			List<WizardElementProperties> lstElements = new List<WizardElementProperties>();
			foreach (XmlNode wizard in doc.SelectNodes("/" + Resources.DOCELEMENT + "/" + Resources.ROOT_NODE))
			{
				if (Attribute(wizard, Resources.WIZARDID) != _sWizardId)
				{
					continue;
				}
				foreach (XmlNode node in wizard.SelectNodes(Resources.WIZELEMENTPROP + "/" + Resources.ELEMENTDETAILS))
				{
					WizardElementProperties prop = new WizardElementProperties();
					prop.AssemblyName = Attribute(node, Resources.ASSEMBLY);
					prop.CodeBase = Attribute(node, Resources.CODEBASE);
					prop.ElementFullClassName = Attribute(node, Resources.FULLTYPENAME);
					prop.ElementTitle = Attribute(node, Resources.PAGETITLE);
					prop.ElementDescription = Attribute(node, Resources.DESCRIPTION);
					prop.ParentLinkText = Attribute(node, Resources.PARENTLINKTEXT);
					prop.LinkText = Attribute(node, Resources.NAVLINKTEXT);
					prop.SubLevelElement = string.Equals(Attribute(node, Resources.SUBLEVELELEMENT), "true", StringComparison.OrdinalIgnoreCase);
					prop.SetPerElementApplicationTitle(Attribute(node, Resources.APPLICATIONTITLE));
					lstElements.Add(prop);
				}
			}
			return lstElements;
		}

		private static string Attribute(XmlNode node, string sName)
		{
			XmlAttribute attr = node.Attributes[sName];
			return attr == null ? "" : attr.Value;
		}
	}
}
