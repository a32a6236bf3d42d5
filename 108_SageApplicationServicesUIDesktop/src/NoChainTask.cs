using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml;
using Sage.UI.AppShell;


namespace Sage.ApplicationServices.UI.Desktop
{
	[ComVisible(false)]
	public class NoChainTask : ExternalTaskWrapper
	{
		protected static readonly string APPLICATION_ATTRIBUTE = "Application";
		private DesktopOperator _desktopOperator= null;

		protected override void LoadFromXml(XmlNode taskNode)
		{
			base.LoadFromXml(taskNode);
		}

		protected override ProcessStartInfo CreateTaskInstanceStartInfo()
		{
			ProcessStartInfo startInfo = base.CreateTaskInstanceStartInfo();
			startInfo.WorkingDirectory= _appshell.GlobalDataStore.GetData(_appshell.ID+ "DataFolder") as string;
			return startInfo;
		}
		protected override string CreateTaskInstanceCommandLineArgs()
		{
			return CreateNoChainCommandLine();
		}
		protected override string ProcessAttributeName
		{
			get
			{
				return APPLICATION_ATTRIBUTE;
			}
		}
		protected DesktopOperator CurrentOperator
		{
			get
			{
				if (null== _desktopOperator)
				{
					_desktopOperator = new DesktopOperator(_appshell);
				}
				return _desktopOperator;
			}
		}

		private string CreateNoChainCommandLine()
		{
			string commandLine= string.Format("NOCHAIN \"{0}\" \"{1}\"", EscapeQuoted(CurrentOperator.Id), EscapeQuoted(CurrentOperator.Password));
			//append any other args that were passed are added after the NOCHAIN args
			if (Arguments!=null && Arguments.Length > 0)
			{
				commandLine= commandLine + " \""+ Arguments +"\"";
			}

			return commandLine.Trim();
		}
		/// <summary>
		/// Escapes a value put between quotes so that the started program reads it back as one argument:
		/// a quote becomes \", and backslashes before a quote or at the end are doubled. Null stays empty.
		/// </summary>
		private static string EscapeQuoted(string value)
		{
			value= Regex.Replace(value ?? string.Empty, @"(\\*)""", @"$1$1\""");
			return Regex.Replace(value, @"(\\+)\z", "$1$1");
		}
    }
}
