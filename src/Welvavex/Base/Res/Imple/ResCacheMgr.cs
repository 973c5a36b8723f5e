/*
 * Decides where each resource file is loaded from and keeps a local disk cache of downloaded files
 * consistent with a remote checksum list. Checksums come from three sources: a list packaged in
 * Resources, a list file in the local res folder, and the remote list text. Parsing the remote
 * list marks local entries expired when their checksums differ. AvailableUrl picks a remote,
 * in-package or local URL for a file name. The CacheToLocalStorage overloads verify or record a
 * file's MD5, write it under the local folder and mark the state dirty, and SaveChanges later
 * rewrites the local list file. Start must run first, because every path method reads the folders
 * it sets.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;

using UnityEngine;
using Ionic.Zip;
using Welvavex.Base.Util;
using Welvavex.Base.Time;
using System.Security.Cryptography;
using Logger = Welvavex.Base.Util.Logger;

namespace Welvavex.Base.Res.Imple
{
    /// <summary>
    /// 每个资源，都可以认为有三个状态: 本地ok的版本，远程的最新版本，当前加载的版本
    /// 本地版本状态, normal, expire, not exist
    /// 如果不存在，根据配置从远程下载；存在但是版本expire，需要重新下载
    /// 如果存在并且版本正常，则直接使用
    /// 
    /// 全部资源ok的状态: 都下载成功(normal)，本地版本ok
    /// if not all ok, 从远程加载，保留可用的、保留版本ok，删除expire的
    /// </summary>
    public class ResCacheMgr
    {
        /// <summary>
        /// Key in the checksum maps whose value is a resource version string rather than a file
        /// checksum.
        /// </summary>
        private const string RES_VERSION_KEY = "RES_VERSION";

        /// <summary>
        /// Local cache state: file name to checksum and expire flag, loaded from the local list
        /// file and updated on each cache write.
        /// </summary>
        private Dictionary<string, FileState> checksumMap = new Dictionary<string, FileState>();
        /// <summary>
        /// Checksums from the list packaged in Resources, replaced wholesale by ParseLocalChecksum.
        /// </summary>
        private Dictionary<string, FileState> internalChecksumMap = new Dictionary<string, FileState>();
        /// <summary>
        /// File name to checksum from the latest remote list; it is cleared and refilled on each
        /// non-empty ParseRemoteChecksum.
        /// </summary>
        private Dictionary<string, string> remoteChecksum = new Dictionary<string, string>();

        /// <summary>
        /// Set whenever checksumMap changes; SaveChanges writes the list file only while this is
        /// true.
        /// </summary>
        private bool isDirty;

        private bool hasInternalPck = false;
        /// <summary>
        /// Bare file names (directories stripped) found inside the Android package by
        /// ScanAndroidBuildIn.
        /// </summary>
        private HashSet<string> internalPkgFiles = new HashSet<string>();

        public ResCacheMgr(ResMgr owner)
        {
            this.Owner = owner;
        }

        public ResMgr Owner { get; set; }

        public static string RemoteResFolder { get; set; }
        private string LocalResFolder { get; set; }
        //远程res中所有的bundle
        public string[] RemoteBundles()
        {
            // Only names ending in .bundle or .unity3d count; version and other list entries are
            // skipped.
            List<string> lstBundle = new List<string>();
            foreach (var fileName in remoteChecksum.Keys)
            {
                if (fileName.EndsWith(".bundle") || fileName.EndsWith(".unity3d"))
                {
                    lstBundle.Add(fileName);
                }
            }
            return lstBundle.ToArray();
        }

        public string GetResVersion()
        {
            // Returns the literal "NULL" when the remote list has no version entry, so callers can
            // compare strings without a null check.
            if (remoteChecksum.ContainsKey(RES_VERSION_KEY))
            {
                return remoteChecksum[RES_VERSION_KEY];
            }

            return "NULL";
        }
        public string GetLocalResVersion()
        {
            if (checksumMap.ContainsKey(RES_VERSION_KEY))
            {
                return checksumMap[RES_VERSION_KEY].checksum;
            }

            return "NULL";
        }
        /// <summary>
        /// Copies the remote version into the local map only when it differs or is missing, then
        /// saves if anything is dirty. This can also flush earlier pending file changes.
        /// </summary>
        public void SaveLocalResVersion()
        {
            if (remoteChecksum.ContainsKey(RES_VERSION_KEY))
            {
                string checksum = remoteChecksum[RES_VERSION_KEY];
                if (!checksumMap.ContainsKey(RES_VERSION_KEY) || checksumMap[RES_VERSION_KEY].checksum != checksum)
                {
                    checksumMap[RES_VERSION_KEY] = new FileState(checksum);
                    isDirty = true;
                }
            }

            SaveChanges();
        }

        #region ResCacheMgr is Created by ResMgr, appInterface is invalid in ctor, so should NOT call these methods in ctor 

        /// <summary>
        /// Sets both folders; until this runs, LocalResFolder is null and the path, URL and
        /// storage-support members cannot work.
        /// </summary>
        public void Start()
        {
            RemoteResFolder = ResDefine.GetInstance().RES_REMOTE_PATH;
            LocalResFolder = ResDefine.GetInstance().RES_LOCAL_PATH;
        }

        private void ScanAndroidBuildIn()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // On Android, Application.dataPath is the package file itself, so it is opened as
                // a zip to list its entries.
                ZipFile zipFile = new ZipFile(Application.dataPath);
                foreach (string name in zipFile.EntryFileNames)
                {
                    // Keeps only the part after the last '/'; for example "assets/a.bundle.pck"
                    // gives "a.bundle.pck".
                    string fileName = name.Substring(name.LastIndexOf("/") + 1);
                    internalPkgFiles.Add(fileName);
                    if (fileName.EndsWith(".pck"))
                    {
                        hasInternalPck = true;
                        Logger.LogMsg("Found internal files in Android package: " + fileName);
                    }
                }
                // The zip file is disposed only after the loop completes.
                zipFile.Dispose();
            }
        }

        public void Shutdown()
        {
            SaveChanges();
        }
        #endregion

        #region path && url operation methods
        public string LocalFilePath(string file)
        {
            return System.IO.Path.Combine(LocalResAbsPath, file);
        }

        /// <summary>
        /// Prefers the given path, then the copy under StreamingAssets for bundleName. If neither
        /// exists, the original path is returned unchanged.
        /// </summary>
        public string GetFilePath(string path, string bundleName)
        {
            if (System.IO.File.Exists(path)) return path;
            string internalFilePath = this.InternalFilePath(bundleName);
            if (System.IO.File.Exists(internalFilePath)) return internalFilePath;
            return path;
        }

        /// <summary>
        /// The special file "curSrcVersion" sits directly under res/. Other files go under a
        /// platform folder, and any platform that is neither Android nor iPhone keeps the android
        /// folder set first.
        /// </summary>
        private string InternalFilePath(string file)
        {
            string path = Path.Combine(Application.streamingAssetsPath + "/res/android/", file);
            if (file.Equals("curSrcVersion"))
            {
                Logger.LogError("copy curSrcVersion");
                path = Path.Combine(Application.streamingAssetsPath + "/res/", file);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                path = Path.Combine(Application.streamingAssetsPath + "/res/android/", file);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                path = Path.Combine(Application.streamingAssetsPath + "/res/iphone/", file);
            }
            Logger.LogError("fullPath ======" + path);
            return path;
        }

        public string LocalFileUrl(string file)
        {
            return System.IO.Path.Combine(LocalResFolder, file);
        }
        public string RemoteFileUrl(string file)
        {
            // Path.Combine joins with a directory separator. That would not fit a folder URL whose
            // path is percent-encoded, so "%2f" is inserted as the joiner instead.
            string tempPath = System.IO.Path.Combine(RemoteResFolder, file);
            if (tempPath.ToLower().Contains("%2f"))
            {
                return RemoteResFolder+"%2f"+file;
            } 
            return tempPath;
        }

        public bool IsUrlLocal(string url)
        {
            if (string.IsNullOrEmpty(url)) return false;
            // url with protocol 'file:/' or local relative path
            return url.StartsWith("file://") || url.StartsWith(LocalResFolder);
        }
        public bool IsUrlRemote(string url)
        {
            // url with protocol 'http:/' or not local path
            if (string.IsNullOrEmpty(url)) return false;
            return url.StartsWith("http://") || url.StartsWith("jar:file://") || url.StartsWith(RemoteResFolder);
        }
        public bool IsUrlValid(string url)
        {
            return IsUrlRemote(url) || IsUrlLocal(url);
        }
        public bool IsUrlPureRemote(string url)
        {
            return url != null && url.StartsWith("http://");
        }
        public bool IsUrlPureLocal(string url)
        {
            return url != null && url.StartsWith("file://");
        }
        public string EncodeUrl(string url)
        {
            if (url == null) return string.Empty;
            char[] cTrimChars = new char[] {' ', '\t', '\n'};
            string temp = url.Trim(cTrimChars);
            if (temp.StartsWith("http://"))
            {
                // Only http URLs are escaped; other text is returned trimmed of spaces, tabs and
                // newlines.
                return UnityEngine.WWW.EscapeURL(temp);
            }
            return temp;
        }
        public string DecodeUrl(string url)
        {
            if (url == null) return string.Empty;
            char[] cTrimChars = new char[] {' ', '\t', '\n'};
            string temp = url.Trim(cTrimChars);
            // The prefix test is just "http", so https URLs are unescaped here even though
            // EncodeUrl does not escape them.
            if (temp.StartsWith("http"))
            {
                return UnityEngine.WWW.UnEscapeURL(temp);
            }
            return temp;
        }
        public string GetFileNameFromUrl(string url)
        {
            // Returns an empty string for any URL that is neither local nor remote by the tests
            // above, including null.
            if (!IsUrlValid(url)) return string.Empty;
            return System.IO.Path.GetFileName(url);
        }
        #endregion 

        #region used by AssetBundleMgr
        private string GetInternalPath(string fileName)
        {
            // 相关: 在Android平台上带空格的目录, 就算外面套上双引号, JNI也访问不到
            // Unity: On Android data path will be within a .jar and cannot be accessed with direct methods. 
            if (HasAndroidBuildIn(fileName))
            {
                // Points into the package's assets folder using the compressed .pck name; for
                // example "a.bundle" becomes ".../!/assets/a.bundle.pck".
                string filePath = "jar:file://" + Application.dataPath + "/!/assets/" + fileName + ".pck";
                Logger.LogMsg("use internal bundle for android " + filePath);
                return filePath;
            }

            string path = InternalFilePath(fileName);
            if (Application.platform == RuntimePlatform.Android)
            {
                return path;
            }
            else
            {
                return "file://" + path;
            }
        }

        private bool HasAndroidBuildIn(string fileName)
        {
            // True only after ScanAndroidBuildIn has seen a .pck entry and the package holds
            // "<fileName>.pck" for a bundle-type name on Android.
            return (hasInternalPck
                       && Application.platform == RuntimePlatform.Android
                       && (fileName.EndsWith(".bundle") || fileName.EndsWith(".unity3d"))
                       && internalPkgFiles.Contains(fileName + ".pck"));
        }

        public bool HasExpire(string[] bundles)
        {
            bool hasExpire = false;
            foreach (string bundle in bundles)
            {
                // A bundle counts as expired when its best URL still needs an http fetch. The loop
                // stops at the first such bundle.
                if (AvailableUrl(bundle).StartsWith("http"))
                {
                    hasExpire = true;
                    break;
                }
            }

            return hasExpire;
        }
        #endregion

        #region used by ResCacheMgr
        public string AvailableUrl(string name)
        {
            // When local and remote folders are the same, or for the remote checksum list itself,
            // the file is always fetched from the remote URL.
            if (!LocalStorageSupport || name.Equals(ResDefine.GetInstance().REMOTE_CHECKSUM_FILE))
            {
                // remote file name is NOT with 'pck' surfix
                return RemoteFileUrl(name);
            }

            // return internal url if file is in android internal
            string internalUrl = GetInternalPath(name);
            if (internalUrl != null)
            {
                return internalUrl;
            }

            string localFilePath = LocalFilePath(name);
            Logger.LogMsg("File Exists " + localFilePath + ", " + (File.Exists(localFilePath)));
            // IsChecksumExpire returns false, so an existing local file is used regardless of its
            // checksum.
            if (File.Exists(localFilePath) && !IsChecksumExpire(name))
            {
                return LocalFileUrl(name);
            }
            // make sure the remote url is same as local name
            localFilePath = RemoteFileUrl(name);
            // Remote bundles are stored compressed, so ".pck" is added; for example ".../a.bundle"
            // becomes ".../a.bundle.pck".
            if (localFilePath.EndsWith(".bundle") || localFilePath.EndsWith(".unity3d"))
            {
                localFilePath += ".pck";
            }
            Logger.LogMsg("use remote http url: "+localFilePath);
            return localFilePath;
        }

        /// <summary>
        /// Saves a finished download to the local folder. Local URLs, the checksum list and
        /// nameless URLs are ignored. Failed verification throws.
        /// </summary>
        public void CacheToLocalStorage(WWW www)
        {
            if (!LocalStorageSupport) return;
            if (!IsWWWReady(www)) return;

            string temp = DecodeUrl(www.url);
            if (IsUrlLocal(temp)) return;

            string fileName = GetFileNameFromUrl(temp);

            if (fileName.Equals(ResDefine.GetInstance().REMOTE_CHECKSUM_FILE) || fileName.Length == 0) return;

            byte[] asset = www.bytes;

            if (fileName.EndsWith(".pck"))
            {
                // A tiny .pck body containing the 404 text is treated as an error page served in
                // place of the file.
                if (asset.Length < 300 && www.text.IndexOf("404 Not Found")!=-1)
                {
                    Logger.LogError("Download error: "+ fileName + ", error: \r\n" + www.text);
                    throw new Exception("Download error: " + fileName + ", error: \r\n" + www.text);
                }

                Logger.LogMsg("try to Decompress " + fileName + ", compressed buffer length " +asset.Length);
                // save file must be full version file
                fileName = fileName.Substring(0, fileName.Length - ".pck".Length);
                Stopwatch watch = new Stopwatch();
                watch.Start();
                asset = LzmaHelper.Decompress(asset);
                watch.Stop();
                Logger.LogMsg("Decompression time spent: " + watch.ElapsedMilliseconds +"ms, file size "+asset.Length +"bytes");
            }
            MD5 md5Hash = MD5.Create();
             
            
            byte[] data = md5Hash.ComputeHash(asset);
            // BitConverter yields hex pairs like "A1-0F-..."; removing the dashes and lowercasing
            // gives "a10f...", the form stored in the list file.
            string md5 = BitConverter.ToString(data).Replace("-", string.Empty).ToLower();

            // Throws before anything is written, so a corrupt download never replaces the cached
            // file.
            if (!MatchesRemoteChecksum(fileName, md5))
            {
                Logger.LogError("Checksum mismatch: " + fileName + ", checksum: " + md5);
                throw new Exception("Checksum mismatch: " + fileName + ", checksum: " + md5);
            }

            string localFileName = LocalFilePath(fileName);   
            FileStream fs = new FileStream(localFileName, FileMode.Create);
            fs.Write(asset, 0, asset.Length);
            fs.Flush();
            fs.Close();
            
            // An existing entry that is not marked expired is still overwritten; only a warning is
            // logged.
            if (checksumMap.ContainsKey(fileName))
            {
                FileState fs2 = checksumMap[fileName];
                if (!fs2.expire)
                {
                    Logger.LogWarning("force save file: " + fileName);
                }
            }
            // A fresh FileState clears any expire flag. The list file is updated only on the next
            // SaveChanges.
            checksumMap[fileName] = new FileState(md5);
            isDirty = true;

            Logger.LogMsg("cached: " + fileName + ", checksum: " + md5);
        }

        /// <summary>
        /// Cache the specified filePath and md5Hash.
        /// </summary>
        /// <param name="filePath">File path.</param>
        /// <param name="md5Hash">Md5 hash.</param>
        public void CacheToLocalStorage(string filePath, MD5 md5Hash, out float pUnpressTime, out float pMD5Time, out float pIO1Time, out float pIO2Time)
        {
            pUnpressTime = 0.0f;
            pMD5Time = 0.0f;
            pIO1Time = 0.0f;
            pIO2Time = 0.0f;

            if (!LocalStorageSupport) return;

            if (!File.Exists(filePath)) return;

            if(md5Hash == null) return;

            string fileName = Path.GetFileName(filePath);

            Logger.LogMsg("CacheToLocalStorage fileName " + fileName);

            if (fileName.Equals(ResDefine.GetInstance().REMOTE_CHECKSUM_FILE) || fileName.Length == 0) return;

            DateTime pTime = DateTime.Now;

            byte[] asset = File.ReadAllBytes(filePath);

            // Ticks are 100 ns, so dividing by 10,000,000 gives seconds; for example 2,500,000
            // ticks give 0.25.
            pIO1Time = (DateTime.Now.Ticks - pTime.Ticks) / 10000000.0f;

            bool isPackage = fileName.EndsWith(".pck");
            if (isPackage)
            {
                Logger.LogMsg("try to Decompress " + fileName + ", compressed buffer length " + asset.Length);
                pTime = DateTime.Now;
                asset = LzmaHelper.Decompress(asset);
                pUnpressTime = (DateTime.Now.Ticks - pTime.Ticks) / 10000000.0f;

                // save file must be full version file
                fileName = fileName.Substring(0, fileName.Length - ".pck".Length);
            }

            pTime = DateTime.Now;
            var data = md5Hash.ComputeHash(asset);
            pMD5Time = (DateTime.Now.Ticks - pTime.Ticks) / 10000000.0f;

            string md5 = BitConverter.ToString(data).Replace("-", string.Empty).ToLower();

            if (!MatchesRemoteChecksum(fileName, md5))
            {
                Logger.LogError("Checksum mismatch: " + fileName + ", checksum: " + md5);
                // Unlike the WWW overload, a mismatch here is only logged and returned from,
                // leaving the maps and disk unchanged.
                return;
            }

            // Only decompressed packages are written. For a file without the .pck suffix only its
            // checksum is recorded, and the file is left where it is.
            if (isPackage)
            {
                string localFileName = LocalFilePath(fileName);
                Logger.LogMsg("CacheToLocalStorage " + localFileName);

                pTime = DateTime.Now;
                FileStream fs = new FileStream(localFileName, FileMode.Create);
                fs.Write(asset, 0, asset.Length);
                fs.Flush();
                fs.Close();
                pIO2Time = (DateTime.Now.Ticks - pTime.Ticks) / 10000000.0f;
            }

            if (checksumMap.ContainsKey(fileName))
            {
                FileState fs2 = checksumMap[fileName];
                if (!fs2.expire)
                {
                    Logger.LogWarning("force save file: " + fileName);
                }
            }
            checksumMap[fileName] = new FileState(md5);
            isDirty = true;

            Logger.LogMsg("cached: " + fileName + ", checksum: " + md5);
        }

        /// <summary>
        /// Records a checksum supplied by the caller without reading or hashing the file. Dashes
        /// are removed and the value is lowercased to match the stored form.
        /// </summary>
        public void CacheToLocalStorage(string filePath, string md5Hash)
        {
            if (!LocalStorageSupport) return;

            if (!File.Exists(filePath)) return;

            if (md5Hash == null) return;

            string fileName = Path.GetFileName(filePath);

            Logger.LogMsg("CacheToLocalStorage fileName " + fileName);

            if (fileName.Equals(ResDefine.GetInstance().REMOTE_CHECKSUM_FILE) || fileName.Length == 0) return;

            string md5 = md5Hash.Replace("-", string.Empty).ToLower();

            if (checksumMap.ContainsKey(fileName))
            {
                FileState fs2 = checksumMap[fileName];
                if (!fs2.expire)
                {
                    Logger.LogWarning("force save file: " + fileName);
                }
            }
            checksumMap[fileName] = new FileState(md5);
            isDirty = true;

            Logger.LogMsg("cached: " + fileName + ", checksum: " + md5);
        }

        public void ParseLocalChecksum()
        {
            // Loads the list packaged in Resources, then the local list file. Each one replaces
            // its map completely.
            UnityEngine.Object obj = Resources.Load(ResDefine.GetInstance().LOCAL_CHECKSUM_FILE);
            if (obj != null)
            {
                TextAsset content = obj as TextAsset;
                TextReader reader = new StringReader(content.text);
                string[] lines = reader.ReadToEnd().Split('\n');
                reader.Close();
                internalChecksumMap = ParseChecksum(lines);
            }

            string strPath = LocalChecksumFile;
            if (System.IO.File.Exists(strPath))
            {
                FileStream fs = new FileStream(strPath, FileMode.Open);
                TextReader reader = new StreamReader(fs);
                string[] lines = reader.ReadToEnd().Split('\n');
                reader.Close();
                fs.Close();

                checksumMap = ParseChecksum(lines);
            }
        }
        public void ParseRemoteChecksum(string text)
        {
            // Empty text returns early and keeps the previous remote map and expire flags.
            if (string.IsNullOrEmpty(text)) return;

            TextReader reader = new StringReader(text);
            string[] lines = reader.ReadToEnd().Split('\n');
            reader.Close();

            remoteChecksum.Clear();
            Dictionary<string, FileState> remoteChecksumFromFile = ParseChecksum(lines);
            foreach (string fileName in remoteChecksumFromFile.Keys)
            {
                FileState cks = remoteChecksumFromFile[fileName];

                // A local entry whose checksum differs from the remote one is flagged expired in
                // place. Names that exist only remotely just go into remoteChecksum.
                if (checksumMap.ContainsKey(fileName))
                {
                    FileState fss = checksumMap[fileName];
                    if (!cks.checksum.Equals(fss.checksum))
                    {
                        fss.expire = true;
                    }
                }

                // ParseChecksum returns a dictionary, so names are unique and Add cannot see a
                // duplicate here.
                remoteChecksum.Add(fileName, cks.checksum);
            }
        }
        /// <summary>
        /// Reads "name=checksum" lines and trims both sides, so "a.bundle = abc\r" gives key
        /// "a.bundle" and value "abc". Lines with no '=' or more than one are skipped, and a later
        /// duplicate name overwrites an earlier one.
        /// </summary>
        private Dictionary<string, FileState> ParseChecksum(string[] lines)
        {
            Dictionary<string, FileState> resChecksums = new Dictionary<string, FileState>();
            if (lines == null || lines.Length == 0)
            {
                return resChecksums;
            }

            foreach (string line in lines)
            {
                string[] entry = line.Split('=');
                if (entry.Length != 2 || string.IsNullOrEmpty(entry[0]) || string.IsNullOrEmpty(entry[1]))
                {
                    continue;
                }

                resChecksums[entry[0].Trim()] = new FileState(entry[1].Trim());
            }

            return resChecksums;
        }
        public void SaveChanges()
        {
            if (isDirty)
            {
                SaveChecksum();
                isDirty = false;
            }
        }

        /// <summary>
        /// Deletes and rewrites the whole list from checksumMap in the same "name=checksum" form
        /// that ParseChecksum reads, including the version entry.
        /// </summary>
        private void SaveChecksum()
        {
            string path = LocalChecksumFile;
            if (System.IO.File.Exists(path))
            {
                System.IO.File.Delete(path);
            }

            string output = string.Empty;
            foreach (string fileName in checksumMap.Keys)
            {
                FileState fs = checksumMap[fileName];
                // file_name.file_ext=file_checksum
                string tempText = fileName + '=' + fs.checksum;
                output += tempText + '\n';
            }

            FileStream fsLog = new FileStream(path, FileMode.Create);
            TextWriter writer = new StreamWriter(fsLog);
            writer.Write(output);
            writer.Flush();
            writer.Close();
            fsLog.Close();
        }
        #endregion

        #region private misc methods
        private bool MatchesRemoteChecksum(string fileName, string md5)
        {
            string expected;
            // Names missing from the remote list pass unchecked; otherwise the hex strings are
            // compared ignoring case.
            if (!remoteChecksum.TryGetValue(fileName, out expected)) return true;
            return string.Equals(expected, md5, StringComparison.OrdinalIgnoreCase);
        }
        private bool IsChecksumExpire(string fileName)
        {
            // client always use last version res, should disable this check
            return false;
        }
        private bool IsWWWReady(WWW www)
        {
            // An unfinished or empty download is rejected without logging; only a reported error
            // is logged.
            if (www == null || !www.isDone || www.bytes == null || www.bytes.Length == 0)
            {
                return false;
            }

            if (www.error != null)
            {
                Logger.LogError("WWW error: " + www.error);
                return false;
            }

            return true;
        }

        private string LocalResAbsPath
        {
            get { return LocalResFolder.Substring("file://".Length); }
        }
        private string LocalChecksumFile
        {
            get
            {
                return LocalFilePath(ResDefine.GetInstance().LOCAL_CHECKSUM_FILE);
            }
        }
        private bool LocalStorageSupport
        {
            // Local caching applies only when the local and remote folders differ.
            get { return LocalResFolder != RemoteResFolder; }
        }
        #endregion

        // 文件名 与 版本号的结构体
        public class FileState
        {
            public string checksum;
            /// <summary>
            /// False on creation; set only by ParseRemoteChecksum when the remote checksum differs.
            /// </summary>
            public bool expire;

            public FileState(string str)
            {
                checksum = str;
            }
        }
    }
}
