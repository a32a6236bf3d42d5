/*
 * Exposes an SMTP mail send to COM clients and to .NET callers. The COM interface method forwards
 * to a static SendEmail, which checks the inputs and builds a MailMessage with a UTF-8 plain-text
 * body, To and CC recipients and file attachments. It then picks explicit or default credentials
 * and sends the message synchronously through SmtpClient. Failures are not thrown to the caller:
 * each is written to Trace and reported through Logger, and the message and client are disposed in
 * every case.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Sage.Messaging;

namespace Sage.Business.MINOVIO.SMTPSend
{
    /// <summary>
    /// The interface derives only from IUnknown, so COM clients bind to it through its vtable.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), AutomationProxy(true)]
    public interface ISender
    {
		void SendEmail(string serverName, string fromAddress, string accountName, int port, string pD, string[] sendToAddresses, string[] cCAddresses, string[] attachments, string subject, string body, bool bUseTLS);
    }

    /// <summary>
    /// The fixed GUID and ProgId let COM clients create this class by name.
    /// </summary>
    [GuidAttribute("3E3592DB-E970-4bb6-8244-27960F4700F2"), ProgId("Sage.Business.MINOVIO.SMTPSend.Sender"), ComVisible(true)]
    public class Sender : ISender
    {
        public Sender()
        {
        }

        #region ISender Members

        /// <summary>
        /// The explicit implementation only forwards, so COM calls and direct static calls run the
        /// same code.
        /// </summary>
        void ISender.SendEmail(string serverName, string fromAddress, string accountName, int port, string pD, string[] sendToAddresses, string[] cCAddresses, string[] attachments, string subject, string body, bool bUseTLS)  
        {
            Sender.SendEmail(serverName, fromAddress, accountName, port, pD, sendToAddresses, cCAddresses, attachments, subject, body, bUseTLS);
        }

        #endregion

		public static void SendEmail(string serverName, string fromAddress, string accountName, int port, string pD, string[] sendToAddresses, string[] cCAddresses, string[] attachments, string subject, string body, bool bUseTLS)
        {
            // Both a server name and a sender are required; if either is empty, the else branch
            // traces a message and nothing is sent.
            if (!string.IsNullOrEmpty(serverName) && !string.IsNullOrEmpty(fromAddress))
            { 
				// If both recipient lists are null, nothing is sent and nothing is logged, apart
				// from the final trace line.
				if(sendToAddresses != null || cCAddresses != null)
				{ 
					SmtpClient smtClient = null;
					MailMessage theMessageL = null;
					try 
					{ 
						smtClient = new SmtpClient(serverName, port); 
						MailAddress fromTheAddressL = new MailAddress(fromAddress); 
						// A non-empty pD means authenticating as accountName; otherwise the
						// credentials of the running process account are used.
						if(!string.IsNullOrEmpty(pD)) 
						{ 
							smtClient.UseDefaultCredentials = false; 
                            smtClient.Credentials = new NetworkCredential(accountName, pD);
						} 
						else 
						{ 
							smtClient.UseDefaultCredentials = true; 
						} 
						smtClient.DeliveryMethod = SmtpDeliveryMethod.Network; 
						theMessageL = new MailMessage(); 
						if(sendToAddresses != null) 
						{ 
							for (int i = 0; i < sendToAddresses.Length; i++) 
							{ 
								// MailAddressCollection.Add parses the string, so a null entry
								// throws ArgumentNullException, and a malformed address throws
								// before anything is sent.
								theMessageL.To.Add(sendToAddresses[i]); 
							} 
						} 
						if(cCAddresses != null) 
						{ 
							for (int i = 0; i < cCAddresses.Length; ++i) 
							{ 
								theMessageL.CC.Add(cCAddresses[i]);
							} 
						} 
						theMessageL.From = fromTheAddressL; 
						theMessageL.Body = body; 
						theMessageL.BodyEncoding = System.Text.Encoding.UTF8; 
						theMessageL.IsBodyHtml = false; 
						theMessageL.Subject = subject; 
						theMessageL.SubjectEncoding = System.Text.Encoding.UTF8; 
						if(attachments != null) 
						{ 
							for (int i = 0; i < attachments.Length; i++) 
							{ 
								// Each path is opened as a file when it is attached, so a missing
								// file ends the send in the general Exception handler.
								Attachment fileToBeAttached = new Attachment(attachments[i]); 
								theMessageL.Attachments.Add(fileToBeAttached); 
							} 
						} 
						// When bUseTLS is true, SmtpClient secures the connection with SSL/TLS
						// before it sends.
						smtClient.EnableSsl = bUseTLS; 
						smtClient.Send(theMessageL); 
					}
					catch (ArgumentNullException e) 
					{ 
						System.Diagnostics.Trace.WriteLine(String.Format("From, To, or message is a null reference. Exception: {0}", e)); 
						Sage.Business.MINOVIO.SMTPSend.Logger.Warn("From, To, or message is a null reference.", e); 
					} 
					catch (ArgumentOutOfRangeException e) 
					{ 
						System.Diagnostics.Trace.WriteLine(String.Format("There are no recipients in To, CC, and Bcc. Exception: {0}", e)); 
						Sage.Business.MINOVIO.SMTPSend.Logger.Warn("There are no recipients in To, CC, and Bcc.", e); 
					} 
					catch (InvalidOperationException e) 
					{ 
						System.Diagnostics.Trace.WriteLine(String.Format("This SmtpClient has a SendAsync call in progress. -or- Host is  null reference. -or- Host is equal to the empty string.-or- Port is zero. Exception: {0}", e)); 
						Sage.Business.MINOVIO.SMTPSend.Logger.Warn("This SmtpClient has a SendAsync call in progress. -or- Host is  null reference. -or- Host is equal to the empty string.-or- Port is zero", e); 
					} 
					catch (SmtpFailedRecipientsException e) 
					{ 
						System.Diagnostics.Trace.WriteLine(String.Format("The message could not be delivered to one or more of the recipients in To, CC, or Bcc. Exception: {0}", e)); 
						Sage.Business.MINOVIO.SMTPSend.Logger.Warn("The message could not be delivered to one or more of the recipients in To, CC, or Bcc.", e); 
					} 
					catch (SmtpFailedRecipientException e) 
					{ 
						System.Diagnostics.Trace.WriteLine(String.Format("The message could not be delivered to one or more of the recipients in To, CC, or Bcc. Exception: {0}", e)); 
						Sage.Business.MINOVIO.SMTPSend.Logger.Warn("The message could not be delivered to one or more of the recipients in To, CC, or Bcc.", e); 
					} 
					catch(SmtpException e) 
					{ 
						// A SocketException two levels down signals that the TCP connection itself
						// failed, which gets the port-block warning instead of the generic
						// connection message.
						if(((e.InnerException != null) && (e.InnerException.InnerException != null))&& (e.InnerException.InnerException.GetType() == typeof(System.Net.Sockets.SocketException))) 
						{ 
							System.Diagnostics.Trace.WriteLine(String.Format("{0} Exception: {1}", Resources.PortBlockWarning, e)); 
							Sage.Business.MINOVIO.SMTPSend.Logger.Warn(Resources.PortBlockWarning, e); 
						} 
						else 
						{ 
							System.Diagnostics.Trace.WriteLine(String.Format("The connection to the SMTP server failed. -or- Authentication failed. -or- The operation timed out. Exception: {0}", e)); 
							Sage.Business.MINOVIO.SMTPSend.Logger.Warn(String.Format("The connection to the SMTP server failed. -or- Authentication failed. -or- The operation timed out. Exception: {0}", e)); 
						} 
					} 
					catch (Exception e) 
					{ 
						System.Diagnostics.Trace.WriteLine(String.Format("Unknown exception in Sage.Business.MINOVIO.SMTPSend.Sender.SendEmail. Exception: {0}", e)); 
						Sage.Business.MINOVIO.SMTPSend.Logger.Error(e.Message); 
						Sage.Diagnostics.EventLogger.LogException(e); 
					} 
					finally
					{
						// Disposing the message also releases its attachment files.
						if (theMessageL != null)
						{
							theMessageL.Dispose();
						}
						// The as-cast skips disposal when construction failed and smtClient is
						// still null.
						IDisposable disposableClientL = smtClient as IDisposable;
						if (disposableClientL != null)
						{
							disposableClientL.Dispose();
						}
					}
				}
			} 
			else 
			{ 
				System.Diagnostics.Trace.WriteLine(string.Format("Sender.Send - No SMTP Host provided so email not sent")); 
			} 
			// Traced on every path, including when nothing was sent.
			System.Diagnostics.Trace.WriteLine(string.Format("Sender.Send - end"));
        }
    }
}
