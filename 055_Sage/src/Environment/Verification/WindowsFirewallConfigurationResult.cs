/*
 * Outcome of AddApplicationException; any exception while adding the program gives Failure.
 */
namespace Sage.Environment.Verification
{
    public enum WindowsFirewallConfigurationResult
    {
        Success,
        Failure
    }
}
