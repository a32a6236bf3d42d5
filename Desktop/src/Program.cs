/*
 * Starts the desktop process by running its main window until that window closes.
 */
using System;
using System.Windows.Forms;

namespace Sage.Desktop
{
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.Run(new DesktopForm());
		}
	}
}
