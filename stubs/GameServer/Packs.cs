// Stand-in for the game's resource update server, not the real one: the resource packs it serves.
// res/<version>/ beside this file holds the files that resource version brings; served over the gate's
// HTTP as <address>/<version>/resource_1.zip (that folder zipped) and resource_1.md5 (the zip's MD5 in
// lower-case hex), the names the client's version checker asks for (one pack a version).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static class Packs
    {
        static readonly string Dir = Path.Combine(AppContext.BaseDirectory, "res");
        static readonly Dictionary<int, byte[]> zips = new Dictionary<int, byte[]>();

        /// <summary>http://127.0.0.1:&lt;gate port&gt;/res, set by the gate.</summary>
        public static string Address;

        /// <summary>The packs ({id: version, num: 1}) of the versions after the client's up to the latest.</summary>
        public static JsonArray Newer(int have, int latest)
        {
            JsonArray a = new JsonArray();
            for (int v = have + 1; v <= latest; v++)
            {
                if (Directory.Exists(Path.Combine(Dir, v.ToString())))
                {
                    a.Add(new JsonObject { ["id"] = v, ["num"] = 1 });
                }
            }
            return a;
        }

        public static long Size(JsonArray packs)
        {
            return packs.Sum(p => (long)Zip((int)p["id"]).Length);
        }

        /// <summary>The file at a gate path /res/&lt;version&gt;/resource_1.zip or .md5; null if there is none.</summary>
        public static byte[] Get(string path)
        {
            string[] parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            int v;
            if (parts.Length != 3 || parts[0] != "res" || !int.TryParse(parts[1], out v) || !Directory.Exists(Path.Combine(Dir, v.ToString())))
            {
                return null;
            }
            if (parts[2] == "resource_1.zip")
            {
                return Zip(v);
            }
            if (parts[2] == "resource_1.md5")
            {
                return Encoding.ASCII.GetBytes(Convert.ToHexString(MD5.HashData(Zip(v))).ToLowerInvariant());
            }
            return null;
        }

        static byte[] Zip(int v)
        {
            lock (zips)
            {
                byte[] z;
                if (!zips.TryGetValue(v, out z))
                {
                    MemoryStream ms = new MemoryStream();
                    ZipFile.CreateFromDirectory(Path.Combine(Dir, v.ToString()), ms);
                    zips[v] = z = ms.ToArray();
                }
                return z;
            }
        }
    }
}
