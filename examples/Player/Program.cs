// The start of the game, headless: it does the engine's part and no more. It makes the data folders under a
// root folder and installs the shipped data there, loads the first scene (the Boot component, whose mainGo is
// the "Main" prefab with the Main component), and runs the player loop at the frame rate the game sets. Typed
// commands on standard input drive it:
//   run N                  runs N frames (at Application.targetFrameRate, in real time)
//   click <path>           a touch on the object at that path, as NGUI's UICamera delivers it (path#N: the Nth
//                          of the objects at that path, from 0, as a list's same-named items)
//   event <id> [frame|path] [msg]
//                          a button's GUIFrameEventID (name or number), sent by a BtnMonoHandler on a button
//                          of the frame's root (default: the top active frame) or of the object at the path,
//                          as the button of a prefab that is not shipped would; a name that is no GUIFrameEventID
//                          is a Lua frame button's message, sent by a LuaBtnMonoHandler there
//   type <path> [text]     text typed into the input whose label is at that path (NGUI's UIInput writes what is
//                          typed into its label)
//   tap <scene path>       a finger on a 3D object of the scene (a building of the home town), touched through
//                          the input the game reads and hit by the game's raycast from its stage camera; where
//                          the scene's art is not shipped, the object stands before that camera with a box
//                          collider on the "selectable" layer, as the art's buildings have
//   screen                 the active frames, their labels' texts and their sprites' names
//   quit                   ends (as does the end of input, or the game calling Application.Quit)
// Usage: Player [root folder, default ./run] [--live]  (--live: frames run on their own; commands go between them)
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Welvavex.Base.Db;
using Welvavex.Base.UI;

static class Program
{
    static int Main(string[] args)
    {
        bool live = Array.IndexOf(args, "--live") >= 0;
        string root = "run";
        foreach (string a in args)
            if (!a.StartsWith("--")) root = a;
        Install(Path.GetFullPath(root));
        LoadFirstScene();

        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string l;
            while ((l = Console.ReadLine()) != null) lines.Add(l);
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double due = 0;
        while (!EngineHost.QuitRequested)
        {
            string line;
            if (live)
            {
                if (!lines.TryTake(out line))
                {
                    if (lines.IsCompleted) break;
                    Frame(clock, ref due);
                    continue;
                }
            }
            else if (!lines.TryTake(out line, Timeout.Infinite)) break;
            if (!Command(line.Trim(), clock, ref due)) break;
        }
        // Closing the player: the game gets OnApplicationQuit at the end of one last frame.
        if (!EngineHost.QuitRequested)
        {
            Application.Quit();
            EngineHost.Step();
        }
        Console.Out.Flush();
        Environment.Exit(0);
        return 0;
    }

    /// <summary>The data folders under root (Application's persistent, streaming and data paths), the streaming
    /// assets from the shipped files, and the static database where DataBaseMgr opens it.</summary>
    static void Install(string root)
    {
        EngineHost.SetDataRoot(root);
        // The build ships the streaming assets as the folders under data/ beside the program: res/ (the
        // resource index files and curSrcVersion) and LuaRoot/ (the Lua scripts).
        foreach (string dir in Directory.GetDirectories(Path.Combine(AppContext.BaseDirectory, "data")))
            CopyTree(dir, Path.Combine(Application.streamingAssetsPath, Path.GetFileName(dir)));
        Directory.CreateDirectory(Path.Combine(Application.streamingAssetsPath, "LuaRoot"));
        Directory.CreateDirectory(Application.persistentDataPath);

        // DataBaseMgr opens static_client.bytes under IResFact's kResPath_DataProj, which ResImpl.GetResPath
        // makes dataPath/LocalRes on a desktop player. It also holds the player's dynamic tables, so it is
        // built only when it is missing or older than the shipped SQL.
        string dbDir = Application.dataPath + "/LocalRes";
        Directory.CreateDirectory(dbDir);
        string db = dbDir + "/static_client.bytes";
        string sql = StaticDbBuilder.ShippedSqlPath();
        if (!File.Exists(db) || File.GetLastWriteTimeUtc(db) < File.GetLastWriteTimeUtc(sql))
            StaticDbBuilder.Build(sql, db);
        Console.WriteLine("data root: " + root);
    }

