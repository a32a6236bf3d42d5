namespace VelreLor.AcctgInfrastructure.Interfaces.Service_Interfaces
{
	/// <summary>Whether the logged-in user may do a task ("JC > Import > Commitments").</summary>
	public interface ITaskSecurityService
	{
		bool AccessAllowed(string task);
	}
}
