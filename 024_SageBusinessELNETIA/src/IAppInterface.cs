namespace Sage.Business.ELNETIA
{
	/// <summary>
	/// An interface from one application into another (a row of CTL_TS_INTERFACES).
	/// </summary>
	public interface IAppInterface
	{
		string SourceApplication { get; }

		string DestinationApplication { get; }

		bool CreateEntries { get; }

		PostingSettingEnum PostingSetting { get; }

		bool ControlTotals { get; }
	}
}
