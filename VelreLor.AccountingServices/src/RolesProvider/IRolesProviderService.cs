namespace Mobile.RolesProviderService
{
	/// <summary>The current user and the security roles the user holds.</summary>
	public interface IRolesProviderService
	{
		string UserName { get; }

		bool IsInRole(string roleName);
	}
}
