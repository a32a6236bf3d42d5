// Stand-in for the mail client behind Simple MAPI (MAPI32.DLL's MAPISendMail): there is no mail program here, so
// each message is recorded in the outbox folder, the folder that MAPI_OUTBOX names or MAPI\Outbox under the temp
// folder: a folder for each message holding message.txt (To, Subject, then the text) and a copy of each attachment.
using System;
using System.Collections.Generic;
using System.IO;

namespace Mapi32
{
	public static class MailClient
	{
		public const int SUCCESS_SUCCESS = 0;
		public const int MAPI_USER_ABORT = 1;
		public const int MAPI_E_ATTACHMENT_NOT_FOUND = 11;
		public const int MAPI_LOGON_UI = 0x1;
		public const int MAPI_DIALOG = 0x8;

		public static string OutboxFolder
		{
			get { return Environment.GetEnvironmentVariable("MAPI_OUTBOX") ?? Path.Combine(Path.GetTempPath(), "MAPI", "Outbox"); }
		}

		/// <summary>Records the message; MAPI_E_ATTACHMENT_NOT_FOUND when an attached file is missing.</summary>
		public static int MAPISendMail(IntPtr parentWindowHandle, MapiMessage message, int flags)
		{
			foreach (string attachment in message.Attachments)
			{
				if (!File.Exists(attachment))
					return MAPI_E_ATTACHMENT_NOT_FOUND;
			}
			string folder = Path.Combine(OutboxFolder, DateTime.Now.ToString("yyyyMMddHHmmssfff") + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(folder);
			List<string> lines = new List<string> { "To: " + string.Join("; ", message.RecipientsTo), "Subject: " + message.Subject, "" };
			lines.Add(message.NoteText ?? "");
			File.WriteAllLines(Path.Combine(folder, "message.txt"), lines);
			foreach (string attachment in message.Attachments)
				File.Copy(attachment, Path.Combine(folder, Path.GetFileName(attachment)));
			return SUCCESS_SUCCESS;
		}
	}
}
