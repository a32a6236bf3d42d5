namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Message names and working-set keys that the grid agents and their hosts share.
	/// </summary>
	public sealed class Constants
	{
		private Constants()
		{
		}

		/// <summary>The message that hands the grid agents a default GridState.</summary>
		public const string SetDefaultConfiguration = "SetDefaultConfiguration";

		/// <summary>The working-set key, formatted with the grid's name, of that grid's facilities agent.</summary>
		public const string GridConfiguration = "GridConfiguration.{0}";
	}
}
