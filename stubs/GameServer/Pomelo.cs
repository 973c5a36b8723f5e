// Stand-in for the game's servers, not the real ones: one Pomelo connection over TCP. A package is
// 1 type byte (1 handshake, 2 handshake ack, 3 heartbeat, 4 data, 5 kick) + 3-byte big-endian length
// + body. A data message is a flag byte ((type << 1) | route compressed; 0 request, 1 notify,
// 2 response, 3 push), the id as a base-128 varint (request, response), the route as 1 length byte
// + UTF-8 (request, notify, push), then the JSON body.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class Session
    {
        const int Handshake = 1, HandshakeAck = 2, Heartbeat = 3, Data = 4, Kick = 5;
        const int Request = 0, Notify = 1, Response = 2, Push = 3;

        readonly TcpClient client;
        readonly NetworkStream stream;
        readonly object writeLock = new object();
        readonly Func<Session, string, JsonObject, JsonObject> onMessage;
        readonly int heartbeatSec;
        bool working;

        public Account Account;
        public JsonObject Player;
        /// <summary>Pushes a handler queued; they go out after its reply.</summary>
        public List<KeyValuePair<string, JsonObject>> Pending = new List<KeyValuePair<string, JsonObject>>();

        public Session(TcpClient client, int heartbeatSec, Func<Session, string, JsonObject, JsonObject> onMessage)
        {
            this.client = client;
            this.stream = client.GetStream();
            this.heartbeatSec = heartbeatSec;
            this.onMessage = onMessage;
        }

        /// <summary>Reads packages until the peer closes; runs on its own thread.</summary>
        public void Run()
        {
            try
            {
                byte[] head = new byte[4];
                while (ReadFull(head, 4))
                {
                    int len = (head[1] << 16) | (head[2] << 8) | head[3];
                    byte[] body = new byte[len];
                    if (!ReadFull(body, len))
                    {
                        break;
                    }
                    switch (head[0])
                    {
                        case Handshake:
                            Log("handshake " + Encoding.UTF8.GetString(body));
                            // Pomelo's own server answers a handshake whose body lacks a sys field
                            // with code 500, but this stub answers code 200 to any handshake body
                            // and only logs it.
                            JsonObject sys = new JsonObject { ["heartbeat"] = heartbeatSec, ["dict"] = new JsonObject(), ["protos"] = new JsonObject() };
                            Send(Handshake, Encoding.UTF8.GetBytes(new JsonObject { ["code"] = 200, ["sys"] = sys, ["user"] = new JsonObject() }.ToJsonString()));
                            break;
                        case HandshakeAck:
                            working = true;
                            break;
                        case Heartbeat:
                            Send(Heartbeat, new byte[0]);
                            break;
                        case Data:
                            if (working)
                            {
                                OnData(body);
                            }
                            break;
                        case Kick:
                            return;
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                Close();
            }
        }

        void OnData(byte[] body)
        {
            int off = 0;
            int flag = body[off++];
            int type = (flag >> 1) & 0x7;
            uint id = 0;
            if (type == Request)
            {
                int shift = 0;
                byte b;
                do
                {
                    b = body[off++];
                    id |= (uint)(b & 0x7f) << shift;
                    shift += 7;
                }
                while ((b & 0x80) != 0);
            }
            if ((flag & 1) != 0)
            {
                Log("compressed route refused: no route dictionary was given");
                return;
            }
            int rlen = body[off++];
            string route = Encoding.UTF8.GetString(body, off, rlen);
            off += rlen;
            JsonObject msg = off < body.Length ? JsonNode.Parse(Encoding.UTF8.GetString(body, off, body.Length - off)) as JsonObject : null;
            JsonObject reply = onMessage(this, route, msg ?? new JsonObject());
            if (type == Request)
            {
                List<byte> buf = new List<byte> { (byte)(Response << 1) };
                do
                {
                    byte b = (byte)(id & 0x7f);
                    id >>= 7;
                    buf.Add(id != 0 ? (byte)(b | 0x80) : b);
                }
                while (id != 0);
                buf.AddRange(Encoding.UTF8.GetBytes((reply ?? new JsonObject { ["code"] = 200 }).ToJsonString()));
                Send(Data, buf.ToArray());
            }
            foreach (KeyValuePair<string, JsonObject> push in Pending)
            {
                SendPush(push.Key, push.Value);
            }
            Pending.Clear();
        }

        /// <summary>Sends a push on route (the routes the client registers with pc.on).</summary>
        public void SendPush(string route, JsonObject body)
        {
            if (!working)
            {
                return;
            }
            byte[] r = Encoding.UTF8.GetBytes(route);
            List<byte> buf = new List<byte> { (byte)(Push << 1), (byte)r.Length };
            buf.AddRange(r);
            buf.AddRange(Encoding.UTF8.GetBytes(body.ToJsonString()));
            Send(Data, buf.ToArray());
        }

        public void SendKick(string reason)
        {
            Send(Kick, Encoding.UTF8.GetBytes(new JsonObject { ["reason"] = reason }.ToJsonString()));
            Close();
        }

        void Send(int type, byte[] body)
        {
            byte[] pkg = new byte[4 + body.Length];
            pkg[0] = (byte)type;
            pkg[1] = (byte)(body.Length >> 16);
            pkg[2] = (byte)(body.Length >> 8);
            pkg[3] = (byte)body.Length;
            Buffer.BlockCopy(body, 0, pkg, 4, body.Length);
            try
            {
                lock (writeLock)
                {
                    stream.Write(pkg, 0, pkg.Length);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                Close();
            }
        }

        bool ReadFull(byte[] buf, int len)
        {
            int got = 0;
            while (got < len)
            {
                int n = stream.Read(buf, got, len - got);
                if (n <= 0)
                {
                    return false;
                }
                got += n;
            }
            return true;
        }

        public void Close()
        {
            working = false;
            client.Close();
        }

        public static void Log(string s)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + s);
        }
    }
}
