using System;

namespace ZipUtil
{
	/// <summary>The percentage extracted so far and the entry just extracted.</summary>
	public class UnzipProgressEventArgs : EventArgs
	{
		public UnzipProgressEventArgs(int progress, string currentFile)
		{
			Progress = progress;
			CurrentFile = currentFile;
		}

		public int Progress { get; private set; }

		public string CurrentFile { get; private set; }
	}
}
