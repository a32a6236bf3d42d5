/*
 * Carries the originator's machine name, terminal-services session user name and id, and the real
 * message argument through the server-side channel. OriginatorMessageBoardChannel lazily builds a
 * proxy that sends or posts back to the originator's workstation-mode message board over remoting.
 * The proxy wraps each message in a terminal-services-session envelope only when both session
 * values are non-empty. Session values are copied into the proxy when it is first created, so the
 * setters must run before that property is read.
 */
using System;
using System.Runtime.Remoting;
using System.Security.Principal;
using Sage.Diagnostics;
using Sage.ServiceHost;
using Sage.Messaging;



namespace Sage.Messaging.Service
{
internal class ServiceHostContextMessageArgument : IServiceHostContextMessageArgument
{
	public ServiceHostContextMessageArgument(string originatorMachineName,
												object innerMessageArgument)
	{
		_originatorMachineName = originatorMachineName;
		// Session fields start empty rather than null, so until they are set the proxy's envelope
		// test treats the originator as having no session.
		_originatorTerminalServicesSessionUserName = String.Empty;
		_originatorTerminalServicesSessionId = String.Empty;
		_innerMessageArgument = innerMessageArgument;
	}


	#region IServiceHostContextMessageArgument methods

	IMessageChannel IServiceHostContextMessageArgument.OriginatorMessageBoardChannel
	{
		get
		{
			// Created once and cached; session values assigned after the first read do not reach
			// the existing proxy.
			if (_originatorMessageChannel == null)
				_originatorMessageChannel = new OriginatorMessageChannelProxy(
							_originatorMachineName,
							_originatorTerminalServicesSessionUserName,
							_originatorTerminalServicesSessionId);
			
			return (_originatorMessageChannel);
		}
	}


	/// <summary>
	/// This is the argument forwarded to workstations during a broadcast, not the context object
	/// itself.
	/// </summary>
	object IServiceHostContextMessageArgument.InnerMessageArgument
	{
		get
		{
			return (_innerMessageArgument);
		}
	}

	#endregion IServiceHostContextMessageArgument methods


	public string OriginatorMachineName
	{
		get
		{
			return (_originatorMachineName);
		}
	}


	/// <summary>
	/// Assigned by the server channel when it unwraps a terminal-services-session envelope; read
	/// back when building the network-broadcast envelope.
	/// </summary>
	public string OriginatorTerminalServicesSessionUserName
	{
		get
		{
			return (_originatorTerminalServicesSessionUserName);
		}
		set
		{
			_originatorTerminalServicesSessionUserName = value;
		}
	}


	public string OriginatorTerminalServicesSessionId
	{
		get
		{
			return (_originatorTerminalServicesSessionId);
		}
		set
		{
			_originatorTerminalServicesSessionId = value;
		}
	}


	private string			_originatorMachineName;
	private string			_originatorTerminalServicesSessionUserName;
	private string			_originatorTerminalServicesSessionId;
	private object			_innerMessageArgument;
	private IMessageChannel	_originatorMessageChannel;


	////////////////////////////////////////////////////////////////////////
	//	Private types
	////////////////////////////////////////////////////////////////////////
	
	private class OriginatorMessageChannelProxy : IMessageChannel
	{
		public OriginatorMessageChannelProxy(string machineName,
											string userName,
											string sessionId)
		{
			_machineName = machineName;
			_userName = userName;
			_sessionId = sessionId;
		}


		/////////////////////////////////////////////////////////////////////
		//	IMessageChannel methods
		/////////////////////////////////////////////////////////////////////
		
		public string SendMessage(string messageTypeDescriptorAsXml, object argument)
		{
			// Wraps the descriptor for the originator's session when one is known, then forwards
			// it over the lazily connected channel.
			return (MessageChannel.SendMessage(
						EncloseMessageInTerminalServicesSessionEnvelope(
													messageTypeDescriptorAsXml),
						argument));
		}


		public void PostMessage(string messageTypeDescriptorAsXml,
								object argument,
								IPostMessageReturn messageResponseSink)
		{
			MessageChannel.PostMessage(
						EncloseMessageInTerminalServicesSessionEnvelope(
													messageTypeDescriptorAsXml),
						argument,
						messageResponseSink);
		}

		
		/////////////////////////////////////////////////////////////////////
		//	Private properties
		/////////////////////////////////////////////////////////////////////
		
		private IMessageChannel MessageChannel
		{
			get
			{
				// The remoting proxy is made on first use and reused for every later send or post
				// through this instance.
				if (_messageChannel == null)
				{
					var messageBoardUrl = Config.WorkstationModeLocalMessageBoardUri(
							_machineName).ToString();
					_messageChannel = RemotingServices.Connect(typeof(IMessageChannel),
												messageBoardUrl) as IMessageChannel;
				}
				
				return (_messageChannel);
			}
		}
		
		
		/////////////////////////////////////////////////////////////////////
		//	Private methods
		/////////////////////////////////////////////////////////////////////
		
		private string EncloseMessageInTerminalServicesSessionEnvelope(
												string messageTypeDescriptorAsXml)
		{
			string	xml = messageTypeDescriptorAsXml;
			
			// Both values must be non-null and non-empty; for example, a user name with an empty
			// session id returns the XML unchanged, with no envelope.
			if ((_userName != null) && (_userName.Length > 0) &&
				(_sessionId != null) && (_sessionId.Length > 0))
			{
				// Uses the same message id and parameter names that the server channel's session
				// branch reads, so that branch can unwrap it.
				MessageTypeDescriptor	envelope = new MessageTypeDescriptor(
						"__ServiceHost.MessageId.TERMINAL_SERVICES_SESSION");
				envelope["__ServiceHost.ParamName.OriginatorTerminalServicesSessionUserName"]
						= _userName;
				envelope["__ServiceHost.ParamName.OriginatorTerminalServicesSessionId"]
						= _sessionId;
				envelope.ExtendedXml = messageTypeDescriptorAsXml;
				xml = envelope.Xml;
			}
			
			return (xml);
		}
		
		
		/////////////////////////////////////////////////////////////////////
		//	Private data
		/////////////////////////////////////////////////////////////////////
		
		private string		_machineName;
		private string		_userName;
		private string		_sessionId;
		private IMessageChannel	_messageChannel;
	}
}
}
