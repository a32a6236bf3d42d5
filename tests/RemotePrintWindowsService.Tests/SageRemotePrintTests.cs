using System;
using System.Reflection;
using System.ServiceModel;
using NUnit.Framework;

namespace RemotePrintWindowsService.Tests
{
	/// <summary>
	/// Drives the service as the service manager does: OnStart with the start arguments, then OnStop.
	/// The endpoint comes from the service's App.config, which this test assembly uses as its own.
	/// The start argument -i reports only through ReportingEventSource, whose events Mono's
	/// EventSource never delivers, so that branch is not tested here.
	/// </summary>
	[TestFixture]
	public class SageRemotePrintTests
	{
		private SageRemotePrint service;

		[SetUp]
		public void SetUp()
		{
			service = new SageRemotePrint();
		}

		[TearDown]
		public void TearDown()
		{
			Call("OnStop");
		}

		private void Call(string method, params object[] args)
		{
			typeof(SageRemotePrint).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, args);
		}

		private static ServiceHost Host
		{
			get { return (ServiceHost)typeof(SageRemotePrint).GetField("myServiceHost", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
		}

		[Test]
		public void Start_OpensTheRemotePrintHost_StopClosesIt()
		{
			Call("OnStart", new object[] { new string[0] });
			ServiceHost host = Host;
			Assert.That(host.State, Is.EqualTo(CommunicationState.Opened));
			Assert.That(host.Description.ServiceType, Is.EqualTo(typeof(RemotePrintWCFService.RemotePrint)));
			ChannelFactory<RemotePrintWCFService.IRemotePrint> factory = new ChannelFactory<RemotePrintWCFService.IRemotePrint>(
				new BasicHttpBinding(), host.Description.Endpoints[0].Address);
			Assert.That(factory.CreateChannel().IsAvailable(), Is.True);
			factory.Close();

			Call("OnStop");
			Assert.That(host.State, Is.EqualTo(CommunicationState.Closed));
			Assert.That(Host, Is.Null);
		}
	}
}
