/*
 * Runs an external program on the file given as Arguments. Macro and print files get their own
 * icons by extension. The program is launched through the shell from the app shell's data folder,
 * with the resolved file path and the desktop operator's ID and password as arguments.
 */
using System;
using System.Diagnostics;
using System.IO;
using Sage.Configuration;
using Sage.UI.AppShell;

namespace Sage.ApplicationServices.UI.Desktop
{
	public class tsObjectTask : ExternalTaskWrapper
	{
		public tsObjectTask()
		{
		}

		
		protected override void SetDefaultIcon()
		{
			// The extension is lowercased first, so "REPORT.PRN" matches ".prn".
			string extension = Path.GetExtension(this.Arguments).ToLower();

			if (extension == ".mac")
			{
				_iconIndex = _appshell.ImageManager.IndexOfIcon("Macro");
				_disabledIconIndex = _appshell.ImageManager.IndexOfIcon("MacroDim");
			}
			else if (extension == ".prn")
			{
				_iconIndex = _appshell.ImageManager.IndexOfIcon("PRNFile");
				_disabledIconIndex = _appshell.ImageManager.IndexOfIcon("PRNFile");
			}
			else
			{
				base.SetDefaultIcon();
			}
		}

		protected override ProcessStartInfo CreateTaskInstanceStartInfo()
		{
			ProcessStartInfo processStartInfo = base.CreateTaskInstanceStartInfo();

			processStartInfo.UseShellExecute = true;

			string orgID = _appshell.ID;
			processStartInfo.WorkingDirectory = (string)_appshell.GlobalDataStore.GetData(orgID + "DataFolder");

			return processStartInfo;
		}

		protected override string CreateTaskInstanceCommandLineArgs()
		{
			return this.CreateCommandLine();
		}

		private string CreateCommandLine()
		{
			DesktopOperator desktopOperator = new DesktopOperator(_appshell);

			string loadtime = Paths.ResolveUrl(this.Arguments);

			// The path is quoted but the operator ID and password are not, e.g. "C:\a.mac" 5
			// secret.
			return string.Format("\"{0}\" {1} {2}", loadtime, desktopOperator.Id, desktopOperator.Password);

		}
	}
}
