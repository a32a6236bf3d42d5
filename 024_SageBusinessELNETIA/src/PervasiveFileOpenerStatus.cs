namespace Sage.Business.ELNETIA
{
	/// <summary>
	/// What became of the last file a PervasiveFileOpener opened. Callers name the opened state in
	/// many ways; all those names are the one value Opened.
	/// </summary>
	public enum PervasiveFileOpenerStatus
	{
		Opened = 0,
		Ok = Opened,
		OK = Opened,
		SUCCESS = Opened,
		Success = Opened,
		OpenFileSuccess = Opened,
		ReadSuccessful = Opened,
		PervasiveFileOpenerOK = Opened,
		pfoOpened = Opened,

		/// <summary>The file was opened before by the same opener; its file number stays.</summary>
		AlreadyOpen,

		/// <summary>The file does not exist and the caller needs it.</summary>
		NotFoundNeeded,
		FileNotFound = NotFoundNeeded,

		/// <summary>The file does not exist; the caller can do without it.</summary>
		NotFoundNotNeeded,

		Locked,
		Corrupt,
		NeedsUpgrade,
		NeedsAccess,

		/// <summary>The file is not of the type its caller expects.</summary>
		WrongFileType
	}
}
