namespace VelreLor.AccountingCore.Interfaces.ServiceInterfaces
{
	/// <summary>The user the services work for.</summary>
	public interface ICurrentUserProvider
	{
		string CurrentUser { get; set; }
	}
}
