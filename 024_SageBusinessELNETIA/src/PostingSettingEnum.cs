namespace Sage.Business.ELNETIA
{
	/// <summary>
	/// Whether an interface posts its entries into the destination application by itself
	/// (UPDCTRL of the interface).
	/// </summary>
	public enum PostingSettingEnum
	{
		Manually = 0,
		Automatically = 1
	}
}
