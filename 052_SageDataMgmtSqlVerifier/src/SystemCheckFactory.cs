using System.Collections.Generic;
using System.Collections.ObjectModel;
using Sage.Environment.Verification.ObjectModel;
using Sage.DataMgmt.SqlVerifier.Internal;

namespace Sage.DataMgmt.SqlVerifier
{
    /// <summary>
    /// Factory class to create all of the checks as required by the SqlVerification framework.
    /// </summary>
    public sealed class SystemCheckFactory : ISystemCheckFactory
    {
        #region ISystemCheckFactory Members

        public System.Collections.ObjectModel.ReadOnlyCollection<ISystemCheck> CreateSystemChecks()
        {
            // Both checks are always created, and the execution context attributes on each class
            // decide which one runs in install or repair mode.
            List<ISystemCheck> checks = new List<ISystemCheck>() { new PreReqInstallCheck(), new RuntimeCheck() };

            return checks.AsReadOnly();
        }

        #endregion
    }
}
