/*
 * Gets asset bundles ready for loading, then hands all asset, scene and file loads on to the
 * ResMgr singleton. Start looks for the bundle map and dependency index in the local resource
 * folder. If either is missing, it copies the checksum-listed bundles, both indexes and a version
 * file there from the original package folder. On Android those copies finish one by one through
 * WWW callbacks. Update counts finished copies against the expected total, then parses both
 * indexes and fires the start callback. The two listener classes check that a named callback
 * method has the (string, result) signature before it is used.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Welvavex.Base.Util;
using Object = UnityEngine.Object;
using Logger = Welvavex.Base.Util.Logger;
using Welvavex.Base.Res;

namespace Welvavex.Base.Res.Imple
{
public class ResImpl : IRes
{
    private ResMgr resMgrImpl;
    private bool alreadyInit = false;
    private WWW srcFile;
    /// <summary>
    /// Index and checksum file names, resolved against the original or local root by GetResPath.
    /// </summary>
    private string bundDepFile = "bundle_dep.txt_idx", bundMapFile = "bundle_map.txt_idx", checksumFile = "checksum";
    private string checksum = string.Empty;
    private int currentCopyNum = 0;
    /// <summary>
    /// Starts high so Update cannot finish setup before CpyOrigToLocal replaces it with the real
    /// bundle count.
    /// </summary>
    private int maxCopyNum = 100000;
    private string finishDownFile = "finishDown.txt";
    /// <summary>
    /// Stored by Start and invoked once the bundle indexes are parsed, either directly in
    /// PrepareForBundle or later from Update.
    /// </summary>
    private Void_Void alreadyCallBack;
    public ResImpl()
    {
        resMgrImpl = ResMgr.GetInstance();
    }

    /// <summary>
    /// Stores the callback before PrepareForBundle, because that method may call it at once when
    /// the local indexes already exist.
    /// </summary>
    public void Start(Void_Void cb)
    {
        alreadyCallBack = cb;
        PrepareForBundle();
    }

    /// <summary>
    /// Clears the parsed indexes and marks setup as undone, but leaves the copy counters as they
    /// are.
    /// </summary>
    public void ShutDown()
    {
        resMgrImpl.ResIdxMap.Clear();
        resMgrImpl.BundleDepMap.Clear();
        alreadyInit = false;
    }

    /// <summary>
    /// Adds a reference to the returned asset, so the caller owns one count on it; a null result is
    /// passed through unchanged.
    /// </summary>
    public AssetRef LoadAssetImmediately(string name, bool useLocal)
    {
        AssetRef asset = resMgrImpl.GetAsset(name, useLocal);
        if (asset != null)
        {
            asset.AddRef();
        }
        return asset;
    }

    #region files
    
    public void LoadAssetAsync(string name, object target, string methodName, bool useLocal)
    {
        // The listener resolves methodName on target by reflection, and AssetLoadListener requires
        // a (string, AssetRef) signature.
        resMgrImpl.GetAssetAsync(name, new AssetLoadListener(target, methodName), useLocal);
    }

    public void LoadSceneAsync(string name, object target, string methodName, bool useLocal)
    {
        resMgrImpl.GetSceneAsync(name, new SceneLoadListener(target, methodName), useLocal);
    }

    public void LoadSceneAdditiveAsync(string name, object target, string methodName)
    {
        resMgrImpl.GetSceneAdditiveAsync(name, new SceneLoadListener(target, methodName));
    }

    public void LoadSceneAdditive(string name)
    {
        resMgrImpl.GetSceneAdditive(name);
    }

    public void ReleaseSceneBundle(string name)
    {
        resMgrImpl.ReleaseSceneBundle(name);
    }

    public void LoadWWWFile(string name, object target, string methodName, bool forceRemote)
    {
        resMgrImpl.GetWWWFile(name, new WWWLoadListener(target, methodName), forceRemote);
    }

    #endregion

    /// <summary>
    /// Runs every frame: it finishes deferred setup when copying is done, then always ticks ResMgr.
    /// </summary>
    public void Update()
    {
        if (!alreadyInit)
        {
            // The extra 3 covers the dependency index, the bundle map and the version file on top
            // of the bundles; with 10 bundles, setup completes after 13 copies.
            if (currentCopyNum >= maxCopyNum + 3)
            {
                InitBundleIndex();
                InitBundleDep();
                alreadyInit = true;
                if(alreadyCallBack != null)
                    alreadyCallBack();
            }
        }
     
        resMgrImpl.Update();
    }
    
    public void GC()
    {
        resMgrImpl.GC();
    }

    /// <summary>
    /// Gives the root folder for each path type; the kResPath and eResPushPath values are aliases
    /// resolved by recursion.
    /// </summary>
    public string GetResPath(EResPathType type)
    {
        string path = string.Empty;
        switch (type)
        {
            case EResPathType.eLocal:
                path =Application.dataPath + "/LocalRes";
                // On mobile the writable local folder is persistentDataPath, because the
                // application data folder cannot be written there.
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            	    path =Application.persistentDataPath;
                break;
            case EResPathType.eOrig:
                {
                    path =Application.streamingAssetsPath + "/res/iphone";
                    if (Application.platform == RuntimePlatform.IPhonePlayer)
                        path = Application.dataPath + "/Raw/res/iphone";
                    else if (Application.platform == RuntimePlatform.Android)
                        path =Application.streamingAssetsPath + "/res/android";
                    break;
                }         
            case EResPathType.ePersData:
                path = Application.persistentDataPath;
                break;
            case EResPathType.ePackData:
                path = Application.streamingAssetsPath;
                break;
            case EResPathType.eResPushPath:
            case EResPathType.kResPath_DataProj:
                path = GetResPath(EResPathType.eLocal);
                break;
            case EResPathType.kResPath_Origin:
                path = GetResPath(EResPathType.eOrig);
                break;
        }
        return path;
    }


    /// <summary>
    /// Returns true once a copy is finished or queued; on Android most copies are queued through
    /// LoadWWWFile and are counted later in Copy.
    /// </summary>
    public bool CpyFile(EResPathType srcType, string srcPath, string desPath)
    {
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (srcType == EResPathType.eLocal)
                {
                    // A file indexed as a resource is loaded as a TextAsset and written
                    // synchronously, so it is counted at once.
                    if (ResMgr.GetInstance().ResIdxMap.HasRes(srcPath))
                    {
                        AssetRef asset = IResFact.Inst().LoadAssetImmediately(srcPath, false);
                        TextAsset textAsset = asset.Asset as TextAsset;
                        File.WriteAllBytes(desPath, textAsset.bytes);
                        currentCopyNum++; 
                    }
                    else
                        IResFact.Inst().LoadWWWFile(Path.GetFileName(srcPath), this, "Copy", false);
                }
                else
                {
                    IResFact.Inst().LoadWWWFile(Path.GetFileName(srcPath), this, "Copy", false);
                }
                return true;
            }

            // Desktop and iOS copy synchronously, overwriting any existing destination file.
            File.Copy(srcPath, desPath, true);
            currentCopyNum++;

            return true;
        }
        catch (System.Exception e)
        {
            // On an exception currentCopyNum is not incremented, and the method returns false.
            Logger.Assert(false, e.ToString());
        }
        return false;
    }
    /// <summary>
    /// WWW callback for copies queued by CpyFile, found by name through WWWLoadListener; each call
    /// adds one toward the target checked in Update.
    /// </summary>
    private void Copy(string name, WWW data)
    {
        // Renaming curSrcVersion makes the version file land at the same path that
        // GetLocalVerFilePath returns.
        if (name.Equals("curSrcVersion"))
            name = "localVer.txt";
        
        string desPath = GetResPath(EResPathType.eLocal) + "/" + name;
        File.WriteAllBytes(desPath, data.bytes);
        Logger.LogError("copySuccess:" + desPath);
        currentCopyNum = currentCopyNum + 1;
    }
    /// <summary>
    /// Returns the file's lines, or null after logging when reading throws.
    /// </summary>
    public string[] ReadTxtFile(EResPathType srcType, string srcPath)
    {
        try
        {
            Logger.LogMsg("UPDATE! ReadTxtFile PATH = " + srcPath);
            //android 支持
            if (Application.platform == RuntimePlatform.Android)
            {
                if (srcType == EResPathType.eLocal)
                {
                    // Android reads local files through WWW, spinning on isDone until the whole
                    // text is in.
                    WWW wwwReader = new WWW(srcPath);
                    do
                    {
                    } while (!wwwReader.isDone);
                    string txt = wwwReader.text;
                    // Splitting only on '\n' leaves any '\r' at the end of each line.
                    return txt.Split('\n');
                }
                else
                    return File.ReadAllLines(srcPath);
            }
            return File.ReadAllLines(srcPath);
        }
        catch (System.Exception e)
        { 
            Logger.Assert(false, "error! ReadTxtFile failed! path = " + srcPath);
            Logger.Assert(false, e.ToString());
        }
        return null;
    }
    private void PrepareForBundle()
    {
        // Both index files must be in the local folder to skip the copy step; if either is
        // missing, everything is copied again.
        if (!File.Exists(GetResPath(EResPathType.eLocal) + "/" + bundDepFile) || !File.Exists(GetResPath(EResPathType.eLocal) + "/" + bundMapFile))
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // On Android the checksum arrives later in LoadChecksumIsDone, which then starts
                // the copy step.
                IResFact.Inst().LoadWWWFile(checksumFile, this, "LoadChecksumIsDone", false);
            }
            else
            {
                StreamReader checksumReader = new StreamReader(GetResPath(EResPathType.eOrig) + "/" + checksumFile);
                checksum = checksumReader.ReadToEnd();

                CpyOrigToLocal();
            }
        }
        else
        {
            // Both indexes are already local, so setup finishes here and Update's copy count is
            // never used.
            InitBundleIndex();
            InitBundleDep();
            if (alreadyCallBack != null)
            {
                Logger.LogError("1");
                alreadyCallBack();
            }
            alreadyInit = true;
        }
    }

    /// <summary>
    /// WWW callback that keeps the checksum text and starts the copy step, matching the synchronous
    /// branch of PrepareForBundle.
    /// </summary>
    private void LoadChecksumIsDone(string name, WWW data)
    {
        Logger.LogError("checksumCallBack");
        checksum = data.text;
        CpyOrigToLocal();
    }

    /// <summary>
    /// Starts one copy per index file, one per bundle listed in the remote checksum and one for the
    /// version file, which is the bundle count plus 3 that Update waits for.
    /// </summary>
    private void CpyOrigToLocal()
    {
        try
        {
            //复制索引文件
            IResFact.Inst().CpyFile(EResPathType.eOrig, GetBundDepFilePath(EResPathType.eOrig),
                GetBundDepFilePath(EResPathType.eLocal));
            IResFact.Inst().CpyFile(EResPathType.eOrig, GetBundMapFilePath(EResPathType.eOrig),
                GetBundMapFilePath(EResPathType.eLocal));

            ResCacheMgr cacheMgr = ResMgr.GetInstance().CacheMgr;
            cacheMgr.ParseRemoteChecksum(checksum);
            //拷贝资源
            int i = 0;
            string[] bundles = cacheMgr.RemoteBundles();
            // Set before any bundle copy, so Update's target stays at the sentinel while the two
            // index copies are counted.
            maxCopyNum = bundles.Length;
            for (; i < bundles.Length; ++i)
            {
                string srcBundle = GetResPath(EResPathType.eOrig) + "/" + bundles[i];
                string desBundle = GetResPath(EResPathType.eLocal) + "/" + bundles[i];
                IResFact.Inst().CpyFile(EResPathType.eOrig, srcBundle, desBundle);
            }

            //版本号
            IResFact.Inst().CpyFile(EResPathType.eOrig, GetOrigVerFilePath(), GetLocalVerFilePath());
        }
        catch (System.Exception exp)
        {
            Logger.Assert(false, "fatal error! can not file in orig path!");
            Logger.Assert(false, exp.ToString());
        }
    }

    private string GetOrigVerFilePath()
    {
        // The version file sits one level above the platform bundle folder.
        return GetResPath(EResPathType.eOrig) + "/../curSrcVersion";
    }

    private string GetLocalVerFilePath()
    {
        return GetResPath(EResPathType.eLocal) + "/localVer.txt";
    }

    private string GetBundDepFilePath(EResPathType type)
    {
        return GetResPath(type) + "/" + bundDepFile;
    }

    private string GetBundMapFilePath(EResPathType type)
    {
        return GetResPath(type) + "/" + bundMapFile;
    }

    public void WriteDownFinishFile(string url)
    {
        // Creates an empty file at the given path, or empties an existing one.
        File.CreateText(url);
    }
    /// <summary>
    /// Parses the local bundle map into ResMgr's index; a missing file is logged and leaves the
    /// index unchanged.
    /// </summary>
    private void InitBundleIndex()
    {
        //idx
        string mapFullpath = GetBundMapFilePath(EResPathType.eLocal);
        Logger.LogMsg("InitBundleIndex PATH = " + mapFullpath);
        if (!File.Exists(mapFullpath))
        {
            Logger.LogError("error! fail to load file = " + mapFullpath);
            return;
        }
        string file_data = File.ReadAllText(mapFullpath);

        resMgrImpl.ResIdxMap.Parse(file_data);
    }

    /// <summary>
    /// Parses the local dependency file into ResMgr's BundleDepMap; a missing file is logged and
    /// leaves the map unchanged.
    /// </summary>
    private void InitBundleDep()
    {
        string depFullpath = GetBundDepFilePath(EResPathType.eLocal);
        Logger.LogMsg("InitBundleDep PATH = " + depFullpath);
        if (!File.Exists(depFullpath))
        {
            Logger.LogError("error! fail to load file = " + depFullpath);
            return;
        }
        string file_data = File.ReadAllText(depFullpath);

        resMgrImpl.BundleDepMap.Parse(file_data);
    }
}

/// <summary>
/// Accepts only a callback method taking a string and an AssetRef, then defers to the base check.
/// </summary>
public class AssetLoadListener : LoadListener
{
    public AssetLoadListener(object target, string methodName) : base(target, methodName) { }
    public AssetLoadListener(object target, MethodInfo method) : base(target, method) { }
    protected override bool CheckParam(MethodInfo info)
    {
        ParameterInfo[] paramArray = info.GetParameters();
        if (paramArray == null || paramArray.Length != 2)
        {
            LogParamError();
            return false;
        }
        if (paramArray[0].ParameterType != typeof(string) ||
            paramArray[1].ParameterType != typeof(AssetRef))
        {
            LogParamError();
            return false;
        }
        return base.CheckParam(info);
    }

    private void LogParamError()
    {
        Logger.LogError("method parameter error!\nwe need 2 parameter: 1st is string, 2nd is UnityEngine.Object");
    }
}

/// <summary>
/// Accepts only a callback method taking a string and a WWW, the signature that Copy and
/// LoadChecksumIsDone have.
/// </summary>
public class WWWLoadListener : LoadListener
{
    public WWWLoadListener(object target, string methodName) : base(target, methodName) { }
    public WWWLoadListener(object target, MethodInfo method) : base(target, method) { }
    protected override bool CheckParam(MethodInfo info)
    {
        ParameterInfo[] paramArray = info.GetParameters();
        if (paramArray == null || paramArray.Length != 2)
        {
            LogParamError();
            return false;
        }
        if (paramArray[0].ParameterType != typeof(string) ||
            paramArray[1].ParameterType != typeof(WWW))
        {
            LogParamError();
            return false;
        }
        return base.CheckParam(info);
    }

    private void LogParamError()
    {
        Logger.LogError("method parameter error!\nwe need 2 parameter: 1st is string, 2nd is www");
    }
}
}
