/*
 * A workstation message board variant that only adds an info trace of each message id and the
 * inner board's Id. Sends and posts are then handed unchanged to WorkstationModeLocalMessageBoard.
 */
using System.Runtime.Remoting;
using Sage.Diagnostics;
using Sage.Messaging;



namespace Sage.Messaging.Service
{
internal class TerminalServicesSessionLocalMessageBoard : WorkstationModeLocalMessageBoard
{
	public TerminalServicesSessionLocalMessageBoard()
	{
	}


	protected override string SendMessage(string messageTypeDescriptorAsXml,
											object argument)
	{
		// The descriptor is parsed only to read its id for the trace; the original string, not a
		// re-serialized one, goes to the base class.
		MessageTypeDescriptorReader	reader = new MessageTypeDescriptorReader(
															messageTypeDescriptorAsXml);
		InfoTrace.WriteLine(this, "Received '{0}' for message board '{1}'",
								reader.MessageId,
								(InternalMessageBoard as IMessageBoardIdentifier).Id);

		return (base.SendMessage(messageTypeDescriptorAsXml, argument));
	}


	protected override void PostMessage(string messageTypeDescriptorAsXml,
										object argument,
										IPostMessageReturn messageResponseSink)
	{
		MessageTypeDescriptorReader	reader = new MessageTypeDescriptorReader(
															messageTypeDescriptorAsXml);
		InfoTrace.WriteLine(this, "Received '{0}' for message board '{1}'",
								reader.MessageId,
								(InternalMessageBoard as IMessageBoardIdentifier).Id);

		base.PostMessage(messageTypeDescriptorAsXml, argument, messageResponseSink);
	}
}
}
