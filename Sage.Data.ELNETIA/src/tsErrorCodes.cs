namespace Sage.Data.ELNETIA
{
	/// <summary>The error codes that a TSMarshalDataException carries from the data layer.</summary>
	public enum tsErrorCodes
	{
		tsENoError = 0,
		tsERecordNotAvail,
		EO_LOCKED,
		EO_CORRUPT,
		EO_INCOMPATIBLE_VERSION,
		EO_SECURITY,
	}
}
