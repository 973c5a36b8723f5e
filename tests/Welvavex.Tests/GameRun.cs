using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace Welvavex.Tests
{
    /// <summary>
    /// The program as a person runs it: the game server stand-in and examples/Player, each its own process,
    /// on free local ports and fresh data folders. Do sends Player commands and answers the screen after them.
    /// </summary>
    public sealed class GameRun : IDisposable
    {
        internal static readonly string Repo = FindRepo();
        static readonly string Config = AppContext.BaseDirectory.Contains("/Release/") ? "Release" : "Debug";

        Process server, player;
        readonly BlockingCollection<string> output = new BlockingCollection<string>();
        public readonly string Root = Path.Combine(Path.GetTempPath(), "welvavex-run-" + Guid.NewGuid().ToString("N"));
        public readonly StringBuilder Log = new StringBuilder();
        int gatePort, port;

        /// <summary>Starts the server (optionally with its own starting player file) and the Player, and runs
        /// the boot until the login screen shows.</summary>
        public static GameRun ToLogin(string playerJson = null)
        {
            GameRun run = new GameRun();
            run.StartServer(playerJson);
            run.StartPlayer();
            run.WaitFor("eStageLoginFrame", 600);
            return run;
        }

        /// <summary>Boots to the login screen, logs in by account as the server's starting player (player1/player1)
        /// on the account frame, enters the first server and waits for the home screen.</summary>
        public static GameRun ToHome(string playerJson = null)
        {
            GameRun run = Enter(playerJson);
            run.WaitFor("eStageHomeFrame", 600);
            return run;
        }

        /// <summary>Boots to the login screen, logs in by account as player1/player1 and sends the enter.</summary>
        public static GameRun Enter(string playerJson = null)
        {
            GameRun run = ToLogin(playerJson);
            run.Do("event eLoginSwitching", "run 5");
            run.Do("type account/LabelInput/Label player1", "type password/Label player1", "event eAccountEntryGame");
            run.WaitFor("user_account = \"player1\"", 300);
            run.Do("event eEntryGame");
            return run;
        }

        /// <summary>The server stand-in's starting player file (stubs/GameServer/player.json), changed for a test.</summary>
        public static string PlayerJson(Action<JsonObject> change)
        {
            JsonObject data = JsonNode.Parse(File.ReadAllText(Path.Combine(Repo, "stubs/GameServer/player.json"))).AsObject();
            change(data);
            return data.ToJsonString();
        }

        public void StartServer(string playerJson = null)
        {
            gatePort = FreePort();
            port = FreePort();
            string args = "--gate-port " + gatePort + " --port " + port + " --save-dir " + Path.Combine(Root, "server");
            if (playerJson != null)
            {
                Directory.CreateDirectory(Root);
                string file = Path.Combine(Root, "player.json");
                File.WriteAllText(file, playerJson);
                args += " --data " + file;
            }
            server = Launch(Path.Combine(Repo, "stubs/GameServer/bin", Config, "net10.0/GameServer.dll"), args, null);
            for (int i = 0; i < 100 && !Listening(port); i++) Thread.Sleep(100);
        }

        public void StopServer()
        {
            Kill(server);
            server = null;
        }

        /// <summary>Starts examples/Player on the data root (kept between runs of the same GameRun).</summary>
        public void StartPlayer()
        {
            player = Launch(Path.Combine(Repo, "examples/Player/bin", Config, "net10.0/Player.dll"), "\"" + Path.Combine(Root, "client") + "\"",
                "http://127.0.0.1:" + gatePort + "/entry?os=android&pf=original");
        }

        public void StopPlayer()
        {
            if (player != null && !player.HasExited)
            {
                player.StandardInput.WriteLine("quit");
                player.StandardInput.Close();
                player.WaitForExit(20000);
            }
            Kill(player);
            player = null;
        }

        /// <summary>Sends the commands, then `screen`, and answers all they printed.</summary>
        public string Do(params string[] commands)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string c in commands) player.StandardInput.WriteLine(c);
            player.StandardInput.WriteLine("screen");
            string line;
            while (output.TryTake(out line, 120000))
            {
                sb.AppendLine(line);
                if (line == "end of screen") return sb.ToString();
            }
            throw new TimeoutException("no screen from the Player:\n" + sb + "\n" + Log);
        }

        /// <summary>The formation frame's fight button, pressed again while the battle says its teams are not ready yet
        /// (they load while the frame already shows).</summary>
        public void Fight(string frame = "eStageBattleFrameEm")
        {
            for (int i = 0; i < 20; i++)
            {
                int refused = Count("There is no team to fight");
                Do("event eBattleFight " + frame, "run 30");
                if (Count("There is no team to fight") == refused) return;
            }
        }

        public int Count(string text)
        {
            lock (Log) return System.Text.RegularExpressions.Regex.Matches(Log.ToString(), System.Text.RegularExpressions.Regex.Escape(text)).Count;
        }

        /// <summary>Runs frames, 30 at a time, until the screen holds the text; answers that screen.</summary>
        public string WaitFor(string text, int maxFrames = 300)
        {
            string screen = "";
            for (int f = 0; f <= maxFrames; f += 30)
            {
                screen = Do("run 30");
                if (screen.Contains(text)) return screen;
            }
            throw new Xunit.Sdk.XunitException("'" + text + "' never showed; last screen:\n" + screen + "\nlog:\n" + Tail());
        }

        public string Tail()
        {
            lock (Log)
            {
                string s = Log.ToString();
                return s.Length > 6000 ? s.Substring(s.Length - 6000) : s;
            }
        }

        public void Dispose()
        {
            StopPlayer();
            StopServer();
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }

        Process Launch(string dll, string args, string entryUrl)
        {
            ProcessStartInfo psi = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + args)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                WorkingDirectory = Path.GetDirectoryName(dll),
            };
            if (entryUrl != null) psi.Environment["WELVAVEX_ENTRY_URL"] = entryUrl;
            Process p = Process.Start(psi);
            bool isPlayer = entryUrl != null;
            p.OutputDataReceived += (s, e) => { if (e.Data != null) { if (isPlayer) output.Add(e.Data); lock (Log) Log.AppendLine(e.Data); } };
            p.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (Log) Log.AppendLine(e.Data); };
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }

        static void Kill(Process p)
        {
            if (p == null) return;
            try { if (!p.HasExited) p.Kill(true); p.WaitForExit(10000); } catch (InvalidOperationException) { }
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int p = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return p;
        }

        static bool Listening(int port)
        {
            try { using (TcpClient c = new TcpClient()) { c.Connect(IPAddress.Loopback, port); return true; } }
            catch (SocketException) { return false; }
        }

        static string FindRepo()
        {
            string d = AppContext.BaseDirectory;
            while (d != null && !File.Exists(Path.Combine(d, "Welvavex.sln"))) d = Path.GetDirectoryName(d);
            return d;
        }
    }
}
