using Sage.Configuration.Sql;
using Sage.Environment.Verification;
using Sage.Environment.Verification.ObjectModel;
using Sage.DataMgmtCommon.Plugin;
using Sage.DataMgmtCommon.Interfaces;

namespace Sage.DataMgmt.SqlVerifier.Internal
{
    /// <summary>
    /// This class handles logic for verifying that a database is usable.
    /// </summary>
    [ExecutionContextCondition(ExecutionContext.RepairMode)]
    sealed class RuntimeCheck : BaseSqlVerifierCheck
    {
        public RuntimeCheck()
            : base(Strings.RuntimeCheckTitle)
        {
        }
        /// <summary>
        /// Does the actual check as described on the class level documentation.
        /// </summary>
        protected override ISystemCheckResult DoExecute()
        {
            var plugin = GetSSVSqlServerInterface();

            if (null != plugin)
            {
                // This check itself is passed as both arguments, so the plugin reports results and
                // reads arguments through it.
                return plugin.PerformRuntimeChecks(this, this);
            }
            else
            {
                // A missing plugin is reported as a failure, the same way as the install-time
                // check.
                return SystemCheckResult.CreateFailResult(this, Strings.RuntimeCheckFailed);
            }
        }
    }
}
