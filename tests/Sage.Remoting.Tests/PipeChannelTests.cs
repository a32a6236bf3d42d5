using System;
using System.Collections.Specialized;
using System.Runtime.Remoting;
using NUnit.Framework;
using Sage.Remoting;

namespace Sage.Remoting.Tests
{
    /// <summary>
    /// Derives from MarshalByRefObject, so callers get a proxy and Say runs on the served instance.
    /// </summary>
    public class Echo : MarshalByRefObject
    {
        public string Say(string text) { return "echo " + text; }
    }

    public class Shell : IFormatter
    {
        public string Format(string uri) { return string.Format(uri, 7); }
    }

    [TestFixture]
    public class PipeChannelTests
    {
        [Test]
        public void UrlReaderFormatsUriOntoLocalPipe()
        {
            Assert.AreEqual("pipe://LOCAL/TMBS_APPLICATION7_THEME_MANAGER.REM",
                new DataStoreUrlReader(new Shell()).GetUrl("TMBS_APPLICATION{0}_THEME_MANAGER.REM"));
            // Without a formatter, the URI is used as given.
            Assert.AreEqual("pipe://LOCAL/LocalChannel.rem", new DataStoreUrlReader().GetUrl("LocalChannel.rem"));
        }

        [Test]
        public void PipeUrlsReachObjectOnIpcServerPipe()
        {
            // A unique pipe per run keeps repeated runs from colliding.
            string pipe = "RTSTEST" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var props = new ListDictionary { { "machine", Environment.MachineName }, { "name", pipe }, { "pipe", pipe } };
            new ChannelRegistrar().RegisterServer(ChannelType.Ipc, props);
            RemotingServices.Marshal(new Echo(), "Echo.rem");
            // Both URL forms below are resolved only after this call, with the channel and
            // Echo.rem already published.
            ChannelRegistrar.RegisterPipe();

            var local = (Echo)Activator.GetObject(typeof(Echo), "pipe://" + pipe + "/Echo.rem");
            var remote = (Echo)Activator.GetObject(typeof(Echo), "pipe://" + Environment.MachineName + "/" + pipe + "/Echo.rem");

            Assert.AreEqual("echo a", local.Say("a"));
            Assert.AreEqual("echo b", remote.Say("b"));
        }
    }
}
