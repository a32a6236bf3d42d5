namespace Sage.AOF
{
	/// <summary>
	/// Working-set keys and message names that the framework and its hosts share.
	/// </summary>
	public sealed class Constants
	{
		private Constants()
		{
		}

		/// <summary>The key of the ISession in the working set.</summary>
		public const string Session = "Session";

		/// <summary>The message that asks settings coordinators to save.</summary>
		public const string RaiseSaveforSettingsCoordinator = "RaiseSaveforSettingsCoordinator";
	}
}
