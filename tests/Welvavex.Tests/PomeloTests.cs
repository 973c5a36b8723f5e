/*
 * Runs PomeloClient and the game's socket client against a server thread on a loopback listener
 * that writes and checks the Pomelo framing by hand: every package is a type byte, a 24-bit
 * big-endian body length and the body. The first test covers the handshake, a request, a push, a
 * heartbeat and the server closing. The second checks that socket events reach the event manager
 * and that reply and push callbacks wait for the client's Update. ManualResetEventSlim signals
 * keep the two threads in step.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Pomelo.DotNetClient;
using SimpleJson;
using Welvavex.Base.Event;
using Welvavex.Base.NetWork;
using Welvavex.Logic.Util;
using Xunit;

namespace Welvavex.Tests
{
    /// <summary>
    /// PomeloClient against a Pomelo server played by hand on 127.0.0.1: the bytes on the wire
    /// are checked on the server side, the callbacks on the client side.
    /// </summary>
    [Collection("InProcess")]
    public class PomeloTests
    {
        /// <summary>
        /// Byte 0 of the header is the type and bytes 1 to 3 are the body length, high byte first,
        /// so the header 04 00 00 1A gives type 4 and a body of 26 bytes, which is then read in
        /// full.
        /// </summary>
        static byte[] ReadPackage(NetworkStream s, out int type)
        {
            byte[] head = ReadN(s, 4);
            type = head[0];
            int len = (head[1] << 16) | (head[2] << 8) | head[3];
            return ReadN(s, len);
        }

        /// <summary>
        /// One Read may return fewer bytes than asked, so this loops until n bytes are in; a return
        /// of 0 means the peer closed the stream and becomes an exception instead of a short
        /// buffer.
        /// </summary>
        static byte[] ReadN(NetworkStream s, int n)
        {
            byte[] buf = new byte[n];
            int got = 0;
            while (got < n)
            {
                int r = s.Read(buf, got, n - got);
                if (r <= 0) throw new Exception("closed");
                got += r;
            }
            return buf;
        }

        /// <summary>
        /// Writes the header ReadPackage expects; only the low 24 bits of the length are written,
        /// so a body longer than 0xFFFFFF bytes does not fit.
        /// </summary>
        static void WritePackage(NetworkStream s, int type, byte[] body)
        {
            byte[] pkg = new byte[4 + body.Length];
            pkg[0] = (byte)type;
            pkg[1] = (byte)(body.Length >> 16);
            pkg[2] = (byte)(body.Length >> 8);
            pkg[3] = (byte)body.Length;
            Buffer.BlockCopy(body, 0, pkg, 4, body.Length);
            s.Write(pkg, 0, pkg.Length);
        }

        [Fact]
        public void HandshakeRequestPushHeartbeatAndServerClose()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint for
            // the client to dial.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;

            string handshakeSeen = null;
            int ackType = 0, heartbeatType = 0;
            byte[] request = null;
            ManualResetEventSlim heartbeatSent = new ManualResetEventSlim();
            Thread server = new Thread(() =>
            {
                using (TcpClient c = listener.AcceptTcpClient())
                {
                    NetworkStream s = c.GetStream();
                    int type;
                    byte[] hs = ReadPackage(s, out type);
                    handshakeSeen = type + Encoding.UTF8.GetString(hs);
                    // This type-1 handshake reply maps "area.playerHandler.onMove" to 7, which
                    // lets the push below carry its route as that number; its "user" object is
                    // what the connect callback receives.
                    WritePackage(s, 1, Encoding.UTF8.GetBytes("{\"code\":200,\"sys\":{\"heartbeat\":3,\"dict\":{\"area.playerHandler.onMove\":7}},\"user\":{\"ok\":1}}"));
                    ReadPackage(s, out ackType);
                    request = ReadPackage(s, out type);
                    // Response: flag 2<<1, id 1 as varint, then the body.
                    List<byte> resp = new List<byte> { 2 << 1, 1 };
                    resp.AddRange(Encoding.UTF8.GetBytes("{\"code\":0,\"gold\":12}"));
                    WritePackage(s, 4, resp.ToArray());
                    // Push with the compressed route 7.
                    List<byte> push = new List<byte> { (3 << 1) | 1, 0, 7 };
                    push.AddRange(Encoding.UTF8.GetBytes("{\"x\":3}"));
                    // The flag (3<<1)|1 = 7 marks a push with a compressed route, and the bytes 0
                    // and 7 are the route code as two bytes, high first.
                    WritePackage(s, 4, push.ToArray());
                    // The heartbeat is read only after the test thread has called HeartBeat and
                    // set this signal, or after 5 seconds.
                    heartbeatSent.Wait(5000);
                    ReadPackage(s, out heartbeatType);
                    // An empty type-3 package answers the heartbeat; leaving the using block then
                    // closes the connection, which the client must report through its "disconnect"
                    // handler.
                    WritePackage(s, 3, new byte[0]);
                }
            });
            server.Start();

            PomeloClient pc = new PomeloClient();
            JsonObject handshakeUser = null, reply = null, pushed = null;
            string replyRoute = null;
            ManualResetEventSlim connected = new ManualResetEventSlim(), replied = new ManualResetEventSlim(),
                gotPush = new ManualResetEventSlim(), disconnected = new ManualResetEventSlim();

            Assert.True(pc.initClient("127.0.0.1", port));
            pc.on("disconnect", jo => disconnected.Set());
            pc.on("area.playerHandler.onMove", jo => { pushed = jo; gotPush.Set(); });
            // The callback receives the handshake's "user" object, and the test waits up to 5
            // seconds for the signal it sets.
            pc.connect(null, jo => { handshakeUser = jo; connected.Set(); });
            Assert.True(connected.Wait(5000));
            Assert.Equal(1L, Convert.ToInt64(handshakeUser["ok"]));

            JsonObject msg = new JsonObject();
            msg["stageID"] = 5;
            pc.request("backend.mapHandler.pvpStart", msg, (route, jo) => { replyRoute = route; reply = jo; replied.Set(); });
            Assert.True(replied.Wait(5000));
            Assert.True(gotPush.Wait(5000));
            Assert.True(pc.IsConnect());
            pc.HeartBeat();
            heartbeatSent.Set();
            Assert.True(disconnected.Wait(5000));
            server.Join(5000);
            listener.Stop();

            Assert.StartsWith("1{", handshakeSeen);
            Assert.Contains("\"sys\"", handshakeSeen);
            Assert.Equal(2, ackType);
            Assert.Equal(3, heartbeatType);

            // Request: flag 0, id 1, route length + route, JSON body.
            string route0 = "backend.mapHandler.pvpStart";
            // The route "backend.mapHandler.pvpStart" is 27 characters long, so byte 0 is flag 0,
            // byte 1 is id 1, byte 2 is 27, bytes 3 to 29 hold the route, and the JSON runs from
            // byte 30 to the end.
            Assert.Equal(0, request[0]);
            Assert.Equal(1, request[1]);
            Assert.Equal(route0.Length, request[2]);
            Assert.Equal(route0, Encoding.UTF8.GetString(request, 3, route0.Length));
            Assert.Equal("{\"stageID\":5}", Encoding.UTF8.GetString(request, 3 + route0.Length, request.Length - 3 - route0.Length));

            Assert.Equal(route0, replyRoute);
            Assert.Equal(12L, Convert.ToInt64(reply["gold"]));
            Assert.Equal(3L, Convert.ToInt64(pushed["x"]));
            Assert.False(pc.IsConnect());
        }

        [Fact]
        public void SocketClientHandsTheReplyAndThePushToTheGameThreadsUpdate()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;

            byte[] request = null;
            ManualResetEventSlim closeNow = new ManualResetEventSlim();
            Thread server = new Thread(() =>
            {
                using (TcpClient c = listener.AcceptTcpClient())
                {
                    NetworkStream s = c.GetStream();
                    int type;
                    ReadPackage(s, out type);
                    WritePackage(s, 1, Encoding.UTF8.GetBytes("{\"code\":200,\"sys\":{\"heartbeat\":30}}"));
                    ReadPackage(s, out type);
                    request = ReadPackage(s, out type);
                    List<byte> resp = new List<byte> { 2 << 1, 1 };
                    resp.AddRange(Encoding.UTF8.GetBytes("{\"code\":200,\"names\":[\"Ann\"]}"));
                    WritePackage(s, 4, resp.ToArray());
                    // Push with the route written out: flag 3<<1, route length, route.
                    string route = "onChat";
                    List<byte> push = new List<byte> { 3 << 1, (byte)route.Length };
                    push.AddRange(Encoding.UTF8.GetBytes(route + "{\"text\":\"hi\"}"));
                    WritePackage(s, 4, push.ToArray());
                    // The server keeps the connection open until closeNow is set or 5 seconds
                    // pass; closing it then leads to the client's disconnect event.
                    closeNow.Wait(5000);
                }
            });
            server.Start();

            GateServerConnector.GetInstance()._gameServerIP = "127.0.0.1";
            GateServerConnector.GetInstance()._gameServerPort = port;
            EventMgr events = IEventFactory.GetInstance();
            events.Update();
            int mainThread = Thread.CurrentThread.ManagedThreadId;
            List<string> seen = new List<string>();
            Void_EventDataBase onConnected = e => seen.Add("connected");
            Void_EventDataBase onReplied = e => seen.Add("replied " + ((Event_SocketResponseMsg)e).sendRoute);
            Void_EventDataBase onDisconnect = e => seen.Add("disconnected");
            events.RegisterEvent(Event_SocketConnected.EVENT_ID, onConnected);
            events.RegisterEvent(Event_SocketResponseMsg.EVENT_ID, onReplied);
            events.RegisterEvent(Event_SocketDisConnect.EVENT_ID, onDisconnect);
            ISocketClient client = SocketClientFactory.GetInstance();
            try
            {
                client.ConnectServer();
                Assert.True(Pump(() => seen.Contains("connected"), events, null));
                Assert.True(client.IsPomeloConnect());

                JsonObject reply = null, pushed = null;
                int replyThread = 0, pushThread = 0;
                client.RegisterBroadcastEvent("onChat", jo => { pushed = jo; pushThread = Thread.CurrentThread.ManagedThreadId; });
                CTSgetNames cts = new CTSgetNames();
                cts.Serverid = 3;
                client.SendMsg(cts, jo => { reply = jo; replyThread = Thread.CurrentThread.ManagedThreadId; });

                // The reply has arrived, yet its callback waits for the client's Update.
                Assert.True(Pump(() => seen.Contains("replied connector.loginHandler.getNames"), events, null));
                // The "replied" event has already come through the event manager, but the
                // request's own callback has not run, because client.Update has not been called
                // yet.
                Assert.Null(reply);
                // Pumping client.Update as well runs the reply and push callbacks; their thread
                // ids, compared next, show that both ran on this test's thread.
                Assert.True(Pump(() => reply != null && pushed != null, events, client));
                Assert.Equal(mainThread, replyThread);
                Assert.Equal(mainThread, pushThread);
                Assert.Equal("Ann", ((List<object>)reply["names"])[0]);
                Assert.Equal("hi", pushed["text"]);
                // The body starts after the three bytes before the route plus the route itself,
                // which holds while the id and the route length take one byte each; the Serverid
                // field is sent as the key "serverid".
                Assert.Equal("{\"serverid\":3}", Encoding.UTF8.GetString(request, 3 + cts.route.Length, request.Length - 3 - cts.route.Length));

                closeNow.Set();
                Assert.True(Pump(() => seen.Contains("disconnected"), events, client));
                Assert.False(client.IsPomeloConnect());
            }
            finally
            {
                // Setting closeNow again lets the server thread leave at once after an early
                // failure; the handlers are removed from the event manager GetInstance returned,
                // and the socket client is shut down.
                closeNow.Set();
                events.UnregisterEvent(Event_SocketConnected.EVENT_ID, onConnected);
                events.UnregisterEvent(Event_SocketResponseMsg.EVENT_ID, onReplied);
                events.UnregisterEvent(Event_SocketDisConnect.EVENT_ID, onDisconnect);
                SocketClientFactory.ShutDown();
                server.Join(5000);
                listener.Stop();
            }
        }

        /// <summary>
        /// The game thread's frames: the event queue, then the socket client (when given), until done.
        /// </summary>
        static bool Pump(Func<bool> done, EventMgr events, ISocketClient client)
        {
            // Runs up to 500 rounds of a 10 ms sleep, so each wait takes about 5 seconds at most;
            // the condition is checked once more after the loop, so the last Update still counts.
            for (int i = 0; i < 500 && !done(); i++)
            {
                Thread.Sleep(10);
                events.Update();
                if (client != null) client.Update();
            }
            return done();
        }
    }
}
