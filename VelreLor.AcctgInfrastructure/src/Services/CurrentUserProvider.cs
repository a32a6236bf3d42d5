using VelreLor.AccountingCore.Interfaces.ServiceInterfaces;

namespace VelreLor.AcctgInfrastructure.Services
{
	/// <summary>The user the services work for, as the caller names them.</summary>
	public class CurrentUserProvider : ICurrentUserProvider
	{
		public string CurrentUser { get; set; }
	}
}
