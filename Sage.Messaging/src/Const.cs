namespace Sage.Messaging
{
	/// <summary>
	/// The well-known message ids, parameter names and parameter values of the messages that the
	/// service host's message boards handle themselves.
	/// </summary>
	public static class Const
	{
		public static class MessageId
		{
			/// <summary>Adds or removes a running target in a board's routing catalog.</summary>
			public const string TARGET_CACHE = "__ServiceHost.MessageId.TARGET_CACHE";

			/// <summary>An envelope for the board of a Terminal Services session.</summary>
			public const string TERMINAL_SERVICES_SESSION = "__ServiceHost.MessageId.TERMINAL_SERVICES_SESSION";

			/// <summary>An envelope for a message to every board of the network.</summary>
			public const string NETWORK_BROADCAST = "__ServiceHost.MessageId.NETWORK_BROADCAST";
		}

		public static class ParamName
		{
			public const string OperationType = "__ServiceHost.ParamName.OperationType";
			public const string TargetMsgId = "__ServiceHost.ParamName.TargetMsgId";
			public const string TargetId = "__ServiceHost.ParamName.TargetId";
			public const string Url = "__ServiceHost.ParamName.Url";
			public const string QualifiedTypeName = "__ServiceHost.ParamName.QualifiedTypeName";
			public const string OriginatorTerminalServicesSessionUserName = "__ServiceHost.ParamName.OriginatorTerminalServicesSessionUserName";
			public const string OriginatorTerminalServicesSessionId = "__ServiceHost.ParamName.OriginatorTerminalServicesSessionId";
		}

		public static class ParamValue
		{
			public static class OperationType
			{
				public const string AddRunningTarget = "__ServiceHost.ParamValue.OperationType.AddRunningTarget";
				public const string RemoveRunningTarget = "__ServiceHost.ParamValue.OperationType.RemoveRunningTarget";
			}
		}
	}
}