    static void CopyTree(string from, string to)
    {
        if (!Directory.Exists(from)) return;
        foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string dest = Path.Combine(to, Path.GetRelativePath(from, f));
            Directory.CreateDirectory(Path.GetDirectoryName(dest));
            File.Copy(f, dest, true);
        }
    }

    /// <summary>The first scene: a "Boot" object whose Boot component has mainGo = the "Main" prefab (art that is
    /// not shipped, so a blank asset) carrying the Main component. Boot loads the level "Boot" (not shipped: it
    /// loads empty) and instantiates Main after asking for it, so Main lives on into it; Main is kept across
    /// the game's later level loads, as its frames and stages live on.</summary>
    static void LoadFirstScene()
    {
        EngineHost.RegisterScene("Start", () =>
        {
            GameObject mainGo = (GameObject)Resources.Load("Main");
            mainGo.AddComponent<global::Main>();
            mainGo.AddComponent<KeptAcrossLoads>();
            new GameObject("Boot").AddComponent<Boot>().mainGo = mainGo;
        });
        EngineHost.LoadScene("Start");
    }

    /// <summary>One frame, at its time: frame i starts i frame-times after the first.</summary>
    static void Frame(Stopwatch clock, ref double due)
    {
        double wait = due - clock.Elapsed.TotalSeconds;
        if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
        else if (wait < -1) due = clock.Elapsed.TotalSeconds;
        due += EngineHost.FrameTime;
        EngineHost.Step();
    }

    static bool Command(string line, Stopwatch clock, ref double due)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        try
        {
            switch (w[0])
            {
                case "run":
                    int n = w.Length > 1 ? int.Parse(w[1]) : 1;
                    due = Math.Max(due, clock.Elapsed.TotalSeconds);
                    for (int i = 0; i < n && !EngineHost.QuitRequested; i++) Frame(clock, ref due);
                    break;
                case "click":
                    GameObject go = FindActive(line.Substring(line.IndexOf(' ') + 1).Trim());
                    Console.WriteLine(go != null && EngineHost.Click(go) ? "clicked " + EngineHost.PathOf(go) : "no active object: " + line);
                    break;
                case "event":
                    SendEvent(w);
                    break;
                case "type":
                    GameObject field = w.Length > 1 ? FindActive(w[1]) : null;
                    UILabel typed = field != null ? field.GetComponent<UILabel>() : null;
                    if (typed != null) typed.text = line.Substring(4).TrimStart().Substring(w[1].Length).Trim();
                    Console.WriteLine(typed != null ? "typed into " + EngineHost.PathOf(field) : "no active label: " + line);
                    break;
                case "tap":
                    Tap(line.Substring(line.IndexOf(' ') + 1).Trim(), clock, ref due);
                    break;
                case "screen":
                    PrintScreen();
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("commands: run N | click <path> | event <GUIFrameEventID> [frame|path] [msg] | type <path> [text] | tap <scene path> | screen | quit");
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e);
        }
        return true;
    }

    /// <summary>An active object by its path from the root ("Root/Child"), or by the end of its path.</summary>
    static GameObject FindActive(string path)
    {
        List<GameObject> all = EngineHost.ActiveObjects();
        // "path#N": the Nth (from 0) of the objects at that path, as a list's items that share one name.
        int n = 0, hash = path.LastIndexOf('#');
        if (hash > 0 && int.TryParse(path.Substring(hash + 1), out n)) path = path.Substring(0, hash);
        List<GameObject> found = all.FindAll(g => EngineHost.PathOf(g) == path);
        if (found.Count == 0) found = all.FindAll(g => EngineHost.PathOf(g).EndsWith("/" + path));
        return n < found.Count ? found[n] : null;
    }

    /// <summary>What a button's BtnMonoHandler does on a click: the button (a new child of the frame's root or of
    /// the object at the path, or that object where it has a BtnMonoHandler, as a list's cell) carries a
    /// BtnMonoHandler with the event id and message, and is touched as UICamera touches it, so
    /// GUIEventMgr.funcs[id] gets the button, its obj and the message.</summary>
    static void SendEvent(string[] w)
    {
        GUIFrameEventID id;
        if (w.Length < 2)
        {
            Console.WriteLine("unknown GUIFrameEventID: ");
            return;
        }
        // A name that is no GUIFrameEventID is the message of a Lua frame's button (its LuaBtnMonoHandler).
        bool lua = !Enum.TryParse(w[1], out id);
        GameObject parent = null;
        GUIFrameID frameId;
        if (w.Length > 2 && Enum.TryParse(w[2], out frameId))
        {
            GUIFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)frameId);
            parent = frame != null ? frame.GetRoot() : null;
        }
        else if (w.Length > 2)
        {
            parent = FindActive(w[2]);
        }
        else
        {
            List<int> active = ActiveFrames();
            if (active.Count > 0) parent = GUIFrameMgrFactory.GetInstance().GetFrame(active[active.Count - 1]).GetRoot();
        }
        if (w.Length > 2 && parent == null)
        {
            Console.WriteLine("no such frame or object: " + w[2]);
            return;
        }
        bool own = !lua && parent != null && parent.GetComponents<BtnMonoHandler>().Length > 0;
        GameObject btn = own ? parent : new GameObject(lua ? w[1] : id.ToString());
        if (parent != null && !own) btn.transform.parent = parent.transform;
        if (lua)
        {
            btn.AddComponent<LuaBtnMonoHandler>().EventMsg = w[1];
        }
        else
        {
            BtnMonoHandler handler = own ? btn.GetComponent<BtnMonoHandler>() : btn.AddComponent<BtnMonoHandler>();
            handler.eventID = id;
            if (w.Length > 3) handler.EventMsg = string.Join(" ", w, 3, w.Length - 3);
        }
        EngineHost.Click(btn);
        if (!own) UnityEngine.Object.Destroy(btn);
        Console.WriteLine("sent " + (lua ? w[1] + " (Lua)" : id + " (" + (int)id + ")") + " from " + EngineHost.PathOf(btn));
    }

    /// <summary>A press and a release at the screen point of a scene object, as a finger gives them: NGUI's UICamera
    /// hands a touch that meets no widget to the UI page under it (UIPage, which lets the scene take input), and
    /// the game's InputMgr reads it from Input.</summary>
    static void Tap(string path, Stopwatch clock, ref double due)
    {
        GameObject go = GameObject.Find(path);
        Camera cam = Welvavex.Logic.Stage.StageMgr.GetInstance().GetMainCamera();
        UIPage page = (UIPage)Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(UIPage)), p => ((UIPage)p).gameObject.activeInHierarchy);
        if (go == null || cam == null || page == null)
        {
            Console.WriteLine("no scene object, camera or UI page: " + path);
            return;
        }
        Vector3 was = go.transform.position;
        if (go.GetComponents<Collider>().Length == 0)
        {
            was = cam.transform.position - cam.transform.forward * 10f;   // behind the camera after the tap
            go.AddComponent<BoxCollider>();
            go.layer = LayerMask.NameToLayer("selectable");
        }
        go.transform.position = cam.transform.position + cam.transform.forward * 10f;
        Input.mousePosition = cam.WorldToScreenPoint(go.transform.position);
        page.SendMessage("OnPress", true);
        Frame(clock, ref due);
        Input.SetMouseButton(0, true);
        Frame(clock, ref due);
        page.SendMessage("OnPress", false);
        Input.SetMouseButton(0, false);
        Frame(clock, ref due);
        Input.SetMouseButton(0, false);
        go.transform.position = was;
        Console.WriteLine("tapped " + EngineHost.PathOf(go));
    }

    /// <summary>GUIFrameMgr's active list, bottom first.</summary>
    static List<int> ActiveFrames()
    {
        GUIFrameMgr mgr = GUIFrameMgrFactory.GetInstance();
        FieldInfo f = mgr.GetType().GetField("activeList", BindingFlags.Instance | BindingFlags.NonPublic);
        return new List<int>((IEnumerable<int>)f.GetValue(mgr));
    }

    static void PrintScreen()
    {
        Console.WriteLine("level: " + Application.loadedLevelName);
        foreach (int id in ActiveFrames())
        {
            GUIFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame(id);
            GameObject root = frame != null ? frame.GetRoot() : null;
            string name = Enum.IsDefined(typeof(GUIFrameID), id) ? ((GUIFrameID)id).ToString() : id.ToString();
            Console.WriteLine("frame " + id + " " + name + (root != null ? " (" + EngineHost.PathOf(root) + ")" : ""));
            if (root == null) continue;
            foreach (UILabel label in root.GetComponentsInChildren<UILabel>())
                Console.WriteLine("  label  " + EngineHost.PathOf(label.gameObject) + " = \"" + label.text + "\"");
            // Copies a frame makes of its own root beside it (the floating tips) are on the screen with it.
            Transform node = root.transform.parent;
            for (int i = 0; node != null && i < node.childCount; i++)
            {
                GameObject copy = node.GetChild(i).gameObject;
                if (copy == root || !copy.activeSelf || !copy.name.StartsWith(root.name)) continue;
                foreach (UILabel label in copy.GetComponentsInChildren<UILabel>())
                    Console.WriteLine("  label  " + EngineHost.PathOf(label.gameObject) + " = \"" + label.text + "\"");
            }
            foreach (UISprite sprite in root.GetComponentsInChildren<UISprite>())
                Console.WriteLine("  sprite " + EngineHost.PathOf(sprite.gameObject) + " = " + sprite.spriteName);
        }
        // Scroll lists a frame makes at the scene's top, beside the UI root (each with its own camera), are on the screen too.
        foreach (GameObject go in EngineHost.ActiveObjects())
        {
            if (go.transform.parent != null || !go.name.EndsWith("(Clone)")) continue;
            foreach (UILabel label in go.GetComponentsInChildren<UILabel>())
                Console.WriteLine("  list   " + EngineHost.PathOf(label.gameObject) + " = \"" + label.text + "\"");
        }
        Console.WriteLine("end of screen");
    }
}

/// <summary>The engine's part of the "Main" prefab: the object is kept across level loads.</summary>
class KeptAcrossLoads : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
