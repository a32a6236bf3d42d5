/*
 * Opens each data-management window or dialog through its GUI class and checks what it shows or
 * returns. For the diagnostic and installation windows, the show call returns without waiting.
 * Those windows are found by polling Application.OpenForms with NUnit's delayed constraint, and
 * ThreadedFormInvoker.Close in finally shuts them. Modal dialogs go through WhileShown, which
 * starts a UI timer before the blocking show call; its tick finds the dialog, types, clicks or
 * cancels on it, and so ends the modal loop. Descendants walks a dialog's control tree so its
 * boxes and buttons can be reached.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.DataMgmtCommon.DbObjs;
using Sage.Windows.Forms.DataMgmt.DataFile;
using Sage.Windows.Forms.DataMgmt.Diagnostic;
using Sage.Windows.Forms.DataMgmt.Installation;
using Sage.Windows.Forms.DataMgmt.Login;
using Sage.Windows.Forms.DataMgmt.Utils;

namespace Sage.Windows.Forms.DataMgmt.Tests
{
  [TestFixture, Apartment(ApartmentState.STA)]
  public class DataMgmtWindowsTests
  {
    [Test]
    public void DiagnosticWindowListsTheLinesItIsGiven()
    {
      StringCollection lines = new StringCollection { "Found plugin SQL Server", "Version 12.1", "Done" };

      new DiagnosticGui().ShowDiagnosticWindow("Diagnostics", lines);

      try
      {
        OutputConsoleDlg window = null;
        // Polls every 100 ms for up to 10 seconds until the window exists and is visible; the
        // lambda also captures it for the asserts that follow.
        Assert.That(() => (window = Application.OpenForms.OfType<OutputConsoleDlg>().FirstOrDefault()) != null && window.Visible,
          Is.True.After(10000, 100));
        // The title starts with the given caption and ", v"; the version text after it is not
        // checked.
        StringAssert.StartsWith("Diagnostics, v", window.Text);
        CollectionAssert.AreEqual(lines, window.Lines);
      }
      finally
      {
        ThreadedFormInvoker.Close();
      }
    }

    /// <summary>
    /// A minimal installation with a name and an Install that does nothing, enough for the
    /// installation window to open.
    /// </summary>
    private class Installation : Sage.Installation.StateMachine.BaseInstallation
    {
      public override string Name
      {
        get { return "SQL Server Express"; }
      }

      public override void Install()
      {
      }
    }

    [Test]
    public void InstallationWindowShowsTheProgressTheInstallationWrites()
    {
      InstallationGui gui = new InstallationGui();
      gui.ShowInstallationWindow(new Installation());

      try
      {
        InstallationDlgEx window = null;
        Assert.That(() => (window = Application.OpenForms.OfType<InstallationDlgEx>().FirstOrDefault()) != null && window.IsHandleCreated,
          Is.True.After(10000, 100));
        Assert.IsTrue(gui.GetWindowStatus());
        gui.WriteLine("Copying {0} files", 3);
        gui.WriteLine(" - done");
        // The two WriteLine calls continue one line: the formatted "Copying 3 files" and then " -
        // done", so the progress text must end with both joined.
        Assert.That(() => window.ProgressText, Does.EndWith("Copying 3 files - done").After(5000, 100));
      }
      finally
      {
        ThreadedFormInvoker.Close();
      }
      // Checked after Close, so the status must now report the window as gone.
      Assert.IsFalse(gui.GetWindowStatus());
    }

    [Test]
    public void ServerLoginSetsTheConnectionTypedIntoTheDialog()
    {
      LoginOptions options = new LoginOptions();
      options.SetAllConnectionModificationFlags(true);
      string[] typed = { "SRV\\SAGE", "1433", "Company1", "sa", "Secret!1" };

      DialogResult result = WhileShown<ServerLoginDlg>(dialog =>
      {
        TextBox[] boxes = Descendants(dialog).OfType<TextBox>().ToArray();
        // Boxes are filled in control-tree order as server, port, database, login and password;
        // the test depends on that order.
        for (int i = 0; i < typed.Length; i++)
          boxes[i].Text = typed[i];
        Descendants(dialog).OfType<Button>().Single(button => button.Text == "OK").PerformClick();
      }, () => new InstallationGui().ShowServerLoginDlg(options));

      Assert.AreEqual(DialogResult.OK, result);
      Assert.AreEqual("SRV\\SAGE", options.Connection.Server);
      // The machine name is the server text before the backslash, "SRV\SAGE" giving "SRV", and the
      // port text "1433" is parsed into the number 1433.
      Assert.AreEqual("SRV", options.Connection.MachineName);
      Assert.AreEqual(1433, options.Connection.Port);
      Assert.AreEqual("Company1", options.Connection.Database);
      Assert.AreEqual("sa", options.Connection.GetLogin().GetValue());
      Assert.AreEqual("Secret!1", options.Connection.GetPassword().GetValue());
    }

    [Test]
    public void CancelledServerLoginLeavesTheConnection()
    {
      LoginOptions options = new LoginOptions { IsAllowedToCancel = true };

      DialogResult result = WhileShown<ServerLoginDlg>(dialog => dialog.DialogResult = DialogResult.Cancel,
        () => new InstallationGui().ShowServerLoginDlg(options));

      Assert.AreEqual(DialogResult.Cancel, result);
      // Cancelling must leave options.Connection null.
      Assert.IsNull(options.Connection);
    }

    [Test]
    public void InstallationOptionsReturnTheGeneratedStrongPassword()
    {
      string password = null;
      DialogResult result = WhileShown<SqlExpressInstallationOptionsDlg>(dialog => Descendants(dialog).OfType<Button>().Single(b => b.Text == "OK").PerformClick(),
        () => new InstallationGui().ShowInstallationOptionsDlg("sa", out password));

      Assert.AreEqual(DialogResult.OK, result);
      // Sixteen characters with at least one upper-case letter, lower-case letter, digit and other
      // character.
      Assert.That(password, Has.Length.EqualTo(16).And.Match("[A-Z]").And.Match("[a-z]").And.Match("[0-9]").And.Match("[^A-Za-z0-9]"));
    }

    [Test]
    public void TheDataFileFolderBrowserSetsTheFolderChosen()
    {
      string chosen = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dmdata-" + Guid.NewGuid().ToString("N"))).FullName;
      string path = Path.GetTempPath();
      DatabaseDataFiles company = new DatabaseDataFiles("Company1", "Company");
      company.DataFiles.Add(new DatabaseFile(DatabaseFileType.Data, "/data/Company1.mdf"));
      string[] listed = null;

      DialogResult result = WhileShown<DbInstallationFolderBrowserDlg>(dialog =>
      {
        listed = Descendants(dialog).OfType<ListBox>().Single().Items.Cast<string>().ToArray();
        Descendants(dialog).OfType<TextBox>().Single().Text = chosen;
        Descendants(dialog).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
      }, () => new InstallationGui().ShowInstallationFolderBrowserDlg(ref path, new Collection<DatabaseDataFiles> { company }));

      Assert.AreEqual(DialogResult.OK, result);
      Assert.AreEqual(chosen, path);
      // Each file is listed as its database type, a colon and the bare file name:
      // "/data/Company1.mdf" becomes "Company: Company1.mdf".
      Assert.That(listed, Is.EqualTo(new[] { "Company: Company1.mdf" }));
    }

    [Test]
    public void TheInstallDiscIsNotAskedForWhenItsFilesArePresent()
    {
      string file = Path.GetTempFileName();
      bool asked = false;

      // Both paths exist (a new temp file and the temp folder), so CheckPathInvokeCD must return
      // true without showing the disc dialog; if that dialog opened, the action would set asked.
      DialogResult result = WhileShown<InsertCDDlg>(dialog => { asked = true; dialog.DialogResult = DialogResult.Cancel; },
        () => new InstallationGui().CheckPathInvokeCD(new StringCollection { file, Path.GetTempPath() }, "Insert the disc", "Disc 1") ? DialogResult.OK : DialogResult.Cancel);

      Assert.AreEqual(DialogResult.OK, result);
      Assert.IsFalse(asked);
    }

    [Test]
    public void TheReportButtonOffersViewAndSave()
    {
      using (Form form = new Form())
      {
        ReportButton button = new ReportButton();
        form.Controls.Add(button);
        form.Show();
        string raised = "";
        button.ViewReportClicked += delegate { raised += "View "; };
        button.SaveReportClicked += delegate { raised += "Save"; };

        button.PerformClick();
        // The menu is a private field, read by reflection; the button's click must have opened it.
        ContextMenuStrip menu = (ContextMenuStrip)typeof(ReportButton).GetField("contextMenuStrip1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(button);
        Assert.IsTrue(menu.Visible);
        foreach (ToolStripItem item in menu.Items)
          item.PerformClick();

        // Clicking the items in menu order raises View and then Save.
        Assert.AreEqual("View Save", raised);
      }
    }

    /// <summary>
    /// Runs <paramref name="show"/>, which shows a modal dialog, and acts on the dialog once it is up.
    /// </summary>
    private static DialogResult WhileShown<T>(Action<T> act, Func<DialogResult> show) where T : Form
    {
      // A WinForms timer on this thread still ticks inside the modal loop that show runs, because
      // show blocks until the dialog closes.
      System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
      timer.Tick += delegate
      {
        // Any message box, found by its type name, is closed first so it cannot hold the modal
        // loop before the wanted dialog appears.
        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
        if (box != null)
          box.Close();
        T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
        if (dialog != null && dialog.Visible)
        {
          // Stopped before acting, so the action runs only once.
          timer.Stop();
          act(dialog);
        }
      };
      timer.Start();
      try
      {
        return show();
      }
      finally
      {
        // Disposed even when show throws, so no tick can fire into a later test.
        timer.Dispose();
      }
    }

    private static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
    {
      foreach (Control child in parent.Controls)
      {
        yield return child;
        foreach (Control descendant in Descendants(child))
          yield return descendant;
      }
    }
  }
}
