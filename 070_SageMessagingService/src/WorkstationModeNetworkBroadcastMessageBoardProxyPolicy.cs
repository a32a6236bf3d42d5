using System;
using System.Collections;
using System.Globalization;
using System.Runtime.Remoting;

using Sage.Diagnostics;

namespace Sage.Messaging.Service
{
  /// <summary>
  ///   The policy of the workstation mode network broadcast message board proxy.  Besides forwarding the message to the
  ///   server, it broadcasts the message to the local Terminal Services message boards and merges the responses.
  /// </summary>
  internal class WorkstationModeNetworkBroadcastMessageBoardProxyPolicy : MessageBoardProxyPolicyBase
  {
    #region Methods

    /// <summary>
    ///   Broadcasts the message locally and remembers the responses for <see cref="AfterSendMessage"/>.
    /// </summary>
    public override bool BeforeSendMessage(long messageCookie, ref string messageTypeDescriptorAsXml, object argument)
    {
      // Activator.GetObject only builds a client proxy for the local workstation board; nothing is
      // contacted until the broadcast call below.
      IBrodcastToLocalTerminalServicesMessageBoards localBoards = Activator.GetObject(
        typeof(IBrodcastToLocalTerminalServicesMessageBoards),
        SharedConstants.WorkstationModeLocalMessageBoardUri.ToString()) as IBrodcastToLocalTerminalServicesMessageBoards;

      string userName = string.Empty;
      string sessionId = string.Empty;
      // userName and sessionId stay empty unless the request carries the originator's Terminal
      // Services details.
      string payload = ExtractPayloadFromFromNetworkBroadcastRequestMessage(messageTypeDescriptorAsXml, ref userName, ref sessionId);

      // Local Terminal Services boards get the payload before the server does. Their response
      // starts the collection.
      string response = localBoards.SendLocalBroadcastMessage(userName, sessionId, payload, argument);
      MessageResponseCollection responses = new MessageResponseCollection(response);

      // A request from a Terminal Services session also goes straight to the local board. A
      // response collection is merged item by item; a single response is added under the name
      // "LocalMessageBoard".
      if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(sessionId))
      {
        IMessageChannel localChannel = localBoards as IMessageChannel;
        response = localChannel.SendMessage(payload, argument);
        if (MessageResponse.IsMessageResponseCollection(response))
        {
          ((IMessageResponses2)responses).Merge(new MessageResponseCollection(response));
        }
        else
        {
          responses.Add(MessageResponse.Create("LocalMessageBoard", response));
        }
      }

      // Concurrent sends share this table, so access goes through its SyncRoot. The key is the
      // cookie as an invariant-culture string, for example cookie 42 becomes "42".
      lock (_sendMessageResponses.SyncRoot)
      {
        _sendMessageResponses[messageCookie.ToString(CultureInfo.InvariantCulture)] = responses.Xml;
      }

      // Always true and the descriptor is left as received, so the server gets the original
      // request.
      return true;
    }

    /// <summary>
    ///   Merges the responses remembered by <see cref="BeforeSendMessage"/> into the response from the server.
    /// </summary>
    public override string AfterSendMessage(long messageCookie, string response)
    {
      // The server's response, or the proxy's error response, is the base that the local responses
      // are merged into.
      MessageResponseCollection responses = new MessageResponseCollection(response);
      lock (_sendMessageResponses.SyncRoot)
      {
        string key = messageCookie.ToString(CultureInfo.InvariantCulture);
        // Without a stored entry for this cookie, only the server's response is returned.
        if (_sendMessageResponses.ContainsKey(key))
        {
          string localResponse = (string)_sendMessageResponses[key];
          if (MessageResponse.IsMessageResponseCollection(localResponse))
          {
            ((IMessageResponses2)responses).Merge(new MessageResponseCollection(localResponse));
          }
          else
          {
            responses.Add(MessageResponse.Create("LocalTerminalServicesSessions", localResponse));
          }

          // Each entry is removed once merged, so the table holds only sends still in progress.
          _sendMessageResponses.Remove(key);
        }
      }

      return responses.Xml;
    }

    /// <summary>
    ///   Posts the message to the local Terminal Services message boards.
    /// </summary>
    public override bool BeforePostMessage(long messageCookie, ref string messageTypeDescriptorAsXml, object argument,
      IPostMessageReturn messageResponseSink)
    {
      // The same sink is given to the local broadcast, the direct local post and the server post,
      // so it can receive more than one response.
      IBrodcastToLocalTerminalServicesMessageBoards localBoards = Activator.GetObject(
        typeof(IBrodcastToLocalTerminalServicesMessageBoards),
        SharedConstants.WorkstationModeLocalMessageBoardUri.ToString()) as IBrodcastToLocalTerminalServicesMessageBoards;

      string userName = string.Empty;
      string sessionId = string.Empty;
      string payload = ExtractPayloadFromFromNetworkBroadcastRequestMessage(messageTypeDescriptorAsXml, ref userName, ref sessionId);

      localBoards.PostLocalBroadcastMessage(userName, sessionId, payload, argument, messageResponseSink);
      if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(sessionId))
      {
        IMessageChannel localChannel = localBoards as IMessageChannel;
        localChannel.PostMessage(payload, argument, messageResponseSink);
      }

      return true;
    }

    /// <summary>
    ///   Connects to the server's network broadcast message board.
    /// </summary>
    /// <returns>The message channel.</returns>
    public override IMessageChannel CreateMessageChannel()
    {
      VerboseTrace.WriteLine(this, "Invoked");
      // The server name is read from the controller's configuration when the channel is first
      // needed. Connect builds a proxy without contacting the server.
      return RemotingServices.Connect(typeof(IMessageChannel),
        Config.ServerModeNetworkBroadcastMessageBoardUri(_controller.Configuration.ServerName).ToString()) as IMessageChannel;
    }

    /// <summary>
    ///   Extracts the payload and the originator's Terminal Services details from a network broadcast request message.
    /// </summary>
    /// <param name="messageTypeDescriptorAsXml">The network broadcast request message.</param>
    /// <param name="userName">Receives the originator's Terminal Services user name.</param>
    /// <param name="sessionId">Receives the originator's Terminal Services session id.</param>
    /// <returns>The payload message.</returns>
    private static string ExtractPayloadFromFromNetworkBroadcastRequestMessage(string messageTypeDescriptorAsXml,
      ref string userName, ref string sessionId)
    {
      // The outer message wraps an inner one. If the inner one is the network broadcast request,
      // its extended XML is the payload; otherwise one more layer is unwrapped.
      MessageTypeDescriptorReader outerReader = new MessageTypeDescriptorReader(messageTypeDescriptorAsXml);
      MessageTypeDescriptorReader innerReader = new MessageTypeDescriptorReader(outerReader.ExtendedXml);
      MessageTypeDescriptorReader requestReader = null;
      if (innerReader.MessageId == SharedConstants.NetworkBroadcastRequestMessageId)
      {
        requestReader = innerReader;
      }
      else
      {
        requestReader = new MessageTypeDescriptorReader(innerReader.ExtendedXml);
      }

      // The originator details are always read from the inner layer, even when the request sits
      // one layer deeper.
      userName = innerReader[SharedConstants.OriginatorTerminalServicesSessionUserNameParamName];
      sessionId = innerReader[SharedConstants.OriginatorTerminalServicesSessionIdParamName];
      return requestReader.ExtendedXml;
    }
    #endregion

    #region Fields

    /// <summary>
    ///   The local responses of sent messages, keyed by message cookie.
    /// </summary>
    private Hashtable _sendMessageResponses = new Hashtable();

    #endregion
  }
}
