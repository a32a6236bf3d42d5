using System;

namespace JallaNor.NotesAndAttachments
{
	/// <summary>
	/// The name and last-modified time of a file chosen as an attachment.
	/// </summary>
	public class AttachmentInfo
	{
		public AttachmentInfo(string fileName, DateTime fileModifiedDateTime)
		{
			FileName = fileName;
			FileModifiedDateTime = fileModifiedDateTime;
		}

		public string FileName { get; private set; }

		public DateTime FileModifiedDateTime { get; private set; }
	}
}
