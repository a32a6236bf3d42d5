namespace Sage.Configuration
{
	/// <summary>Where a set of keyed values is kept.</summary>
	public enum DataScope
	{
		/// <summary>Machine-wide settings of the installation.</summary>
		Global,
		/// <summary>Application data shared by all users; the set's name may be a full folder path.</summary>
		AllUsersApplicationData
	}
}
