using System.Diagnostics.CodeAnalysis;
using System.Runtime.Remoting.Channels;

using Sage.Diagnostics;

namespace Sage.Messaging.Service
{
  /// <summary>
  ///   This class provides server mode specific functionality thatLocalMessageBoardBase doesn't already provide.
  /// </summary>
  internal class ServerModeLocalMessageBoard : LocalMessageBoardBase, IMessageChannel
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ServerModeLocalMessageBoard"/> class.
    /// </summary>
    public ServerModeLocalMessageBoard()
      : base(Config.ServerModeRoutingCatalogFolder)
    {
    }

    #endregion

    #region Methods

    /// <summary>
    ///   <para>Sends a message to the message channel.</para>
    ///   <para>
    ///     This version of the method is synchronous and will not return until the target (or more accurately, the
    ///     <see cref="IMessageSink"/> that represents the target) returns.
    ///   </para>
    /// </summary>
    /// <param name="messageTypeDescriptorAsXml">
    ///   <para>The message to be send.</para>
    ///   <para>
    ///     The message is expressed as a string which is an XML document that describes the type of the message.  The
    ///     format of the XML document is defined by <see cref="MessageTypeDescriptorDocumentFormat"/>.  The message id is
    ///     an element of this document whose format is defined by <see cref="MessageTypeDescriptorIdDocumentFormat"/>.  The
    ///     message payload, if there is one, is also an element of this document whose format is defined by
    ///     <see cref="MessageTypeDescriptorExtendedDocumentFormat"/>.  The message parameters, if there are any, are
    ///     elements of this document whose format is defined by <see cref="MessageTypeDescriptorParamDocumentFormat"/>.
    ///   </para>
    /// </param>
    /// <param name="argument">The options to assist message routing.</param>
    /// <returns>The response from the target.</returns>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "argument",
      Justification = "Argument is deliberately not validated here for performance reasons.")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "messageTypeDescriptorAsXml",
      Justification = "Argument is deliberately not validated here for performance reasons.")]
    string IMessageChannel.SendMessage(string messageTypeDescriptorAsXml, object argument)  
    {
      string targetResponse = string.Empty;
      MessageTypeDescriptorReader messageTypeReader = new MessageTypeDescriptorReader(messageTypeDescriptorAsXml);

      // Tracing reads InternalMessageBoard, so the first message, even a wrapper, builds the board
      // from the catalog folder here. The board must implement IMessageBoardIdentifier.
      InfoTrace.WriteLine(this, @"Received '{0}' for message board '{1}'", messageTypeReader.MessageId, (InternalMessageBoard as IMessageBoardIdentifier).Id);
      // Return address and session messages are wrappers whose extended XML holds the real
      // message. Each is unwrapped and fed back into this method, one layer per call, until a
      // plain message reaches the board.
      if (IsReturnAddressMessage(messageTypeReader))
      {
        string machineName = messageTypeReader[SharedConstants.OriginatorMachineNameParamName];
        // The originator's machine name and the caller's argument are packed into the argument of
        // the inner message. This is the type the session branch expects when a return address
        // message wraps a session message.
        IServiceHostContextMessageArgument opaqueArgument = new ServiceHostContextMessageArgument(machineName, argument);
        targetResponse = ((IMessageChannel)this).SendMessage(messageTypeReader.ExtendedXml, opaqueArgument);
      }
      else if (IsTerminalServicesSessionMessage(messageTypeReader))
      {
        string ignoredUserName = messageTypeReader[SharedConstants.OriginatorTerminalServicesSessionUserNameParamName];
        string ignoredSessionId = messageTypeReader[SharedConstants.OriginatorTerminalServicesSessionIdParamName];

        // This branch requires the argument to be a ServiceHostContextMessageArgument, as built by
        // the return address branch. Any other argument leaves messageBoardArgument null.
        ServiceHostContextMessageArgument messageBoardArgument = argument as ServiceHostContextMessageArgument;
        // The originator details are written into the argument object itself, so they travel with
        // the inner message.
        messageBoardArgument.OriginatorTerminalServicesSessionUserName = ignoredUserName;
        messageBoardArgument.OriginatorTerminalServicesSessionId = ignoredSessionId;

        targetResponse = ((IMessageChannel)this).SendMessage(messageTypeReader.ExtendedXml, messageBoardArgument);
      }
      else
      {
        // Only unwrapped messages reach the board, with their own descriptor and the accumulated
        // argument.
        targetResponse = InternalMessageBoard.SendMessage(messageTypeDescriptorAsXml, argument);
      }

      return targetResponse;
    }

    /// <summary>
    ///   <para>Posts a message to the message channel.</para>
    ///   <para>
    ///     This version of the method is asynchronous and will return immediately after the target has received and started
    ///     to process the message. The response to the message must be surfaced through the object passed in via the
    ///     <see cref="IPostMessageReturn"/> argument.
    ///   </para>
    /// </summary>
    /// <param name="messageTypeDescriptorAsXml">
    ///   <para>The message to be sent.</para>
    ///   <para>
    ///     The message is expressed as a string which is an XML document that describes the type of the message.  The
    ///     format of the XML document is defined by <see cref="MessageTypeDescriptorDocumentFormat"/>.  The message id is
    ///     an element of this document whose format is defined by <see cref="MessageTypeDescriptorIdDocumentFormat"/>.  The
    ///     message payload, if there is one, is also an element of this document whose format is defined by
    ///     <see cref="MessageTypeDescriptorExtendedDocumentFormat"/>.  The message parameters, if there are any, are
    ///     elements of this document whose format is defined by <see cref="MessageTypeDescriptorParamDocumentFormat"/>.
    ///   </para>
    /// </param>
    /// <param name="argument">The options to assist message routing.</param>
    /// <param name="messageResponseSink">Provides the object to which the target sends its response.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "argument",
       Justification = "Argument is deliberately not validated here for performance reasons.")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "messageTypeDescriptorAsXml",
      Justification = "Argument is deliberately not validated here for performance reasons.")]
    void IMessageChannel.PostMessage(string messageTypeDescriptorAsXml, object argument,
      IPostMessageReturn messageResponseSink)
    {
      // This mirrors SendMessage. The same response sink is passed through every unwrapping step,
      // so the board's response goes straight to the caller's sink.
      MessageTypeDescriptorReader messageTypeReader = new MessageTypeDescriptorReader(messageTypeDescriptorAsXml);
      InfoTrace.WriteLine(this, @"Received '{0}' for message board '{1}'", messageTypeReader.MessageId, (InternalMessageBoard as IMessageBoardIdentifier).Id);
      if (IsReturnAddressMessage(messageTypeReader))
      {
        string machineName = messageTypeReader[SharedConstants.OriginatorMachineNameParamName];
        IServiceHostContextMessageArgument opaqueArgument = new ServiceHostContextMessageArgument(machineName, argument);
        ((IMessageChannel)this).PostMessage(messageTypeReader.ExtendedXml, opaqueArgument, messageResponseSink);
      }
      else if (IsTerminalServicesSessionMessage(messageTypeReader))
      {
        string ignoredUserName = messageTypeReader[SharedConstants.OriginatorTerminalServicesSessionUserNameParamName];
        string ignoredSessionId = messageTypeReader[SharedConstants.OriginatorTerminalServicesSessionIdParamName];

        ServiceHostContextMessageArgument messageBoardArgument = argument as ServiceHostContextMessageArgument;
        messageBoardArgument.OriginatorTerminalServicesSessionUserName = ignoredUserName;
        messageBoardArgument.OriginatorTerminalServicesSessionId = ignoredSessionId;

        ((IMessageChannel)this).PostMessage(messageTypeReader.ExtendedXml, messageBoardArgument,
          messageResponseSink);
      }
      else
      {
        InternalMessageBoard.PostMessage(messageTypeDescriptorAsXml, argument, messageResponseSink);
      }
    }

    /// <summary>
    /// This helper method determines if a message reader is a remote backchannel request.
    /// </summary>
    /// <param name="reader">The MessageTypeDescriptor reader.</param>
    /// <returns>
    ///   Returns true if the message is a remote backchannel request.
    /// </returns>
    private static bool IsReturnAddressMessage(MessageTypeDescriptorReader reader)
    {
      // Exact, case-sensitive match against the well-known id.
      return reader.MessageId == SharedConstants.ReturnAddressMessageId;
    }

    /// <summary>
    /// This helper method determines if a message reader is a Terminal Services session request.
    /// </summary>
    /// <param name="reader">The MessageTypeDescriptor reader.</param>
    /// <returns>
    ///   Returns true if the message is a Terminal Services session request.
    /// </returns>
    protected static bool IsTerminalServicesSessionMessage(MessageTypeDescriptorReader reader)
    {
      // Protected so derived message boards can reuse the same test.
      return reader.MessageId == SharedConstants.TerminalServicesSessionMessageId;
    }
    #endregion
  }
}
