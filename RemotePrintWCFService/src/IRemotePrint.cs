using System.ServiceModel;

namespace RemotePrintWCFService
{
	/// <summary>
	/// The contract that the remote-print host exposes. No caller in the code names a print
	/// operation, so it holds only the check that the service answers.
	/// </summary>
	[ServiceContract]
	public interface IRemotePrint
	{
		[OperationContract]
		bool IsAvailable();
	}
}
