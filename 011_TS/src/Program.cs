/*
 * Launches Desktop.exe through the operating system shell, then exits without waiting for it.
 */
using System.Diagnostics;

namespace TS
{
	class Program
	{
		static void Main(string[] args)
		{
			var start = new ProcessStartInfo();
			start.FileName = @"Desktop.exe";
			start.UseShellExecute = true;
			Process.Start(start);
		}
	}
}
