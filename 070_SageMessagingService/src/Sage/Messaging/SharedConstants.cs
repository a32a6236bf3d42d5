using System;

namespace Sage.Messaging
{
  /// <summary>
  ///   Provides some shared constant values.
  /// </summary>
  internal static class SharedConstants
  {
    /// <summary>
    ///   This is the well-known message id for a special kind of target message that Service Host uses to maintain an image
    ///   of Service Host's target cache on one system within the image of Service Host's target cache on another system.
    ///   The terms target, target cache, this target, target message and so on are defined by System.Messaging.
    /// </summary>
    public const string TargetCacheMessageId = "__ServiceHost.MessageId.TARGET_CACHE";

    /// <summary>
    ///   This is the well-known message id for a special kind of target message that Service Host uses to determine whether
    ///   other Service Host instances are running in other Terminal Services sessions.
    ///   The term target message is defined by System.Messaging.
    /// </summary>
    public const string TerminalServicesSessionMessageId = "__ServiceHost.MessageId.TERMINAL_SERVICES_SESSION";

    /// <summary>
    ///   This is the well-known message id for a special kind of target message that Service Host uses to send
    ///   information about a "network broadcast" request to each of the message boards that is buffered by the
    ///   network broadcast message board proxy.  Note that this message id MUST NEVER be possessed by a payload message
    ///   that will be sent by one target to another target via Service Host.
    ///   The term target message is defined by System.Messaging.
    /// </summary>
    public const string NetworkBroadcastRequestMessageId = "__ServiceHost.MessageId.NETWORK_BROADCAST_REQUEST";

    /// <summary>
    ///   This is the message id for a special kind of message that Service Host uses to create a message boards associated
    ///   with a given return address.
    /// </summary>
    public const string ReturnAddressMessageId = "__ServiceHost.MessageId.RETURN_ADDRESS";

    /// <summary>
    ///   This is the name of the parameter in a target message which for a cache operation specifies whether the target
    ///   cache operation is an add or a remove.
    ///   The term target is defined by System.Messaging.
    /// </summary>
    public const string TargetCacheOperationTypeParamName = "__ServiceHost.ParamName.OperationType";

    /// <summary>
    ///   This is the name of the parameter in a target message which specifies the message id of a running target that is
    ///   starting or stopping and whose details differ in some way from the details of running targets which are already
    ///   in the target cache.  The term running target is defined by System.Messaging.
    /// </summary>
    public const string TargetMsgIdParamName = "__ServiceHost.ParamName.TargetMsgId";

    /// <summary>
    ///   This is the name of the parameter in a target message which specifies either the process id or the executable
    ///   path of a running target that is starting or stopping and whose details differ in some way from the details of
    ///   running targets which are already in the target cache.  If the id does not have a numeric value, then it's the
    ///   executable path of the running target.  The term running target is defined by System.Messaging.
    /// </summary>
    public const string TargetIdParamName = "__ServiceHost.ParamName.TargetId";

    /// <summary>
    ///   This is the name of a parameter in a target message which specifies the url of a running target that is starting
    ///   or stopping and whose details differ in some way from the details of running targets which are already in the
    ///   target cache.  The term running target is defined by System.Messaging.
    /// </summary>
    public const string UrlParamName = "__ServiceHost.ParamName.Url";

    /// <summary>
    ///   This is the name of a parameter in a target message which specifies the qualified type name of a remoted
    ///   .NET object that Service Host uses to "ping" a target.  The term target is defined by System.Messaging.
    /// </summary>
    public const string QualifiedTypeNameParamName = "__ServiceHost.ParamName.QualifiedTypeName";

    /// <summary>
    ///   Gets or sets the name of the parameter which indicates the Terminal Services user name of the the originator of the
    ///   request, if any.
    /// </summary>
    /// <value>
    ///   A string which contains the Terminal Services user name of the the originator of the request, if there is one.
    /// </value>
    public const string OriginatorTerminalServicesSessionUserNameParamName = "__ServiceHost.ParamName.OriginatorTerminalServicesSessionUserName";

    /// <summary>
    ///   Gets or sets the name of the parameter which indicates the Terminal Services session id of the the originator of
    ///   the request, if any.
    /// </summary>
    /// <value>
    ///   A string which contains the Terminal Services session id of the the originator of the request, if there is one.
    /// </value>
    public const string OriginatorTerminalServicesSessionIdParamName = "__ServiceHost.ParamName.OriginatorTerminalServicesSessionId";

    /// <summary>
    ///   Gets or sets the name of the parameter which indicates the machine name of the the originator of
    ///   the request, if any.
    /// </summary>
    /// <value>
    ///   A string which contains the machine name of the the originator of the request, if there is one.
    /// </value>
    public const string OriginatorMachineNameParamName = "__ServiceHost.ParamName.OriginatorMachineName";

    /// <summary>
    ///   This is the value of a parameter in a target cache target message which specifies that the target cache operation
    ///   is a remove.  The term target cache target message is defined by System.Messaging.
    /// </summary>
    public const string RemoveTargetCacheOperationTypeParamValue = "__ServiceHost.ParamValue.OperationType.RemoveRunningTarget";

    /// <summary>
    ///   This is the value of a parameter in a target cache target message which specifies that the target cache operation
    ///   is an add.  The term target cache target message is defined by System.Messaging.
    /// </summary>
    public const string AddTargetCacheOperationTypeParamValue = "__ServiceHost.ParamValue.OperationType.AddRunningTarget";

    /// <summary>
    ///   Returns a URI for the local Service Host instance's WorkstationMode instance of the LocalMessageBoard service.
    /// </summary>
    public static Uri WorkstationModeLocalMessageBoardUri
    {
      get
      {
        // A new Uri is formatted on each access. This overload takes no server name, unlike
        // Config.WorkstationModeLocalMessageBoardUri, but names the same "LocalMessageBoard.rem"
        // service. The message ids and parameter names in this class are matched with ==, an exact
        // case-sensitive comparison, so any change has to be made on both sending and receiving
        // sides.
        return Sage.ServiceHost.Config.FormatWorkstationModeServiceUri(@"LocalMessageBoard.rem");
      }
    }
  }
}
