// Stand-in for the game's servers, not the real ones: the accounts and players it keeps in memory.
// The starting data (servers, names, the starting account and player, the other players) is
// player.json beside this file; with a save folder set, the accounts are written to state.json there.
// The static tables are the client's static_client.sql, copied beside this program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class Account
    {
        public string userid, token, username, account, password, uuid;
        public int server;
        /// <summary>The player on each server id, in the wire shape of the entry reply ("x" holds the server's own extras).</summary>
        public Dictionary<int, JsonObject> players = new Dictionary<int, JsonObject>();
    }

    public class State
    {
        public JsonObject Data;
        public List<Account> Accounts = new List<Account>();
        readonly string savePath;
        int nextId = 10001;
        readonly Random rnd = new Random();
        readonly string[] sql = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "static_client.sql"));

        public State(string dataFile, string saveDir)
        {
            Data = JsonNode.Parse(File.ReadAllText(dataFile)).AsObject();
            savePath = string.IsNullOrEmpty(saveDir) ? null : Path.Combine(saveDir, "state.json");
            if (savePath != null && File.Exists(savePath))
            {
                JsonObject saved = JsonNode.Parse(File.ReadAllText(savePath)).AsObject();
                nextId = (int)saved["nextId"];
                foreach (JsonObject a in saved["accounts"].AsArray())
                {
                    Account acc = ReadAccount(a);
                    foreach (KeyValuePair<string, JsonNode> kv in a["players"].AsObject())
                    {
                        acc.players[int.Parse(kv.Key)] = kv.Value.DeepClone().AsObject();
                    }
                    Accounts.Add(acc);
                }
                return;
            }
            foreach (JsonObject a in Data["accounts"].AsArray())
            {
                Account acc = ReadAccount(a);
                if (a["withPlayer"] != null && (bool)a["withPlayer"])
                {
                    acc.players[acc.server] = NewPlayer(acc, (string)a["playerName"]);
                }
                Accounts.Add(acc);
                nextId = Math.Max(nextId, int.Parse(acc.userid) + 1);
            }
        }

        Account ReadAccount(JsonObject a)
        {
            return new Account
            {
                userid = (string)a["userid"], token = (string)a["token"], username = (string)a["username"],
                account = (string)a["account"], password = (string)a["password"], uuid = (string)a["uuid"], server = (int)a["server"]
            };
        }

        public Account NewAccount(string uuid, string account, string password)
        {
            Account acc = new Account { userid = (nextId++).ToString(), uuid = uuid, account = account, password = password, server = ServerIds()[0] };
            acc.username = account ?? ("guest" + acc.userid);
            acc.token = NewToken();
            Accounts.Add(acc);
            return acc;
        }

        public string NewToken()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>A new player is a copy of the data file's "player" with the chosen name.</summary>
        public JsonObject NewPlayer(Account acc, string name)
        {
            JsonObject p = Data["player"].DeepClone().AsObject();
            p["meta"]["player_name"] = name;
            p["x"]["player_id"] = acc.userid;
            p["arenaInfo"]["player_id"] = acc.userid;
            p["sign"]["month"] = DateTime.Now.Month;
            return p;
        }

        public List<int> ServerIds()
        {
            return Data["servers"].AsArray().Select(s => (int)s["server_id"]).ToList();
        }

        public bool NameTaken(string name)
        {
            return Accounts.Any(a => a.players.Values.Any(p => (string)p["meta"]["player_name"] == name))
                || Others().Any(o => (string)o["player_name"] == name);
        }

        /// <summary>The other players (friends, rivals, arena ranks, rob targets), as in the data file.</summary>
        public IEnumerable<JsonObject> Others()
        {
            return Data["others"].AsArray().Select(o => o.AsObject());
        }

        public JsonObject Other(string id)
        {
            return Others().FirstOrDefault(o => (string)o["player_id"] == id);
        }

        /// <summary>A static table's rows as static_client.sql inserts them (column to value, the columns left out are 0).</summary>
        public IEnumerable<JsonObject> Rows(string table)
        {
            return sql.Where(l => l.StartsWith("INSERT INTO " + table + " (")).Select(l => l.Split(new[] { " (", ") VALUES (", ");" }, StringSplitOptions.None))
                .Select(p => new JsonObject(p[1].Split(", ").Zip(p[2].Split(", "), (k, v) => KeyValuePair.Create(k, (JsonNode)v.Trim('\'')))));
        }

        public int Rand(int max)
        {
            lock (rnd)
            {
                return rnd.Next(max);
            }
        }

        public void Save()
        {
            if (savePath == null)
            {
                return;
            }
            JsonArray accs = new JsonArray();
            lock (this)
            {
                foreach (Account a in Accounts)
                {
                    JsonObject players = new JsonObject();
                    foreach (KeyValuePair<int, JsonObject> kv in a.players)
                    {
                        players[kv.Key.ToString()] = kv.Value.DeepClone();
                    }
                    accs.Add(new JsonObject
                    {
                        ["userid"] = a.userid, ["token"] = a.token, ["username"] = a.username, ["account"] = a.account,
                        ["password"] = a.password, ["uuid"] = a.uuid, ["server"] = a.server, ["players"] = players
                    });
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(savePath));
            File.WriteAllText(savePath, new JsonObject { ["nextId"] = nextId, ["accounts"] = accs }.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
