/*
 * The fixture builds one desktop form and one unique temporary folder, then writes small report
 * files into it that drive the report task creator, the validation form and the viewer window.
 * SelectTask shows the validation form modally while a timer closes any message box it raises, so
 * the dialog can return on its own. Validate finds the validator worker type by name through
 * reflection, starts it and blocks until its completion event fires. The folder and the desktop
 * are removed only after every test has run, so files written by one test stay on disk for the
 * others.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.Desktop;

namespace Sage.UI.AppShell.Tests
{
	/// <summary>
	/// tsShellReportWindow as the desktop joins it: its report task creator, the validation of a chosen
	/// report file, and the viewer window that a report task opens. Report files are in the plain form
	/// that the Crystal Reports stand-in reads (stubs/CrystalDecisions/src/ReportDocument.cs).
	/// </summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class ReportWindowTests
	{
		private DesktopForm _desktop;
		/// <summary>
		/// Unique for each run, so files left by another run can't satisfy a check here.
		/// </summary>
		private string _folder;

		/// <summary>
		/// The desktop form itself is the shell that every factory, form and window under test
		/// receives.
		/// </summary>
		private IAppShell Shell { get { return _desktop; } }

		[OneTimeSetUp]
		public void CreateDesktop()
		{
			_desktop = new DesktopForm();
			// The "N" format gives 32 hex digits with no hyphens, so the folder name has no
			// separators.
			_folder = Path.Combine(Path.GetTempPath(), "ReportWindowTests" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_folder);
		}

		[OneTimeTearDown]
		public void CloseDesktop()
		{
			_desktop.Dispose();
			// A recursive delete also removes every report file the tests wrote.
			Directory.Delete(_folder, true);
		}

		/// <summary>
		/// Overwrites any earlier file of the same name and returns the full path, which the tests
		/// compare with a task's Document.
		/// </summary>
		private string ReportFile(string name, string text)
		{
			string path = Path.Combine(_folder, name);
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary>
		/// What CrystalUserSelectTaskFactory.SelectTask does once the user has picked a file: the
		/// validation form decides, and an accepted task comes back as a TaskReference. Any message box
		/// the form shows is closed.
		/// </summary>
		private ITask SelectTask(string file, out DialogResult result)
		{
			CrystalUserSelectTaskFactory factory = new CrystalUserSelectTaskFactory();
			// The factory is initialized before its AllowReportParameters is read, so the form
			// gets the value for this shell.
			factory.Initialize(Shell);
			ReportValidationForm form = new ReportValidationForm(Shell);
			form.ReportFile = file;
			form.AllowReportParameters = factory.AllowReportParameters;

			// A Windows Forms timer still ticks inside the modal loop of ShowDialog. Every 200 ms
			// it looks for an open message box and closes it, so a refusal message can't block the
			// dialog.
			System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200 };
			closer.Tick += delegate
			{
				foreach (Form open in Application.OpenForms)
				{
					// The box is matched by its type name, because its type isn't referenced here.
					if (open.GetType().Name == "MessageBoxForm")
					{
						open.Close();
						// Closing a form changes Application.OpenForms, so enumeration stops at
						// once rather than continuing over a changed collection.
						break;
					}
				}
			};
			closer.Start();
			result = form.ShowDialog();
			// Stopped so that no later dialog in the fixture has its boxes closed by this timer.
			closer.Stop();
			// Only OK yields a task. The out result lets a caller tell a refusal (Abort) from a
			// null task.
			return result == DialogResult.OK ? new TaskReference(form.ValidatedReportTask) : null;
		}

		/// <summary>
		/// Runs the form's worker on its own thread and waits for it: the task, or the reason it was refused.
		/// </summary>
		private CrystalReportTask Validate(string file, bool allowParameters, out string errorMessage)
		{
			Type workerType = typeof(CrystalReportTask).Assembly.GetType("Sage.UI.AppShell.ReportValidatorWorker");
			// The arguments must match the worker constructor's order: allowParameters, shell,
			// file.
			object worker = Activator.CreateInstance(workerType, allowParameters, Shell, file);
			ManualResetEvent completed = new ManualResetEvent(false);
			// The handler is attached before Exec, so a completion raised during Exec itself is
			// still seen.
			workerType.GetEvent("ValidationCompleted").AddEventHandler(worker, new EventHandler(delegate { completed.Set(); }));
			workerType.GetMethod("Exec").Invoke(worker, null);
			// WaitOne returns false after 30 seconds, which fails the assertion instead of hanging
			// the run.
			Assert.That(completed.WaitOne(30000), "validation completed");
			errorMessage = (string)workerType.GetProperty("ErrorMessage").GetValue(worker, null);
			// Read only after completion. ReportTask is null on refusal, and ErrorMessage then
			// holds the reason.
			return (CrystalReportTask)workerType.GetProperty("ReportTask").GetValue(worker, null);
		}

		[Test]
		public void ChosenReportBecomesATaskTitledFromItsSummary()
		{
			string file = ReportFile("JobCost.rpt", "Crystal Reports 14.0\nReportTitle=Job Cost Summary\n");

			DialogResult result;
			ITaskReference task = (ITaskReference)SelectTask(file, out result);

			Assert.That(result, Is.EqualTo(DialogResult.OK));
			Assert.That(task.ReferencedTask, Is.TypeOf<CrystalReportTask>());
			// The ShortName comes from the ReportTitle line of the file, not from its file name.
			Assert.That(task.ReferencedTask.ShortName, Is.EqualTo("Job Cost Summary"));
			Assert.That(((CrystalReportTask)task.ReferencedTask).Document, Is.EqualTo(file));
		}

		[Test]
		public void ChosenReportWithParametersIsRefused()
		{
			string file = ReportFile("Params.rpt", "Crystal Reports 14.0\nReportTitle=By Job\nParameterField=Job\n");

			DialogResult result;
			ITask task = SelectTask(file, out result);

			// Abort is expected because the factory's AllowReportParameters, as copied into the
			// form, refuses parameter fields.
			Assert.That(result, Is.EqualTo(DialogResult.Abort));
			Assert.That(task, Is.Null);
		}

		[Test]
		public void ReportWithParametersIsAcceptedWhenParametersAreAllowed()
		{
			string file = ReportFile("Allowed.rpt", "Crystal Reports 14.0\nReportTitle=By Vendor\nParameterField=Vendor\n");
			string message;

			Assert.That(Validate(file, true, out message).ShortName, Is.EqualTo("By Vendor"));
			// The same file is validated twice. The out message checked next comes from this
			// second, refused call.
			Assert.That(Validate(file, false, out message), Is.Null);
			Assert.That(message, Does.Contain("contains parameter(s)"));
		}

		[Test]
		public void ReportThatNeedsUpgradingIsRefused()
		{
			// A version 11.5 header is expected to be refused with a message naming version 11.
			string file = ReportFile("Old.rpt", "Crystal Reports 11.5\nReportTitle=Old Report\n");
			string message;

			Assert.That(Validate(file, false, out message), Is.Null);
			Assert.That(message, Does.Contain("Version 11 report"));
		}

		[Test]
		public void FileThatIsNotAReportIsRefused()
		{
			// The first line is not a report header, so the file is refused as not being a report.
			string file = ReportFile("Notes.txt", "just some notes\n");
			string message;

			Assert.That(Validate(file, false, out message), Is.Null);
			Assert.That(message, Does.Contain("does not use Crystal Reports"));
		}

		[Test]
		public void MissingFileIsReportedAsAnError()
		{
			string message;

			// The file is never written, so the failure comes from reading it rather than from a
			// rule about its content.
			Assert.That(Validate(Path.Combine(_folder, "Missing.rpt"), false, out message), Is.Null);
			Assert.That(message, Does.StartWith("An error occurred while verifying the report"));
		}

		[Test]
		public void UntitledReportIsNamedAfterItsFile()
		{
			// With no ReportTitle line, "Untitled.rpt" yields the ShortName "Untitled": the file
			// name without its extension.
			string file = ReportFile("Untitled.rpt", "Crystal Reports 13.0\n");
			string message;

			Assert.That(Validate(file, false, out message).ShortName, Is.EqualTo("Untitled"));
		}

		[Test]
		public void TaskCreatorClaimsOnlyCrystalReportTasks()
		{
			CrystalUserSelectTaskFactory factory = new CrystalUserSelectTaskFactory();
			factory.Initialize(Shell);
			string message;
			CrystalReportTask task = Validate(ReportFile("Claimed.rpt", "Crystal Reports 14.0\n"), false, out message);

			Assert.That(factory.TaskIcon, Is.Not.EqualTo(IntPtr.Zero));
			Assert.That(factory.IsFactoryTypeofTask(task), Is.True);
			// ExternalTask is another task type, which this factory must not claim.
			Assert.That(factory.IsFactoryTypeofTask(new ExternalTask()), Is.False);
		}

		[Test]
		public void ViewerWindowIsInitializedWithTheReportPath()
		{
			string file = ReportFile("Viewed.rpt", "Crystal Reports 14.0\nReportTitle=Viewed\n");
			CrystalReportViewerWindow window = new CrystalReportViewerWindow();

			window.InitializeWithArguments(Shell, file);

			Assert.That(window.GetDocumentName(), Is.EqualTo(file));
			// A null shell and an empty path are both refused with ArgumentNullException.
			Assert.Throws<ArgumentNullException>(() => new CrystalReportViewerWindow().InitializeWithArguments(null, file));
			Assert.Throws<ArgumentNullException>(() => new CrystalReportViewerWindow().InitializeWithArguments(Shell, ""));
			// Initialize without a report path is an invalid call, not an argument error.
			Assert.Throws<InvalidOperationException>(() => new CrystalReportViewerWindow().Initialize(Shell));
		}
	}
}
