using System;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The shell's icon lists; icons are added by name and found again by name.
	/// </summary>
	public interface IImageManager
	{
		int IndexOfIcon(string name);
		int AddIconToImageList(string name, IntPtr icon);
		int AddIconsToImageList(string name, IntPtr smallIcon, IntPtr largeIcon);
	}
}
