/*
 * Keeps one TCP link to a Pomelo server and is used in the order initClient, connect, then
 * request, notify and on, with HeartBeat called periodically. Outgoing data is framed by
 * EncodeMessage and SendPackage under sendLock. Replies are matched to their callbacks by request
 * id through routeMap and callbacks, which the caller's thread and the read thread share under
 * mapLock. Pushes and the "disconnect" and "onKick" events go through eventMap. Dispose is the
 * single close path, reached from disconnect, the heartbeat limit, a failed send or the end of the
 * read loop.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SimpleJson;

namespace Pomelo.DotNetClient
{
    /// <summary>
    /// A Pomelo client over one TCP socket. A package is 1 type byte (PackageType) and 3 length
    /// bytes, big-endian, then the body. A data package holds one message: a flag byte
    /// (MessageType &lt;&lt; 1 | route compressed), the request id as a base-128 varint for requests
    /// and responses, the route (1 length byte + UTF-8, or a 2-byte code from the handshake dict)
    /// for requests, notifies and pushes, then the JSON body.
    /// Reads run on their own thread, and every callback (replies, pushes, "disconnect") is called
    /// on that thread; the caller hands them on to its main loop.
    /// </summary>
    public class PomeloClient : IDisposable
    {
        /// <summary>
        /// The three length bytes after the type byte can carry a body length of up to 16,777,215.
        /// </summary>
        const int HEAD_LENGTH = 4;
        /// <summary>
        /// The handshake reply's "code" must equal this, or the link is closed and the handshake
        /// callback is never called.
        /// </summary>
        const int RES_OK = 200;
        /// <summary>
        /// Milliseconds waited for each resolved address before the next one is tried.
        /// </summary>
        const int CONNECT_TIMEOUT = 5000;
        /// <summary>
        /// HeartBeat calls in a row that see nothing from the server before the link is given up.
        /// </summary>
        const int MAX_HEARTBEAT_NO_DATA = 5;

        /// <summary>
        /// Why the last close happened: initClient resets it to eNone, and HeartBeat sets
        /// eReceiveNothing before its Dispose, so "disconnect" handlers can read the reason.
        /// </summary>
        public EDisposeType eDisposeType = EDisposeType.eNone;

        private Socket socket;
        private Thread receiveThread;
        private ProtocolState protocolState = ProtocolState.closed;
        /// <summary>
        /// Starts true, so IsConnect and SendPackage refuse everything until initClient has
        /// connected.
        /// </summary>
        private bool disposed = true;

        /// <summary>
        /// Every socket.Send and the flip of disposed in Dispose happen under this lock, so two
        /// packages never interleave on the wire and no send overlaps the close.
        /// </summary>
        private object sendLock = new object();
        /// <summary>
        /// Guards reqId and all the route, callback and handler dictionaries shared by the caller's
        /// thread and the read thread.
        /// </summary>
        private object mapLock = new object();

        /// <summary>
        /// Next request id; it starts at 1 and skips 0 after wrapping.
        /// </summary>
        private uint reqId = 1;
        /// <summary>
        /// Request id to route; a response carries no route, so its route is restored from here.
        /// Entries go when the reply arrives or when Dispose runs.
        /// </summary>
        private Dictionary<uint, string> routeMap = new Dictionary<uint, string>();
        private Dictionary<uint, Action<string, JsonObject>> callbacks = new Dictionary<uint, Action<string, JsonObject>>();
        /// <summary>
        /// Kept across Dispose but cleared by initClient, so handlers must be added after
        /// initClient.
        /// </summary>
        private Dictionary<string, List<Action<JsonObject>>> eventMap = new Dictionary<string, List<Action<JsonObject>>>();

        /// <summary>
        /// Route-to-code and code-to-route tables, both filled from the handshake reply's "dict".
        /// </summary>
        private Dictionary<string, ushort> routeDict = new Dictionary<string, ushort>();
        private Dictionary<ushort, string> routeAbbrs = new Dictionary<ushort, string>();

        private Action<JsonObject> handshakeCb;
        /// <summary>
        /// HeartBeat calls since the last complete package arrived; HeartBeat raises it and the
        /// read thread zeroes it, both with Interlocked.
        /// </summary>
        private int heartbeatNoData;

        public PomeloClient()
        {
        }

        /// <summary>
        /// Opens the TCP connection and starts the read thread. A client that was disposed may be
        /// opened again; handlers and pending requests of the old connection are dropped.
        /// </summary>
        public bool initClient(string host, int port)
        {
            // A live link is kept as is, with its handlers and pending requests.
            if (IsConnect())
            {
                return true;
            }

            // Clears eventMap too, so handlers registered with on before initClient are lost.
            lock (mapLock)
            {
                routeMap.Clear();
                callbacks.Clear();
                eventMap.Clear();
                routeDict.Clear();
                routeAbbrs.Clear();
            }
            eDisposeType = EDisposeType.eNone;
            heartbeatNoData = 0;
            handshakeCb = null;

            Socket s = null;
            try
            {
                // Tries each resolved address in turn; the first that connects within
                // CONNECT_TIMEOUT is kept.
                IPAddress[] addrs = Dns.GetHostAddresses(host);
                foreach (IPAddress addr in addrs)
                {
                    s = new Socket(addr.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                    s.NoDelay = true;
                    IAsyncResult ar = s.BeginConnect(new IPEndPoint(addr, port), null, null);
                    // WaitOne only says the attempt finished; Connected tells whether it
                    // succeeded.
                    if (ar.AsyncWaitHandle.WaitOne(CONNECT_TIMEOUT) && s.Connected)
                    {
                        s.EndConnect(ar);
                        break;
                    }
                    s.Close();
                    s = null;
                }
            }
            catch (Exception e)
            {
                // An exception from DNS or EndConnect abandons the addresses not yet tried.
                Console.WriteLine("PomeloClient connect failed: " + e.Message);
                if (s != null)
                {
                    s.Close();
                }
                s = null;
            }

            if (s == null)
            {
                return false;
            }

            // Set before the thread starts, so its first check of disposed lets the loop run.
            socket = s;
            disposed = false;
            protocolState = ProtocolState.start;

            receiveThread = new Thread(ReceiveLoop);
            receiveThread.IsBackground = true;
            receiveThread.Name = "PomeloReceive";
            // The socket is passed in, so the loop keeps reading its own socket and can later tell
            // whether a newer link has replaced it.
            receiveThread.Start(s);
            return true;
        }

        /// <summary>
        /// Sends the handshake. cb gets the "user" part of the server's reply once the handshake
        /// ack is sent and requests may go out.
        /// </summary>
        public void connect(JsonObject user, Action<JsonObject> cb)
        {
            // The handshake body is {"sys": {...}, "user": user or {}}.
            JsonObject sys = new JsonObject();
            sys["version"] = "0.3.0";
            sys["type"] = "unity-socket";
            JsonObject msg = new JsonObject();
            msg["sys"] = sys;
            msg["user"] = user != null ? user : new JsonObject();

            // Stored before the send, so a reply arriving at once on the read thread finds the
            // callback and the handshaking state.
            handshakeCb = cb;
            protocolState = ProtocolState.handshaking;
            SendPackage(PackageType.PKG_HANDSHAKE, Encoding.UTF8.GetBytes(SimpleJson.SimpleJson.SerializeObject(msg)));
        }

        public bool IsConnect()
        {
            // The field is read once into a local, so every check tests the same socket.
            Socket s = socket;
            return !disposed && s != null && s.Connected && protocolState != ProtocolState.closed;
        }

        /// <summary>
        /// Sends a request. cb gets the route and the reply body on the read thread.
        /// </summary>
        public void request(string route, JsonObject msg, Action<string, JsonObject> cb)
        {
            uint id;
            // The id and callback are stored before the message is sent, so a fast reply always
            // finds them.
            lock (mapLock)
            {
                id = reqId++;
                // After id 4294967295 is handed out, reqId wraps to 0 and is moved on to 1.
                if (reqId == 0)
                {
                    reqId = 1;
                }
                routeMap[id] = route;
                callbacks[id] = cb;
            }
            // A request made before the handshake completes is still sent; SendMessage only logs
            // it.
            SendMessage(MessageType.MSG_REQUEST, id, route, msg);
        }

        public void notify(string route, JsonObject msg)
        {
            // Id 0 is never written, because EncodeMessage writes ids only for requests and
            // responses.
            SendMessage(MessageType.MSG_NOTIFY, 0, route, msg);
        }

        /// <summary>
        /// Adds a handler for a push route, or for "disconnect" (called once when the link closes)
        /// or "onKick" (the server's kick).
        /// </summary>
        public void on(string eventName, Action<JsonObject> cb)
        {
            // Duplicates are not checked: the same handler added twice runs twice.
            lock (mapLock)
            {
                List<Action<JsonObject>> list;
                if (!eventMap.TryGetValue(eventName, out list))
                {
                    list = new List<Action<JsonObject>>();
                    eventMap.Add(eventName, list);
                }
                list.Add(cb);
            }
        }

        /// <summary>
        /// Sends one heartbeat. Called by the game's connection check; when MAX_HEARTBEAT_NO_DATA
        /// calls in a row have seen nothing from the server, the link is closed with eReceiveNothing.
        /// </summary>
        public void HeartBeat()
        {
            // No heartbeat goes out before the handshake succeeds or after the link is closed.
            if (!IsConnect() || protocolState != ProtocolState.working)
            {
                return;
            }

            // With the limit of 5, five calls in a row without a received package each send a
            // heartbeat, and the sixth sees 6 and closes the link.
            if (Interlocked.Increment(ref heartbeatNoData) > MAX_HEARTBEAT_NO_DATA)
            {
                eDisposeType = EDisposeType.eReceiveNothing;
                Dispose();
                return;
            }
            SendPackage(PackageType.PKG_HEARTBEAT, new byte[0]);
        }

        public void disconnect()
        {
            Dispose();
        }

        /// <summary>
        /// Closes the socket once and calls the "disconnect" handlers. Further calls do nothing.
        /// </summary>
        public void Dispose()
        {
            Socket s;
            // The check and the flip of disposed share one lock, so when the caller and the read
            // thread close at once only one of them runs the rest.
            lock (sendLock)
            {
                if (disposed)
                {
                    return;
                }
                disposed = true;
                protocolState = ProtocolState.closed;
                s = socket;
            }

            if (s != null)
            {
                try
                {
                    // Shutdown may throw on a socket that is already broken; this is ignored, so
                    // Close still runs.
                    s.Shutdown(SocketShutdown.Both);
                }
                catch (Exception)
                {
                }
                // Closing the socket ends the read thread's blocked Receive; that thread's own
                // Dispose call then returns at the disposed check.
                s.Close();
            }

            // Pending request callbacks are dropped without being called.
            lock (mapLock)
            {
                routeMap.Clear();
                callbacks.Clear();
            }
            // Handlers get null and run on whichever thread called Dispose, with no lock held.
            InvokeEvent("disconnect", null);
        }

        #region Encoding

        private void SendMessage(MessageType type, uint id, string route, JsonObject msg)
        {
            // This only logs; the message is sent anyway.
            if (protocolState != ProtocolState.working)
            {
                Console.WriteLine("PomeloClient send before handshake: " + route);
            }
            SendPackage(PackageType.PKG_DATA, EncodeMessage(type, id, route, msg));
        }

        private byte[] EncodeMessage(MessageType type, uint id, string route, JsonObject msg)
        {
            List<byte> buf = new List<byte>();
            ushort code = 0;
            bool compressRoute = false;
            lock (mapLock)
            {
                // A route is compressed only when the handshake dict has a code for it.
                compressRoute = route != null && routeDict.TryGetValue(route, out code);
            }

            // The message type goes in bit 1 and up, and bit 0 marks a compressed route.
            buf.Add((byte)(((int)type << 1) | (compressRoute ? 1 : 0)));

            if (type == MessageType.MSG_REQUEST || type == MessageType.MSG_RESPONSE)
            {
                // Id 300 becomes 0xAC 0x02: the low 7 bits (44) with the continue bit set, then 2.
                uint n = id;
                do
                {
                    byte b = (byte)(n & 0x7f);
                    n >>= 7;
                    if (n != 0)
                    {
                        b |= 0x80;
                    }
                    buf.Add(b);
                } while (n != 0);
            }

            // Responses carry no route.
            if (type != MessageType.MSG_RESPONSE)
            {
                if (compressRoute)
                {
                    // The code is written big-endian.
                    buf.Add((byte)(code >> 8));
                    buf.Add((byte)(code & 0xff));
                }
                else
                {
                    byte[] r = Encoding.UTF8.GetBytes(route ?? string.Empty);
                    // The single length byte caps the route at 255 UTF-8 bytes, counted in bytes,
                    // not characters.
                    if (r.Length > 255)
                    {
                        throw new ArgumentException("route too long: " + route);
                    }
                    buf.Add((byte)r.Length);
                    buf.AddRange(r);
                }
            }

            // A null msg is sent as {}.
            buf.AddRange(Encoding.UTF8.GetBytes(SimpleJson.SimpleJson.SerializeObject(msg != null ? msg : new JsonObject())));
            return buf.ToArray();
        }

        private void SendPackage(PackageType type, byte[] body)
        {
            // A null or empty body gives a package of the 4-byte head only.
            int len = body == null ? 0 : body.Length;
            byte[] pkg = new byte[HEAD_LENGTH + len];
            pkg[0] = (byte)type;
            // A body of 300 bytes gives the length bytes 00 01 2C.
            pkg[1] = (byte)((len >> 16) & 0xff);
            pkg[2] = (byte)((len >> 8) & 0xff);
            pkg[3] = (byte)(len & 0xff);
            if (len > 0)
            {
                Buffer.BlockCopy(body, 0, pkg, HEAD_LENGTH, len);
            }

            bool failed = false;
            lock (sendLock)
            {
                // After a close, sends are dropped without an error.
                if (disposed || socket == null)
                {
                    return;
                }
                try
                {
                    socket.Send(pkg);
                }
                catch (Exception e)
                {
                    Console.WriteLine("PomeloClient send failed: " + e.Message);
                    failed = true;
                }
            }
            // Dispose runs after the lock is released, so the "disconnect" handlers don't run
            // while sendLock is held.
            if (failed)
            {
                Dispose();
            }
        }

        #endregion

        #region Decoding

        private void ReceiveLoop(object state)
        {
            Socket s = (Socket)state;
            byte[] head = new byte[HEAD_LENGTH];
            try
            {
                // Checked before each package, so a close by another thread ends the loop.
                while (!disposed)
                {
                    // False means the server closed the link.
                    if (!ReadFull(s, head, HEAD_LENGTH))
                    {
                        break;
                    }
                    // Length bytes 00 01 2C give 300.
                    int len = (head[1] << 16) | (head[2] << 8) | head[3];
                    byte[] body = new byte[len];
                    if (len > 0 && !ReadFull(s, body, len))
                    {
                        break;
                    }
                    // Any complete package, a heartbeat included, counts as a sign of life for
                    // HeartBeat.
                    Interlocked.Exchange(ref heartbeatNoData, 0);
                    if (!ProcessPackage((PackageType)head[0], body))
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // After Dispose the blocked Receive fails, and that is not logged.
                if (!disposed)
                {
                    Console.WriteLine("PomeloClient receive failed: " + e.Message);
                }
            }

            // The server closed the link, or it failed: tell the "disconnect" handlers.
            if (s == socket)
            {
                // Only the thread still reading the client's current socket closes it; an old
                // thread that ends after initClient opened a new link leaves that link alone.
                Dispose();
            }
        }

        /// <summary>
        /// Receive may return fewer bytes than asked for, so this loops until len bytes have
        /// arrived; 0 bytes means the peer closed.
        /// </summary>
        private static bool ReadFull(Socket s, byte[] buf, int len)
        {
            int got = 0;
            while (got < len)
            {
                int n = s.Receive(buf, got, len - got, SocketFlags.None);
                if (n <= 0)
                {
                    return false;
                }
                got += n;
            }
            return true;
        }

        /// <summary>
        /// Returns false when the link must close.
        /// </summary>
        private bool ProcessPackage(PackageType type, byte[] body)
        {
            switch (type)
            {
                case PackageType.PKG_HANDSHAKE:
                    return ProcessHandshake(body);
                case PackageType.PKG_HEARTBEAT:
                    // The read loop has already zeroed the heartbeat counter; nothing else is
                    // done.
                    return true;
                case PackageType.PKG_DATA:
                    // Data that arrives before the handshake completes is dropped.
                    if (protocolState == ProtocolState.working)
                    {
                        ProcessMessage(body);
                    }
                    return true;
                case PackageType.PKG_KICK:
                    // The kick body is parsed from offset 0 and passed to the "onKick" handlers;
                    // returning false ends the loop, which leads to Dispose.
                    InvokeEvent("onKick", ParseBody(body, 0));
                    return false;
                default:
                    // Unknown package types are ignored.
                    return true;
            }
        }

        private bool ProcessHandshake(byte[] body)
        {
            // The server may deflate the handshake reply; plain JSON starts with '{'.
            string str;
            if (body.Length > 0 && body[0] != (byte)'{')
            {
                str = HandShakeZipDecompress.Decompress(body);
            }
            else
            {
                str = Encoding.UTF8.GetString(body);
            }

            JsonObject jo = SimpleJson.SimpleJson.DeserializeObject(str) as JsonObject;
            // A missing code or a code other than 200 closes the link.
            if (jo == null || !jo.ContainsKey("code") || Convert.ToInt32(jo["code"]) != RES_OK)
            {
                Console.WriteLine("PomeloClient handshake refused: " + str);
                return false;
            }

            object sysObj;
            // The dict is optional; without it every route is sent as a string.
            if (jo.TryGetValue("sys", out sysObj) && sysObj is JsonObject)
            {
                JsonObject sys = (JsonObject)sysObj;
                object dictObj;
                if (sys.TryGetValue("dict", out dictObj) && dictObj is JsonObject)
                {
                    lock (mapLock)
                    {
                        foreach (KeyValuePair<string, object> kv in (JsonObject)dictObj)
                        {
                            // Each code must fit a ushort, and it is stored in both directions.
                            ushort code = Convert.ToUInt16(kv.Value);
                            routeDict[kv.Key] = code;
                            routeAbbrs[code] = kv.Key;
                        }
                    }
                }
            }

            // The ack goes out before the state becomes working and before the callback runs, so
            // requests sent from the callback follow it and are not logged as early.
            SendPackage(PackageType.PKG_HANDSHAKE_ACK, new byte[0]);
            protocolState = ProtocolState.working;

            // Taken and cleared, so the callback runs at most once for each connect.
            Action<JsonObject> cb = handshakeCb;
            handshakeCb = null;
            if (cb != null)
            {
                object user;
                jo.TryGetValue("user", out user);
                // A missing "user" part gives an empty object.
                cb(user as JsonObject ?? new JsonObject());
            }
            return true;
        }

        private void ProcessMessage(byte[] body)
        {
            int offset = 0;
            // The flag byte is decoded as EncodeMessage wrote it.
            byte flag = body[offset++];
            MessageType type = (MessageType)(flag >> 1);
            bool compressRoute = (flag & 0x1) == 1;

            uint id = 0;
            if (type == MessageType.MSG_REQUEST || type == MessageType.MSG_RESPONSE)
            {
                // The bytes 0xAC 0x02 decode to 44 | (2 << 7) = 300.
                int shift = 0;
                byte b;
                do
                {
                    b = body[offset++];
                    id |= (uint)(b & 0x7f) << shift;
                    shift += 7;
                } while ((b & 0x80) != 0);
            }

            string route = null;
            if (type == MessageType.MSG_REQUEST || type == MessageType.MSG_NOTIFY || type == MessageType.MSG_PUSH)
            {
                if (compressRoute)
                {
                    ushort code = (ushort)((body[offset] << 8) | body[offset + 1]);
                    offset += 2;
                    lock (mapLock)
                    {
                        // An unknown code leaves route null, and a push with a null route is
                        // dropped below.
                        routeAbbrs.TryGetValue(code, out route);
                    }
                }
                else
                {
                    int rlen = body[offset++];
                    route = Encoding.UTF8.GetString(body, offset, rlen);
                    offset += rlen;
                }
            }

            JsonObject msg = ParseBody(body, offset);

            if (type == MessageType.MSG_RESPONSE)
            {
                // A response's route comes from routeMap, since the message has none.
                Action<string, JsonObject> cb = null;
                lock (mapLock)
                {
                    if (callbacks.TryGetValue(id, out cb))
                    {
                        callbacks.Remove(id);
                    }
                    if (routeMap.TryGetValue(id, out route))
                    {
                        routeMap.Remove(id);
                    }
                }
                // A reply whose id is unknown, for example one already cleared by Dispose, is
                // ignored.
                if (cb != null)
                {
                    cb(route, msg);
                }
            }
            else if (type == MessageType.MSG_PUSH && route != null)
            {
                // Only pushes reach handlers; requests and notifies from the server are decoded
                // and dropped.
                InvokeEvent(route, msg);
            }
        }

        private static JsonObject ParseBody(byte[] body, int offset)
        {
            // An empty tail gives {}, and so does JSON that is not an object.
            if (body == null || body.Length <= offset)
            {
                return new JsonObject();
            }
            string str = Encoding.UTF8.GetString(body, offset, body.Length - offset);
            return SimpleJson.SimpleJson.DeserializeObject(str) as JsonObject ?? new JsonObject();
        }

        #endregion

        private void InvokeEvent(string eventName, JsonObject msg)
        {
            List<Action<JsonObject>> list = null;
            lock (mapLock)
            {
                List<Action<JsonObject>> found;
                if (eventMap.TryGetValue(eventName, out found))
                {
                    // The handlers are copied under the lock and run outside it, so a handler can
                    // call on() without changing the list being walked.
                    list = new List<Action<JsonObject>>(found);
                }
            }
            if (list == null)
            {
                return;
            }
            foreach (Action<JsonObject> cb in list)
            {
                // A handler that throws is logged, and the later handlers still run.
                try
                {
                    cb(msg);
                }
                catch (Exception e)
                {
                    Console.WriteLine("PomeloClient handler of " + eventName + " failed: " + e);
                }
            }
        }
    }
}
