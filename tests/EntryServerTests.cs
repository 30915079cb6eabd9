/*
 * Runs the entry service the way its host does and talks to it over .NET Remoting tcp from the
 * test's own domain. Each test instance copies the shipped EntryServer.config into a temporary
 * folder with a free loopback port, then creates a separate AppDomain with an EntryServerHost in
 * it. A test then calls Load and Start through the host and reaches the service's objects by URI:
 * EntryServer.rem for modules, client.rem for clients and uss.rem for the status XML. Modules are
 * MarshalByRefObjects living in the test domain, so the service calls them back over the static
 * client channel. Dispose stops the service, unloads the domain and deletes the folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using System.Xml.Linq;
using entryclient;
using entrymodule;
using iTradeDefine;
using Xunit;

namespace Entry.Tests
{
    /// <summary>
    /// The service host's part, in an AppDomain of its own as a service manager loads a service:
    /// LoadService.Load with a handler that records each message, Start, Stop.
    /// </summary>
    public class EntryServerHost : MarshalByRefObject
    {
        /// <summary>
        /// One LoadService per domain. Load has to come before Start, and the last test shows that
        /// Stop followed by Start serves again.
        /// </summary>
        private readonly LoadService service = new LoadService();
        /// <summary>
        /// Filled by the service's callback, which also fires from its checking thread (the
        /// dropped-module test sees its message here), so both adding and reading take the lock.
        /// </summary>
        private readonly List<string> messages = new List<string>();

        public void Load(string folder, string file)
        {
            // Each message is stored as code, message and detail joined by spaces, so tests match
            // a code followed by a space as the prefix.
            service.Load(folder, file, (code, msg, detail) => { lock (messages) messages.Add(code + " " + msg + " " + detail); });
        }

        public void Start() => service.Start();
        public void Stop() => service.Stop();
        /// <summary>
        /// Returns a snapshot array, so the caller in the other domain receives a copy instead of
        /// the live list.
        /// </summary>
        public string[] Messages { get { lock (messages) return messages.ToArray(); } }
    }

    /// <summary>A module as a module process offers itself: FunctionExecute(null) is the service's ping.</summary>
    public class PingModule : MarshalByRefObject, IEntryModule
    {
        /// <summary>
        /// Counts every call, pings and ordinary calls alike; the late-attach test waits for this
        /// to become non-zero.
        /// </summary>
        public int Pings;
        /// <summary>
        /// The fixed result 7 lets the lookup test confirm that the module record handed back by
        /// the service reaches this very object.
        /// </summary>
        public int FunctionExecute(iTFParam param) { Pings++; return 7; }
        /// <summary>
        /// A null lease means the module never expires while the service still holds a reference to
        /// it.
        /// </summary>
        public override object InitializeLifetimeService() => null;
    }

    /// <summary>A module whose first ping attaches another module, as a second module process starting meanwhile.</summary>
    public class AttachOnPingModule : MarshalByRefObject, IEntryModule
    {
        public Action AttachOther;
        /// <summary>
        /// The action is taken and cleared before it is invoked, so only the first ping attaches
        /// the other module; later pings just return 7.
        /// </summary>
        public int FunctionExecute(iTFParam param) { var attach = AttachOther; AttachOther = null; attach?.Invoke(); return 7; }
        public override object InitializeLifetimeService() => null;
    }

    public class EntryServerTests : IDisposable
    {
        /// <summary>
        /// Runs once per test process: registering a second channel with the same name throws a
        /// RemotingException. Port 0 lets the system pick a free port.
        /// </summary>
        static EntryServerTests()
        {
            // The client's own listening channel on 127.0.0.1: the service calls the module (and the stream) back over it.
            var props = new Hashtable { ["name"] = "client", ["port"] = 0, ["bindTo"] = "127.0.0.1" };
            // Full filtering lets calls arriving on this channel carry object references and any
            // serializable type, which the Low level refuses.
            var server = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
            ChannelServices.RegisterChannel(new TcpChannel(props, new BinaryClientFormatterSinkProvider(), server), false);
        }

        /// <summary>
        /// A fresh folder per test instance, so tests do not share a config copy.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "esrv" + Guid.NewGuid().ToString("N"));
        private readonly int port;
        private readonly AppDomain domain;
        private readonly EntryServerHost host;

        public EntryServerTests()
        {
            // The shipped config, copied with a free loopback port in place of its own; priority above the in-process
            // cross-domain channel (100) makes the service call the module back over tcp, as a module in another process.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            // Binding to port 0 and stopping the listener at once gives a loopback port that was
            // free a moment ago.
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Directory.CreateDirectory(dir);
            string config = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EntryServer.config"));
            // Rewrites the literal port="8085" attribute, so the copy listens on the chosen port.
            File.WriteAllText(Path.Combine(dir, "EntryServer.config"), config.Replace("port=\"8085\"", "port=\"" + port + "\" priority=\"101\""));
            // The new domain reuses the current setup so it resolves the same assemblies; the
            // config folder is passed later, through Load.
            domain = AppDomain.CreateDomain("EntryServer" + port, null, AppDomain.CurrentDomain.SetupInformation);
            // The host is created inside the new domain and comes back as a proxy, so Load, Start
            // and Stop run there.
            host = (EntryServerHost)domain.CreateInstanceAndUnwrap(typeof(EntryServerHost).Assembly.FullName, typeof(EntryServerHost).FullName);
        }

        public void Dispose()
        {
            // Also runs after the missing-config test and after a test that has already stopped
            // and restarted the service.
            host.Stop();
            AppDomain.Unload(domain);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Builds a proxy for a well-known object on the service's port; nothing goes over the
        /// network until a method is called.
        /// </summary>
        private T Get<T>(string uri) => (T)Activator.GetObject(typeof(T), "tcp://127.0.0.1:" + port + "/" + uri);

        /// <summary>
        /// Always loads the copied config; the missing-config test calls host.Load itself with
        /// another file name.
        /// </summary>
        private void Start()
        {
            host.Load(dir, "EntryServer.config");
            host.Start();
        }

        private object Attach(IEntryModuleAddition server, IEntryModule module, string id)
        {
            // The lookup test reads these values back unchanged, while calls to the module go
            // through the reference passed beside them.
            var tag = new TAG_ATTACHMODULE { n_port = 9001, s_address = "127.0.0.1", s_module_id = id, s_module_name = "测试模块", s_uri = "module.rem" };
            // Returns the key the service assigned; only the unattach test keeps it, to pass to
            // UnAttachModule.
            return server.AttachModule(module, tag);
        }

        [Fact]
        public void EntryServer_AttachedModuleIsFoundByIdInAnyCase()
        {
            Start();
            var server = Get<IEntryModuleAddition>("EntryServer.rem");
            var module = new PingModule();
            Attach(server, module, "Mod_A1");

            TAG_MODULE_ITEM found = null;
            // Registered as Mod_A1, the module is found both as mod_a1 here and as MOD_A1 below,
            // so lookups ignore case. The record keeps the id's original case.
            Assert.True(Get<IEntryInterfaceClient>("client.rem").GetESrvModule("mod_a1", ref found));
            Assert.Equal("Mod_A1", found.s_module_id);
            Assert.Equal(9001, found.n_port);
            // The module in the returned record is still a live reference: the call reaches
            // PingModule and returns its 7.
            Assert.Equal(7, found.iModule.FunctionExecute(new iTFParam()));
            TAG_MODULE_ITEM byFind = null;
            Assert.True(server.FindModule("MOD_A1", ref byFind));
            Assert.Equal("module.rem", byFind.s_uri);
            Assert.Contains(host.Messages, m => m.StartsWith(ERROR_ESRV.ATTACH_OK + " ") && m.Contains("Mod_A1"));
        }

        [Fact]
        public void EntryServer_UnAttachModuleRemovesIt()
        {
            Start();
            var server = Get<IEntryModuleAddition>("EntryServer.rem");
            object key = Attach(server, new PingModule(), "Mod_B2");

            // Unattaching takes the key returned by AttachModule, not the module id.
            Assert.True(server.UnAttachModule(key));
            TAG_MODULE_ITEM found = null;
            Assert.False(server.FindModule("Mod_B2", ref found));
            Assert.Contains(host.Messages, m => m.StartsWith(ERROR_ESRV.UNATTACH_OK + " ") && m.Contains("Mod_B2"));
        }

        [Fact]
        public void EntryServer_ModuleThatStopsAnsweringIsDropped()
        {
            Start();
            var server = Get<IEntryModuleAddition>("EntryServer.rem");
            var module = new PingModule();
            Attach(server, module, "Mod_C3");
            // Disconnecting ends the module's remoting identity, so the service's next ping fails
            // as it would for a module process that has exited.
            RemotingServices.Disconnect(module);

            // The checking thread pings every 6 s; a failed ping unattaches the module.
            TAG_MODULE_ITEM found = null;
            // Polls up to 30 times at 500 ms (15 s in all, time for two 6 s rounds) and stops as
            // soon as the module is gone.
            for (int i = 0; i < 30 && server.FindModule("Mod_C3", ref found); i++)
            {
                Thread.Sleep(500);
            }
            Assert.False(server.FindModule("Mod_C3", ref found));
            // A dropped module is reported with code OK and the text 模块失效, not with a negative
            // code.
            Assert.Contains(host.Messages, m => m.StartsWith(ERROR_ESRV.OK + " 模块失效") && m.Contains("Mod_C3"));
        }

        [Fact]
        public void EntryServer_ModuleAttachedWhileTheTableIsWalkedIsPingedNextRound()
        {
            Start();
            var server = Get<IEntryModuleAddition>("EntryServer.rem");
            var late = new PingModule();
            var first = new AttachOnPingModule();
            // The lambda captures server and late, so the attach made during the ping uses the
            // same proxy and module as the test.
            first.AttachOther = () => Attach(server, late, "Mod_D5");
            Attach(server, first, "Mod_D4");

            // The first round (after 6 s) pings Mod_D4, which attaches Mod_D5; the checking thread goes on to the next round.
            for (int i = 0; i < 40 && late.Pings == 0; i++)
            {
                // Up to 40 waits of 500 ms, 20 s in all, time for the first round and the round
                // after it.
                Thread.Sleep(500);
            }
            // Mod_D5 was pinged, so the checking thread went on after the table changed during its
            // walk, and Mod_D4 is still attached.
            Assert.True(late.Pings > 0);
            TAG_MODULE_ITEM found = null;
            Assert.True(server.FindModule("Mod_D4", ref found));
        }

        [Fact]
        public void EntryServer_GetUSSXmlWritesIntoCallersStream()
        {
            Start();
            string file = Path.Combine(dir, "uss.xml");
            string msg = "";
            // FileStream is a MarshalByRefObject opened read-write, so the service writes through
            // a proxy back into this file.
            using (var stream = new FileStream(file, FileMode.Create, FileAccess.ReadWrite))
            {
                // A separate local is needed because C# does not allow a using variable to be
                // passed by ref.
                FileStream s = stream;
                Assert.True(Get<uss.IUSS>("uss.rem").GetUSSXml(ref s, ref msg));
                // Still writable after the call: the service wrote into the stream without closing
                // it.
                Assert.True(stream.CanWrite);
            }
            var root = XDocument.Load(file).Root;
            // The root's version attribute, the two Information elements in order Memory then CPU,
            // and the Item order below them are all checked; msg comes back as abcde.
            Assert.Equal("EntryServer1.0", (string)root.Attribute("version"));
            Assert.Equal(new[] { "Memory", "CPU" }, root.Elements("Information").Select(e => (string)e.Attribute("name")));
            Assert.Equal(new[] { "MemoryAvailableKB", "MemoryAvailableMB", "ProcessorTime", "Processes", "Threads" },
                root.Descendants("Item").Select(e => (string)e.Attribute("item")));
            Assert.Equal("abcde", msg);
        }

        [Fact]
        public void EntryServer_MissingConfigIsReported()
        {
            // Loads a file that is not in the folder, then still calls Start. The failure arrives
            // through the callback as ERR_CONFIG_FILE with the [错误] prefix and the file name, and
            // nothing is thrown.
            host.Load(dir, "missing.config");
            host.Start();
            Assert.Contains(host.Messages, m => m.StartsWith(ERROR_ESRV.ERR_CONFIG_FILE + " [错误] ") && m.Contains("missing.config"));
        }

        [Fact]
        public void EntryServer_StopThenStartServesAgain()
        {
            Start();
            var client = Get<IEntryInterfaceClient>("client.rem");
            TAG_MODULE_ITEM found = null;
            // An unknown id gives false, not an exception.
            Assert.False(client.GetESrvModule("none", ref found));

            host.Stop();
            // While the service is stopped, client.rem is not served, so the proxy created earlier
            // fails with a RemotingException.
            Assert.Throws<RemotingException>(() => client.GetESrvModule("none", ref found));
            host.Start();
            Assert.False(client.GetESrvModule("none", ref found));
            // Two START_OK messages, one for each Start, show that the second start completed.
            Assert.Equal(2, host.Messages.Count(m => m.StartsWith(ERROR_ESRV.START_OK + " ")));
            Assert.Contains(host.Messages, m => m.StartsWith(ERROR_ESRV.STOP_OK + " "));
        }
    }
}
