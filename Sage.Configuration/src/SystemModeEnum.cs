namespace Sage.Configuration
{
	/// <summary>How the accounting system is installed.</summary>
	public enum SystemModeEnum
	{
		Standalone,
		Enterprise
	}
}
