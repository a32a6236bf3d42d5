namespace Sage.Business.ELNETIA
{
	/// <summary>
	/// How far a data folder is in its setup: new, set up for the first time, or in production.
	/// </summary>
	public enum SetupState
	{
		New,
		First_Time,
		Production
	}
}
