using System.IO;
using System.Xml;

using Sage.Configuration;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Check for existence of a file or folder
	/// </summary>
	public class FileExistsPolicy : BasicPolicyWithInfo, ITaskFolderPolicy
	{
		// configure the strings used to get the data from the Xml string
		/// <summary>
		/// defines policy parameter file exists info elements and attributes.
		/// </summary>
		public static string FILEEXISTS_INFO_ELEMENT = "FileExistsInfo";
		/// <summary>
		/// defines policy parameter file exists info elements and attributes.
		/// </summary>
		public static string PATH_ATTRIBUTE = "FileSpec";

		private int m_pathIdx;
		private string m_path;
	
		public FileExistsPolicy() : base(FILEEXISTS_INFO_ELEMENT)
		{
			m_pathIdx = AttributeList.Add(new RequiredPolicyAttribute(PATH_ATTRIBUTE));
		}

		public override void DoInitializeFromXml(IAppShell appshell, string xmlInfo)
		{
			base.DoInitializeFromXml(appshell, xmlInfo);

			// The base call has already loaded the required FileSpec, so this value is never null
			// after a successful load.
			m_path = ((PolicyAttributeBase)AttributeList[m_pathIdx]).Value;
		}

		protected override bool PolicyValue()
		{
			// Paths may be registrar URLs; they are resolved on every evaluation, so a change in
			// the registered path is picked up.
			string resolvedPath = PathRegistrar.ResolveUrl(m_path);
			
			// A folder counts as existing as well as a file.
			return File.Exists(resolvedPath) || Directory.Exists(resolvedPath);
		}

		public override string GetPolicyDescription(bool turnOn)
		{
			if (turnOn)
				return string.Format(TaskPolicyStrings.FILE_EXISTS_ON, PathRegistrar.ResolveUrl(m_path));
			else
				return string.Format(TaskPolicyStrings.FILE_EXISTS_OFF, PathRegistrar.ResolveUrl(m_path));
		}

		/// <summary>
		/// Provides the ValueForFolder policy, which is defined by the presence
		/// of the file.
		/// </summary>
		public bool ValueForFolder
		{
			// Re-evaluates on each read; no result is cached.
			get { return this.PolicyValue(); }
		}
	}

}
