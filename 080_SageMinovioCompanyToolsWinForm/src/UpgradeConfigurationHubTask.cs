/*
 * Runs as a hub task that, when invoked, checks whether an upgrade is needed and, if so, runs a
 * folder list transfer. It then reports Completed or NotStarted to the hub for this task's id. The
 * task is shown only while its initial state is not Completed. The check asks UpgradeHelper
 * whether a directory file or an SQL company exists. Any exception from that check is traced and
 * read as no upgrade needed.
 */
using System;

using Sage.Constants;
using Sage.HubService;
using Sage.Minovio.CompanyToolsWinForm;
using Sage.Windows.Forms.Controls.HubControl;

namespace Sage.Minovio.CompanyToolsWinForm
{
    /// <summary>
    /// work with this to pop the upgrade "tool"...
    /// </summary>
    public class UpgradeConfigurationHubTask : UITasksBase
    {
        protected override bool DetermineTaskDisplay()
        {
            return (this.InitialState != Sage.Constants.HubTaskState.Completed);
        }

        protected override bool OnInvokeTask()
        {
            Sage.Constants.HubTaskState state = Sage.Constants.HubTaskState.NotStarted;
            if (requiresUpgrade())
            {
                FolderListTransfer f = new FolderListTransfer();
                if (f.PerformTransfer())
                {
                    state = Sage.Constants.HubTaskState.Completed;
                }
            }
            else
            {
                state = Sage.Constants.HubTaskState.Completed;
            }
            this.FireUpdateTasksStatus(this, new TaskStatusEventArgs(this.TaskProperties.TaskId, state));
            return base.OnInvokeTask();
        }

        private bool requiresUpgrade()
        {
            try
            {
                return requires95Upgrade();

            }
            catch (Exception ex)
            {
                // A failing check returns false, so OnInvokeTask then marks the task Completed
                // without running any transfer.
                Sage.Diagnostics.InfoTrace.WriteLine(this, "The Upgrade task threw an exception, {0}. {1}", new object[] { ex.GetType().ToString(), ex.Message });
            }
            return false;
        }

        private bool requires95Upgrade()
        {
            bool retourne = UpgradeHelper.IsDirFileExists() || UpgradeHelper.IsSQLCompanyExist();
            return retourne;
        }


    }
}
