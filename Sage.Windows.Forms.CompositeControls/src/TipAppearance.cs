/*
 * Maps each tip type to the heading text and icon used by the tip and on-screen text controls.
 */
using System.Drawing;

namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>
	/// The heading and icon that each kind of tip shows.
	/// </summary>
	internal static class TipAppearance
	{
		public static string Heading(DataEntryTipType type)
		{
			switch (type)
			{
				case DataEntryTipType.DidYouKnow: return "Did you know?";
				case DataEntryTipType.ShowMeHow: return "Show me how";
				case DataEntryTipType.ImportantInformation: return "Important information";
				case DataEntryTipType.Warning: return "Warning";
				case DataEntryTipType.CutAndPaste: return "Cut, copy and paste";
				case DataEntryTipType.Normal: return "Tip";
				// None, and any value outside the enum, gets an empty heading.
				default: return "";
			}
		}

		public static Image Icon(DataEntryTipType type)
		{
			switch (type)
			{
				case DataEntryTipType.Warning: return SystemIcons.Warning.ToBitmap();
				case DataEntryTipType.ImportantInformation: return SystemIcons.Exclamation.ToBitmap();
				case DataEntryTipType.None: return null;
				// Every type except Warning, ImportantInformation and None shows the information
				// icon; each call makes a new bitmap.
				default: return SystemIcons.Information.ToBitmap();
			}
		}
	}
}
