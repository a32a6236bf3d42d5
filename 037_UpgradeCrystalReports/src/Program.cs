/*
 * Starts the upgrade window with the command-line arguments, on an STA thread as Windows Forms
 * needs.
 */
using System;
using System.Windows.Forms;

namespace UpgradeCrystalReports
{
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] commandLine)
		{
			Application.Run(new UpgradeForm(commandLine));
		}
	}
}
