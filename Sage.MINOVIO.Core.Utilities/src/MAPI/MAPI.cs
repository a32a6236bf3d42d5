using System;
using System.Collections.Generic;
using Mapi32;

namespace Sage.MINOVIO.Core.Utilities.MAPI
{
	/// <summary>
	/// A mail message handed to the user's mail client through MAPI: recipients and attachments are added, then
	/// SendMailPopup lets the mail client show it for the user to send.
	/// </summary>
	public class MAPI
	{
		private readonly List<string> _recipientsTo = new List<string>();
		private readonly List<string> _attachments = new List<string>();

		public void AddRecipientTo(string emailAddress)
		{
			_recipientsTo.Add(emailAddress);
		}

		public void AddAttachment(string filename)
		{
			_attachments.Add(filename);
		}

		/// <summary>Hands the message to the mail client, which shows it over the window given.</summary>
		public void SendMailPopup(string subject, string body, IntPtr parentWindowHandle)
		{
			MapiMessage message = new MapiMessage { Subject = subject, NoteText = body };
			message.RecipientsTo.AddRange(_recipientsTo);
			message.Attachments.AddRange(_attachments);
			int result = MailClient.MAPISendMail(parentWindowHandle, message, MailClient.MAPI_DIALOG | MailClient.MAPI_LOGON_UI);
			if (result == MailClient.MAPI_USER_ABORT)
				throw new InvalidOperationException("User cancelled process");
			if (result != MailClient.SUCCESS_SUCCESS)
				throw new InvalidOperationException(string.Format("The mail client could not send the message (MAPI error {0}).", result));
		}
	}
}
