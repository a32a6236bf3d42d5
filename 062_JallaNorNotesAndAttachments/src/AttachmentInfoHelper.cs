using System.IO;

namespace JallaNor.NotesAndAttachments
{
	/// <summary>
	/// Reads the attachment details of a file on disk.
	/// </summary>
	public static class AttachmentInfoHelper
	{
		/// <summary>
		/// Returns the file's name and last-write time, or null when no file stands at the location.
		/// </summary>
		public static AttachmentInfo GetAttachmentInfo(string location)
		{
			if (string.IsNullOrEmpty(location) || !File.Exists(location))
				return null;
			return new AttachmentInfo(Path.GetFileName(location), File.GetLastWriteTime(location));
		}
	}
}
