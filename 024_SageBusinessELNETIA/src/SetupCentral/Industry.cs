using System.IO;
using System.Xml;
using Sage.Data.AOF;

namespace Sage.Business.ELNETIA.SetupCentral
{
	/// <summary>
	/// An industry that a data folder is set up for. Its GL account format is listed in Setup
	/// Central's Industries.xml: &lt;Industry Name="..." FieldCode="n"&gt; with one
	/// &lt;Section Number="1" Length="3" Description="..." /&gt; for each part of the account.
	/// </summary>
	public class Industry
	{
		private readonly string _name;

		public Industry(string name)
		{
			_name = name;
		}

		public string Name
		{
			get { return _name; }
		}

		/// <summary>
		/// Writes the industry's account sections into the company's field-code sections
		/// (CTL_TS_SECTIONS), replacing the sections the account had; an industry with no format
		/// (or none chosen) leaves them as they are.
		/// </summary>
		public void ApplyAccountFormat(IConnectionInfo connection)
		{
			XmlElement industry = Definition();
			if (industry == null)
			{
				return;
			}
			int fieldCode = int.Parse(industry.GetAttribute("FieldCode"));
			CompanyDataCommand.Execute(connection, "DELETE FROM CTL_TS_SECTIONS WHERE FLDCODE = @fieldCode AND SECTION > 0", "@fieldCode", fieldCode);
			foreach (XmlElement section in industry.SelectNodes("Section"))
			{
				CompanyDataCommand.Execute(connection, "INSERT INTO CTL_TS_SECTIONS (FLDCODE, SECTION, CSLEN, CSDESC) VALUES (@fieldCode, @section, @length, @description)",
					"@fieldCode", fieldCode, "@section", int.Parse(section.GetAttribute("Number")), "@length", int.Parse(section.GetAttribute("Length")), "@description", section.GetAttribute("Description"));
			}
		}

		/// <summary>
		/// Gives the company the industry's custom descriptions: each &lt;Description FieldCode="n"
		/// Text="..." /&gt; becomes the description (section 0) of its field code.
		/// </summary>
		public void ApplyCustomDescriptions(IConnectionInfo connection)
		{
			XmlElement industry = Definition();
			if (industry == null)
			{
				return;
			}
			foreach (XmlElement description in industry.SelectNodes("Description"))
			{
				int fieldCode = int.Parse(description.GetAttribute("FieldCode"));
				CompanyDataCommand.Execute(connection, "DELETE FROM CTL_TS_SECTIONS WHERE FLDCODE = @fieldCode AND SECTION = 0", "@fieldCode", fieldCode);
				CompanyDataCommand.Execute(connection, "INSERT INTO CTL_TS_SECTIONS (FLDCODE, SECTION, CSLEN, CSDESC) VALUES (@fieldCode, 0, 0, @description)",
					"@fieldCode", fieldCode, "@description", description.GetAttribute("Text"));
			}
		}

		/// <summary>The industry's element of Industries.xml; null when none is chosen or listed.</summary>
		private XmlElement Definition()
		{
			string path = Path.Combine(ConfigurationService.SetupCentralSupportingFilesFolder, "Industries.xml");
			if (_name == null || !File.Exists(path))
			{
				return null;
			}
			XmlDocument document = new XmlDocument();
			document.Load(path);
			return (XmlElement)document.SelectSingleNode(string.Format("//Industry[@Name='{0}']", _name.Replace("'", "")));
		}
	}
}
