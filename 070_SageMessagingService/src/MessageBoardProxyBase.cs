using System;
using System.Collections.Generic;
using System.Threading;

using Sage.Diagnostics;
using Sage.ServiceHost;

namespace Sage.Messaging.Service
{
  /// <summary>
  ///   A Service Host plugin which forwards messages to the message channel created by its policy.
  /// </summary>
  internal class MessageBoardProxyBase : MarshalByRefObject, IServicePlugin, IMessageChannel
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="MessageBoardProxyBase"/> class.
    /// </summary>
    /// <param name="policy">The policy of the proxy.</param>
    /// <param name="isWorkstationModeServerProxy">True if the proxy forwards messages to the server.</param>
    public MessageBoardProxyBase(IMessageBoardProxyPolicy policy, bool isWorkstationModeServerProxy)
    {
      _policy = policy;
      // When true, every send or post records its outcome in the controller's
      // ResultOfLastServerRequest. Post response sinks are also wrapped, so they stay referenced
      // until answered.
      _isWorkstationModeServerProxy = isWorkstationModeServerProxy;
    }

    #endregion

    #region Methods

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
    ///   Keeps a proxy response sink alive until its response has been delivered.
    /// </summary>
    /// <param name="postMessageReturnProxy">The proxy response sink.</param>
    public void RegisterPostMessageReturnProxy(IPostMessageReturn postMessageReturnProxy)
    {
      // Registration and release can come from different remoting threads, so the list is locked.
      // A sink is never added twice; a repeat only logs a warning.
      lock (_postMessageReturnProxies)
      {
        if (!_postMessageReturnProxies.Contains(postMessageReturnProxy))
        {
          _postMessageReturnProxies.Add(postMessageReturnProxy);
          return;
        }

        WarningTrace.WriteLine(this, "Unexpected situation:  a proxy IPostMessageReturn object is being added more than once to the MessageBoardProxy.");
      }
    }

    /// <summary>
    ///   Releases a proxy response sink.
    /// </summary>
    /// <param name="postMessageReturnProxy">The proxy response sink.</param>
    public void UnregisterPostMessageReturnProxy(IPostMessageReturn postMessageReturnProxy)
    {
      lock (_postMessageReturnProxies)
      {
        // Removing a sink that is not registered only logs a warning; nothing throws.
        if (_postMessageReturnProxies.Contains(postMessageReturnProxy))
        {
          _postMessageReturnProxies.Remove(postMessageReturnProxy);
          return;
        }

        WarningTrace.WriteLine(this, "Unexpected situation:  a proxy IPostMessageReturn object is being removed from a MessageBoardProxy which doesn't currently contain it.");
      }
    }

    void IServicePlugin.Initialize(IServiceHostController serviceHostController, OperatingMode pluginOperatingMode)
    {
      // This must run before the first send or post. Server proxies record results on the
      // controller, and policies read it when creating the channel.
      _controller = serviceHostController;
      _policy.Controller = serviceHostController;
    }

    void IServicePlugin.Start()
    {
      DoStart();
    }

    /// <summary>
    ///   Called when the plugin starts.
    /// </summary>
    protected virtual void DoStart()
    {
    }

    void IServicePlugin.Stop()
    {
      DoStop();
    }

    /// <summary>
    ///   Called when the plugin stops.
    /// </summary>
    protected virtual void DoStop()
    {
    }

