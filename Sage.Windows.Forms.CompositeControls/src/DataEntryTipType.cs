namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>
	/// The kind of tip a tip control shows; it picks the tip's icon and heading.
	/// </summary>
	public enum DataEntryTipType
	{
		None,
		Normal,
		DidYouKnow,
		ShowMeHow,
		ImportantInformation,
		Warning,
		CutAndPaste
	}
}
