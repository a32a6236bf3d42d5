/*
 * Hooks a proxy policy runs around sending and posting: the Before methods may rewrite the
 * descriptor XML by ref and return a bool, and AfterSendMessage returns a response string.
 */
using Sage.ServiceHost;

namespace Sage.Messaging.Service
{
   internal interface IMessageBoardProxyPolicy
   {
      IServiceHostController Controller { set; }

      IMessageChannel CreateMessageChannel();

      bool BeforeSendMessage(long messageCookie, ref string messageTypeDescriptorAsXml, object argument);
      string AfterSendMessage(long messageCookie, string response);
      bool BeforePostMessage(long messageCookie, ref string messageTypeDescriptorAsXml, object argument, IPostMessageReturn messageResponseSink);
      void AfterPostMessage(long messageCookie);
   }
}
