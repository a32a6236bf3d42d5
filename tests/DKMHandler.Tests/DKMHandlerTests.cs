using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.CSharp;
using NUnit.Framework;
using Sage.Desktop;

namespace Sage.PlatformServices.Tests
{
	/// <summary>
	/// DKMHandler.exe, run as its own process on a .dkm file, against a desktop hosted in this process.
	/// </summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class DKMHandlerTests
	{
		[Test]
		public void DkmFileOpensItsEstimateThroughTheRunningDesktop()
		{
			string folder = Path.Combine(Path.GetTempPath(), "DKMHandlerTests" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string marker = Path.Combine(folder, "pewinext.log");
			// The estimating program that the EXECUTE_TASK names (tspath://estimating/pewinext.exe):
			// it writes the arguments it was given. NoChainTask starts it in the desktop's data folder.
			Environment.SetEnvironmentVariable("SAGE_ESTIMATING_FOLDER", folder);
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", folder);
			CompilerParameters parameters = new CompilerParameters { OutputAssembly = Path.Combine(folder, "pewinext.exe"), GenerateExecutable = true };
			CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(parameters,
				"class P { static void Main(string[] a) { System.IO.File.WriteAllText(@\"" + marker + "\", string.Join(\"|\", a)); } }");
			Assert.That(compiled.Errors.HasErrors, Is.False, "compiling pewinext.exe");
			string estimate = Path.Combine(folder, "job.pee");
			File.WriteAllText(estimate, "");

			DesktopForm desktop = new DesktopForm();
			desktop.Show();
			Application.DoEvents();
			string dkm = Path.Combine(folder, "job.dkm");
			File.WriteAllText(dkm, "DESKTOPID=" + desktop.ID + "\nFILEPATH=" + estimate + "\n");

			// NoChainTask asks whether to go on, as the company's setup may not be finished: the user goes
			// on. Any other dialog is cancelled, so that none blocks the wait below.
			System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 200 };
			user.Tick += delegate
			{
				foreach (Form open in Application.OpenForms)
				{
					if (open.Modal)
					{
						open.DialogResult = open.Text == "Setup Warning" ? DialogResult.OK : DialogResult.Cancel;
						break;
					}
				}
			};
			user.Start();
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(TestContext.CurrentContext.TestDirectory, "DKMHandler.exe") + "\" \"" + dkm + "\"") { UseShellExecute = false, RedirectStandardError = true };
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			// It fails afterwards at FindWindow, which only Windows has: its error output is not shown.
			Process handler = Process.Start(start);
			handler.ErrorDataReceived += delegate { };
			handler.BeginErrorReadLine();
			try
			{
				for (int i = 0; i < 200 && !(File.Exists(marker) && new FileInfo(marker).Length > 0); i++)
				{
					Application.DoEvents();
					Thread.Sleep(100);
				}
			}
			finally
			{
				user.Stop();
				if (!handler.HasExited)
					handler.Kill();
				desktop.Close();
			}

			Assert.That(marker, Does.Exist, "pewinext.exe ran");
			Assert.That(File.ReadAllText(marker), Is.EqualTo("NOCHAIN|||" + estimate), "the operator's ID and password (none) and the estimate");
		}
	}
}
