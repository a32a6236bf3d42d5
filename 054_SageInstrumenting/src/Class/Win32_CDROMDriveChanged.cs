namespace Sage.Instrumenting.Class
{
	/// <summary>
	/// Raised when a watched CD-ROM drive changes.
	/// </summary>
	public delegate void Win32_CDROMDriveChanged(object sender, CDROMDriveChangedEventArgs e);
}
