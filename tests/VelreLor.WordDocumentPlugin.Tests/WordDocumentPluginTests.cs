/*
 * Tests the Word document plug-in's services and one of its dialog view models. For each test,
 * ServiceLocatorTests points SAGE_DATA_FOLDER at a new temporary folder and SAGE_SANDBOX at
 * "/sandbox", then restores both afterwards. It checks that a host locator finds the plug-in
 * through a registry value naming its assembly, reads the paths the plug-in derives from those
 * variables, and builds data paths by following relationships.
 * SelectTableFilenameWindowViewModelTests drives the table-file dialog's OK and Cancel commands
 * and the CloseViewEvent they raise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JallaNor.WordDocumentAddinSupport.Interfaces;
using JallaNor.WordDocumentAddinSupport.Services;
using JallaNor.WordIntegration.Interfaces;
using Microsoft.Win32;
using NUnit.Framework;
using VelreLor.WordDocumentPlugin.Services;
using VelreLor.WordDocumentPlugin.Windows.ViewModels;

namespace VelreLor.WordDocumentPlugin.Tests
{
    [TestFixture]
    public class ServiceLocatorTests
    {
        /// <summary>
        /// Used both as the registry value name under the WordIntegration key and as the document
        /// type passed to each GetService.
        /// </summary>
        private const string DocumentType = "VelreLorWordDocumentPluginTests";
        private string _dataFolder;
        /// <summary>
        /// These are process-wide settings, so they are saved here and restored in TearDown,
        /// leaving other fixtures in the same process unaffected.
        /// </summary>
        private string _oldDataFolder;
        private string _oldSandbox;

        [SetUp]
        public void SetUp()
        {
            _dataFolder = Path.Combine(Path.GetTempPath(), "WordDocumentPluginTests" + Guid.NewGuid().ToString("N"));
            _oldDataFolder = Environment.GetEnvironmentVariable("SAGE_DATA_FOLDER");
            _oldSandbox = Environment.GetEnvironmentVariable("SAGE_SANDBOX");
            Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _dataFolder);
            Environment.SetEnvironmentVariable("SAGE_SANDBOX", "/sandbox");
        }

        [TearDown]
        public void TearDown()
        {
            Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _oldDataFolder);
            Environment.SetEnvironmentVariable("SAGE_SANDBOX", _oldSandbox);
            // Only tests that write files create the folder, so it may not exist.
            if (Directory.Exists(_dataFolder))
                Directory.Delete(_dataFolder, true);
        }

        /// <summary>The Word integration (068) loads the plug-in registered for the document type and asks it for its paths.</summary>
        [Test]
        public void TheHostGetsThePathsFromThePlugin()
        {
            string misc = Path.Combine(_dataFolder, "Accounting", "Misc");
            Directory.CreateDirectory(misc);
            // Only the first line is used: its $(SAGE_SANDBOX) macro expands to "/sandbox" and the
            // trailing tab is dropped, giving "/sandbox/Shared". The second line is ignored.
            File.WriteAllText(Path.Combine(misc, "ServerSharedLocation.txt"), "$(SAGE_SANDBOX)/Shared\t\nsecond line\n");
            // The host finds the plug-in through this value, which holds the plug-in assembly's
            // path. The finally block deletes the value so the machine key is not left changed.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Sage\LS1\WordIntegration"))
                key.SetValue(DocumentType, typeof(ELNETIA300WordPluginPathsService).Assembly.Location);
            try
            {
                IWordIntegrationPaths paths = new ServiceLocator().GetService<IWordIntegrationPaths>(DocumentType);

                Assert.AreEqual("/sandbox/Shared", paths.ServerSharedDirectory);
                // The master template and user template locations are both built from
                // SAGE_DATA_FOLDER under Accounting/WordIntegration.
                Assert.AreEqual(Path.Combine(_dataFolder, "Accounting", "WordIntegration", "MasterTemplate", "JallaNor.WordDocumentAddinMasterTemplate.docx"),
                    paths.FullMasterTemplateFilename);
                Assert.AreEqual(Path.Combine(_dataFolder, "Accounting", "WordIntegration", "UserTemplate"), paths.UserTemplateDirectory);
                Assert.IsInstanceOf<ELNETIA300WordPluginDataService>(new ServiceLocator().GetService<IWordPluginDataService>(DocumentType));
            }
            finally
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Sage\LS1\WordIntegration", true))
                    key.DeleteValue(DocumentType);
            }
        }

        [Test]
        public void OtherServices_AreNull_AndAMissingSharedLocationIsEmpty()
        {
            // The plug-in's own locator returns null for a service type it does not provide.
            Assert.IsNull(new Sage.ELNETIA.WordIntegration.ServiceLocator().GetService(typeof(IServiceLocator), DocumentType));
            // SAGE_DATA_FOLDER points at a folder that was never created, so there is no
            // ServerSharedLocation.txt, and the result is an empty string rather than null or an
            // exception.
            Assert.AreEqual("", new ELNETIA300WordPluginPathsService().ServerSharedDirectory);
        }

        [Test]
        public void DataPaths_GrowByTheChosenRelationship()
        {
            ELNETIA300WordPluginDataService service = new ELNETIA300WordPluginDataService
            {
                ContextInformation = "<Context><Filename>AR_CUSTOMER</Filename><TableID>12</TableID></Context>",
                EntitiesLabel = "Customers"
            };
            // Relationships are indexed from zero in document order, so index 1 below selects
            // Contacts (AR_CONTACT, table 21).
            string relationships = "<Relationships><Relationship Description=\"Invoices\" DestinationFilename=\"AR_INVOICE\" DestinationTableID=\"20\"/>"
                + "<Relationship Description=\"Contacts\" DestinationFilename=\"AR_CONTACT\" DestinationTableID=\"21\"/></Relationships>";

            // The path starts at the context's table (AR_CUSTOMER, 12), and its description comes
            // from EntitiesLabel, not from the table name.
            string dataPath = service.CreateDataPathToCurrentEntity();
            Assert.AreEqual("Customers", service.GetTableDescription(dataPath));

            // AddRelativePathSegment appends a Table element for the chosen relationship and
            // records its index; AddSelectedDataFieldName then adds the Field. The path's
            // description is taken from the last table, Contacts.
            dataPath = service.AddSelectedDataFieldName("Name", false, service.AddRelativePathSegment(relationships, 1, dataPath));
            Assert.AreEqual("Contacts", service.GetTableDescription(dataPath));
            StringAssert.Contains("<Table Filename=\"AR_CONTACT\" TableID=\"21\" Description=\"Contacts\" RelationshipIndex=\"1\">", dataPath);
            StringAssert.Contains("<Field Name=\"Name\" IsCustom=\"false\" />", dataPath);
        }
    }

    [TestFixture]
    public class SelectTableFilenameWindowViewModelTests
    {
        [Test]
        public void OK_IsOnlyPossibleOnceANameIsChosen_AndClosesWithTrue()
        {
            // The list includes an empty name, and choosing it leaves OK disabled just as having
            // no choice does.
            SelectTableFilenameWindowViewModel vm = new SelectTableFilenameWindowViewModel("Choose a table file", new List<string> { "AR_CUSTOMER", "" });
            bool? result = null;
            vm.CloseViewEvent += (sender, args) => result = args.DialogResult;

            Assert.IsFalse(vm.OKCommand.CanExecute(null));
            vm.SelectedTableFilename = "";
            Assert.IsFalse(vm.OKCommand.CanExecute(null));
            Assert.AreEqual("Select a table file first.", vm.DisabledOKButtonTooltipText);

            vm.SelectedTableFilename = "AR_CUSTOMER";
            Assert.IsTrue(vm.OKCommand.CanExecute(null));
            // Executing OK raises CloseViewEvent with DialogResult true and keeps the selection.
            vm.OKCommand.Execute(null);
            Assert.AreEqual(true, result);
            Assert.AreEqual("AR_CUSTOMER", vm.SelectedTableFilename);
        }

        [Test]
        public void Cancel_ClosesWithFalse_AndADescriptionIsRequired()
        {
            SelectTableFilenameWindowViewModel vm = new SelectTableFilenameWindowViewModel("Choose", new List<string> { "AR_CUSTOMER" });
            bool? result = null;
            vm.CloseViewEvent += (sender, args) => result = args.DialogResult;

            vm.CancelCommand.Execute(null);

            Assert.AreEqual(false, result);
            // An empty description is rejected at construction.
            Assert.Throws<ArgumentException>(() => new SelectTableFilenameWindowViewModel("", new List<string>()));
        }
    }
}
