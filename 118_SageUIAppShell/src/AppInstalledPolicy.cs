using System.IO;
using System.Xml;

using Sage.Configuration;
using Sage.MINOVIO.ApplicationAccessor;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Check whether Sage Application is installed
	/// </summary>
	public class AppInstalledPolicy : BasicPolicyWithInfo
	{
		// configure the strings used to get the data from the Xml string
		/// <summary>
		/// XML element attribute name
		/// </summary>
		public static string INFO_ELEMENT = "AppInfo";
		/// <summary>
		/// XML element attribute containing the path
		/// </summary>
		public static string PATH_ATTRIBUTE = "Abbr";

		private int m_abbrIdx;
		private string m_abbr;
	
		/// <summary>
		/// The element name must match the element holding the Abbr attribute inside PolicyInfo, or
		/// initialization throws.
		/// </summary>
		public AppInstalledPolicy() : base(INFO_ELEMENT)
		{
			// The index returned by Add is kept so the loaded value can be read back after the
			// base class fills the list.
			m_abbrIdx = AttributeList.Add(new RequiredPolicyAttribute(PATH_ATTRIBUTE));
		}

		public override void DoInitializeFromXml(IAppShell appshell, string xmlInfo)
		{
			// The base call must come first: it loads every attribute from the XML, and only then
			// does the list hold the value read next.
			base.DoInitializeFromXml(appshell, xmlInfo);

			m_abbr = ((PolicyAttributeBase)AttributeList[m_abbrIdx]).Value;
		}

		protected override bool PolicyValue()
		{
			//If it's not RE, check if the exe file exist
			string resolvedurl = "tsPath://Accounting.Workstation/" + m_abbr + ".EXE";				
			// The tsPath URL is resolved to a file path before it is checked, so the check follows
			// wherever the registrar points the workstation folder.
			resolvedurl = PathRegistrar.ResolveUrl(resolvedurl);
			// The abbreviation RE skips the file check and goes straight to the accessor; for any
			// other abbreviation a missing EXE returns false without asking the accessor.
			if (m_abbr != "RE" && !File.Exists(resolvedurl))
			{
				return false;										
			}
			
			//Last step: Call App. Accessor to check thoroughly.
			
			return ApplicationAccessor.IsApplicationInstalled( m_abbr );
		}

		public override string GetPolicyDescription(bool turnOn)
		{
			// Both format strings take the abbreviation as argument {0}.
			if (turnOn)
				return string.Format(TaskPolicyStrings.FILE_EXISTS_ON, m_abbr);
			else
				return string.Format(TaskPolicyStrings.FILE_EXISTS_OFF, m_abbr);
		}



		//end of the AppInstalledPolicy class
	}

}
