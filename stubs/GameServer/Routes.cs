// Stand-in for the game's servers, not the real ones: the answer to every request route the client
// names, with the fields its reply classes read, from the player state in State. Error codes are the
// client's ErrorCode values. No charge is ever paid: the order routes answer unpaid.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class Routes
    {
        const int OK = 200, FAILED = 500, NO_GOLD = 9991, NO_DIAMOND = 9992;
        readonly State st;
        readonly Dictionary<string, Func<Session, JsonObject, JsonObject>> table = new Dictionary<string, Func<Session, JsonObject, JsonObject>>();

        public Routes(State st)
        {
            this.st = st;
            Init();
            Login();
            Home();
            Map();
            Cards();
            Gacha();
            Equipment();
            Friends();
            Mail();
            Arena();
            Shop();
            Glory();
            Tower();
            Orders();
        }

        public IEnumerable<string> Names { get { return table.Keys; } }

        /// <summary>Answers one request or notify. backend.* routes need an entered player.</summary>
        public JsonObject Handle(Session s, string route, JsonObject q)
        {
            Func<Session, JsonObject, JsonObject> h;
            if (!table.TryGetValue(route, out h))
            {
                Session.Log("unknown route " + route);
                return Err(FAILED);
            }
            if (route.StartsWith("backend.") && s.Player == null)
            {
                return Err(1009);
            }
            JsonObject r;
            lock (st)
            {
                try
                {
                    r = h(s, q);
                }
                catch (Exception e)
                {
                    // A request the handler can't read (a missing or mistyped field) fails alone.
                    Session.Log(route + " failed: " + e.Message);
                    s.Pending.Clear();
                    r = Err(FAILED);
                }
            }
            Session.Log(route + " " + q.ToJsonString() + " -> " + (int)r["code"]);
            return r;
        }

        void On(string route, Func<Session, JsonObject, JsonObject> h)
        {
            table[route] = h;
        }

        // ---- helpers ----

        static JsonObject Ok(params object[] kv)
        {
            JsonObject o = new JsonObject { ["code"] = OK };
            for (int i = 0; i < kv.Length; i += 2)
            {
                object v = kv[i + 1];
                o[(string)kv[i]] = v is JsonNode n ? n.DeepClone() : v == null ? null : JsonValue.Create(v);
            }
            return o;
        }

        static JsonObject Err(int code)
        {
            return new JsonObject { ["code"] = code };
        }

        static int I(JsonNode n)
        {
            if (n == null)
            {
                return 0;
            }
            double d;
            string t = n.GetValueKind() == System.Text.Json.JsonValueKind.String ? (string)n : n.ToJsonString();
            return double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
        }

        static string S(JsonNode n)
        {
            return n == null ? null : n.GetValueKind() == System.Text.Json.JsonValueKind.String ? (string)n : n.ToJsonString();
        }

        static JsonObject Meta(Session s) { return s.Player["meta"].AsObject(); }
        static JsonObject X(Session s) { return s.Player["x"].AsObject(); }
        static JsonObject Pkg(Session s) { return s.Player["player_pkg"].AsObject(); }
        static JsonArray A(JsonNode o, string key) { return o[key].AsArray(); }

        static JsonObject Find(JsonArray a, string key, int v)
        {
            return a.Select(n => n.AsObject()).FirstOrDefault(n => I(n[key]) == v);
        }

        static void Add(JsonObject o, string key, int d)
        {
            o[key] = I(o[key]) + d;
        }

        /// <summary>Takes n of a meta value (gold, diamond, energy...) if there is enough.</summary>
        static bool Pay(Session s, string key, int n)
        {
            if (I(Meta(s)[key]) < n)
            {
                return false;
            }
            Add(Meta(s), key, -n);
            return true;
        }

        static void Push(Session s, string route, string key, JsonNode value)
        {
            s.Pending.Add(new KeyValuePair<string, JsonObject>(route, new JsonObject { [key] = value.DeepClone() }));
        }

        static void PushMeta(Session s) { Push(s, "updateMeta", "meta", Meta(s)); }
        static void PushCard(Session s, JsonObject c) { Push(s, "updateCard", "card", new JsonArray(c.DeepClone())); }

        int Price(string key) { return I(st.Data["prices"][key]); }
        JsonObject Row(string table, int id) { return st.Rows(table).FirstOrDefault(r => I(r["id"]) == id); }
        int NextId(Session s) { Add(X(s), "nextId", 1); return I(X(s)["nextId"]); }
        static string Now() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(); }

        JsonArray Servers(Account a)
        {
            JsonArray list = new JsonArray();
            JsonObject cur = st.Data["servers"].AsArray().FirstOrDefault(v => I(v["server_id"]) == a.server) as JsonObject;
            list.Add((cur ?? st.Data["servers"][0]).DeepClone());
            foreach (JsonNode v in st.Data["servers"].AsArray())
            {
                list.Add(v.DeepClone());
            }
            return list;
        }

        /// <summary>The entry reply: every section of the player but the server's own extras.</summary>
        static JsonObject Entry(JsonObject p)
        {
            JsonObject r = new JsonObject { ["code"] = OK };
            foreach (KeyValuePair<string, JsonNode> kv in p)
            {
                if (kv.Key != "x")
                {
                    r[kv.Key] = kv.Value == null ? null : kv.Value.DeepClone();
                }
            }
            r["serverTime"] = Now();
            return r;
        }

        /// <summary>Gains exp and raises the level as the level table's exp (100 a level) is reached.</summary>
        void GainExp(Session s, int exp)
        {
            JsonObject m = Meta(s);
            Add(m, "exp", exp);
            while (I(m["level"]) < I(st.Data["prices"]["maxLevel"]) && I(m["exp"]) >= I(m["level"]) * 100)
            {
                Add(m, "exp", -I(m["level"]) * 100);
                Add(m, "level", 1);
                if (I(m["level"]) == I(st.Data["prices"]["arenaLevel"]))
                {
                    Push(s, "joinArena", "arenaInfo", s.Player["arenaInfo"]);
                }
            }
        }

        string Kind(int id)
        {
            foreach (KeyValuePair<string, JsonNode> kv in st.Data["itemKinds"].AsObject())
            {
                if (kv.Value.AsArray().Any(v => I(v) == id))
                {
                    return kv.Key;
                }
            }
            return "prop";
        }

        /// <summary>Gives an item by id as the data file's itemKinds name it, and pushes what it changed.</summary>
        void Give(Session s, int id, int num)
        {
            if (id == 0 || num == 0)
            {
                return;
            }
            string kind = Kind(id);
            switch (kind)
            {
                case "gold":
                case "diamond":
                case "energy":
                case "stamina":
                case "arenaCoin":
                case "gloryMoney":
                    Add(Meta(s), kind, num);
                    PushMeta(s);
                    break;
                case "exp":
                    GainExp(s, num);
                    PushMeta(s);
                    break;
                case "card":
                    GiveCard(s, id);
                    break;
                case "equip":
                    for (int i = 0; i < num; i++)
                    {
                        JsonObject e = NewEquip(s, id);
                        A(Pkg(s), "eqpts").Add(e);
                        Push(s, "updateEquipment", "eqpt", new JsonArray(e.DeepClone()));
                    }
                    break;
                case "eqptChip":
                    Push(s, "updateEqptChip", "eqptChip", new JsonArray(AddCell(A(Pkg(s), "eqpt_chips"), id, num).DeepClone()));
                    break;
                case "army":
                    Push(s, "updateArmy", "army", new JsonArray(AddCell(A(s.Player, "army"), id, num).DeepClone()));
                    break;
                case "rune":
                    Push(s, "updateRune", "rune", new JsonArray(AddCell(A(s.Player, "rune"), id, num).DeepClone()));
                    break;
                default:
                    // The client takes the pushed props as its whole prop list.
                    JsonArray props = A(Pkg(s), "props");
                    JsonObject prop = AddCell(props, id, num);
                    if (I(prop["num"]) <= 0)
                    {
                        props.Remove(prop);
                    }
                    Push(s, "updateProp", "prop", props);
                    break;
            }
        }

        static JsonObject AddCell(JsonArray list, int id, int num)
        {
            JsonObject c = Find(list, "id", id);
            if (c == null)
            {
                c = new JsonObject { ["id"] = id, ["num"] = 0 };
                list.Add(c);
            }
            Add(c, "num", num);
            return c;
        }

        JsonObject NewEquip(Session s, int eid)
        {
            JsonObject e = st.Data["equipTemplate"].DeepClone().AsObject();
            e["id"] = NextId(s);
            e["eid"] = eid;
            return e;
        }

        /// <summary>A new card, or 10 souls of it when the card is owned. Returns the card and whether it was new.</summary>
        JsonObject GiveCard(Session s, int cardId, bool push = true)
        {
            JsonObject c = Find(A(s.Player, "card"), "card_id", cardId);
            if (c != null && I(c["has_card"]) == 1)
            {
                Add(c, "soul_num", 10);
            }
            else if (c != null)
            {
                c["has_card"] = 1;
            }
            else
            {
                c = st.Data["cardTemplate"].DeepClone().AsObject();
                JsonObject def = st.Data["cardDefs"][cardId.ToString()] as JsonObject;
                c["id"] = NextId(s);
                c["card_id"] = cardId;
                c["hero_id"] = def != null ? I(def["hero_id"]) : cardId;
                c["army_id"] = def != null ? I(def["army_id"]) : 101;
                A(s.Player, "card").Add(c);
            }
            if (push)
            {
                PushCard(s, c);
            }
            return c;
        }

        JsonArray PoolDraw(int count)
        {
            JsonArray pool = st.Data["gachaPool"].AsArray();
            JsonArray items = new JsonArray();
            for (int i = 0; i < count; i++)
            {
                items.Add(pool[st.Rand(pool.Count)].DeepClone());
            }
            return items;
        }

        JsonObject Friend(JsonObject o, Session s)
        {
            JsonObject f = new JsonObject();
            foreach (string k in new[] { "player_id", "player_name", "level", "quality", "star", "show_force", "show_hero_id", "show_army_id", "show_card_id", "self_status" })
            {
                f[k] = o[k] == null ? null : o[k].DeepClone();
            }
            string id = (string)o["player_id"];
            f["isfriend"] = A(X(s), "friends").Any(v => (string)v == id) ? 1 : 0;
            // gift: energy already sent to this friend today (the client then shows the given mark and sends no more).
            f["gift"] = A(X(s), "energySent").Any(v => (string)v == id) ? 1 : 0;
            return f;
        }

        JsonArray Friends(Session s, string listKey)
        {
            return new JsonArray(A(X(s), listKey).Select(v => st.Other((string)v)).Where(o => o != null).Select(o => (JsonNode)Friend(o, s)).ToArray());
        }

        static bool Has(JsonArray a, string id)
        {
            return a.Any(v => (string)v == id);
        }

        static void Remove(JsonArray a, string id)
        {
            JsonNode n = a.FirstOrDefault(v => (string)v == id);
            if (n != null)
            {
                a.Remove(n);
            }
        }

        /// <summary>An opponent's side for a fight start: forms, cards, building, npc forms.</summary>
        JsonObject FightSide(JsonObject o)
        {
            JsonArray cards = o != null && o["cards"] != null ? o["cards"].DeepClone().AsArray() : new JsonArray();
            JsonArray form = o != null && o["form"] != null ? o["form"].DeepClone().AsArray() : new JsonArray();
            return Ok("form", form, "card", cards, "building", st.Data["player"]["building"], "npcForm", new JsonArray());
        }

        JsonObject ArenaRank(JsonObject o, int rank)
        {
            return new JsonObject
            {
                ["playerID"] = S(o["player_id"]), ["playerName"] = S(o["player_name"]), ["force"] = S(o["show_force"]),
                ["show_card_id"] = I(o["show_card_id"]), ["rank"] = rank.ToString(), ["mr"] = "0", ["level"] = I(o["level"]),
                ["building"] = st.Data["player"]["building"].DeepClone(), ["cards"] = o["cards"] == null ? new JsonArray() : o["cards"].DeepClone(),
                ["npcForms"] = new JsonArray(), ["form"] = o["form"] == null ? new JsonArray() : o["form"].DeepClone(), ["eqptsBuf"] = new JsonArray()
            };
        }

        JsonArray ArenaList()
        {
            return new JsonArray(st.Others().Select(o => (JsonNode)ArenaRank(o, I(o["rank"]))).ToArray());
        }

        // ---- connector.initHandler ----

        void Init()
        {
            // Force "0" (unless the data sets "force"). The app version is the data's (the client warns
            // when it differs). When the data's resource version is newer than the client's and packs
            // of the versions between lie under res/, the reply names that version, the packs and their
            // address (the client downloads and unzips them); else the resource version is the client's own.
            On("connector.initHandler.checkVer", (s, q) =>
            {
                JsonArray packs = Packs.Newer(I(q["resourceVer"]), I(st.Data["resourceVer"]));
                JsonObject r = Ok("appVer", S(st.Data["appVer"]) ?? S(q["appVer"]),
                    "resourceVer", packs.Count > 0 ? S(st.Data["resourceVer"]) : S(q["resourceVer"]) ?? S(st.Data["resourceVer"]),
                    "fileSize", Packs.Size(packs).ToString(), "force", S(st.Data["force"]) ?? "0");
                if (packs.Count > 0)
                {
                    r["resourceAdd"] = Packs.Address;
                    r["resourceMax"] = packs;
                }
                return r;
            });
            On("connector.initHandler.sysNotice", (s, q) => Ok("serverTime", Now(), "notices", st.Data["notices"]));
        }

        // ---- connector.registerHandler / loginHandler ----

        void Login()
        {
            On("connector.registerHandler.uuid", (s, q) =>
            {
                string uuid = S(q["uuid"]);
                if (string.IsNullOrEmpty(uuid))
                {
                    return Err(1102);
                }
                Account a = st.Accounts.FirstOrDefault(v => v.uuid == uuid && v.account == null) ?? st.NewAccount(uuid, null, null);
                return Ok("userid", a.userid, "token", a.token, "username", a.username);
            });
            On("connector.registerHandler.account", (s, q) =>
            {
                string acc = S(q["account"]), pwd = S(q["password"]);
                if (string.IsNullOrEmpty(acc) || acc.Length > 32)
                {
                    return Err(1104);
                }
                if (string.IsNullOrEmpty(pwd) || pwd.Length > 32)
                {
                    return Err(1105);
                }
                if (st.Accounts.Any(v => v.account == acc))
                {
                    return Err(1103);
                }
                Account a = st.NewAccount(S(q["uuid"]), acc, pwd);
                return Ok("userid", a.userid, "token", a.token, "username", a.username);
            });
            On("connector.registerHandler.bindAccount", (s, q) =>
            {
                Account a = st.Accounts.FirstOrDefault(v => v.userid == S(q["userid"]));
                if (a == null || a.token != S(q["token"]))
                {
                    return Err(1202);
                }
                string acc = S(q["account"]);
                if (string.IsNullOrEmpty(acc))
                {
                    return Err(1104);
                }
                if (string.IsNullOrEmpty(S(q["password"])))
                {
                    return Err(1105);
                }
                if (st.Accounts.Any(v => v.account == acc && v != a))
                {
                    return Err(1103);
                }
                a.account = a.username = acc;
                a.password = S(q["password"]);
                return Ok();
            });
            On("connector.loginHandler.login", (s, q) =>
            {
                Account a = st.Accounts.FirstOrDefault(v => v.userid == S(q["userid"]));
                if (a == null || string.IsNullOrEmpty(S(q["token"])))
                {
                    return Err(1206);
                }
                if (a.token != S(q["token"]))
                {
                    return Err(1202);
                }
                s.Account = a;
                s.Player = null;
                return Ok("servers", Servers(a));
            });
            On("connector.loginHandler.loginAccount", (s, q) =>
            {
                Account a;
                if (string.IsNullOrEmpty(S(q["account"])))
                {
                    // A platform login names the user by id and token.
                    a = st.Accounts.FirstOrDefault(v => v.userid == S(q["userid"]));
                    if (a == null || a.token != S(q["token"]))
                    {
                        return Err(1003);
                    }
                }
                else
                {
                    a = st.Accounts.FirstOrDefault(v => v.account == S(q["account"]));
                    if (a == null)
                    {
                        return Err(1011);
                    }
                    if (a.password != S(q["password"]))
                    {
                        return Err(1012);
                    }
                    a.token = st.NewToken();
                }
                s.Account = a;
                s.Player = null;
                return Ok("servers", Servers(a), "userid", a.userid, "token", a.token, "username", a.username);
            });
            On("connector.loginHandler.logout", (s, q) =>
            {
                s.Account = null;
                s.Player = null;
                return Ok();
            });
            On("connector.loginHandler.getNames", (s, q) => Ok("names",
                new JsonArray(st.Data["names"].AsArray().Select(v => (string)v).Where(n => !st.NameTaken(n)).OrderBy(n => st.Rand(1000)).Take(10).Select(n => (JsonNode)n).ToArray())));
            On("connector.loginHandler.entry", (s, q) =>
            {
                if (s.Account == null)
                {
                    return Err(1009);
                }
                int sid = I(q["serverid"]);
                if (!st.ServerIds().Contains(sid))
                {
                    return Err(1205);
                }
                s.Account.server = sid;
                JsonObject p;
                if (!s.Account.players.TryGetValue(sid, out p))
                {
                    return Err(1301);
                }
                s.Player = p;
                // The treasure fragments the player holds reach the client only by their push.
                if (A(X(s), "treasureChips").Count > 0)
                {
                    Push(s, "updateTreasureChip", "treasureChip", A(X(s), "treasureChips"));
                }
                return Entry(p);
            });
            On("connector.loginHandler.newEntry", (s, q) =>
            {
                if (s.Account == null)
                {
                    return Err(1009);
                }
                int sid = I(q["serverid"]);
                if (!st.ServerIds().Contains(sid))
                {
                    return Err(1205);
                }
                string name = (S(q["playerName"]) ?? "").Trim();
                if (s.Account.players.ContainsKey(sid))
                {
                    return Err(1302);
                }
                if (name.Length == 0)
                {
                    return Err(1305);
                }
                if (name.Length > 12)
                {
                    return Err(1306);
                }
                if (name.IndexOfAny("<>\"'\\/ ".ToCharArray()) >= 0)
                {
                    return Err(1304);
                }
                if (st.NameTaken(name))
                {
                    return Err(1303);
                }
                s.Account.server = sid;
                s.Player = s.Account.players[sid] = st.NewPlayer(s.Account, name);
                return Entry(s.Player);
            });
        }

        // ---- backend.homeHandler ----

        void Home()
        {
            Func<Session, string, int, int, JsonObject> buy = (s, what, noDiamond, noChance) =>
            {
                JsonObject shop = s.Player["shop"].AsObject();
                if (I(shop[what + "_available"]) >= I(shop[what + "_total"]))
                {
                    return Err(noChance);
                }
                if (!Pay(s, "diamond", I(shop[what + "_price"])))
                {
                    return Err(noDiamond);
                }
                Add(Meta(s), what, I(shop[what + "_quantity"]));
                Add(shop, what + "_available", 1);
                PushMeta(s);
                return Ok("shop", shop);
            };
            On("backend.homeHandler.buyEnergy", (s, q) => buy(s, "energy", 5301, 5302));
            On("backend.homeHandler.buyGold", (s, q) => buy(s, "gold", 5201, 5202));
            // The features are the client's first-click flags, one a feature from id 1 (0: not opened yet; one the
            // list lacks counts as opened, as LocalUserData reads it).
            On("backend.homeHandler.featureOpen", (s, q) =>
            {
                JsonArray f = A(s.Player, "features");
                int id = I(q["id"]);
                if (id < 1 || id > f.Count || I(f[id - 1]) != 0)
                {
                    return Err(5601);
                }
                f[id - 1] = 1;
                return Ok("features", f);
            });
            // A quest's done is its progress (the client compares it with the row's obj_num / obj_length); a quest whose
            // reward is taken leaves the player's list (the client rebuilds its list from the list answered).
            On("backend.homeHandler.getDailyGift", (s, q) =>
            {
                JsonObject m = Find(A(s.Player, "daily"), "id", I(q["dailyID"]));
                if (m == null)
                {
                    return Err(5401);
                }
                if (I(m["done"]) == 0)
                {
                    return Err(5402);
                }
                A(s.Player, "daily").Remove(m);
                Give(s, I(st.Data["prices"]["questRewardId"]), I(st.Data["prices"]["questRewardNum"]));
                return Ok("daily", A(s.Player, "daily"));
            });
            On("backend.homeHandler.getMissionGift", (s, q) =>
            {
                JsonObject m = Find(A(s.Player, "mission"), "id", I(q["missionID"])) ?? Find(A(s.Player, "act_quest"), "id", I(q["missionID"]));
                if (m == null)
                {
                    return Err(5401);
                }
                if (I(m["done"]) == 0)
                {
                    return Err(5502);
                }
                m.Parent.AsArray().Remove(m);
                Give(s, I(st.Data["prices"]["questRewardId"]), I(st.Data["prices"]["questRewardNum"]));
                return Ok("mission", A(s.Player, "mission"), "act_quest", A(s.Player, "act_quest"));
            });
            On("backend.homeHandler.getTargetDetailInfo", (s, q) =>
            {
                JsonObject o = st.Other(S(q["targetID"]));
                if (o == null)
                {
                    return Err(4001);
                }
                return Ok("detailInfo", new JsonObject
                {
                    ["player_id"] = S(o["player_id"]), ["force"] = I(o["show_force"]), ["show_card_id"] = I(o["show_card_id"]),
                    ["player_name"] = S(o["player_name"]), ["cards"] = o["cards"].DeepClone(), ["form"] = o["form"].DeepClone(),
                    ["npcForms"] = new JsonArray(), ["level"] = I(o["level"]), ["unionName"] = "", ["vip"] = 0
                });
            });
            // The player's guide_id is the guide to run next (the login resumes guides 1..11 by it, 12 goes home).
            On("backend.homeHandler.guideEnd", (s, q) =>
            {
                Meta(s)["guide_id"] = I(q["guideStep"]) + 1;
                return Ok("nextStep", I(q["guideStep"]) + 1);
            });
            On("backend.homeHandler.signMonthly", (s, q) =>
            {
                JsonObject sign = s.Player["sign"].AsObject();
                if (I(sign["today"]) == 1)
                {
                    return Err(5102);
                }
                sign["today"] = 1;
                Add(sign, "cnt", 1);
                Give(s, I(st.Data["prices"]["signRewardId"]), I(st.Data["prices"]["signRewardNum"]) * I(sign["cnt"]));
                return Ok();
            });
            On("backend.homeHandler.updateStatus", (s, q) =>
            {
                Meta(s)["self_status"] = S(q["self_status"]) ?? "";
                return Ok();
            });
            On("backend.activationHandler.useActivationCode", (s, q) =>
            {
                string code = S(q["activationCode"]) ?? "";
                JsonObject award = st.Data["activationCodes"][code] as JsonObject;
                if (award == null)
                {
                    return Err(6002);
                }
                if (Has(A(X(s), "usedCodes"), code))
                {
                    return Err(6004);
                }
                A(X(s), "usedCodes").Add(code);
                for (int i = 1; i <= 4; i++)
                {
                    Give(s, I(award["awardID" + i]), I(award["num" + i]));
                }
                return Ok("awardInfo", award);
            });
            On("backend.adviseHandler.submitAdvise", (s, q) =>
            {
                string msg = S(q["msg"]) ?? "";
                if (msg.Length > 200)
                {
                    return Err(6011);
                }
                Session.Log("advise from " + S(Meta(s)["player_name"]) + ": " + msg);
                s.Pending.Add(new KeyValuePair<string, JsonObject>("pushNotify", new JsonObject { ["messageType"] = 2, ["message"] = "Thank you, your advice was received." }));
                return Ok();
            });
        }

        // ---- backend.mapHandler ----

        JsonObject Stage(Session s, int id) { return Find(A(s.Player, "pve_stage"), "id", id); }

        void Map()
        {
            On("backend.mapHandler.pveStart", (s, q) =>
            {
                JsonObject stg = Stage(s, I(q["stageID"]));
                if (stg == null)
                {
                    return Err(2001);
                }
                if (I(stg["times"]) >= I(st.Data["prices"]["stageTimes"]))
                {
                    return Err(2002);
                }
                if (I(Meta(s)["energy"]) < I(st.Data["prices"]["stageEnergy"]))
                {
                    return Err(9994);
                }
                JsonObject r = Ok("forms", st.Data["stageForms"]?[I(q["stageID"]).ToString()]?.DeepClone() ?? new JsonArray());
                JsonObject o = st.Other(S(q["reinforceID"]) ?? "");
                if (o != null && o["cards"].AsArray().Count > 0)
                {
                    r["reinforceCard"] = o["cards"][0].DeepClone();
                }
                return r;
            });
            On("backend.mapHandler.pveEnd", (s, q) =>
            {
                JsonObject stg = Stage(s, I(q["stageID"]));
                if (stg == null)
                {
                    return Err(2001);
                }
                int stars = I(q["stars"]);
                JsonArray items = new JsonArray();
                if (stars > 0)
                {
                    Pay(s, "energy", I(st.Data["prices"]["stageEnergy"]));
                    Add(stg, "times", 1);
                    stg["stars"] = Math.Max(stars, I(stg["stars"]));
                    Add(Meta(s), "gold", I(st.Data["prices"]["stageGold"]));
                    GainExp(s, I(st.Data["prices"]["stageExp"]));
                    JsonArray order = st.Data["stageOrder"].AsArray();
                    int at = order.Select(v => I(v)).ToList().IndexOf(I(stg["id"]));
                    if (at >= 0 && at + 1 < order.Count && Stage(s, I(order[at + 1])) == null)
                    {
                        A(s.Player, "pve_stage").Add(new JsonObject { ["id"] = I(order[at + 1]), ["stars"] = 0, ["times"] = 0, ["reset"] = 0, ["resetCost"] = I(stg["resetCost"]), ["end1"] = 0, ["end2"] = 0, ["end3"] = 0 });
                    }
                    PushMeta(s);
                }
                return Ok("pveStage", stg, "items", items);
            });
            On("backend.mapHandler.pveGacha", (s, q) =>
            {
                JsonArray items = PoolDraw(5);
                int pick = Math.Max(0, Math.Min(4, I(q["clickIndex"])));
                JsonObject got = items[pick].AsObject();
                Give(s, I(got["item_id"]), I(got["num"]));
                return Ok("items", items);
            });
            On("backend.mapHandler.activityStageStart", (s, q) =>
            {
                if (I(Meta(s)["energy"]) < I(st.Data["prices"]["stageEnergy"]))
                {
                    return Err(2054);
                }
                return Ok("forms", new JsonArray());
            });
            On("backend.mapHandler.activityStageEnd", (s, q) =>
            {
                int gold = 0, exp = 0;
                JsonArray cnt = A(s.Player["activity_stage"], "activityCnt");
                JsonObject c = AddCell(cnt, I(q["stageID"]), 0);
                if (I(q["stars"]) > 0)
                {
                    Pay(s, "energy", I(st.Data["prices"]["stageEnergy"]));
                    gold = I(st.Data["prices"]["stageGold"]);
                    exp = I(st.Data["prices"]["stageExp"]);
                    Add(Meta(s), "gold", gold);
                    GainExp(s, exp);
                    Add(c, "num", 1);
                    PushMeta(s);
                }
                return Ok("rewardGold", gold, "rewardExp", exp, "items", new JsonArray(), "times", I(c["num"]));
            });
            On("backend.mapHandler.getValidActivityType", (s, q) => Ok("types", st.Data["activityTypes"]));
            On("backend.mapHandler.pass1Key", (s, q) =>
            {
                JsonObject stg = Stage(s, I(q["stageID"]));
                int times = Math.Max(1, I(q["times"]));
                if (stg == null)
                {
                    return Err(2001);
                }
                if (I(stg["stars"]) < 3)
                {
                    return Err(2005);
                }
                if (I(stg["times"]) + times > I(st.Data["prices"]["stageTimes"]))
                {
                    return Err(2007);
                }
                if (I(Meta(s)["energy"]) < times * I(st.Data["prices"]["stageEnergy"]))
                {
                    return Err(2008);
                }
                // The sweep tickets (prop 7001) pay first; cost 1 pays the runs they don't cover with a diamond each.
                JsonObject ticket = Find(A(Pkg(s), "props"), "id", 7001);
                int tickets = Math.Min(times, ticket == null ? 0 : I(ticket["num"]));
                if (I(q["cost"]) == 0 && tickets < times)
                {
                    return Err(2006);
                }
                if (I(q["cost"]) > 0 && !Pay(s, "diamond", times - tickets))
                {
                    return Err(2060);
                }
                Give(s, 7001, -tickets);
                JsonArray sweep = new JsonArray();
                for (int i = 0; i < times; i++)
                {
                    Pay(s, "energy", I(st.Data["prices"]["stageEnergy"]));
                    Add(Meta(s), "gold", I(st.Data["prices"]["stageGold"]));
                    GainExp(s, I(st.Data["prices"]["stageExp"]));
                    sweep.Add(new JsonObject { ["index"] = i + 1, ["items"] = new JsonArray(), ["reward_gold"] = I(st.Data["prices"]["stageGold"]), ["reward_exp"] = I(st.Data["prices"]["stageExp"]) });
                }
                Add(stg, "times", times);
                PushMeta(s);
                return Ok("wipeItems", sweep, "times", I(stg["times"]));
            });
            On("backend.mapHandler.resetElitePveStage", (s, q) =>
            {
                JsonObject stg = Stage(s, I(q["stageID"]));
                if (stg == null)
                {
                    return Err(2058);
                }
                if (I(stg["reset"]) >= I(st.Data["prices"]["eliteResets"]))
                {
                    return Err(2056);
                }
                if (!Pay(s, "diamond", I(stg["resetCost"])))
                {
                    return Err(2057);
                }
                stg["times"] = 0;
                Add(stg, "reset", 1);
                PushMeta(s);
                return Ok("pveStage", stg);
            });
            On("backend.mapHandler.getMapReward", (s, q) =>
            {
                JsonArray got = A(s.Player, "mapRewards");
                int map = I(q["mapID"]), diff = I(q["difficult"]), box = I(q["boxIndex"]);
                if (got.Any(v => I(v["mapID"]) == map && I(v["difficult"]) == diff && I(v["boxIndex"]) == box))
                {
                    return Err(2004);
                }
                int stars = A(s.Player, "pve_stage").Sum(v => I(v["stars"]));
                if (stars < box * I(st.Data["prices"]["boxStars"]))
                {
                    return Err(2003);
                }
                got.Add(new JsonObject { ["mapID"] = map, ["difficult"] = diff, ["boxIndex"] = box });
                Give(s, I(st.Data["prices"]["boxRewardId"]), I(st.Data["prices"]["boxRewardNum"]) * box);
                return Ok();
            });
            Func<Session, JsonObject, JsonObject> pvpStage = (s, q) => Find(A(s.Player, "pvp_stage"), "id", I(q["stageID"]));
            On("backend.mapHandler.pvpStart", (s, q) =>
            {
                JsonObject stg = pvpStage(s, q);
                if (stg == null)
                {
                    return Err(2011);
                }
                if (S(stg["player_id"]) == S(X(s)["player_id"]))
                {
                    return Err(2012);
                }
                if (I(s.Player["pvpCount"]["count"]) <= 0)
                {
                    return Err(2015);
                }
                return FightSide(st.Other(S(stg["player_id"])));
            });
            On("backend.mapHandler.pvpEnd", (s, q) =>
            {
                JsonObject stg = pvpStage(s, q);
                if (stg == null)
                {
                    return Err(2011);
                }
                JsonObject count = s.Player["pvpCount"].AsObject();
                Add(count, "count", -1);
                int quantity = 0;
                if (I(q["result"]) == 1)
                {
                    stg["player_id"] = S(X(s)["player_id"]);
                    stg["s_player_name"] = S(Meta(s)["player_name"]);
                    stg["status"] = 1;
                    stg["outcome"] = 1;
                    quantity = I(st.Data["prices"]["pvpGold"]);
                    Add(Meta(s), "gold", quantity);
                    PushMeta(s);
                }
                JsonObject h = new JsonObject
                {
                    ["id"] = NextId(s), ["sid"] = I(stg["id"]), ["type"] = 1, ["p_type"] = 1, ["result"] = I(q["result"]), ["isread"] = 0, ["gapTime"] = 0,
                    ["opp_name"] = S(stg["s_player_name"]), ["force"] = I(stg["player_force"]), ["res"] = quantity, ["card_id"] = I(Meta(s)["show_card_id"])
                };
                A(s.Player, "pvp_history").Insert(0, h);
                Push(s, "newPvpHistory", "pvpHistory", h);
                Push(s, "updatePvpCount", "pvpCount", count);
                return Ok("pvpStage", stg, "resourceType", 1, "resourceQuantity", quantity);
            });
            On("backend.mapHandler.gatherStage", (s, q) =>
            {
                JsonObject stg = pvpStage(s, q);
                if (stg == null || S(stg["player_id"]) != S(X(s)["player_id"]))
                {
                    return Err(2031);
                }
                int n = Math.Max(0, I(q["quantity"]));
                Add(Meta(s), "gold", n);
                PushMeta(s);
                return Ok("gatheredResource", n);
            });
            On("backend.mapHandler.gatherAll", (s, q) =>
            {
                int gold = Math.Max(0, I(q["goldQuantity"])), dia = Math.Max(0, I(q["diamondQuantity"]));
                Add(Meta(s), "gold", gold);
                Add(Meta(s), "diamond", dia);
                PushMeta(s);
                return Ok("gatheredDiamond", dia, "gatheredGold", gold);
            });
            On("backend.mapHandler.buyPvpTimes", (s, q) =>
            {
                JsonObject count = s.Player["pvpCount"].AsObject();
                if (!Pay(s, "diamond", I(count["buyTimesCost"])))
                {
                    return Err(2024);
                }
                Add(count, "count", 1);
                PushMeta(s);
                return Ok("pvpCount", count);
            });
            On("backend.mapHandler.refreshPvpStage", (s, q) =>
            {
                JsonObject stg = pvpStage(s, q);
                if (stg == null)
                {
                    return Err(2011);
                }
                // The price of the stage's next refresh: the spend_info row (type 1, obj the refresh's number) the client shows.
                JsonObject price = st.Rows("spend_info").FirstOrDefault(r => I(r["type"]) == 1 && I(r["obj"]) == I(stg["refresh_times"]) + 1);
                if (price == null)
                {
                    return Err(2041);
                }
                bool gold = I(price["item_type"]) == 9001;
                if (!Pay(s, gold ? "gold" : "diamond", I(price["item_num"])))
                {
                    return Err(gold ? NO_GOLD : NO_DIAMOND);
                }
                JsonObject o = st.Others().ElementAt(st.Rand(st.Others().Count()));
                stg["player_id"] = S(o["player_id"]);
                stg["s_player_name"] = S(o["player_name"]);
                stg["player_force"] = I(o["show_force"]);
                stg["outcome"] = 0;
                Add(stg, "refresh_times", 1);
                PushMeta(s);
                Push(s, "updatePvpStage", "pvpStage", stg);
                return Ok("pvpStage", stg);
            });
        }

        // ---- backend.cardHandler ----

        JsonObject Card(Session s, JsonNode id) { return Find(A(s.Player, "card"), "id", I(id)); }

        void Cards()
        {
            On("backend.cardHandler.upgrade", (s, q) =>
            {
                // The request names the level the card starts from (LevelUpFrame sends it before its own
                // change); one level up, no higher than the player's level (Formula_cs.CardEnableLevelUp).
                JsonObject c = Card(s, q["id"]);
                int to = I(q["level"]) + 1;
                if (c == null || to - 1 != I(c["level"]))
                {
                    return Err(3001);
                }
                if (to > I(Meta(s)["level"]))
                {
                    return Err(3003);
                }
                int cost = 0;
                for (int l = I(c["level"]); l < to; l++)
                {
                    cost += l * I(st.Data["prices"]["cardLevelGold"]);
                }
                if (!Pay(s, "gold", cost))
                {
                    return Err(NO_GOLD);
                }
                int d = to - I(c["level"]);
                c["level"] = to;
                Add(c, "hp", 100 * d);
                Add(c, "ph_atk", 10 * d);
                Add(c, "mg_atk", 10 * d);
                Add(c, "ph_def", 5 * d);
                Add(c, "mg_def", 5 * d);
                Add(c, "force", 10 * d);
                PushCard(s, c);
                PushMeta(s);
                return Ok("meta", Meta(s));
            });
            On("backend.cardHandler.evolution", (s, q) =>
            {
                JsonObject c = Card(s, q["target_id"]);
                if (c == null)
                {
                    return Err(FAILED);
                }
                // The client's rank steps (Formula_cs.Evolve): quality 1 and 2 go up a quality, 3 and 4 up a grade
                // (quality 3 grade 3 to quality 4), quality 4 grade 5 is the top; each step takes quality*10 runes of
                // the card's suit (cardDefs rune_id) and quality*evolveGold gold.
                int qu = I(c["quality"]), g = I(c["grade"]);
                if (qu == 4 && g == 5)
                {
                    return Err(3104);
                }
                JsonObject rune = Find(A(s.Player, "rune"), "id", I(st.Data["cardDefs"][S(c["card_id"])]["rune_id"]));
                if (rune == null || I(rune["num"]) < qu * 10)
                {
                    return Err(FAILED);
                }
                if (!Pay(s, "gold", qu * I(st.Data["prices"]["evolveGold"])))
                {
                    return Err(NO_GOLD);
                }
                Add(rune, "num", -qu * 10);
                c["quality"] = qu < 3 || g == 3 && qu == 3 ? qu + 1 : qu;
                c["grade"] = qu < 3 || g == 3 && qu == 3 ? 0 : g + 1;
                Add(c, "force", 50);
                PushCard(s, c);
                Push(s, "updateRune", "rune", new JsonArray(rune.DeepClone()));
                PushMeta(s);
                return Ok("meta", Meta(s));
            });
            On("backend.cardHandler.growStar", (s, q) =>
            {
                JsonObject c = Card(s, q["target_id"]);
                if (c == null)
                {
                    return Err(FAILED);
                }
                if (I(c["star"]) >= 5)
                {
                    return Err(3301);
                }
                int souls = I(c["star"]) * 10;
                if (I(c["soul_num"]) < souls)
                {
                    return Err(3302);
                }
                if (!Pay(s, "gold", I(c["star"]) * I(st.Data["prices"]["starGold"])))
                {
                    return Err(NO_GOLD);
                }
                Add(c, "soul_num", -souls);
                Add(c, "star", 1);
                Add(c, "force", 50);
                PushCard(s, c);
                PushMeta(s);
                return Ok("meta", Meta(s));
            });
            On("backend.cardHandler.raiseArmy", (s, q) =>
            {
                JsonObject c = Card(s, q["id"]);
                if (c == null)
                {
                    return Err(FAILED);
                }
                if (I(c["member_num"]) >= I(st.Data["prices"]["maxMembers"]))
                {
                    return Err(3403);
                }
                // The n-th soldier takes n soldier cards and n times raiseGold (the client's army_num_info rows).
                int n = I(c["member_num"]) + 1;
                JsonObject army = Find(A(s.Player, "army"), "id", I(c["army_id"]));
                if (army == null || I(army["num"]) < n)
                {
                    return Err(3401);
                }
                if (!Pay(s, "gold", n * I(st.Data["prices"]["raiseGold"])))
                {
                    return Err(NO_GOLD);
                }
                Add(army, "num", -n);
                Add(c, "member_num", 1);
                Add(c, "am_hp", 10);
                PushCard(s, c);
                Push(s, "updateArmy", "army", new JsonArray(army.DeepClone()));
                PushMeta(s);
                return Ok();
            });
            On("backend.cardHandler.unite", (s, q) =>
            {
                JsonObject c = Card(s, q["target_id"]);
                if (c == null)
                {
                    return Err(3202);
                }
                if (I(c["has_card"]) == 1)
                {
                    return Err(3201);
                }
                if (I(c["soul_num"]) < I(st.Data["prices"]["uniteSouls"]))
                {
                    return Err(3202);
                }
                if (!Pay(s, "gold", I(st.Data["prices"]["uniteGold"])))
                {
                    return Err(NO_GOLD);
                }
                Add(c, "soul_num", -I(st.Data["prices"]["uniteSouls"]));
                c["has_card"] = 1;
                PushCard(s, c);
                PushMeta(s);
                return Ok();
            });
            On("backend.cardHandler.arrangeForm", (s, q) =>
            {
                JsonArray forms = A(s.Player, "form");
                int id = I(q["form_id"]);
                foreach (JsonNode f in forms.Where(f => I(f["form_id"]) == id).ToList())
                {
                    forms.Remove(f);
                }
                foreach (JsonNode f in q["form"] as JsonArray ?? new JsonArray())
                {
                    JsonObject nf = f.DeepClone().AsObject();
                    nf["form_id"] = id;
                    forms.Add(nf);
                }
                foreach (JsonObject c in A(s.Player, "card").Select(v => v.AsObject()))
                {
                    c["used_by"] = forms.Any(f => I(f["card_id"]) == I(c["id"])) ? 1 : 0;
                }
                return Ok();
            });
            On("backend.cardHandler.exchangeCardInForm", (s, q) =>
            {
                JsonObject f = Find(A(s.Player, "form"), "idx", I(q["formPos"]));
                JsonObject c = Card(s, q["cardIndex"]);
                if (f != null && I(q["cardIndex"]) == -1)
                {
                    // Card index -1 takes the card in that place off the form.
                    JsonObject off = Card(s, f["card_id"]);
                    if (off != null)
                    {
                        off["used_by"] = 0;
                    }
                    A(s.Player, "form").Remove(f);
                    return Ok();
                }
                if (f == null && c != null && A(s.Player, "form").Count > 0 && I(q["formPos"]) >= 1 && I(q["formPos"]) <= 5)
                {
                    // An empty place gets a new row, shaped as the form's first; the client adds
                    // both forms of the reply.
                    f = A(s.Player, "form")[0].DeepClone().AsObject();
                    f["idx"] = I(q["formPos"]);
                    f["card_id"] = 0;
                    A(s.Player, "form").Add(f);
                }
                if (f == null || c == null)
                {
                    return Err(FAILED);
                }
                JsonObject other = A(s.Player, "form").Select(v => v.AsObject()).FirstOrDefault(v => v != f && I(v["card_id"]) == I(c["id"]));
                JsonObject r = Ok();
                if (other != null)
                {
                    other["card_id"] = I(f["card_id"]);
                    r["defForm"] = other.DeepClone();
                }
                JsonObject old = Card(s, f["card_id"]);
                if (old != null && other == null)
                {
                    old["used_by"] = 0;
                }
                f["card_id"] = I(c["id"]);
                c["used_by"] = 1;
                r["attForm"] = f.DeepClone();
                r["defForm"] = r["defForm"] ?? f.DeepClone();
                return r;
            });
            On("backend.cardHandler.form1key", (s, q) =>
            {
                // Puts the strongest cards into the form's places.
                JsonArray forms = A(s.Player, "form");
                List<JsonObject> best = A(s.Player, "card").Select(v => v.AsObject()).Where(c => I(c["has_card"]) == 1).OrderByDescending(c => I(c["force"])).ToList();
                bool changed = false;
                int i = 0;
                foreach (JsonObject f in forms.Select(v => v.AsObject()).OrderBy(f => I(f["idx"])))
                {
                    if (i < best.Count && I(f["card_id"]) != I(best[i]["id"]))
                    {
                        f["card_id"] = I(best[i]["id"]);
                        changed = true;
                    }
                    i++;
                }
                foreach (JsonObject c in best)
                {
                    c["used_by"] = forms.Any(f => I(f["card_id"]) == I(c["id"])) ? 1 : 0;
                }
                return Ok("form", forms, "meta", Meta(s), "isFormChanged", changed ? 1 : 0);
            });
        }

        // ---- backend.gachaHandler ----

        void Gacha()
        {
            // Type 1 copper (a free draw while gacha_cnt lasts, then gold), 2 diamond, 3 highly paid, 4 credit.
            Func<Session, int, int, int> payGacha = (s, type, price) =>
            {
                switch (type)
                {
                    case 1:
                        if (I(Meta(s)["gacha_cnt"]) > 0 && price == 0)
                        {
                            Add(Meta(s), "gacha_cnt", -1);
                            return OK;
                        }
                        return Pay(s, "gold", price == 0 ? Price("gachaGold") : price) ? OK : NO_GOLD;
                    case 2:
                    case 3:
                        return Pay(s, "diamond", price == 0 ? Price("gachaDiamond") * (type - 1) : price) ? OK : NO_DIAMOND;
                    case 4:
                        return Pay(s, "gacha_credit", price == 0 ? Price("gachaCredit") : price) ? OK : 2104;
                }
                return FAILED;
            };
            Func<Session, JsonArray, int[], JsonObject> draw = (s, items, picks) =>
            {
                JsonObject r = Ok("items", items, "soulNumber", 0, "isCard2Soul", 0, "isNewCard", 0);
                foreach (int p in picks)
                {
                    JsonObject it = items[p].AsObject();
                    if (I(it["type"]) == 1)
                    {
                        bool had = A(s.Player, "card").Any(c => I(c["card_id"]) == I(it["item_id"]) && I(c["has_card"]) == 1);
                        JsonObject c = GiveCard(s, I(it["item_id"]));
                        r["card"] = c.DeepClone();
                        if (had)
                        {
                            r["isCard2Soul"] = 1;
                            r["soulNumber"] = 10;
                        }
                        else
                        {
                            r["isNewCard"] = 1;
                            s.Pending.Add(new KeyValuePair<string, JsonObject>("pushLiveMessage", new JsonObject { ["message"] = S(Meta(s)["player_name"]) + " drew a new card!" }));
                        }
                    }
                    else
                    {
                        Give(s, I(it["item_id"]), I(it["num"]));
                    }
                }
                PushMeta(s);
                r["meta"] = Meta(s).DeepClone();
                return r;
            };
            On("backend.gachaHandler.gacha", (s, q) =>
            {
                int paid = payGacha(s, I(q["gachaType"]), 0);
                if (paid != OK)
                {
                    return Err(paid);
                }
                // Four cards lie face down (GachaFrame.GACHA_CARD_NUM); the card clicked, 1 to 4, is the one granted.
                return draw(s, PoolDraw(4), new[] { Math.Max(0, Math.Min(3, I(q["clickIndex"]) - 1)) });
            });
            On("backend.gachaHandler.peekGachaStart", (s, q) =>
            {
                int paid = payGacha(s, I(q["gachaType"]), I(q["gachaType"]) == 1 ? Price("peekGold") : Price("peekDiamond"));
                if (paid != OK)
                {
                    return Err(paid);
                }
                X(s)["peek"] = PoolDraw(4);
                PushMeta(s);
                return Ok("items", X(s)["peek"]);
            });
            On("backend.gachaHandler.peekGacha", (s, q) =>
            {
                // The peeked cards are shuffled face down; count is the how-manieth draw of this peek, its price
                // that many single draws (gacha_info rows 10+count, 20+count); the card clicked is granted.
                JsonArray peek = X(s)["peek"] as JsonArray;
                int count = Math.Max(1, I(q["count"]));
                if (peek == null)
                {
                    return Err(2111);
                }
                int paid = payGacha(s, I(q["gachaType"]), I(q["gachaType"]) == 1 ? Price("gachaGold") * count : Price("gachaDiamond") * count);
                if (paid != OK)
                {
                    return Err(paid);
                }
                JsonArray shuffled = new JsonArray(peek.OrderBy(v => st.Rand(1000)).Select(v => v.DeepClone()).ToArray());
                return draw(s, shuffled, new[] { Math.Max(0, Math.Min(3, I(q["clickIndex"]) - 1)) });
            });
        }

        // ---- backend.equipmentHandler ----

        JsonObject Eqpt(Session s, JsonNode id) { return Find(A(Pkg(s), "eqpts"), "id", I(id)); }
        IEnumerable<JsonObject> Wearables(Session s) { return A(Pkg(s), "eqpts").Concat(A(Pkg(s), "treasures")).Select(v => v.AsObject()); }
        int FormIdx(Session s, JsonObject c) { JsonObject f = Find(A(s.Player, "form"), "card_id", I(c["id"])); return f == null ? 0 : I(f["idx"]); }

        void Equipment()
        {
            On("backend.equipmentHandler.listEqpts", (s, q) => Ok("eqpts", A(Pkg(s), "eqpts")));
            On("backend.equipmentHandler.changeEqpt", (s, q) =>
            {
                JsonObject c = Card(s, q["card_id"]);
                if (c == null)
                {
                    return Err(FAILED);
                }
                // Equipment and treasures are worn by the card's place in the form (team_index) at
                // the equipment's position, which the server keeps as "pos" from the request.
                // (one-key equipping does not know the positions: such a piece is taken off by any position asked)
                List<JsonObject> worn = Wearables(s).Where(v => I(v["cid"]) == I(c["id"])
                    && (I(v["pos"]) == I(q["pos"]) || v["pos"] == null && I(q["eqpt_id"]) == -1)).Take(I(q["eqpt_id"]) == -1 ? 1 : int.MaxValue).ToList();
                JsonObject e = I(q["eqpt_id"]) == -1 ? null : Wearables(s).FirstOrDefault(v => I(v["id"]) == I(q["eqpt_id"]));
                if (e == null && I(q["eqpt_id"]) != -1 || e == null && worn.Count == 0)
                {
                    return Err(FAILED);
                }
                foreach (JsonObject off in worn.Where(v => v != e))
                {
                    // Eqpt id -1 takes the equipment at that position off; a new one replaces it.
                    off["cid"] = 0;
                    off["team_index"] = 0;
                    Push(s, "updateEquipment", "eqpt", new JsonArray(off.DeepClone()));
                }
                JsonObject r = Ok("card", c);
                if (e != null)
                {
                    JsonObject origin = Card(s, e["cid"]);
                    e["cid"] = I(c["id"]);
                    e["team_index"] = FormIdx(s, c);
                    e["pos"] = I(q["pos"]);
                    Push(s, "updateEquipment", "eqpt", new JsonArray(e.DeepClone()));
                    if (origin != null && origin != c)
                    {
                        r["origin_card"] = origin.DeepClone();
                    }
                }
                return r;
            });
            On("backend.equipmentHandler.equip1Key", (s, q) =>
            {
                JsonObject c = Card(s, q["card_id"]);
                if (c == null)
                {
                    return Err(FAILED);
                }
                JsonArray changed = new JsonArray();
                foreach (JsonObject e in A(Pkg(s), "eqpts").Select(v => v.AsObject()).Where(e => I(e["cid"]) == 0).Take(4))
                {
                    e["cid"] = I(c["id"]);
                    e["team_index"] = FormIdx(s, c);
                    Push(s, "updateEquipment", "eqpt", new JsonArray(e.DeepClone()));
                    changed.Add(e.DeepClone());
                }
                return Ok("eqpts", changed);
            });
            Func<Session, JsonObject, int> upgrade = (s, e) =>
            {
                if (I(e["level"]) >= I(Meta(s)["level"]) * 2)
                {
                    return 9001;
                }
                if (!Pay(s, "gold", I(e["level"]) * I(st.Data["prices"]["eqptLevelGold"])))
                {
                    return NO_GOLD;
                }
                Add(e, "level", 1);
                Add(e, "ph_atk", 5);
                Add(e, "hp", 20);
                return OK;
            };
            On("backend.equipmentHandler.upgradeEqpt", (s, q) =>
            {
                JsonObject e = Eqpt(s, q["eqpt_id"]);
                if (e == null)
                {
                    return Err(FAILED);
                }
                int code = upgrade(s, e);
                if (code != OK)
                {
                    return Err(code);
                }
                Push(s, "updateEquipment", "eqpt", new JsonArray(e.DeepClone()));
                PushMeta(s);
                return Ok("levelUp", 1);
            });
            On("backend.equipmentHandler.upgradeEqpt1Key", (s, q) =>
            {
                JsonObject e = Eqpt(s, q["eqpt_id"]);
                if (e == null)
                {
                    return Err(FAILED);
                }
                JsonArray ups = new JsonArray();
                int code = OK;
                while (ups.Count < 10 && (code = upgrade(s, e)) == OK)
                {
                    ups.Add(1);
                }
                if (ups.Count == 0)
                {
                    return Err(code);
                }
                PushMeta(s);
                JsonObject r = Ok("eqpt", e, "levelUp", ups);
                JsonObject c = Card(s, e["cid"]);
                if (c != null)
                {
                    r["card"] = c.DeepClone();
                }
                return r;
            });
            On("backend.equipmentHandler.sellEqpt", (s, q) =>
            {
                JsonArray ids = q["eqpt_ids"] as JsonArray ?? new JsonArray();
                List<JsonObject> es = ids.Select(v => Eqpt(s, v)).ToList();
                if (es.Any(e => e == null))
                {
                    return Err(FAILED);
                }
                if (es.Any(e => I(e["cid"]) != 0))
                {
                    return Err(9101);
                }
                foreach (JsonObject e in es)
                {
                    A(Pkg(s), "eqpts").Remove(e);
                    Add(Meta(s), "gold", I(st.Data["prices"]["eqptSellGold"]) * I(e["level"]));
                }
                PushMeta(s);
                return Ok();
            });
            On("backend.equipmentHandler.sellEqpt1Key", (s, q) =>
            {
                List<JsonObject> es = A(Pkg(s), "eqpts").Select(v => v.AsObject()).Where(e => I(e["cid"]) == 0).ToList();
                if (es.Count == 0)
                {
                    return Err(9011);
                }
                int gold = 0;
                foreach (JsonObject e in es)
                {
                    A(Pkg(s), "eqpts").Remove(e);
                    gold += I(st.Data["prices"]["eqptSellGold"]) * I(e["level"]);
                }
                Add(Meta(s), "gold", gold);
                PushMeta(s);
                return Ok("package", Pkg(s), "soldGold", gold);
            });
            Func<Session, JsonArray, int, int, string, string, int, int, JsonObject> sell = (s, list, id, n, route, key, notExist, notEnough) =>
            {
                JsonObject c = Find(list, "id", id);
                if (c == null)
                {
                    return Err(notExist);
                }
                if (n <= 0 || I(c["num"]) < n)
                {
                    return Err(notEnough);
                }
                Add(c, "num", -n);
                Add(Meta(s), "gold", n * I(st.Data["prices"]["propSellGold"]));
                if (I(c["num"]) == 0)
                {
                    list.Remove(c);
                }
                Push(s, route, key, key == "prop" ? list : new JsonArray(c.DeepClone()));
                PushMeta(s);
                return Ok();
            };
            On("backend.equipmentHandler.sellEqptChip", (s, q) => sell(s, A(Pkg(s), "eqpt_chips"), I(q["eqptChipID"]), I(q["quantity"]), "updateEqptChip", "eqptChip", 9131, 9132));
            On("backend.equipmentHandler.sellProp", (s, q) => sell(s, A(Pkg(s), "props"), I(q["prop_id"]), I(q["quantity"]), "updateProp", "prop", 9121, 9122));
            On("backend.equipmentHandler.combineEqptChip", (s, q) =>
            {
                JsonObject c = Find(A(Pkg(s), "eqpt_chips"), "id", I(q["eqptChipID"]));
                int need = I(st.Data["prices"]["chipsPerEqpt"]);
                if (c == null || I(c["num"]) < need)
                {
                    return Err(9141);
                }
                if (A(Pkg(s), "eqpts").Count >= I(Pkg(s)["eqpt_max"]))
                {
                    return Err(9099);
                }
                Add(c, "num", -need);
                Push(s, "updateEqptChip", "eqptChip", new JsonArray(c.DeepClone()));
                JsonObject e = NewEquip(s, I(c["id"]));
                A(Pkg(s), "eqpts").Add(e);
                Push(s, "updateEquipment", "eqpt", new JsonArray(e.DeepClone()));
                return Ok();
            });
            On("backend.equipmentHandler.combineTreasureChip", (s, q) =>
            {
                int id = I(q["treasureID"]);
                JsonObject chip = Find(A(X(s), "treasureChips"), "id", id);
                if (A(Pkg(s), "treasures").Any(t => I(t["eid"]) == id))
                {
                    return Err(9152);
                }
                if (chip == null || A(chip, "chips").Count(c => I(c["num"]) > 0) < I(Row("equipment_info", id)?["synthetic"]))
                {
                    return Err(9171);
                }
                foreach (JsonNode c in A(chip, "chips"))
                {
                    Add(c.AsObject(), "num", -1);
                }
                JsonObject t = NewEquip(s, id);
                A(Pkg(s), "treasures").Add(t);
                Push(s, "updateTreasure", "treasure", new JsonArray(t.DeepClone()));
                Push(s, "updateTreasureChip", "treasureChip", new JsonArray(chip.DeepClone()));
                return Ok();
            });
            On("backend.equipmentHandler.upgradeTreasure", (s, q) =>
            {
                JsonObject t = Find(A(Pkg(s), "treasures"), "id", I(q["id"]));
                if (t == null)
                {
                    return Err(FAILED);
                }
                foreach (JsonNode id in q["treasureList"] as JsonArray ?? new JsonArray())
                {
                    JsonObject food = Find(A(Pkg(s), "treasures"), "id", I(id));
                    if (food != null && food != t)
                    {
                        A(Pkg(s), "treasures").Remove(food);
                        Add(t, "exp", 10 * I(food["level"]));
                    }
                }
                while (I(t["exp"]) >= I(t["level"]) * 10)
                {
                    Add(t, "exp", -I(t["level"]) * 10);
                    Add(t, "level", 1);
                }
                return Ok("treasure", t);
            });
            On("backend.equipmentHandler.extendEqptPackage", (s, q) => Extend(s, "eqpt_max", 9002));
            On("backend.equipmentHandler.extendPackage", (s, q) =>
            {
                switch (I(q["packageType"]))
                {
                    case 1: return Extend(s, "prop_max", 9003);
                    case 2: return Extend(s, "eqpt_max", 9002);
                    case 3: return Extend(s, "eqpt_chip_max", 9004);
                    case 4: return Extend(s, "treasure_max", 9005);
                }
                return Err(FAILED);
            });
            On("backend.equipmentHandler.getTreasureTarget", (s, q) =>
            {
                List<JsonObject> os = st.Others().ToList();
                return Ok("targets", new JsonArray(os.Select(o => (JsonNode)new JsonObject
                {
                    ["player_id"] = S(o["player_id"]), ["player_name"] = S(o["player_name"]), ["level"] = I(o["level"]),
                    ["show_force"] = I(o["show_force"]), ["cards"] = o["cards"].DeepClone()
                }).ToArray()), "successChance", new JsonArray(os.Select(o => (JsonNode)50).ToArray()));
            });
            On("backend.equipmentHandler.robTreasureChipStart", (s, q) =>
            {
                JsonObject o = st.Other(S(q["targetPlayerID"]));
                if (o == null)
                {
                    return Err(9161);
                }
                if (I(Meta(s)["stamina"]) < I(st.Data["prices"]["robStamina"]))
                {
                    return Err(9162);
                }
                return FightSide(o);
            });
            On("backend.equipmentHandler.robTreasureChipEnd", (s, q) =>
            {
                if (!Pay(s, "stamina", I(st.Data["prices"]["robStamina"])))
                {
                    return Err(9162);
                }
                int got = 0;
                int chipId = I(q["treasureChipID"]);
                if (I(q["result"]) == 1 && st.Rand(100) < 50)
                {
                    got = 1;
                    JsonObject chip = Find(A(X(s), "treasureChips"), "id", chipId / 10);
                    if (chip == null)
                    {
                        chip = new JsonObject { ["id"] = chipId / 10, ["chips"] = new JsonArray() };
                        A(X(s), "treasureChips").Add(chip);
                    }
                    AddCell(A(chip, "chips"), chipId, 1);
                    Push(s, "updateTreasureChip", "treasureChip", new JsonArray(chip.DeepClone()));
                }
                PushMeta(s);
                return Ok("isGot", got);
            });
        }

        JsonObject Extend(Session s, string key, int limit)
        {
            if (I(Pkg(s)[key]) >= I(st.Data["prices"]["packageMax"]))
            {
                return Err(limit);
            }
            if (!Pay(s, "diamond", I(st.Data["prices"]["extendDiamond"])))
            {
                return Err(NO_DIAMOND);
            }
            Add(Pkg(s), key, 10);
            PushMeta(s);
            return Ok("max", I(Pkg(s)[key]));
        }

        // ---- backend.friendHandler ----

        void Friends()
        {
            On("backend.friendHandler.listFriends", (s, q) => Ok("friends", Friends(s, "friends"), "applying", Friends(s, "applying"), "maxFriend", I(st.Data["prices"]["maxFriend"])));
            On("backend.friendHandler.recommendFriends", (s, q) => Ok("friends",
                new JsonArray(st.Others().Where(o => !Has(A(X(s), "friends"), S(o["player_id"]))).Select(o => (JsonNode)Friend(o, s)).ToArray())));
            On("backend.friendHandler.listReinforcements", (s, q) => Ok("reinforcements", new JsonArray(st.Others().Select(o => (JsonNode)Friend(o, s)).ToArray())));
            On("backend.friendHandler.getFriendByID", (s, q) =>
            {
                JsonObject o = st.Other(S(q["userId"]));
                return o == null ? Err(4001) : Ok("friend", Friend(o, s));
            });
            On("backend.friendHandler.getFriendByNickname", (s, q) =>
            {
                JsonObject o = st.Others().FirstOrDefault(v => S(v["player_name"]) == S(q["playerName"]));
                return o == null ? Err(4001) : Ok("friend", Friend(o, s));
            });
            On("backend.friendHandler.apply4Friend", (s, q) =>
            {
                string id = S(q["playerId"]);
                if (id == S(X(s)["player_id"]))
                {
                    return Err(4009);
                }
                JsonObject o = st.Other(id);
                if (o == null)
                {
                    return Err(4001);
                }
                if (Has(A(X(s), "friends"), id))
                {
                    return Err(4005);
                }
                if (A(X(s), "friends").Count >= I(st.Data["prices"]["maxFriend"]))
                {
                    return Err(4014);
                }
                // The other players are the server's own: they take the request at once.
                A(X(s), "friends").Add(id);
                Remove(A(X(s), "applying"), id);
                Push(s, "addFriend", "friend", Friend(o, s));
                return Ok();
            });
            On("backend.friendHandler.acceptFriendRequest", (s, q) =>
            {
                string id = S(q["playerId"]);
                if (!Has(A(X(s), "applying"), id))
                {
                    return Err(4001);
                }
                if (A(X(s), "friends").Count >= I(st.Data["prices"]["maxFriend"]))
                {
                    return Err(4014);
                }
                Remove(A(X(s), "applying"), id);
                A(X(s), "friends").Add(id);
                Push(s, "addFriend", "friend", Friend(st.Other(id), s));
                return Ok();
            });
            On("backend.friendHandler.refuseFriendRequest", (s, q) =>
            {
                Remove(A(X(s), "applying"), S(q["playerId"]));
                return Ok();
            });
            On("backend.friendHandler.deleteFriend", (s, q) =>
            {
                string id = S(q["playerId"]);
                if (!Has(A(X(s), "friends"), id))
                {
                    return Err(4001);
                }
                Remove(A(X(s), "friends"), id);
                return Ok("playerId", id);
            });
            On("backend.friendHandler.giftEnergy", (s, q) =>
            {
                string id = S(q["playerId"]);
                if (!Has(A(X(s), "friends"), id))
                {
                    return Err(4004);
                }
                if (Has(A(X(s), "energySent"), id))
                {
                    return Err(4008);
                }
                if (A(X(s), "energySent").Count >= I(st.Data["prices"]["energySends"]))
                {
                    return Err(4007);
                }
                A(X(s), "energySent").Add(id);
                return Ok();
            });
            On("backend.friendHandler.listEnergy", (s, q) => Ok("recieve_count", A(X(s), "energyIn").Count, "send_count", A(X(s), "energySent").Count, "friends", Friends(s, "energyIn")));
            On("backend.friendHandler.acceptEnergyAndGiveBack", (s, q) =>
            {
                string id = S(q["playerId"]);
                if (!Has(A(X(s), "energyIn"), id))
                {
                    return Err(4010);
                }
                Remove(A(X(s), "energyIn"), id);
                Add(Meta(s), "energy", I(st.Data["prices"]["friendEnergy"]));
                if (!Has(A(X(s), "energySent"), id))
                {
                    A(X(s), "energySent").Add(id);
                }
                PushMeta(s);
                return Ok();
            });
            On("backend.friendHandler.acceptAllEnergy", (s, q) =>
            {
                int n = A(X(s), "energyIn").Count;
                if (n == 0)
                {
                    return Err(4010);
                }
                A(X(s), "energyIn").Clear();
                Add(Meta(s), "energy", n * I(st.Data["prices"]["friendEnergy"]));
                PushMeta(s);
                return Ok();
            });
        }

        // ---- mail ----

        void Mail()
        {
            On("backend.mailHandler.getMail", (s, q) => Ok("mails", A(s.Player, "mail")));
            Func<Session, JsonObject, JsonObject> read = (s, q) =>
            {
                JsonObject m = Find(A(s.Player, "mail"), "id", I(q["mailIndex"]));
                if (m == null)
                {
                    return Err(FAILED);
                }
                m["isread"] = 1;
                return Ok();
            };
            Func<Session, JsonObject, JsonObject> readPvp = (s, q) =>
            {
                JsonObject h = Find(A(s.Player, "pvp_history"), "id", I(q["id"]));
                if (h == null)
                {
                    return Err(FAILED);
                }
                h["isread"] = 1;
                return Ok();
            };
            On("backend.mailHandler.readMail", read);
            On("connector.mailHandler.readMail", read);
            On("backend.mailHandler.readPvpHistory", readPvp);
            On("connector.mailHandler.readPvpHistory", readPvp);
            On("backend.mailHandler.getGift", (s, q) =>
            {
                JsonObject m = Find(A(s.Player, "mail"), "id", I(q["mailIndex"]));
                if (m == null)
                {
                    return Err(FAILED);
                }
                if (A(X(s), "mailGot").Any(v => I(v) == I(m["id"])))
                {
                    return Err(5001);
                }
                A(X(s), "mailGot").Add(I(m["id"]));
                m["isread"] = 1;
                for (int i = 1; i <= 4; i++)
                {
                    Give(s, I(m["id" + i]), I(m["num" + i]));
                }
                return Ok();
            });
        }

        // ---- backend.arenaHandler ----

        void Arena()
        {
            On("backend.arenaHandler.getRankList", (s, q) => Ok("list", ArenaList()));
            On("backend.arenaHandler.refreshViableList", (s, q) =>
            {
                if (I(q["refresh"]) == 1 && !Pay(s, "diamond", I(st.Data["prices"]["arenaRefreshDiamond"])))
                {
                    return Err(NO_DIAMOND);
                }
                return Ok("newList", ArenaList());
            });
            On("backend.arenaHandler.getTargetInfo", (s, q) =>
            {
                JsonObject o = st.Other(S(q["targetID"]));
                return o == null ? Err(6024) : Ok("info", ArenaRank(o, I(o["rank"])));
            });
            On("backend.arenaHandler.arenaStart", (s, q) =>
            {
                JsonObject a = s.Player["arenaInfo"].AsObject();
                if (I(Meta(s)["level"]) < I(st.Data["prices"]["arenaLevel"]))
                {
                    return Err(6023);
                }
                if (st.Other(S(q["targetID"])) == null)
                {
                    return Err(6024);
                }
                if (I(a["usedTimes"]) >= I(a["totalTimes"]))
                {
                    return Err(6025);
                }
                X(s)["arenaTarget"] = S(q["targetID"]);
                return Ok();
            });
            On("backend.arenaHandler.arenaEnd", (s, q) =>
            {
                JsonObject a = s.Player["arenaInfo"].AsObject();
                JsonObject o = st.Other(S(q["targetID"]));
                if (o == null || S(X(s)["arenaTarget"]) != S(q["targetID"]))
                {
                    return Err(6027);
                }
                X(s).Remove("arenaTarget");
                Add(a, "usedTimes", 1);
                int old = I(a["rank"]), win = I(q["result"]) == 1 ? 1 : 0;
                if (win == 1 && I(o["rank"]) < old)
                {
                    a["rank"] = I(o["rank"]);
                }
                int award = win * I(st.Data["prices"]["arenaCoinWin"]);
                Add(Meta(s), "arenaCoin", award);
                // mr is the best rank reached (0: none yet); newMr 1 says this win beat it, by mrc places.
                int best = I(a["mr"]) == 0 ? old : I(a["mr"]), high = win == 1 && I(a["rank"]) < best ? 1 : 0;
                if (high == 1)
                {
                    a["mr"] = I(a["rank"]);
                }
                A(X(s), "arenaHistory").Insert(0, new JsonObject
                {
                    ["targetID"] = S(o["player_id"]), ["type"] = 1, ["result"] = I(q["result"]), ["endTime"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                    ["rankChange"] = old - I(a["rank"]), ["targetName"] = S(o["player_name"]), ["showCardID"] = S(o["show_card_id"])
                });
                PushMeta(s);
                // The client takes its rank, best rank and tries only from this push (also sent when the arena opens).
                Push(s, "joinArena", "arenaInfo", a);
                return Ok("newRank", I(a["rank"]), "newMr", high, "awardNum", award, "mrc", high * (best - I(a["rank"])));
            });
            On("backend.arenaHandler.buyArenaTimes", (s, q) =>
            {
                JsonObject a = s.Player["arenaInfo"].AsObject();
                if (I(a["buy_cnt"]) >= I(a["buyTotalTimes"]))
                {
                    return Err(6042);
                }
                if (!Pay(s, "diamond", I(a["buyCost"])))
                {
                    return Err(6037);
                }
                Add(a, "buy_cnt", 1);
                Add(a, "addTimes", 1);
                // The client shows totalTimes - usedTimes as the tries left: a bought try counts in the total.
                Add(a, "totalTimes", 1);
                PushMeta(s);
                return Ok("addTimes", I(a["addTimes"]), "usedTimes", I(a["usedTimes"]), "totalTimes", I(a["totalTimes"]));
            });
            On("backend.arenaHandler.resetFightValidTime", (s, q) =>
            {
                JsonObject a = s.Player["arenaInfo"].AsObject();
                if (I(a["nextFightTime"]) == 0)
                {
                    return Err(6032);
                }
                if (!Pay(s, "diamond", I(st.Data["prices"]["arenaResetDiamond"])))
                {
                    return Err(6035);
                }
                a["nextFightTime"] = 0;
                PushMeta(s);
                return Ok();
            });
            On("backend.arenaHandler.getFightHistory", (s, q) => Ok("history", A(X(s), "arenaHistory")));
            On("backend.arenaHandler.buyShopItem", (s, q) =>
            {
                JsonObject it = Find(A(X(s), "arenaShop"), "pos", I(q["pos"]));
                int num = Math.Max(1, I(q["num"]));
                if (it == null)
                {
                    return Err(FAILED);
                }
                if (I(it["leftBuy"]) < num)
                {
                    return Err(6041);
                }
                if (!Pay(s, "arenaCoin", I(it["price"]) * num))
                {
                    return Err(6040);
                }
                Add(it, "leftBuy", -num);
                Give(s, I(it["item_id"]), I(it["item_num"]) * num);
                PushMeta(s);
                return Ok("itemID", I(it["item_id"]), "num", I(it["item_num"]) * num, "leftBuy", I(it["leftBuy"]));
            });
        }

        // ---- backend.shopHandler ----

        void Shop()
        {
            On("backend.shopHandler.getShopList", (s, q) =>
            {
                JsonArray list = X(s)["shops"][I(q["type"]).ToString()] as JsonArray;
                if (list == null)
                {
                    return Err(FAILED);
                }
                if (I(q["refresh"]) == 1)
                {
                    if (!Pay(s, "diamond", I(st.Data["prices"]["shopRefreshDiamond"])))
                    {
                        return Err(6051);
                    }
                    foreach (JsonObject it in list.Select(v => v.AsObject()))
                    {
                        it["leftBuy"] = I(st.Data["prices"]["shopLeftBuy"]);
                    }
                    PushMeta(s);
                }
                return Ok("list", list);
            });
            On("backend.shopHandler.buyItem", (s, q) =>
            {
                JsonArray list = X(s)["shops"][I(q["type"]).ToString()] as JsonArray;
                JsonObject it = list == null ? null : Find(list, "pos", I(q["pos"]));
                int num = Math.Max(1, I(q["num"]));
                if (it == null)
                {
                    return Err(FAILED);
                }
                if (I(it["leftBuy"]) < num)
                {
                    return Err(6055);
                }
                // money_type: 1 gold, 2 diamond, 3 arena coin, 4 glory money.
                string[] money = { "", "gold", "diamond", "arenaCoin", "gloryMoney" };
                int[] lack = { 0, 6052, 6051, 6053, 6054 };
                int mt = Math.Max(1, Math.Min(4, I(it["money_type"])));
                if (!Pay(s, money[mt], I(it["price"]) * num))
                {
                    return Err(lack[mt]);
                }
                Add(it, "leftBuy", -num);
                Give(s, I(it["item_id"]), I(it["item_num"]) * num);
                PushMeta(s);
                return Ok("item_id", I(it["item_id"]), "item_num", I(it["item_num"]) * num, "leftBuy", I(it["leftBuy"]));
            });
        }

        // ---- backend.gloryHandler ----

        void Glory()
        {
            Func<Session, JsonObject> glory = s => s.Player["glory"].AsObject();
            On("backend.gloryHandler.getStageInfo", (s, q) => Ok(
                "boxReward", new JsonArray(new JsonObject { ["id"] = I(st.Data["prices"]["boxRewardId"]), ["num"] = I(st.Data["prices"]["boxRewardNum"]) }),
                "supply", new JsonArray(new JsonObject { ["id"] = I(q["gloryStageID"]), ["supply"] = new JsonArray(1, 2, 3) })));
            On("backend.gloryHandler.gloryStart", (s, q) =>
            {
                JsonObject g = glory(s);
                if (I(g["cnt"]) >= I(g["maxCnt"]))
                {
                    return Err(7162);
                }
                if (I(q["gloryStageID"]) != I(g["curStage"]))
                {
                    return Err(7164);
                }
                return Ok("rewardItem", new JsonArray(), "supply", new JsonArray());
            });
            On("backend.gloryHandler.gloryEnd", (s, q) =>
            {
                JsonObject g = glory(s);
                if (I(q["gloryStageID"]) != I(g["curStage"]))
                {
                    return Err(7164);
                }
                g["energy"] = I(q["energy"]);
                int gold = 0, money = 0, exp = 0;
                if (I(q["result"]) == 1)
                {
                    Add(g, "curStage", 1);
                    gold = I(st.Data["prices"]["stageGold"]);
                    exp = I(st.Data["prices"]["stageExp"]);
                    money = I(st.Data["prices"]["gloryMoneyWin"]);
                    Add(Meta(s), "gold", gold);
                    Add(Meta(s), "gloryMoney", money);
                    GainExp(s, exp);
                }
                else
                {
                    Add(g, "cnt", 1);
                }
                PushMeta(s);
                Push(s, "updatePlayerGlory", "data", g);
                return Ok("newStageID", I(g["curStage"]), "rewardGold", gold, "rewardGlory", money, "rewardExp", exp, "items", new JsonArray());
            });
            On("backend.gloryHandler.gainBoxReward", (s, q) =>
            {
                JsonObject g = glory(s);
                if (I(q["gloryStageID"]) != I(g["curStage"]))
                {
                    return Err(7164);
                }
                Give(s, I(st.Data["prices"]["boxRewardId"]), I(st.Data["prices"]["boxRewardNum"]));
                Add(g, "curStage", 1);
                return Ok("rewardItems", new JsonArray(new JsonObject { ["id"] = I(st.Data["prices"]["boxRewardId"]), ["num"] = I(st.Data["prices"]["boxRewardNum"]) }), "newStageID", I(g["curStage"]));
            });
            On("backend.gloryHandler.gainSupply", (s, q) =>
            {
                JsonObject g = glory(s);
                if (I(q["gloryStageID"]) != I(g["curStage"]))
                {
                    return Err(7164);
                }
                Add(g, "curStage", 1);
                return Ok("rate", 10, "type", Math.Max(1, I(q["index"]) + 1), "newStageID", I(g["curStage"]));
            });
            On("backend.gloryHandler.resetGloryInfo", (s, q) =>
            {
                JsonObject g = glory(s);
                g["curStage"] = 1;
                g["stageCard"] = new JsonArray();
                Add(g, "cnt", 1);
                g["energy"] = 0;
                g["towerInfo"]["hp"] = 100;
                Push(s, "updatePlayerGlory", "data", g);
                return Ok("newStageID", 1);
            });
            On("backend.gloryHandler.arrangeGloryForm", (s, q) =>
            {
                glory(s)["forms"] = (q["form"] ?? new JsonArray()).DeepClone();
                return Ok();
            });
            On("backend.gloryHandler.setGloryForm", (s, q) =>
            {
                JsonArray forms = A(glory(s), "forms");
                JsonObject f = Find(forms, "idx", I(q["changePos"]));
                if (f == null)
                {
                    f = new JsonObject { ["form_id"] = 1, ["team_type"] = 1, ["team_shape"] = 1, ["pos_x"] = 0, ["pos_y"] = 0, ["pos_z"] = 0, ["hero_pos_x"] = 0, ["hero_pos_y"] = 0, ["hero_pos_z"] = 0, ["status"] = 1, ["idx"] = I(q["changePos"]) };
                    forms.Add(f);
                }
                if (Card(s, q["cardIndex"]) == null)
                {
                    return Err(7161);
                }
                f["card_id"] = I(q["cardIndex"]);
                return Ok("gloryForm", forms);
            });
            On("backend.gloryHandler.getGloryRankList", (s, q) => Ok("ranks", new JsonArray(st.Others().OrderBy(o => I(o["rank"])).Select((o, i) => (JsonNode)new JsonObject
            {
                ["rank"] = i + 1, ["player_id"] = S(o["player_id"]), ["show_force"] = I(o["show_force"]), ["player_name"] = S(o["player_name"]),
                ["level"] = I(o["level"]), ["show_card_id"] = I(o["show_card_id"]), ["arg1"] = I(o["level"])
            }).ToArray())));
        }

        // ---- backend.towerHandler ----

        void Tower()
        {
            On("backend.towerHandler.getPassiveSkill", (s, q) =>
            {
                JsonObject t = s.Player["towerForm"].AsObject();
                JsonArray cards = A(t, "cards");
                return Ok("formula", I(t["formula"]), "card", cards, "total_plus", cards.Count(c => I(c) != 0) * 5,
                    "force_plus", new JsonArray(cards.Select(c => (JsonNode)(I(c) != 0 ? 5 : 0)).ToArray()));
            });
            On("backend.towerHandler.setTowerForm", (s, q) =>
            {
                JsonArray cards = A(s.Player["towerForm"], "cards");
                int pos = I(q["formPosition"]), id = I(q["cardID"]);
                if (pos < 0 || pos >= cards.Count || (id != 0 && Card(s, id) == null))
                {
                    return Err(3603);
                }
                if (id != 0 && cards.Any(c => I(c) == id))
                {
                    return Err(3611);
                }
                cards[pos] = id;
                Ring(s);
                return Ok("towerForm", s.Player["towerForm"]);
            });
            On("backend.towerHandler.towerLevelUp", (s, q) =>
            {
                JsonArray souls = q["souls"] as JsonArray ?? new JsonArray();
                foreach (JsonNode so in souls)
                {
                    JsonObject c = Card(s, so["card_index"]);
                    if (c == null)
                    {
                        return Err(3603);
                    }
                    if (I(c["soul_num"]) < I(so["number"]))
                    {
                        return Err(3602);
                    }
                }
                if (!Pay(s, "gold", I(st.Data["prices"]["towerGold"])))
                {
                    return Err(NO_GOLD);
                }
                foreach (JsonNode so in souls)
                {
                    JsonObject c = Card(s, so["card_index"]);
                    Add(c, "soul_num", -I(so["number"]));
                    PushCard(s, c);
                }
                Add(s.Player["towerForm"].AsObject(), "formula", 1);
                PushMeta(s);
                return Ok("towerForm", s.Player["towerForm"]);
            });
        }

        /// <summary>The ring's hand (the client's EShowHand, an ace high) from its cards' card_info suits and numbers; the
        /// hand's bonuses (suitBuffer) are skill_passive_info 10200 + hand, as the tower's SkillTreeFrame reads them (an
        /// empty ring has none); each slot's value as RingSkillFrame shows it (forceBuffer) is the best skill_up of the
        /// skill_passive_level_info rows whose card_power the slot's card reaches.</summary>
        void Ring(Session s)
        {
            JsonObject t = s.Player["towerForm"].AsObject();
            string[] keys = { "ph_atk_enhance", "ph_def_enhance", "mg_atk_enhance", "mg_def_enhance", "hp_enhance" };
            List<JsonObject> cs = A(t, "cards").Where(c => I(c) != 0).Select(c => Row("card_info", I(Card(s, c)["card_id"]))).ToList();
            int[] n = cs.Select(c => I(c["number"]) == 1 ? 14 : I(c["number"])).OrderBy(v => v).ToArray();
            int[] same = n.GroupBy(v => v).Select(g => g.Count()).OrderByDescending(v => v).Concat(new[] { 0, 0 }).ToArray();
            int suit = n.Length == 5 && cs.All(c => I(c["suits"]) == I(cs[0]["suits"])) ? I(cs[0]["suits"]) : 0;
            bool straight = n.Length == 5 && same[0] == 1 && (n[4] - n[0] == 4 || n[3] == 5 && n[4] == 14);
            int hand = straight && suit > 0 ? (n[0] == 10 ? 15 : 11) + suit : same[0] == 4 ? 11 : same[0] == 3 && same[1] == 2 ? 10
                : suit > 0 ? 5 + suit : straight ? 5 : same[0] == 3 ? 4 : same[0] == 2 ? (same[1] == 2 ? 3 : 2) : 1;
            JsonObject skill = n.Length == 0 ? null : Row("skill_passive_info", 10200 + hand);
            t["formula"] = hand;
            List<JsonObject> levels = st.Rows("skill_passive_level_info").ToList();
            for (int i = 0; i < keys.Length; i++)
            {
                JsonObject c = Card(s, A(t, "cards")[i]);
                t["suitBuffer"][keys[i]] = I(skill?[keys[i]]);
                t["forceBuffer"][keys[i]] = c == null ? 0 : levels.Where(r => I(r["card_power"]) <= I(c["force"])).Select(r => I(r["skill_up"])).DefaultIfEmpty(0).Max();
            }
        }

        // ---- backend.orderHandler: no charge is ever paid ----

        void Orders()
        {
            On("backend.orderHandler.applyNewOrderForSelf", (s, q) =>
            {
                string id = "ORDER-" + S(X(s)["player_id"]) + "-" + NextId(s);
                A(X(s), "orders").Add(new JsonObject { ["orderID"] = id, ["shopID"] = S(q["shopID"]), ["amount"] = I(q["amount"]), ["paid"] = false });
                return Ok("orderID", id);
            });
            On("backend.orderHandler.iosCharge", (s, q) => Err(2201));
            On("backend.orderHandler.twQueryOrder", (s, q) => Err(2201));
        }
    }
}