    string IMessageChannel.SendMessage(string messageTypeDescriptorAsXml, object argument)
    {
      VerboseTrace.WriteLine(this, "Invoked");
      string response = string.Empty;
      // Each call takes a unique, increasing cookie, so a policy can pair its Before and After
      // hooks across concurrent messages. For example, the first message gets 1 and the next gets
      // 2.
      long messageCookie = Interlocked.Increment(ref _messageCookie);
      // If the policy declines, nothing is sent, AfterSendMessage is not called, and the caller
      // gets an empty string.
      if (_policy.BeforeSendMessage(messageCookie, ref messageTypeDescriptorAsXml, argument))
      {
        VerboseTrace.WriteLine(this, "About to SendMessage");
        try
        {
          // The channel is created here on the first message, not in the constructor.
          response = InternalMessageChannel.SendMessage(messageTypeDescriptorAsXml, argument);
          if (IsWorkstationModeServerProxy)
          {
            _controller.ResultOfLastServerRequest = ServerRequestResult.Succeeded;
          }
        }
        catch (Exception exception)
        {
          // Exceptions never reach the caller. They become error response XML, which still passes
          // through AfterSendMessage.
          response = new ErrorResponse(GetType().FullName, exception).Xml;
          if (IsWorkstationModeServerProxy)
          {
            _controller.ResultOfLastServerRequest = ServerRequestResult.Failed;
          }
        }

        response = _policy.AfterSendMessage(messageCookie, response);
      }

      return response;
    }

    void IMessageChannel.PostMessage(string messageTypeDescriptorAsXml, object argument, IPostMessageReturn postMessageReturn)
    {
      VerboseTrace.WriteLine(this, "Invoked");
      IPostMessageReturn responseSink = postMessageReturn;
      // Only server proxies wrap a non-null sink. The wrapper sits in the list so a reference is
      // held until it unregisters itself when its response is set.
      if (responseSink != null && IsWorkstationModeServerProxy)
      {
        responseSink = new PostMessageReturnProxy(postMessageReturn, this);
        RegisterPostMessageReturnProxy(responseSink);
      }

      long messageCookie = Interlocked.Increment(ref _messageCookie);
      if (_policy.BeforePostMessage(messageCookie, ref messageTypeDescriptorAsXml, argument, responseSink))
      {
        VerboseTrace.WriteLine(this, "About to PostMessage");
        try
        {
          InternalMessageChannel.PostMessage(messageTypeDescriptorAsXml, argument, responseSink);
          if (IsWorkstationModeServerProxy)
          {
            _controller.ResultOfLastServerRequest = ServerRequestResult.Succeeded;
          }
        }
        catch (Exception exception)
        {
          // With no sink, a failed post is visible only through the controller's result on a
          // server proxy. The caller never sees the exception.
          if (responseSink != null)
          {
            ErrorResponse errorResponse = new ErrorResponse(GetType().FullName, exception);
            // Setting the response on a wrapped sink forwards it to the caller's sink and releases
            // the wrapper.
            responseSink.MessageResponse = errorResponse.Xml;
            if (IsWorkstationModeServerProxy)
            {
              UnregisterPostMessageReturnProxy(responseSink);
            }
          }

          if (IsWorkstationModeServerProxy)
          {
            _controller.ResultOfLastServerRequest = ServerRequestResult.Failed;
          }
        }

        // This runs after success or failure, but not when BeforePostMessage returned false.
        _policy.AfterPostMessage(messageCookie);
      }
    }

    /// <summary>
    ///   Gets the message channel created by the policy.
    /// </summary>
    protected IMessageChannel InternalMessageChannel
    {
      get
      {
        // Created lazily so the policy already has its controller from Initialize when
        // CreateMessageChannel runs.
        if (_messageChannel == null)
        {
          _messageChannel = _policy.CreateMessageChannel();
        }

        return _messageChannel;
      }
    }

    /// <summary>
    ///   Gets whether this proxy forwards messages to the server.
    /// </summary>
    private bool IsWorkstationModeServerProxy
    {
      get
      {
        return _isWorkstationModeServerProxy;
      }
    }
    #endregion

    #region Fields

    private IServiceHostController _controller;
    private IMessageChannel _messageChannel;
    private long _messageCookie;
    private IMessageBoardProxyPolicy _policy;
    private bool _isWorkstationModeServerProxy;
    private List<IPostMessageReturn> _postMessageReturnProxies = new List<IPostMessageReturn>();

    #endregion
  }
}
