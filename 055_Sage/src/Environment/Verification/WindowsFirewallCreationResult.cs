/*
 * Outcome of TryCreateFirewallManager; an exception while creating the manager gives
 * ComponentActivationFailure.
 */
namespace Sage.Environment.Verification
{
    public enum WindowsFirewallCreationResult
    {
        Success,
        ComponentActivationFailure,
        FirewallServiceNotRunning,
        OtherFailure
    }
}
