using System;

namespace Sage.Messaging
{
	/// <summary>
	/// A message board routes each message to the targets that its routing catalog and its target
	/// cache register for the message id, and merges their responses.
	/// </summary>
	public interface IMessageBoard : IMessageChannel, IMessageBoardIdentifier, IDisposable
	{
		string SendMessage(IMessageTypeDescriptor typeDescriptor, object argument);

		void PostMessage(IMessageTypeDescriptor typeDescriptor, object argument, IPostMessageReturn retObj);

		/// <summary>The remote server of the board, or null for a board of this machine.</summary>
		IRemoteServerInfo RemoteServerInfo { get; }

		IRoutingCatalog RoutingCatalog { get; set; }

		/// <summary>Loads further routing catalog files into <see cref="RoutingCatalog"/>.</summary>
		IRoutingCatalogPersist RoutingCatalogPersist { get; }

		/// <summary>The running targets registered with the board.</summary>
		ITargetCache TargetCache { get; }
	}
}
