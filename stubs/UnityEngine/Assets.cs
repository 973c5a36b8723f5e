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
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = FindFile(EngineHost.ResourcesPath, path);
            return AssetLoader.Make(path, file != null ? File.ReadAllBytes(file) : null, systemTypeInstance);
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> list = new List<Object>();
            string dir = Path.Combine(EngineHost.ResourcesPath, path);
            if (Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir))
                {
                    Object o = AssetLoader.Make(path + "/" + Path.GetFileNameWithoutExtension(f), File.ReadAllBytes(f), systemTypeInstance);
                    if (o != null) list.Add(o);
                }
            return list.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.m_IsDone = true;
            op.m_Progress = 1f;
            return op;
        }
        public static void UnloadAsset(Object assetToUnload) { }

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

        public Object mainAsset { get { return Load(name); } }

        public static AssetBundle CreateFromFile(string path)
        {
            if (!File.Exists(path)) return null;
            return CreateFromBytes(File.ReadAllBytes(path), Path.GetFileNameWithoutExtension(path));
        }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            AssetBundleCreateRequest req = new AssetBundleCreateRequest();
            req.assetBundle = CreateFromBytes(binary, "");
            req.m_IsDone = true;
            req.m_Progress = 1f;
            return req;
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

        public bool Contains(string name) { return Find(name) != null; }

        public Object Load(string name) { return Load(name, typeof(Object)); }
        public Object Load(string name, Type type)
        {
            string key = Find(name);
            return AssetLoader.Make(name, key != null ? entries[key] : null, type);
        }
        public T Load<T>(string name) where T : Object { return Load(name, typeof(T)) as T; }

        public AssetBundleRequest LoadAsync(string name, Type type)
        {
            AssetBundleRequest req = new AssetBundleRequest();
            req.asset = Load(name, type);
            req.m_IsDone = true;
            req.m_Progress = 1f;
            return req;
        }

        public Object[] LoadAll()
        {
            List<Object> list = new List<Object>();
            foreach (string key in entries.Keys) list.Add(Load(key));
            return list.ToArray();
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

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public sealed class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public sealed class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
        public bool isSupported { get { return true; } }
        public int renderQueue { get; set; } = 2000;
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        internal bool instance;
        public Shader shader;
        public int renderQueue = 2000;

        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Material(Material source)
        {
            shader = source.shader;
            renderQueue = source.renderQueue;
            name = source.name;
            foreach (KeyValuePair<string, object> p in source.props) props[p.Key] = p.Value;
        }
        public Material(string contents) { name = ""; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        T Get<T>(string key, T fallback) { object v; return props.TryGetValue(key, out v) && v is T ? (T)v : fallback; }

        public bool HasProperty(string propertyName) { return props.ContainsKey(propertyName); }
        public void SetColor(string propertyName, Color color) { props[propertyName] = color; }
        public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
        public void SetFloat(string propertyName, float value) { props[propertyName] = value; }
        public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
        public void SetVector(string propertyName, Vector4 vector) { props[propertyName] = vector; }
        public Vector4 GetVector(string propertyName) { return Get(propertyName, Vector4.zero); }
        public void SetTexture(string propertyName, Texture texture) { props[propertyName] = texture; }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
        public void SetTextureOffset(string propertyName, Vector2 offset) { props[propertyName + "_ST_offset"] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "_ST_offset", Vector2.zero); }
        public void SetTextureScale(string propertyName, Vector2 scale) { props[propertyName + "_ST_scale"] = scale; }
        public Vector2 GetTextureScale(string propertyName) { return Get(propertyName + "_ST_scale", Vector2.one); }
    }

    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public int anisoLevel { get; set; } = 1;
    }

    public sealed class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            Resize(width, height);
            this.format = format;
            name = "";
        }

        public TextureFormat format { get; private set; }

        public bool Resize(int width, int height)
        {
            this.width = Math.Max(0, width);
            this.height = Math.Max(0, height);
            pixels = new Color[this.width * this.height];
            return true;
        }

        public Color GetPixel(int x, int y)
        {
            if (width == 0 || height == 0) return Color.clear;
            return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        }
        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
        }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public void SetPixels(Color[] colors) { if (colors != null && colors.Length == pixels.Length) pixels = (Color[])colors.Clone(); }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public byte[] EncodeToPNG() { return new byte[0]; }

        /// <summary>Reads the size of a PNG or JPEG; the pixels stay blank (nothing is drawn headless).</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null) return false;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                Resize(BigEndian(data, 16), BigEndian(data, 20));
                return true;
            }
            for (int i = 2; data.Length > 1 && data[0] == 0xFF && data[1] == 0xD8 && i + 9 < data.Length;)
            {
                if (data[i] != 0xFF) break;
                byte marker = data[i + 1];
                int len = (data[i + 2] << 8) | data[i + 3];
                if (marker >= 0xC0 && marker <= 0xC2)
                {
                    Resize((data[i + 7] << 8) | data[i + 8], (data[i + 5] << 8) | data[i + 6]);
                    return true;
                }
                i += 2 + len;
            }
            return false;
        }

        static int BigEndian(byte[] d, int i) { return (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3]; }
    }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public static RenderTexture active { get; set; }
    }

    /// <summary>Player preferences, kept in PlayerPrefs.json in the persistent data folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                string path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) ?? new Dictionary<string, JsonElement>()
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }

        public static void SetString(string key, string value) { Set(key, value); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            JsonElement v;
            return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            JsonElement v;
            int i;
            return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out i) ? i : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            JsonElement v;
            return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? (float)v.GetDouble() : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
    }
}
