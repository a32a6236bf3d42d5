/*
 * Contract in which a workstation, named by machine, says hello and goodbye.
 */
namespace Sage.ServiceHost
{
	public interface IHandshakeService
	{
		bool SayHello(string workstationMachineName);
		bool SayGoodbye(string workstationMachineName);
	}
}
