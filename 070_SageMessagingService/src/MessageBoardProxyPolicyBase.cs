using Sage.ServiceHost;

namespace Sage.Messaging.Service
{
  /// <summary>
  ///   Provides the default behaviour of a message board proxy policy.
  /// </summary>
  internal abstract class MessageBoardProxyPolicyBase : IMessageBoardProxyPolicy
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="MessageBoardProxyPolicyBase"/> class.
    /// </summary>
    protected MessageBoardProxyPolicyBase()
    {
    }

    #endregion

    #region Methods

    /// <summary>
    ///   Creates the message channel to which the proxy forwards its messages.
    /// </summary>
    /// <returns>The message channel.</returns>
    public abstract IMessageChannel CreateMessageChannel();

    /// <summary>
    ///   Sets the Service Host controller.
    /// </summary>
    public virtual IServiceHostController Controller
    {
      set
      {
        // The proxy's IServicePlugin.Initialize sets this. Derived policies read _controller in
        // CreateMessageChannel, so it is null before that.
        _controller = value;
      }
    }

    /// <summary>
    ///   Called before a message is sent.
    /// </summary>
    /// <returns>Returns true if the message should be sent.</returns>
    public virtual bool BeforeSendMessage(long messageCookie, ref string messageTypeDescriptorAsXml, object argument)
    {
      // The default lets every message through unchanged. Overrides may rewrite the descriptor
      // through the ref parameter, and the proxy sends the rewritten text.
      return true;
    }

    /// <summary>
    ///   Called after a message has been sent.
    /// </summary>
    /// <returns>Returns the response to hand back to the caller.</returns>
    public virtual string AfterSendMessage(long messageCookie, string response)
    {
      // The default returns the channel's response, or the error response XML, unchanged.
      return response;
    }

    /// <summary>
    ///   Called before a message is posted.
    /// </summary>
    /// <returns>Returns true if the message should be posted.</returns>
    public virtual bool BeforePostMessage(long messageCookie, ref string messageTypeDescriptorAsXml, object argument,
      IPostMessageReturn messageResponseSink)
    {
      // The default posts every message unchanged with the sink the proxy chose.
      return true;
    }

    /// <summary>
    ///   Called after a message has been posted.
    /// </summary>
    public virtual void AfterPostMessage(long messageCookie)
    {
    }
    #endregion

    #region Fields

    /// <summary>
    ///   The Service Host controller.
    /// </summary>
    protected IServiceHostController _controller;

    #endregion
  }
}
