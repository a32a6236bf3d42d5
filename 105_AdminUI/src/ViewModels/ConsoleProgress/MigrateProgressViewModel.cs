/*
 * Runs one of three migration jobs as a console progress task that cannot be cancelled, and the
 * constructor used decides which job runs. DoBackgroundWork checks the fields in a fixed order. An
 * attachments table means filling that table with attachment paths for the folders. Otherwise a
 * folder list means migrating those data folders, and otherwise the old server location drives a
 * validate-then-migrate of the whole server. Exceptions are printed to the console, not rethrown,
 * and the view closes on completion only in the attachments case.
 */
using AdminUI.Models;
using AdminUI.Services.Interfaces;
using AdminUI.ViewModels.ConsoleProgress;
using System;
using System.Collections.Generic;
using System.Threading;

namespace AdminUI.ViewModels.ConsoleProgress
{
    public class MigrateProgressViewModel : ConsoleProgressViewModel
    {
        private string _oldServerLocation;
        private IList<MigrateDataFolderRow> _folders;
        private IMigrateService _service;
        private AttachmentsDataTable _attachmentsDataTable;

        public MigrateProgressViewModel(IMigrateService service, string oldServerLocation)
        {
            _oldServerLocation = oldServerLocation;
            _service = service;
        }

        public MigrateProgressViewModel(IMigrateService service, IList<MigrateDataFolderRow> folders)
        {
            _service = service;
            _folders = folders;
        }

        public MigrateProgressViewModel(IMigrateService service, IList<MigrateDataFolderRow> folders, AttachmentsDataTable attachmentsDataTable)
        {
            _service = service;
            _folders = folders;
            _attachmentsDataTable = attachmentsDataTable;
        }

        public override string Title
        {
            get { return "Migrate Progress"; }
        }

        public override bool CanCancel
        {
            get { return false; }
        }
        
        protected override bool CloseOnComplete
        {
            get
            {
                if (_attachmentsDataTable != null)
                    return true;

                return false;
            }
        }

        public override void DoBackgroundWork()
        {
            try
            {
                // The table is tested first because the third constructor sets both the folders
                // and the table; testing folders first would turn an attachment lookup into a
                // folder migration.
                if (_attachmentsDataTable != null)
                    GetAttachments();
                else if (_folders != null)
                    MigrateFolders();
                else
                    MigrateServer();

            }
            catch(Exception e)
            {
                Console.WriteLine("Error: " + e.ToString());
            }
            // This short pause runs after every job, including one that threw.
            Thread.Sleep(100);
        }

        public override void OnCancel()
        {
        }
        
        private void MigrateFolders()
        {
            Console.WriteLine("Migrating data folders");
            _service.MigrateDataFolders(_folders);

            Console.WriteLine("");
            Console.WriteLine("Migration completed successfully.");
        }

        /// <summary>
        /// Both locations are validated before MigrateServer is called, so an exception from either
        /// validation stops the run before any data moves, and DoBackgroundWork prints it.
        /// </summary>
        private void MigrateServer()
        {
            Console.WriteLine("Validating old server location " + _oldServerLocation);
            _service.ValidateOldServerLocation(_oldServerLocation);

            Console.WriteLine("Validating new server location " + _service.DestinationServerLocation);
            _service.ValidateNewServerLocation();

            Console.WriteLine("Performing migration...");
            _service.MigrateServer(_oldServerLocation);
        }

        private void GetAttachments()
        {
            // Fills the caller's table in place; nothing is printed, so the only console output on
            // failure is the error line from DoBackgroundWork.
            _service.PopulateAttachmentPathList(_folders, _attachmentsDataTable);
        }
    }
}
