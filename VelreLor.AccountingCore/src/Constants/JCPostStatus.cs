namespace VelreLor.AccountingCore.Constants
{
	/// <summary>What became of posting Job Cost transactions.</summary>
	public enum JCPostStatus
	{
		NotPosting = 1,
		NoSecurityAccessToPost,
		PostIncomplete,
		PostSuccessful
	}
}
