using Sage.Data.ELNETIA;

namespace Sage.Business.Security
{
	/// <summary>Gives the security services the session whose company data holds the security data.</summary>
	public static class SecuritySetup
	{
		public static ELNETIASession RetrieveSession()
		{
			return ELNETIASessionFactory.GetELNETIASession();
		}
	}
}
