/*
 * Tests LicenseAdmin's licensing services and main window view models. SetUp makes a new
 * LicenseProxyService for each test, chains it into a LicenseAdminService, and chains that into a
 * MobileLicenseService. The view models report results through a small view class that records
 * what it would show. Tests phone home from the window and through the command line steps, switch
 * support tools, and open an offline licence file. They also edit the mobile users of a licence
 * row and schedule the silent phone home task.
 */
using System;
using System.IO;
using System.Linq;
using NUnit.Framework;
using Sage.ELNETIA.Licensing.Interfaces;
using VelreLor.LicenseAdmin.Core;
using VelreLor.LicenseAdmin.Core.Entities;
using VelreLor.LicenseAdmin.Core.Services;
using VelreLor.LicenseAdmin.Core.Utilities;
using VelreLor.LicenseAdmin.Infrastructure.Services;
using VelreLor.LicenseAdmin.ViewModels.ViewModels;
using VelreLor.LicenseAdmin.ViewModels.ViewModelViews;

namespace VelreLor.LicenseAdmin.Tests
{
    /// <summary>016 LicenseAdmin's services and view models, built as LicensingApplication.OnStartup builds them, over the
    /// licence server's stand-in, which refuses everything.</summary>
    [TestFixture]
    public class LicenseAdminTests
    {
        /// <summary>
        /// Records the last error result passed to it in Shown, which stays null when nothing is
        /// shown, and hands back LicenseFile when the view model asks for a licence file.
        /// </summary>
        private class View : IMainWindowViewModelView
        {
            public PhoneHomeResult? Shown;
            public string LicenseFile = "";
            public void DisplayUpdateEntitlementsResultError(PhoneHomeResult updateEntitlementsResult) { Shown = updateEntitlementsResult; }
            public string GetLicenseFileLocation() { return LicenseFile; }
            public void SetWaitCursor(bool on) { }
        }

        private LicenseProxyService _proxy;
        private LicenseAdminService _admin;
        private MobileLicenseService _mobile;

        [SetUp]
        public void Start()
        {
            // The proxy is kept in a field so tests can read and seed it directly.
            _proxy = new LicenseProxyService();
            _admin = new LicenseAdminService(_proxy);
            _mobile = new MobileLicenseService(_admin);
        }

        [Test]
        public void PhoneHomeFromTheWindow_ShowsTheNotAuthorizedMessage()
        {
            var view = new View();
            var vm = new MainWindowViewModel(_admin, _mobile) { View = view };

            // RefreshLicenseInfo returns the phone home result and also hands it to the view.
            Assert.AreEqual(PhoneHomeResult.NotAuthorized, vm.RefreshLicenseInfo());
            Assert.AreEqual(PhoneHomeResult.NotAuthorized, view.Shown);
        }

        [Test]
        public void CommandLineLicenseDeauthorizeAndSilent_AreRefusedByTheLicenseServer()
        {
            // /license 12121212 "SAMPLE TEST COMPANY": registers, phones home; nothing is allocated.
            _admin.RegistrationInfo = new RegistrationInfo("12121212", "SAMPLE TEST COMPANY");
            // The allocation mode is set before phoning home, in the order the command line takes.
            _admin.SetAllocationModeAquireSingle();
            Assert.AreEqual(PhoneHomeResult.NotAuthorized, _admin.PhoneHome());
            CollectionAssert.IsEmpty(_admin.LicenseInfo);
            // /deauthorize
            Assert.AreEqual(DeauthorizeLicenseServerResult.ServerNotAuthorized, _admin.DeauthorizeLicenseServer());
            // /silent phones home only when licences exist: none do.
            CollectionAssert.IsEmpty(new LicenseAdminService(new LicenseProxyService()).LicenseInfo);
        }

        [Test]
        public void SupportTools_DisableReachesTheServer_AndAPasswordIsRefused()
        {
            _admin.DisableSupportTools();
            // Disabling is recorded on the proxy; enabling with a password returns false.
            Assert.IsTrue(_proxy.SupportToolsDisabled);
            Assert.IsFalse(_admin.EnableSupportTools("secret"));
        }

        [Test]
        public void AnOfflineLicenseFile_IsRefusedWithItsMessage()
        {
            // A unique file name in the temp folder, 32 hex digits from the Guid, so runs don't
            // collide.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lic");
            // An XML License element with no signature, which the view model refuses as an invalid
            // signature.
            File.WriteAllText(file, "<License Customer=\"SAMPLE TEST COMPANY\" />");
            try
            {
                var view = new View { LicenseFile = file };
                var vm = new MainWindowViewModel(_admin, _mobile) { View = view };

                // The command reads the path through GetLicenseFileLocation and reports failure
                // through DisplayUpdateEntitlementsResultError.
                vm.OpenLicenseFileCommand.Execute(null);

                Assert.AreEqual(PhoneHomeResult.OfflineFileInvalidSignature, view.Shown);
                CollectionAssert.IsEmpty(vm.LicenseInfoViewModel.LicenseInfoList);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Test]
        public void TheMobileGrid_AddsAUserToALicenseRowAndRemovesIt()
        {
            // The tuple holds id, user name, full name and domain account, in that order.
            _proxy.MobileUsers.Add(Tuple.Create("7", "jsmith", "Jane Smith", @"DOMAIN\jsmith"));
            var vm = new MainWindowViewModel(_admin, _mobile).MobileLicenseViewModel;
            vm.Initialize();
            var row = new LicenseInfoRow { License = "Mobile", LicenseID = "M1", AllocatedUses = 1 };
            vm.LicenseInfoList.Add(row);

            // Result blocks until the list is fetched; its single entry's Item1 is matched against
            // the users' Item2, the user name.
            var picked = vm.FetchListAsync().Result.Single();
            var user = vm.MINOVIOMobileUsers.Single(u => u.Item2 == picked.Item1);
            // The new row copies the licence ID from the row and the user's id, name and full
            // name.
            row.MobileLicenseInfoList.Add(new MobileLicenseInfoRow { LicenseID = row.LicenseID, UserID = user.Item1, UserName = user.Item2, UserFullName = user.Item3 });
            Assert.AreEqual("Jane Smith", row.MobileLicenseInfoList.Single().UserFullName);

            row.MobileLicenseInfoList.Remove(row.MobileLicenseInfoList.Single());
            CollectionAssert.IsEmpty(row.MobileLicenseInfoList);
        }
    
        [Test]
        public void TheSilentPhoneHomeTask_IsScheduledThroughTheTaskScheduler()
        {
            // schtasks.exe (the Windows task scheduler's command) isn't here: a script in its place keeps the task's XML.
            string folder = Path.Combine(Path.GetTempPath(), "schtasks" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string script = Path.Combine(folder, "schtasks.exe");
            // The script copies its fifth argument, the task XML file, into the folder; it runs as
            // a shell script, so this test needs a Unix-like system.
            File.WriteAllText(script, "#!/bin/sh\ncp \"$5\" \"" + folder + "/task.xml\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // The folder goes first on PATH, separated with ':', so this script is found before
            // any other schtasks.exe.
            Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
            try
            {
                LicensingTaskScheduler.ScheduleSilentPhoneHomeTask();

                string xml = File.ReadAllText(Path.Combine(folder, "task.xml"));
                StringAssert.Contains("VelreLor.LicenseAdmin.Windows.exe</Command>", xml);
                StringAssert.Contains("<Arguments>/silent</Arguments>", xml);
            }
            finally
            {
                // PATH is restored and the folder removed even if the assertions fail.
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(folder, true);
            }
        }
    }
}
