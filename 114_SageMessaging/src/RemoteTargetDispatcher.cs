using System;
using Sage.Diagnostics;
using Sage.Remoting;

using Sage.Configuration;
using System.Runtime.Remoting;

namespace Sage.Messaging
{
	/// <summary>
	/// A MarshalByRefObject that implements IMessageTargetWithReturn and
	/// is used from RtsClients to Add/Remove their "remote" RoutingCatalogTargets
	/// into the RTS.  
	/// 
	/// The class also delegates the message using its LocalMessageBoard which is created
	/// via the overloaded CreateCatalogFactoryMethod()
	/// 
	/// see RemoteMessageChannel
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class RemoteTargetDispatcher : RemoteMessageChannel, IMessageTargetWithReturn
	{
		/// <summary>
		/// Overrides base sub-class defined implementation to return 
		/// 
		/// MessageBoardFactory.CreateMessageBoardFromCatalogFolder ( folder + "\RemoteTargetService" );
		/// </summary>
		protected override IMessageBoard CreateCatalogFactoryMethod()
		{
			// The dispatcher's board reads its catalog from the RemoteTargetService subfolder of
			// the configured catalog folders path.
			string foldersPath = MessagingConfigLocator.RoutingCatalogFoldersPath;
			return MessageBoardFactory.CreateMessageBoardFromCatalogFolder
				( foldersPath + @"\RemoteTargetService");
		}

		#region IMessageTargetWithReturn Members

		/// <summary>
		/// Receives a msg from the RTS to either, add/remove a RTS client's "remote" message target, or handle 
		/// a msg to be sent on behalf of the RtsClient
		/// </summary>
		string IMessageTargetWithReturn.ReceiveMessage(string xmlTypeDescriptor, object argument)
		{
			// The catalog is updated before routing, so a target added by this message is already
			// known when the board handles it.
			MessageTypeDescriptorReader mtdr = new MessageTypeDescriptorReader( xmlTypeDescriptor );

			// see if the RTS client is trying to publish its target
			HandleCallbackTarget( mtdr );

			// Only the first 100 characters are traced; a 250-character descriptor logs characters
			// 0 to 99, and a shorter one is logged whole.
			VerboseTrace.WriteLine( this, "in RTS:ReceiveMessage mtd={0}[...]",
				xmlTypeDescriptor.Substring(0, Math.Min(xmlTypeDescriptor.Length, 100)) );

			// Every message, including RemoteTargetCache ones already applied to the catalog, is
			// still routed through the local board.
			string response = LocalMessageBoard.SendMessage(xmlTypeDescriptor, argument);

			VerboseTrace.WriteLine( this, "in RTS:ReceiveMessage response={0}[...]",
				response.Substring(0, Math.Min(response.Length, 100)) );
			
			return response;
		}

		/// <summary>
		/// Internal to this function, the RoutingCatalog informs the routing engine how
		/// to locate a "local" target in the RTS.  However, in this case, the "local" target
		/// is actually a remote RtsClient. So...
		/// 
		/// in this method, we join the 2 Catalogs successfully simulating an "in-memory"
		/// interaction with a remote RtsClient as a local target.
		/// </summary>
		private void HandleCallbackTarget( MessageTypeDescriptorReader reader )
		{
			// Only RemoteTargetCache messages change the catalog; all others pass through
			// unchanged.
			if ( reader.MessageId == "RemoteTargetCache" )
			{
				string method = reader["Method"];
				string targetMsgId = reader["TargetMsgId"];
				string targetId = reader["TargetId"];
				string targetUrl = reader["Url"];

				string ident = LocalMessageBoard.Id;
				VerboseTrace.WriteLine( this, "Handle Target MB Identity ={0}", ident);
				IRoutingCatalog catalog = LocalMessageBoard.RoutingCatalog;

				if ( method == "AddRunningTarget" )
				{
					// The message entry is created on demand so the first target for a message id
					// has a place in the catalog.
					IRoutingCatalogMessage msg = catalog.RoutingCatalogMessages.Find(targetMsgId);
					if ( msg == null )
					{
						msg = new RoutingCatalogMessage();
						msg.MessageId = targetMsgId;
						catalog.RoutingCatalogMessages.Add( msg );
					}

					IRoutingCatalogTarget target =
						msg.RoutingCatalogTargets.Find( targetId );
					// An existing target with the same id is left unchanged, so repeating an add
					// keeps the first URL.
					if ( target == null )
					{
						target = new RoutingCatalogTarget();
						target.Assembly = "JallaNor.Messaging.Interfaces,Version=12.1.0.0,Culture=neutral,PublicKeyToken=3e78b2cabf12f868";
						target.CacheTarget = "false";
						target.ExecutionEnvironment = "managed";
						target.HasReturnParams = "true";
						target.Location = "remote";
						// Described as a remote IMessageTargetWithReturn at the client's URL, so
						// the routing engine calls back into the client process as if it were a
						// local target.
						target.QualifiedTypeName = "Sage.Messaging.IMessageTargetWithReturn";

						target.TargetId = targetId;
						target.URI = targetUrl;

						msg.RoutingCatalogTargets.Add(target);

						VerboseTrace.WriteLine( this, Strings.AddingTargetFormat, target.Xml );
					}
				}
				else if ( method == "RemoveRunningTarget")
				{
					IRoutingCatalogMessage msg = catalog.RoutingCatalogMessages.Find(targetMsgId);
					if ( msg != null )
					{
						msg.RoutingCatalogTargets.Remove(targetId);

						// The message entry goes with its last target. Methods other than add and
						// remove change nothing.
						if ( msg.RoutingCatalogTargets.Count == 0 ) 
							catalog.RoutingCatalogMessages.Remove(targetMsgId);
					}

				}

			}
		}

		#endregion
	}
}
