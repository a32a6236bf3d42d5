/*
 * Repairs the firewall check's failure by adding the service executable as an application
 * exception to the current firewall profile. The status starts as ResolutionCouldNotBeApplied and
 * changes only when both manager creation and AddApplicationException return Success.
 */
using Sage.Environment.Verification;
using Sage.Environment.Verification.ObjectModel;
using Sage.LinkedSourceCodeFiles.LS1.ServiceHost;

namespace Sage.ServiceHost.Verification.Internal
{
    internal sealed class WindowsFirewallConfigurationFixer : ProblemFixer
    {
        protected override IProblemFixerResult DoExecute()
        {
            IProblemFixerResult result = new ProblemFixerResult(ProblemFixerStatus.ResolutionCouldNotBeApplied);
            WindowsFirewallCreationResult creationResult;
            NetFw.INetFwMgr firewallManager =
                WindowsFirewallConfiguration.TryCreateFirewallManager(out creationResult);
            // For any other creation result the manager is not used, and the default status is
            // returned.
            if (creationResult == WindowsFirewallCreationResult.Success)
            {
                // CurrentProfile is read here without a try, so an exception from it propagates
                // out of DoExecute.
                WindowsFirewallConfigurationResult addResult =
                    WindowsFirewallConfiguration.AddApplicationException(
                        firewallManager.LocalPolicy.CurrentProfile,
                        ServiceConstants.ServiceExeFilePath);
                if (addResult == WindowsFirewallConfigurationResult.Success)
                {
                    result = new ProblemFixerResult(ProblemFixerStatus.ResolutionSuccessfullyApplied);
                }
            }

            return result;
        }
    }
}
