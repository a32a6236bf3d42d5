using System;

namespace Sage.Messaging.Service
{
  /// <summary>
  ///   Wraps a response sink and releases itself from its message board proxy once the response has been delivered.
  /// </summary>
  internal sealed class PostMessageReturnProxy : MarshalByRefObject, IPostMessageReturn
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="PostMessageReturnProxy"/> class.
    /// </summary>
    /// <param name="realPostMessageReturn">The wrapped response sink.</param>
    /// <param name="messageBoardProxyBase">The message board proxy which keeps this instance alive.</param>
    public PostMessageReturnProxy(IPostMessageReturn realPostMessageReturn, MessageBoardProxyBase messageBoardProxyBase)
    {
      // The message board proxy's list holds this wrapper until a response is set, and the wrapper
      // holds both references until then.
      _realPostMessageReturn = realPostMessageReturn;
      _messageBoardProxyBase = messageBoardProxyBase;
    }

    /// <summary>
    /// Obtains a lifetime service object to control the lifetime policy for this instance.
    /// </summary>
    /// <returns>
    /// Returns null, so that this instance is never released by the lifetime service.
    /// </returns>
    public override object InitializeLifetimeService()
    {
      return null;
    }

    /// <summary>
    ///   Sets the response, passes it on to the wrapped response sink and releases this instance.
    /// </summary>
    public string MessageResponse
    {
      set
      {
        // The response reaches the wrapped sink before the wrapper is released. If the wrapped
        // sink throws, the wrapper stays registered.
        _realPostMessageReturn.MessageResponse = value;
        _messageBoardProxyBase.UnregisterPostMessageReturnProxy(this);
      }
    }

    private IPostMessageReturn _realPostMessageReturn;
    private MessageBoardProxyBase _messageBoardProxyBase;
  }
}
