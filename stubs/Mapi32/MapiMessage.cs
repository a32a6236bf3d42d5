// Stand-in for the mail client behind Simple MAPI: the message handed to MAPISendMail (see MailClient.cs).
using System.Collections.Generic;

namespace Mapi32
{
	public class MapiMessage
	{
		public string Subject { get; set; }

		public string NoteText { get; set; }

		public List<string> RecipientsTo { get; } = new List<string>();

		/// <summary>The paths of the files attached.</summary>
		public List<string> Attachments { get; } = new List<string>();
	}
}
