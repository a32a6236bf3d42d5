using Sage.Business.Security;
using VelreLor.AccountingCore.Interfaces.ServiceInterfaces;

namespace Mobile.RolesProviderService
{
	/// <summary>The roles of the current user, from the company's security data.</summary>
	public class RolesProviderService : IRolesProviderService
	{
		private readonly ICurrentUserProvider _user;

		public RolesProviderService(ICurrentUserProvider user)
		{
			_user = user;
		}

		public string UserName
		{
			get { return _user.CurrentUser; }
		}

		public bool IsInRole(string roleName)
		{
			return SecurityServices.UserIsRoleMember(_user.CurrentUser, roleName);
		}
	}
}
