/*
 * Registry path to the lanmanserver service's parameters.
 */
namespace Sage.ServiceHost
{
    static class Constants
	{
		public const string lanmanserverServicesSubKey = @"SYSTEM\CurrentControlSet\Services\lanmanserver\parameters";
	}
}
