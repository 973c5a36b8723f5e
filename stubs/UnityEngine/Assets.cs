// Stand-in for the Unity engine's assets (Resources, AssetBundle, TextAsset, Material, Shader, Texture,
// PlayerPrefs): Resources reads a folder the host sets, an asset bundle is a zip file of named assets,
// PlayerPrefs keep their values in a file. Art that is not shipped loads as a blank placeholder. Not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes ?? new byte[0]; name = ""; }

        public byte[] bytes { get { return m_Bytes; } }
        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        /// <summary>Loads "path" (no extension) from the resources folder; a file that is missing is art that is
        /// not shipped and loads as a blank placeholder GameObject.</summary>
        public static Object Load(string path)
        {
            string file = FindFile(EngineHost.ResourcesPath, path);
            return AssetLoader.Make(path, file != null ? File.ReadAllBytes(file) : null, typeof(Object));
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.m_IsDone = true;
            op.m_Progress = 1f;
            return op;
        }

        static string FindFile(string root, string path)
        {
            string full = Path.Combine(root, path);
            if (File.Exists(full)) return full;
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string stem = Path.GetFileName(full);
            foreach (string f in Directory.GetFiles(dir, stem + ".*"))
                if (Path.GetFileNameWithoutExtension(f) == stem) return f;
            return null;
        }
    }

    /// <summary>Turns the bytes of a found asset into the object asked for, or a blank one for a missing asset.</summary>
    static class AssetLoader
    {
        internal static Object Make(string path, byte[] bytes, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(path);
            if (type == null || type == typeof(Object)) type = bytes != null ? typeof(TextAsset) : typeof(GameObject);
            Object o;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = EngineHost.NewPlaceholder(name);
                if (type == typeof(GameObject)) return go;
                return go.GetComponent(type);
            }
            if (type == typeof(TextAsset)) o = new TextAsset(bytes);
            else if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                Texture2D tex = new Texture2D(2, 2);
                if (bytes != null) tex.LoadImage(bytes);
                o = tex;
            }
            else if (bytes == null && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null) o = (Object)Activator.CreateInstance(type);
            else if (type.IsAssignableFrom(typeof(TextAsset))) o = new TextAsset(bytes);
            else return null;
            o.name = name;
            return o;
        }
    }

    /// <summary>An asset bundle: a zip file whose entries are the assets, named by their path.</summary>
    public sealed class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        public static AssetBundle CreateFromFile(string path)
        {
            if (!File.Exists(path)) return null;
            return CreateFromBytes(File.ReadAllBytes(path), Path.GetFileNameWithoutExtension(path));
        }

        internal static AssetBundle CreateFromBytes(byte[] bytes, string name)
        {
            AssetBundle bundle = new AssetBundle();
            bundle.name = name;
            try
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read))
                    foreach (ZipArchiveEntry e in zip.Entries)
                    {
                        if (e.FullName.EndsWith("/")) continue;
                        MemoryStream ms = new MemoryStream();
                        using (Stream s = e.Open()) s.CopyTo(ms);
                        bundle.entries[e.FullName] = ms.ToArray();
                    }
            }
            catch (InvalidDataException)
            {
                // Not a zip: a bundle of art that is not shipped; its assets load as placeholders.
            }
            return bundle;
        }

        /// <summary>The asset of that name (with or without its extension or folder); one that is not in the bundle
        /// is art that is not shipped and loads as a placeholder.</summary>
        public Object Load(string name)
        {
            string key = Find(name);
            return AssetLoader.Make(name, key != null ? entries[key] : null, typeof(Object));
        }

        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }

        string Find(string name)
        {
            if (entries.ContainsKey(name)) return name;
            foreach (string key in entries.Keys)
            {
                string noExt = Path.ChangeExtension(key, null);
                if (string.Equals(noExt, name, StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetFileNameWithoutExtension(key), name, StringComparison.OrdinalIgnoreCase))
                    return key;
            }
            return null;
        }
    }

    public sealed class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        internal bool instance;
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset = Vector2.zero;

        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            name = source.name;
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            name = "";
        }

        /// <summary>Reads the size of a PNG or JPEG image; nothing is drawn headless, so its pixels are not kept.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null) return false;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                width = BigEndian(data, 16);
                height = BigEndian(data, 20);
                return true;
            }
            for (int i = 2; data.Length > 1 && data[0] == 0xFF && data[1] == 0xD8 && i + 9 < data.Length;)
            {
                if (data[i] != 0xFF) break;
                byte marker = data[i + 1];
                if (marker >= 0xC0 && marker <= 0xC2)
                {
                    height = (data[i + 5] << 8) | data[i + 6];
                    width = (data[i + 7] << 8) | data[i + 8];
                    return true;
                }
                i += 2 + ((data[i + 2] << 8) | data[i + 3]);
            }
            return false;
        }

        static int BigEndian(byte[] d, int i) { return (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3]; }
    }

    /// <summary>Player preferences, kept in PlayerPrefs.json in the persistent data folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                string path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : null;
                    if (values == null) values = new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static string GetString(string key)
        {
            string v;
            return Values.TryGetValue(key, out v) && v != null ? v : "";
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }
}
