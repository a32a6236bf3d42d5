using System;
using System.Collections.Generic;

namespace Sage.Messaging.Service.Tests
{
  /// <summary>A catalog target of the boards: answers with the message's "Text".</summary>
  public class EchoTarget : IMessageTargetWithReturn
  {
    public string ReceiveMessage(string xmlTypeDescriptor, object argument)
    {
      SuccessResponse response = new SuccessResponse("Echo");
      response.ReturnParams.Add(new ReturnParam("Text", new MessageTypeDescriptorReader(xmlTypeDescriptor)["Text"], "xsd:string"));
      return response.Xml;
    }
  }

  /// <summary>A catalog target of the workstation board that keeps the texts it receives.</summary>
  public class ReplyTarget : IMessageTarget
  {
    public static readonly List<string> Received = new List<string>();

    public void ReceiveMessage(string xmlTypeDescriptor, object argument)
    {
      lock (Received)
      {
        Received.Add(new MessageTypeDescriptorReader(xmlTypeDescriptor)["Text"]);
      }
    }
  }

  /// <summary>A catalog target of the server board: answers, and sends a "Reply" back to the originator's board.</summary>
  public class ServerTarget : IMessageTargetWithReturn
  {
    public string ReceiveMessage(string xmlTypeDescriptor, object argument)
    {
      IServiceHostContextMessageArgument context = (IServiceHostContextMessageArgument)argument;
      MessageTypeDescriptor reply = new MessageTypeDescriptor("Reply");
      reply["Text"] = "from server to " + context.InnerMessageArgument;
      context.OriginatorMessageBoardChannel.SendMessage(reply.Xml, null);
      return new SuccessResponse("Server").Xml;
    }
  }

  /// <summary>A running target in another process, reached at its URL.</summary>
  public class RunningTarget : MarshalByRefObject, IMessageTargetWithReturn
  {
    public override object InitializeLifetimeService()
    {
      return null;
    }

    public string ReceiveMessage(string xmlTypeDescriptor, object argument)
    {
      return new SuccessResponse("Running").Xml;
    }
  }

  /// <summary>The sink of a posted message.</summary>
  public class ResponseSink : MarshalByRefObject, IPostMessageReturn
  {
    public readonly System.Threading.ManualResetEvent Delivered = new System.Threading.ManualResetEvent(false);
    public string Response;

    public string MessageResponse
    {
      set
      {
        Response = value;
        Delivered.Set();
      }
    }
  }
}
