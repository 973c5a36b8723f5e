// Stand-in for the game's servers, not the real ones: a plain program for local runs that answers
// the HTTP gate (GET /entry -> {"add":"127.0.0.1:<port>","msg":"<the data's gateMsg>"}) and the Pomelo game server over
// TCP, both bound to 127.0.0.1 only. It ends on Ctrl-C, SIGTERM or the close of standard input,
// kicking the connected clients.
//   dotnet run --project stubs/GameServer -- [--gate-port 3014] [--port 3010] [--heartbeat 30]
//       [--data player.json] [--save-dir DIR]
// The same settings may come from GAMESERVER_GATE_PORT, GAMESERVER_PORT, GAMESERVER_SAVE_DIR.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        static readonly List<Session> sessions = new List<Session>();
        static readonly ManualResetEventSlim stop = new ManualResetEventSlim();

        public static int Main(string[] args)
        {
            Dictionary<string, string> opt = new Dictionary<string, string>
            {
                ["gate-port"] = Environment.GetEnvironmentVariable("GAMESERVER_GATE_PORT") ?? "3014",
                ["port"] = Environment.GetEnvironmentVariable("GAMESERVER_PORT") ?? "3010",
                ["save-dir"] = Environment.GetEnvironmentVariable("GAMESERVER_SAVE_DIR") ?? "",
                ["heartbeat"] = "30",
                ["data"] = Path.Combine(AppContext.BaseDirectory, "player.json"),
            };
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (!args[i].StartsWith("--") || !opt.ContainsKey(args[i].Substring(2)))
                {
                    Console.Error.WriteLine("unknown option " + args[i]);
                    return 2;
                }
                opt[args[i].Substring(2)] = args[i + 1];
            }
            int gatePort = int.Parse(opt["gate-port"]), port = int.Parse(opt["port"]), heartbeat = int.Parse(opt["heartbeat"]);

            State state = new State(opt["data"], opt["save-dir"]);
            Routes routes = new Routes(state);

            TcpListener pomelo = new TcpListener(IPAddress.Loopback, port);
            pomelo.Start();
            HttpListener gate = new HttpListener();
            gate.Prefixes.Add("http://127.0.0.1:" + gatePort + "/");
            gate.Start();

            Console.WriteLine("game server stand-in: gate http://127.0.0.1:" + gatePort + "/entry, pomelo 127.0.0.1:" + port
                + ", " + new List<string>(routes.Names).Count + " routes" + (opt["save-dir"] != "" ? ", saving to " + opt["save-dir"] : ""));

            Packs.Address = "http://127.0.0.1:" + gatePort + "/res";
            new Thread(() => Gate(gate, port, (string)state.Data["gateMsg"] ?? "")) { IsBackground = true }.Start();
            new Thread(() => Accept(pomelo, heartbeat, routes)) { IsBackground = true }.Start();

            Console.CancelKeyPress += (o, e) => { e.Cancel = true; stop.Set(); };
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.Set(); }))
            {
                if (!StdinIsNull())
                {
                    new Thread(() => { while (Console.In.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
                }
                stop.Wait();
            }

            Console.WriteLine("stopping: kicking " + sessions.Count + " client(s)");
            lock (sessions)
            {
                foreach (Session s in sessions)
                {
                    s.SendKick("server shutdown");
                }
            }
            pomelo.Stop();
            gate.Close();
            state.Save();
            return 0;
        }

        /// <summary>Run with stdin from /dev/null (in the background), a closed stdin is no reason to stop.</summary>
        static bool StdinIsNull()
        {
            try
            {
                return File.ResolveLinkTarget("/proc/self/fd/0", true)?.FullName == "/dev/null";
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The gate answers the game server's address and its message (the data's "gateMsg": a maintenance notice,
        /// text then an optional "&lt;url&gt;" and a page; empty when none).</summary>
        static void Gate(HttpListener gate, int port, string msg)
        {
            while (gate.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = gate.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                bool entry = ctx.Request.Url.AbsolutePath == "/entry";
                byte[] pack = entry ? null : Packs.Get(ctx.Request.Url.AbsolutePath);
                Session.Log("gate " + ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery + (entry || pack != null ? "" : " -> 404"));
                byte[] body = pack ?? Encoding.UTF8.GetBytes(entry ? "{\"add\":\"127.0.0.1:" + port + "\",\"msg\":" + System.Text.Json.JsonSerializer.Serialize(msg) + "}" : "not found");
                ctx.Response.StatusCode = entry || pack != null ? 200 : 404;
                ctx.Response.ContentType = entry ? "application/json" : pack != null ? "application/octet-stream" : "text/plain";
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }

        static void Accept(TcpListener listener, int heartbeat, Routes routes)
        {
            while (true)
            {
                TcpClient c;
                try
                {
                    c = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                c.NoDelay = true;
                Session s = new Session(c, heartbeat, routes.Handle);
                lock (sessions)
                {
                    sessions.Add(s);
                }
                Session.Log("client connected " + c.Client.RemoteEndPoint);
                new Thread(() =>
                {
                    s.Run();
                    lock (sessions)
                    {
                        sessions.Remove(s);
                    }
                    Session.Log("client gone");
                }) { IsBackground = true }.Start();
            }
        }
    }
}
