namespace RemotePrintWCFService
{
	/// <summary>The WCF service that the Sage Remote Print Windows service hosts.</summary>
	public class RemotePrint : IRemotePrint
	{
		public bool IsAvailable()
		{
			return true;
		}
	}
}
