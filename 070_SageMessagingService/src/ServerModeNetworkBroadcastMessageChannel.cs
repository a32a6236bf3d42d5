/*
 * Routes incoming message descriptors by their message id and re-enters itself to peel nested
 * envelopes. A return-address envelope wraps the argument in a ServiceHostContextMessageArgument
 * holding the originator machine name. A terminal-services-session envelope stamps the session
 * user name and id onto that argument. A broadcast request is then forwarded over remoting to each
 * connected workstation-mode host except the originator, with SendMessage collecting replies and
 * PostMessage handing the caller's sink to every host. The Controller setter must run before any
 * broadcast request, because the host list is read from it, and any other id produces an error
 * response.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Runtime.Remoting;
using Sage.Diagnostics;
using Sage.ServiceHost;
using Sage.Messaging;



namespace Sage.Messaging.Service
{
internal class ServerModeNetworkBroadcastMessageChannel : MarshalByRefObject, IMessageChannel
{
	/// <summary>
	/// Message id given to the outer descriptor that EncloseMessageInNetworkBroadcastEnvelope
	/// builds around every forwarded copy.
	/// </summary>
	public const string NetworkBroadcastMessageId = "__ServiceHost.MessageId.NETWORK_BROADCAST";


	public ServerModeNetworkBroadcastMessageChannel()
	{
	}


	/// <summary>
	/// Returning null gives this remoted object an infinite lease, so .NET Remoting never
	/// disconnects it for lease expiry.
	/// </summary>
	public override object InitializeLifetimeService()
	{
		return (null);
	}


	/// <summary>
	/// Write-only source of ConnectedWorkstationModeHosts; while unset, _controller is null and
	/// both broadcast branches cannot read the host list.
	/// </summary>
	public IServiceHostController Controller
	{
		set
		{
			_controller = value;
		}
	}


	/////////////////////////////////////////////////////////////////////////
	//	IMessageChannel interface methods
	/////////////////////////////////////////////////////////////////////////


	string IMessageChannel.SendMessage(string messageTypeDescriptorAsXml, object argument)
	{
		string	response = String.Empty;
		
		MessageTypeDescriptorReader	reader = new MessageTypeDescriptorReader(
															messageTypeDescriptorAsXml);
		InfoTrace.WriteLine(this, "Received '{0}' for network broadcast message channel",
							reader.MessageId);
		
		// The recursive call passes reader.ExtendedXml, so each pass removes one envelope; the
		// session and broadcast branches below expect the ServiceHostContextMessageArgument
		// created here.
		if (IsReturnAddressMessage(reader))
		{
			string							originatorMachineName = reader[
						"__ServiceHost.ParamName.OriginatorMachineName"];
			IServiceHostContextMessageArgument	contextArgument =
							new ServiceHostContextMessageArgument(
													originatorMachineName,
													argument);
			response = ((IMessageChannel) this).SendMessage(
											reader.ExtendedXml,
											contextArgument);
		}
		else if (IsTerminalServicesSessionMessage(reader))
		{
			string	originatorUserName	= reader[
						"__ServiceHost.ParamName.OriginatorTerminalServicesSessionUserName"];
			string	originatorSessionId	= reader[
						"__ServiceHost.ParamName.OriginatorTerminalServicesSessionId"];
			
			// This branch depends on a return-address envelope having been unwrapped first; the
			// as-cast yields null for any other argument type, and the assignments below need an
			// object.
			ServiceHostContextMessageArgument	contextArgument =
								argument as ServiceHostContextMessageArgument;
			contextArgument.OriginatorTerminalServicesSessionUserName = originatorUserName;
			contextArgument.OriginatorTerminalServicesSessionId = originatorSessionId;
			
			response = ((IMessageChannel) this).SendMessage(
														reader.ExtendedXml,
														contextArgument);
		}
		else if (IsNetworkBroadcastRequestMessage(reader))
		{
			ServiceHostContextMessageArgument	contextArgument =
					argument as ServiceHostContextMessageArgument;
			// Unlike the session branch, a wrong argument type here is reported as an
			// ErrorResponse instead of being dereferenced.
			if (contextArgument == null)
			{
				string	errorMessage = String.Format(CultureInfo.InvariantCulture,
						"argument for '{0}' message does not implement IServiceHostContextMessageArgument",
						reader.MessageId);
				response = (new Sage.Messaging.ErrorResponse()
								{ Message = errorMessage }).Xml;
			}
			else
			{
				string	originatorMachineName = contextArgument.OriginatorMachineName;
				
				ReadOnlyCollection<string>	workstationMachineNames =
							_controller.ConnectedWorkstationModeHosts;
				VerboseTrace.WriteLine(this, "workstationMachineNames.Length={0}",
									workstationMachineNames.Count);
				VerboseTrace.WriteLine(this, "Begin broadcasting message from:  {0}",
									originatorMachineName);
				// Collects one entry per contacted host; if every listed host is the originator,
				// or none is connected, the empty collection's XML is returned.
				MessageResponseCollection	responses = new MessageResponseCollection();
				foreach (string machineName in workstationMachineNames)
				{
					VerboseTrace.WriteLine(this, "Broadcast candidate:  {0}", machineName);
					// C# string == is ordinal and case-sensitive, so only an exact match of the
					// originator's name is skipped.
					if (machineName == originatorMachineName)
					{
						VerboseTrace.WriteLine(this, "Skipping broadcast originator:  {0}",
									machineName);
						continue;
					}
					
					try
					{
						VerboseTrace.WriteLine(this,
									"Sending broadcast message to workstation:  {0}",
									machineName);
						// A new remoting proxy is built for each host on every message; the call
						// that follows is what reaches the remote board, inside the try.
						var messageBoardUrl = Config.WorkstationModeLocalMessageBoardUri(
								machineName).ToString();
						IMessageChannel	messageChannel =
									RemotingServices.Connect(
											typeof(IMessageChannel),
											messageBoardUrl) as IMessageChannel;
						// The workstation receives the inner argument, not the context wrapper;
						// the originator's session user name and id travel in the envelope
						// instead.
						response = messageChannel.SendMessage(
											EncloseMessageInNetworkBroadcastEnvelope(
																reader.ExtendedXml,
																contextArgument),
											((IServiceHostContextMessageArgument) contextArgument).InnerMessageArgument);
					}
					catch (Exception ex)
					{
						// A failing host does not stop the loop; its exception message becomes
						// that host's ErrorResponse and is recorded like any other reply.
						ErrorTrace.WriteLine(this,
									"Unhandled exception during SendMessage to {0}:  \n{1}",
									machineName, ex.ToString());
						response = (new Sage.Messaging.ErrorResponse()
										{ Message = ex.Message }).Xml;
					}
					
					// A host that returns a whole response collection has its entries merged into
					// this one; a plain reply is added as a single entry keyed by the host's
					// machine name.
					if (MessageResponse.IsMessageResponseCollection(response))
					{
						((IMessageResponses2) responses).Merge(
											new MessageResponseCollection(response));
					}
					else
						responses.Add(MessageResponse.Create(machineName, response));
				}
				
				response = responses.Xml;
				VerboseTrace.WriteLine(this, "End broadcasting message from:  {0}",
									originatorMachineName);
			}
		}
		else
		{
			string	errorMessage = String.Format(CultureInfo.InvariantCulture,
						"ServerModeNetworkBroadcastMessageChannel received an unexpected message '{0}'",
						reader.MessageId);
			response = (new Sage.Messaging.ErrorResponse() { Message =
														errorMessage }).Xml;
		}
		
		return (response);
	}


	/// <summary>
	/// Mirrors SendMessage, but replies arrive through messageResponseSink. The same sink is passed
	/// to every host, so it may receive several responses, and nothing is returned directly.
	/// </summary>
	void IMessageChannel.PostMessage(string messageTypeDescriptorAsXml,
										object argument,
										IPostMessageReturn messageResponseSink)
	{
		MessageTypeDescriptorReader	reader = new MessageTypeDescriptorReader(
															messageTypeDescriptorAsXml);
		InfoTrace.WriteLine(this, "Received '{0}' for network broadcast message channel",
							reader.MessageId);
		
		if (IsReturnAddressMessage(reader))
		{
			string							originatorMachineName =
							reader["__ServiceHost.ParamName.OriginatorMachineName"];
			IServiceHostContextMessageArgument	contextArgument =
							new ServiceHostContextMessageArgument(
													originatorMachineName,
													argument);
			((IMessageChannel) this).PostMessage(
											reader.ExtendedXml,
											contextArgument,
											messageResponseSink);
		}
		else if (IsTerminalServicesSessionMessage(reader))
		{
			string	originatorUserName	= reader[
						"__ServiceHost.ParamName.OriginatorTerminalServicesSessionUserName"];
			string	originatorSessionId	= reader[
						"__ServiceHost.ParamName.OriginatorTerminalServicesSessionId"];
			
			ServiceHostContextMessageArgument	contextArgument =
							argument as ServiceHostContextMessageArgument;
			contextArgument.OriginatorTerminalServicesSessionUserName = originatorUserName;
			contextArgument.OriginatorTerminalServicesSessionId = originatorSessionId;
			
			((IMessageChannel) this).PostMessage(
										reader.ExtendedXml,
										contextArgument,
										messageResponseSink);
		}
		else if (IsNetworkBroadcastRequestMessage(reader))
		{
			ServiceHostContextMessageArgument	contextArgument =
					argument as ServiceHostContextMessageArgument;
			if (contextArgument == null)
			{
				string	errorMessage = String.Format(CultureInfo.InvariantCulture,
						"argument for '{0}' message does not implement IServiceHostContextMessageArgument",
						reader.MessageId);
				// The error is wrapped in a collection before reaching the sink, whereas
				// SendMessage returns the bare ErrorResponse XML for the same case.
				ErrorResponse error = new ErrorResponse() { Message = errorMessage };
				MessageResponseCollection responses = new MessageResponseCollection();
				responses.Add(error);
				messageResponseSink.MessageResponse = responses.Xml;
			}
			else
			{
				string	originatorMachineName = contextArgument.OriginatorMachineName;
				
				ReadOnlyCollection<string>	workstationMachineNames =
							_controller.ConnectedWorkstationModeHosts;
				VerboseTrace.WriteLine(this, "workstationMachineNames.Length={0}",
									workstationMachineNames.Count);
				VerboseTrace.WriteLine(this, "Begin broadcasting message from:  {0}",
									originatorMachineName);
				foreach (string machineName in workstationMachineNames)
				{
					VerboseTrace.WriteLine(this, "Broadcast candidate:  {0}", machineName);
					if (machineName == originatorMachineName)
					{
						VerboseTrace.WriteLine(this, "Skipping broadcast originator:  {0}",
									machineName);
						continue;
					}
					
					try
					{
						VerboseTrace.WriteLine(this,
											"Posting broadcast message to workstation:  {0}",
											machineName);
						var messageBoardUrl = Config.WorkstationModeLocalMessageBoardUri(
								machineName).ToString();
						IMessageChannel	messageChannel =
											RemotingServices.Connect(
												typeof(IMessageChannel),
												messageBoardUrl) as IMessageChannel;
						messageChannel.PostMessage(
											EncloseMessageInNetworkBroadcastEnvelope(
																reader.ExtendedXml,
																contextArgument),
											((IServiceHostContextMessageArgument) contextArgument).InnerMessageArgument,
											messageResponseSink);
					}
					catch (Exception ex)
					{
						// Here a failing host is only traced; no response for it is written to the
						// sink.
						ErrorTrace.WriteLine(this,
									"Unhandled exception during PostMessage to {0}:  \n{1}",
									machineName, ex.ToString());
					}
				}
				VerboseTrace.WriteLine(this, "End broadcasting message from:  {0}",
									originatorMachineName);
			}
		}
		else
		{
			string	errorMessage = String.Format(CultureInfo.InvariantCulture,
						"ServerModeNetworkBroadcastMessageChannel received an unexpected message '{0}'",
						reader.MessageId);
			// With no sink supplied, the unexpected-message error is traced only through the
			// earlier info line and is otherwise dropped.
			if (messageResponseSink != null)
			{
				ErrorResponse error = new ErrorResponse() { Message = errorMessage };
				MessageResponseCollection responses = new MessageResponseCollection();
				responses.Add(error);
				messageResponseSink.MessageResponse = responses.Xml;
			}
		}
	}


	/////////////////////////////////////////////////////////////////////////
	//	Protected methods
	/////////////////////////////////////////////////////////////////////////


	private static bool IsReturnAddressMessage(MessageTypeDescriptorReader reader)
	{
		return (reader.MessageId == "__ServiceHost.MessageId.RETURN_ADDRESS");
	}


	protected static bool IsTerminalServicesSessionMessage(
										MessageTypeDescriptorReader reader)
	{
		return (reader.MessageId == "__ServiceHost.MessageId.TERMINAL_SERVICES_SESSION");
	}


	private static bool IsNetworkBroadcastRequestMessage(
										MessageTypeDescriptorReader reader)
	{
		return (reader.MessageId == "__ServiceHost.MessageId.NETWORK_BROADCAST_REQUEST");
	}


	/// <summary>
	/// Builds the outer descriptor, embeds the original request as its ExtendedXml and copies the
	/// session user name and id; these stay empty strings when no session envelope was unwrapped,
	/// since the constructor of ServiceHostContextMessageArgument sets them so.
	/// </summary>
	private static string EncloseMessageInNetworkBroadcastEnvelope(
									string messageTypeDescriptorAsXml,
									ServiceHostContextMessageArgument
													serviceHostContextMessageArgument)
	{
		MessageTypeDescriptor	envelope 
								= new MessageTypeDescriptor(NetworkBroadcastMessageId);
		envelope.ExtendedXml		= messageTypeDescriptorAsXml;
		envelope["__ServiceHost.ParamName.OriginatorTerminalServicesSessionUserName"]
				= serviceHostContextMessageArgument.OriginatorTerminalServicesSessionUserName;
		envelope["__ServiceHost.ParamName.OriginatorTerminalServicesSessionId"]
				= serviceHostContextMessageArgument.OriginatorTerminalServicesSessionId;
		
		return (envelope.Xml);
	}


	private IServiceHostController	_controller;
}
}
