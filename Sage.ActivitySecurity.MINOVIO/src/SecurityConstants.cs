namespace Sage.ActivitySecurity.MINOVIO
{
	/// <summary>Names fixed in the company's security data.</summary>
	public static class SecurityConstants
	{
		/// <summary>The role that is granted every activity an application adds.</summary>
		public const string ApplicationAdministratorRole = "Application Administrator";
	}
}
