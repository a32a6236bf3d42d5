namespace Sage.Messaging
{
  /// <summary>
  ///   The argument that a server-mode message board hands its targets in place of the sender's argument: it carries
  ///   that argument and a channel back to the message board of the workstation (and Terminal Services session) that
  ///   sent the message.
  /// </summary>
  public interface IServiceHostContextMessageArgument
  {
    IMessageChannel OriginatorMessageBoardChannel { get; }

    object InnerMessageArgument { get; }
  }
}
