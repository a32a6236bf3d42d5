using System;
using Sage.Environment.Verification.ObjectModel;
using Sage.Environment.Verification;
using Sage.DataMgmtCommon.Plugin;
using Sage.Configuration.Sql;

namespace Sage.DataMgmt.SqlVerifier.Internal
{
    /// <summary>
    /// Base class for SqlVerifier checks. Handles discovery of the SSV IServerPlugin.
    /// </summary>
    abstract class BaseSqlVerifierCheck : SystemCheck
    {
        public BaseSqlVerifierCheck(string title) : base(title)
        {

        }

        /// <summary>
        /// Gets the SSV checks of the SQL Server plugin if the plugin exists, otherwise null.
        /// </summary>
        /// <returns></returns>
        protected Sage.DataMgmtCommon.Interfaces.ISSVChecks GetSSVSqlServerInterface()
        {
            // A new plugin is created on every call, so each check gets its own SSV checks object
            // and none is cached between runs.
            var plugin = PluginMgrFactory.Factory.CreateSqlServerPlugin();

            if (null != plugin)
            {
                return plugin.CreateSSVChecks();
            }

            return null;
        }

    }

    /// <summary>
    /// This is an implementation of a verification check used to determine if required components for an SQL installation are present on the system.
    /// </summary>
    [ExecutionContextCondition(ExecutionContext.InstallMode)]
    sealed class PreReqInstallCheck : BaseSqlVerifierCheck
    {
        private IProblemFixerInfo m_foundProblemFixerInfo;

        public PreReqInstallCheck() : base(Strings.PreReqInstallTitle)
        {

        }
        protected override Sage.Environment.Verification.ObjectModel.ISystemCheckResult DoExecute()
        {
            // Prereq checks only run on a standalone accounting server; otherwise the check passes
            // with a summary and does not look for the plugin.
            if (shouldPerformPreReqs())
            {
                var plugin = GetSSVSqlServerInterface();

                if (null != plugin)
                {
                    return plugin.PerformPreReqChecks(this, this);
                }
                else
                {
                    // Without the SQL Server plugin nothing can be verified, so a missing plugin
                    // fails the check rather than passing it.
                    return SystemCheckResult.CreateFailResult(this, Strings.RuntimeCheckFailed);
                }
            }
            else
            {
                // Skipped prereqs still pass, and the summary depends on whether enterprise mode
                // or the workstation flag caused the skip.
                if (Sage.Configuration.Sql.EnterpriseInstallationInfo.IsEnterpriseInstallationMode)
                {
                    return SystemCheckResult.CreatePassResult(this, Strings.PrereqEnterpriseSummary);
                }
                else
                {
                    return SystemCheckResult.CreatePassResult(this, Strings.PrereqAccountingSummary);
                }
            }
        }

        //We will perform prereqs only if not in enterprise mode and not a workstation.
        private bool shouldPerformPreReqs()
        {
            if (Sage.Configuration.Sql.EnterpriseInstallationInfo.IsEnterpriseInstallationMode)
            {
                return false;
            }

            // Enterprise mode is tested first, so the workstation argument is never requested
            // during an enterprise install.
            if (this.getWorkstationFlag() == true)
            {
                return false;
            }

            return true;
        }

        private bool getWorkstationFlag()
        {
            try
            {
                // A missing or unreadable argument, or any exception while reading it, counts as
                // not a workstation, so prereqs then run.
                if (this.GetBooleanArgument(Strings.WorkstationCmdLineFlag, Strings.IsWorkstationCaption, Strings.IsWorkstationMessage) == true)
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return false;
        }
    }
}
