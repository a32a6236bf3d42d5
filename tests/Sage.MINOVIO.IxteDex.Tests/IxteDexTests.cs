/*
 * Tests the launcher and setup helpers that drive the BratalinForms viewer. A shell script stands
 * in the viewer's place; it records its arguments and exits with a chosen code. One-time setup
 * creates a temp root, points the viewer path at the script's folder and stores a session on a
 * company folder at management scope. The tests launch the viewer and read back its arguments and
 * the config it writes, and map update checks to exit codes. They also cover cleaning tax ids,
 * splitting names, output folders per tax id and the forms list reader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using NUnit.Framework;
using Sage.AOF;
using Sage.Data.ELNETIA;

namespace Sage.MINOVIO.IxteDex.Tests
{
    [TestFixture]
    public class IxteDexTests
    {
        /// <summary>
        /// Temp root holding every file of the fixture; OneTimeTearDown deletes it.
        /// </summary>
        private string _root;
        private string _viewerFolder;

        [OneTimeSetUp]
        public void SetUp()
        {
            _root = Path.Combine(Path.GetTempPath(), "ixtedex-" + Guid.NewGuid().ToString("N"));
            _viewerFolder = Path.Combine(_root, "viewer");
            Directory.CreateDirectory(_viewerFolder);
            // The viewer path is Program Files plus the relative path; Program Files is empty here.
            Setup.SetRelativePathToBratalinApp(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles).Length == 0 ? _viewerFolder : "\\..\\..\\.." + _viewerFolder);
            // A viewer that records its arguments and answers "/update check" with the exit code in exitcode.txt.
            string viewer = Path.Combine(_viewerFolder, "BratalinForms.exe");
            // Arguments are written space-separated, hence the Trim when they are read back. When
            // exitcode.txt is missing, cat fails and the script exits 0.
            File.WriteAllText(viewer, "#!/bin/sh\nprintf '%s ' \"$@\" > \"" + _viewerFolder + "/args.txt\"\nexit $(cat \"" + _viewerFolder + "/exitcode.txt\" 2>/dev/null || echo 0)\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + viewer + "\"").WaitForExit();

            string dataFolder = Path.Combine(_root, "company") + "/";
            Directory.CreateDirectory(dataFolder);
            new WorkingSet().AddValue(Constants.Session, new ELNETIASession(dataFolder, "user", ""), WorkingSetScope.Management);
        }

        [OneTimeTearDown]
        public void TearDown()
        {
            Directory.Delete(_root, true);
        }

        private string ReadArgs()
        {
            string args = Path.Combine(_viewerFolder, "args.txt");
            // The viewer runs as a separate process, so this polls every 50 ms, up to 100 times
            // (about five seconds), for the file to appear. It then waits 100 ms more so the write
            // can finish before reading.
            for (int i = 0; i < 100 && !File.Exists(args); i++)
                Thread.Sleep(50);
            Thread.Sleep(100);
            return File.ReadAllText(args).Trim();
        }

        [Test]
        public void LaunchFormsViewer_WritesConfigAndStartsViewerWithVendorConfigAndKey()
        {
            string folder = Path.Combine(_root, "launch");
            // Removes the previous record so ReadArgs waits for this launch's own arguments.
            File.Delete(Path.Combine(_viewerFolder, "args.txt"));

            bool launched = Run.LaunchFormsViewer("12-3456789-01", "1099-MISC", "Payroll", folder, eOperationMode.Generate, eHistoryFilter.All, false);

            Assert.IsTrue(launched);
            string config = File.ReadAllText(Path.Combine(folder, "config.ini"));
            // The company is the tax id cut after its ninth digit: 12-3456789-01 becomes
            // 12-3456789, and the NewLine shows nothing follows it.
            StringAssert.Contains("Company=12-3456789" + Environment.NewLine, config);
            StringAssert.Contains("Form=1099-MISC", config);
            // Paths in the config and in the arguments are joined with a backslash, whatever the
            // platform separator.
            StringAssert.Contains("DataFile=" + folder + "\\Payroll.aef", config);
            // The viewer gets the vendor code, the path of the config just written and the launch
            // key, in that order.
            Assert.AreEqual("/v YOUR_VENDOR_CODE /cfg " + folder + "\\config.ini /key YOUR_LAUNCH_KEY", ReadArgs());
        }

        [Test]
        public void CheckForUpdates_ReadsViewerExitCode()
        {
            ProgramLauncher launcher = new ProgramLauncher(Setup.pathToBratalinApp, Setup.VENDOR_CODE);
            File.WriteAllText(Path.Combine(_viewerFolder, "exitcode.txt"), "2");
            try
            {
                // Exit code 2 maps to MandatoryUpdate and exit code 0 to NoUpdate.
                Assert.AreEqual(eUpdateCheckResult.MandatoryUpdate, launcher.CheckForUpdates());
                Assert.AreEqual("/v YOUR_VENDOR_CODE /update check", ReadArgs());
                File.WriteAllText(Path.Combine(_viewerFolder, "exitcode.txt"), "0");
                Assert.AreEqual(eUpdateCheckResult.NoUpdate, launcher.CheckForUpdates());
            }
            finally
            {
                // Deleted in finally so later tests get exit code 0 from the script.
                File.Delete(Path.Combine(_viewerFolder, "exitcode.txt"));
            }
        }

        [Test]
        public void CheckForUpdates_RunsAgainAfterACheckThatFailed()
        {
            // A check that failed against a missing viewer must not stop a later check from
            // running.
            Assert.Throws<FileNotFoundException>(() => new ProgramLauncher(Path.Combine(_root, "nowhere"), "V").CheckForUpdates());
            Assert.AreEqual(eUpdateCheckResult.NoUpdate, new ProgramLauncher(Setup.pathToBratalinApp, Setup.VENDOR_CODE).CheckForUpdates());
        }

        [Test]
        public void ProgramLauncher_RejectsMissingVendorCodeAndMissingViewer()
        {
            // An empty vendor code is rejected in the constructor. A missing viewer is not, and is
            // only reported when launching or checking.
            Assert.Throws<ArgumentOutOfRangeException>(() => new ProgramLauncher(_viewerFolder, ""));
            ProgramLauncher launcher = new ProgramLauncher(Path.Combine(_root, "nowhere"), "V");
            Assert.Throws<FileNotFoundException>(() => launcher.LaunchFormsViewer("config.ini"));
            Assert.Throws<FileNotFoundException>(() => launcher.CheckForUpdates());
        }

        [Test]
        public void TaxIds_AreCleanedAndCutAfterTheNinthDigit()
        {
            // With false, the space and the dot are removed. With true, the dash and the letters
            // stay while the space and the "!" go.
            Assert.AreEqual("123456789", Setup.RemoveBadChars("12 345.6789", false));
            Assert.AreEqual("12-34AB", Setup.RemoveBadChars("12-34 AB!", true));
            // Cutting stops after the ninth digit, with the dashes kept along the way; a shorter
            // id comes back whole.
            Assert.AreEqual("12-3456789", Setup.TruncateToNineDigits("12-3456789-01"));
            Assert.AreEqual("1234", Setup.TruncateToNineDigits("1234"));
        }

        [Test]
        public void Names_AreSplitIntoParts()
        {
            string first, middle, last, suffix;
            // The name is last;first middle;suffix. The first word after the first semicolon is
            // the first name and the next word is the middle name.
            Setup.ParseFullNameIntoParts("Doe;John Q;Jr", out first, out middle, out last, out suffix);
            Assert.AreEqual(new[] { "Doe", "John", "Q", "Jr" }, new[] { last, first, middle, suffix });
            Setup.ParseFullNameIntoParts("Doe;Mary Ann Lee", out first, out middle, out last, out suffix);
            // With three words after the semicolon, all of them stay the first name and the middle
            // is empty; a missing suffix gives an empty string.
            Assert.AreEqual(new[] { "Doe", "Mary Ann Lee", "", "" }, new[] { last, first, middle, suffix });
            // XE_SWITCH_NAMES reorders the parts to first, middle, last, suffix. A name without a
            // semicolon gives an empty first name.
            Assert.AreEqual("First M Last Jr", Setup.XeEditName("Last;First M;Jr", Setup.XeEditNameOption.XE_SWITCH_NAMES));
            Assert.AreEqual("", Setup.XeEditName("NoSemicolon", Setup.XeEditNameOption.XE_FIRST_NAME));
        }

        [Test]
        public void OutputFolders_SameTaxIdGetsSameGuidFolder()
        {
            string first = Setup.GetOutputFileGUIDFedIDDirectory("Payroll", "W2", "11-1111111", false);
            // Registering writes config.ini with the tax id into the folder. Later lookups for the
            // same id, with or without its dash, return this folder, while another id gets a
            // different one.
            Assert.IsTrue(Setup.RegisterBratalin("11-1111111", "Company", first));
            string again = Setup.GetOutputFileGUIDFedIDDirectory("Payroll", "W2", "111111111", false);
            string other = Setup.GetOutputFileGUIDFedIDDirectory("Payroll", "W2", "22-2222222", false);

            // Folders found again come back with the file system's separators.
            Assert.AreEqual(first.Replace('\\', '/'), again.Replace('\\', '/'));
            Assert.AreNotEqual(first.Replace('\\', '/'), other.Replace('\\', '/'));
            StringAssert.Contains("Company=11-1111111", File.ReadAllText(first + "\\config.ini"));
        }

        [Test]
        public void FormReader_ReportsDuplicateForms()
        {
            BratalinFormsReader reader = new BratalinFormsReader();
            string forms = Path.Combine(_root, "forms.txt");
            // The blank line is skipped and the repeated 1099-MISC is kept once, giving one
            // warning.
            File.WriteAllLines(forms, new[] { "1099-MISC", "", "W-2", "1099-MISC" });
            List<string> warnings = reader.ReadForms(forms);
            Assert.AreEqual(new[] { "1099-MISC", "W-2" }, reader.Forms.ToArray());
            Assert.AreEqual(1, warnings.Count);
        }
    }
}
