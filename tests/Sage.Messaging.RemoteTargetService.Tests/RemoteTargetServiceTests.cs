/*
 * Hosts the remote target service's objects in-process over an IPC pipe named LOCAL and calls them
 * as a remote client would. Setup points SAGE_DATA_FOLDER at a new folder that has a
 * RemoteTargetService routing catalog folder, and makes a client proxy whose target cache property
 * registers the pipe's server channel. It then registers the pipe and publishes a dispatcher and a
 * local message channel under fixed URIs. Targets added through the client's caches are reached
 * across the pipe, run on another thread, and stop answering once removed.
 */
using System;
using System.IO;
using System.Runtime.Remoting;
using System.Threading;
using NUnit.Framework;
using Sage.Messaging;
using Sage.Remoting;

namespace Sage.Messaging.RemoteTargetService.Tests
{
    /// <summary>Answers with the message's "Text" and notes the thread it was called on.</summary>
    public class EchoTarget : MarshalByRefObject, IMessageTargetWithReturn
    {
        /// <summary>
        /// The thread id of the last call, so a test can see that the call did not run on the
        /// test's own thread.
        /// </summary>
        public int CalledOnThread;

        public string ReceiveMessage(string xmlTypeDescriptor, object argument)
        {
            CalledOnThread = Thread.CurrentThread.ManagedThreadId;
            SuccessResponse response = new SuccessResponse("Echo");
            // Echoes the request's Text parameter back as the 'echo' return parameter.
            response.ReturnParams.Add(new ReturnParam("echo", new MessageTypeDescriptorReader(xmlTypeDescriptor)["Text"], "xsd:string"));
            return response.Xml;
        }
    }

    /// <summary>
    /// The Remote Target Service on this machine's "LOCAL" IPC pipe: the test publishes the RTS's
    /// dispatcher and local channel as the host does, and a client reaches them through
    /// RemoteTargetServiceClientProxy.
    /// </summary>
    [TestFixture]
    public class RemoteTargetServiceTests
    {
        private string _root;
        private RemoteTargetServiceClientProxy _client;

        [OneTimeSetUp]
        public void PublishService()
        {
            // Eight hex digits of a GUID keep the folder name short and still unique per run.
            _root = Path.Combine(Path.GetTempPath(), "RTS" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _root);
            Directory.CreateDirectory(Path.Combine(MessagingConfigLocator.RoutingCatalogFoldersPath, "RemoteTargetService"));

            _client = new RemoteTargetServiceClientProxy();
            Assert.IsNotNull(_client.LocalHostTargetCache);  // registers the LOCAL pipe's server channel
            ChannelRegistrar.RegisterPipe();
            RemotingServices.Marshal(new RemoteTargetDispatcher(), "RemoteTargetDispatcher.rem");
            RemotingServices.Marshal(new RemoteMessageChannel(), "LocalChannel.rem");
        }

        [OneTimeTearDown]
        public void RemoveData()
        {
            Directory.Delete(_root, true);
        }

        private static string Echo(IMessageChannel channel, string messageId, string text)
        {
            MessageTypeDescriptor mtd = new MessageTypeDescriptor(messageId);
            mtd["Text"] = text;
            IMessageResponses responses = new MessageResponseCollection(channel.SendMessage(mtd.Xml, null));
            // Returns null when no target answered, which is how the tests detect a removed
            // target.
            return responses.SuccessCount == 0 ? null : responses.Successes.Item(0).ReturnParams.Find("echo").Value;
        }

        [Test]
        public void PublishedTargetIsReachedThroughTheDispatcherAcrossThePipe()
        {
            EchoTarget echo = new EchoTarget();
            _client.LocalHostTargetCache.AddRunningTarget("Rts.Echo", echo);
            // Activator.GetObject only makes a proxy. Nothing crosses the pipe until SendMessage.
            IMessageChannel rts = (IMessageChannel)Activator.GetObject(typeof(IMessageChannel), "pipe://LOCAL/RemoteTargetDispatcher.rem");

            Assert.AreEqual("hello", Echo(rts, "Rts.Echo", "hello"));
            // A different thread id shows the call went through remoting rather than straight to
            // the object.
            Assert.AreNotEqual(Thread.CurrentThread.ManagedThreadId, echo.CalledOnThread);

            _client.LocalHostTargetCache.RemoveRunningTarget("Rts.Echo", echo);
            Assert.IsNull(Echo(rts, "Rts.Echo", "again"));
        }

        [Test]
        public void LocalHostMessageChannelCarriesMessagesToTheHostsBoard()
        {
            IMessageChannel channel = _client.LocalHostMessageChannel;
            // The property hands back the same proxy on each read, and that proxy is a remoting
            // transparent proxy.
            Assert.AreSame(channel, _client.LocalHostMessageChannel);
            Assert.IsTrue(RemotingServices.IsTransparentProxy(channel));

            EchoTarget echo = new EchoTarget();
            ((ITargetCache)channel).AddRunningTarget("Local.Echo", echo);
            // The channel proxy also serves as a target cache. The running target is added by
            // message id and removed by the same id.
            Assert.AreEqual("hi", Echo(channel, "Local.Echo", "hi"));
            ((ITargetCache)channel).RemoveRunningTargets("Local.Echo");
            Assert.IsNull(Echo(channel, "Local.Echo", "hi"));
        }

        [Test]
        public void TargetCacheProxyRefusesWhatItCannotPublish()
        {
            // A plain object is refused as a running target, and adding a universal target throws
            // NotImplementedException naming the proxy's method.
            Assert.Throws<ArgumentException>(() => _client.LocalHostTargetCache.AddRunningTarget("Rts.Bad", new object()));
            NotImplementedException e = Assert.Throws<NotImplementedException>(() => _client.LocalHostTargetCache.AddUniversalTarget(new EchoTarget()));
            StringAssert.Contains("RemoteTargetCacheProxy.AddUniversalTarget", e.Message);
        }

        [Test]
        public void PingAnswersAliveAndTheVersionFolder()
        {
            // Ping is called directly, not over the pipe. It answers 'alive' and the version
            // folder path.
            IMessageResponses responses = new MessageResponseCollection(new RemoteTargetServicePing().ReceiveMessage(new MessageTypeDescriptor("Ping").Xml, null));

            IReturnParams result = responses.Successes.Item(0).ReturnParams;
            Assert.AreEqual("alive", result.Find("ping").Value);
            Assert.AreEqual(MessagingConfigLocator.VersionFolderPath, result.Find("VersionFolderPath").Value);
        }
    }
}
