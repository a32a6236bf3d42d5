namespace Sage.MINOVIO.Core
{
	/// <summary>
	/// Extended window styles (the GWL_EXSTYLE value of a window).
	/// </summary>
	public static class ExtendedWindowStyles
	{
		/// <summary>A tool window: it has no task bar button.</summary>
		public const uint WS_EX_TOOLWINDOW = 0x00000080;
	}
}
