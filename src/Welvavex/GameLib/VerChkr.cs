/*
 * Checks and records app and resource versions at startup. Start reads the persisted version file
 * and the one packed with the build. If the persisted file is missing or its resource number is
 * lower, it wipes persistent data, restarts the resource factory and rewrites the file from the
 * packed values before asking the server. NetCheckVer sends the local versions and fills netVers,
 * the download addresses and the resource batch list from the reply. Callers step through batches
 * with IsVersNeedUpd, GetVersUpdUrl and HasNewVer, then call EndChk to commit the server versions.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

using Welvavex.Base.Util;
using Welvavex.Base.Res;

namespace Welvavex.GameLib
{
    using Welvavex.Base.NetWork;
    using Welvavex.Logic.Util;
    using SimpleJson;
    using Welvavex.Logic.UI.Frame;
    using Welvavex.Base.MLan;
    using Welvavex.Base.Event;

    public class VerChkr : IVerChkr
    {
        /// <summary>
        /// These key strings name the app and resource entries in both version files and in
        /// netVers.
        /// </summary>
        private string codeVerStr = "appVer";
        private string resVerStr = "resourceVer";
        private string dbVerStr = "dbVer";
        /// <summary>
        /// A version file line has the form key:value; as in "resourceVer:12;". ':' separates the
        /// key from the value, and ';' is stripped on read and appended on write.
        /// </summary>
        private char spliteChar = ';';
        private char secondSpliteChar = ':';
        private char thirdSpliteChar = '.';

        /// <summary>
        /// Relative paths: the packed file sits under streamingAssetsPath and the persisted one
        /// under persistentDataPath (see GetVerFilePath).
        /// </summary>
        private string origVerFile = "/res/curSrcVersion";
        private string localVerFile = "/localVer.txt";
        private string bundDepFile = "bundle_dep.txt_idx";

        /// <summary>
        /// localVers is null when no persisted file exists, origVers is null when the packed file
        /// yields no lines, and netVers holds the last server reply.
        /// </summary>
        private Dictionary<string, string> localVers;
        private Dictionary<string, string> netVers = new Dictionary<string, string>();
        private Dictionary<string, string> origVers;

        /// <summary>
        /// Holds a download base address per version type. An entry exists only while that type
        /// still needs updating, and EndChk removes it.
        /// </summary>
        private Dictionary<EVerType, string> verAddr = new Dictionary<EVerType, string>();
        /// <summary>
        /// Resource batches from the server, each with a folder id and a file count. GetVersUpdUrl
        /// sorts the list and HasNewVer consumes it from the front.
        /// </summary>
        private List<cellMap> resourceMax = new List<cellMap>();
        private string fileSize = string.Empty;
        /// <summary>
        /// Holds the reply's Force field; the string "0" lets the client continue, and any other
        /// value shows the forced-update box.
        /// </summary>
        private string needUpadta =string.Empty;

        /// <summary>
        /// Called only when the server reply lets the client continue.
        /// </summary>
        private Void_Void onChkStartEndCB;
        #region public;

        /// <summary>
        /// 获得本地版本号
        /// </summary>
        /// <param name="chkStartEndCB">StartCallBack</param>
        public void Start(Void_Void chkStartEndCB)
        {
            onChkStartEndCB = chkStartEndCB;

            localVers = ReadLocalVer();

            #region Debug
            if (localVers != null)
            {
                Logger.LogError("UPDATE! read local version appVer[" + localVers["appVer"] + "]");
                Logger.LogError("UPDATE! read local version resourceVer[" + localVers["resourceVer"] + "]");
            }
            #endregion
           
            origVers = ReadOrigVer();
            #region Debug
            if (origVers != null)
            {
                Logger.LogError("UPDATE! read orig version appVer[" + origVers["appVer"] + "]");
                Logger.LogError("UPDATE! read orig version resourceVer[" + origVers["resourceVer"] + "]");
            }
            #endregion

            // When copying, localVers becomes a copy of the packed versions, the persistent
            // directory is wiped and the resource factory restarted. The server check then runs
            // from the restart callback instead of directly.
            if (IsNeedCopyVer())
            {
                // 将安装文件包中的 资源复制到本地，解决本地文件(android app为只读)不可写问题
                localVers = new Dictionary<string, string>(origVers);
                WriteAllLocalFile(() =>
                {
                    NetCheckVer();
                });
                // This runs after WriteAllLocalFile returns, so the wipe has already happened and
                // the new file keeps the copied packed versions.
                WriteLocalVerFile();
            }
            else
            {
                NetCheckVer();
            }
        }

        public void NetCheckVer()
        {
            Logger.LogMsg("UPDATE! Send CheckVer! " );
            CTScheckVer chkVer = Device.CheckDevice();
            // Both fields are overridden only when a resource version is known. The app version
            // sent comes from the packed file, because GetLocalVersCode reads eCodeVer from
            // origVers.
            if (this.GetLocalVersCode(EVerType.eResVer) != string.Empty)
            {
                chkVer.ResourceVer = this.GetLocalVersCode(EVerType.eResVer);
                chkVer.AppVer = this.GetLocalVersCode(EVerType.eCodeVer);
            }

            // 发送版本协议
            SocketClient.ShareInstance().SendMsg(chkVer, new Action<JsonObject>(data => {

                Logger.LogMsg("UPDATE! GetCheckVer! ");
                STCcheckVer vChkResp = new STCcheckVer();
                ErrorCode errCode = vChkResp.Parse(data);
                Logger.LogError("STCCheckVer:" + data.ToString());

                // After a successful parse, the client goes on only if Force is "0". The mismatch
                // box is informational, and the start callback still runs after it. A forced
                // update shows its box and never calls back.
                if (errCode == ErrorCode.OK)
                {
                    UpdateNetVer(vChkResp);
                    if (needUpadta.Equals("0"))
                    {
                        if (VerCompare())  // 比较 改客户端版本号 不一致
                        {
                            MessageBox.Show(MLangMgr.Inst().GetInterErrStr(InterErrStrId.VER_NOT_MATCH), EMsgBoxType.eOkBtn, null);
                        }

                        if (onChkStartEndCB != null)
                        {
                            onChkStartEndCB();
                        }
                    }
                    else
                    {
                        MessageBox.Show(MLangMgr.Inst().GetInterErrStr(InterErrStrId.NEED_FORCE_UPDATE), EMsgBoxType.eOkBtn, null);
                    }
                }
                else
                {
                    // A failed parse is reported as an event only, with no callback and no box.
                    IEventFactory.GetInstance().SendEvent(new Event_CheckVersionFailed());
                }
            }));
        }
        public void ShutDown()
        {
            // Empties the version maps; resourceMax, fileSize and the force flag are left as they
            // are.
            localVers.Clear();
            netVers.Clear();
            origVers.Clear();
            verAddr.Clear();
        }
        /// <summary>
        /// Copies the server version of each type flagged in the mask into localVers and drops that
        /// type's address, so IsVersNeedUpd turns false, then persists the result. netVers must
        /// already hold the key from a parsed reply, or the indexer throws.
        /// </summary>
        public void EndChk(EVerType type)
        {
            if (IsMask(type, EVerType.eResVer))
            {
                String key = GetVerType(EVerType.eResVer);
                localVers[key] = netVers[key];
                if (verAddr.ContainsKey(EVerType.eResVer))
                {
                    verAddr.Remove(EVerType.eResVer);
                }
            }

            if (IsMask(type, EVerType.eCodeVer))
            {
                String key = GetVerType(EVerType.eCodeVer);
                localVers[key] = netVers[key];
                if (verAddr.ContainsKey(EVerType.eCodeVer))
                {
                    verAddr.Remove(EVerType.eCodeVer);
                }
            }

            WriteLocalVerFile();
        }

        /// <summary>
        /// The app version always comes from the packed file. The resource version prefers the
        /// persisted file and falls back to the packed one. The data version comes from the db
        /// table. A missing key or any other type gives an empty string.
        /// </summary>
        public String GetLocalVersCode(EVerType type)
        {
            String code = string.Empty;
            switch (type)
            {
                case EVerType.eCodeVer:
                    code = origVers.ContainsKey(GetVerType(EVerType.eCodeVer)) ? origVers[GetVerType(EVerType.eCodeVer)] : string.Empty;
                    break;
                case EVerType.eResVer:
                    if (localVers != null)
                    {
                        code = localVers.ContainsKey(GetVerType(type)) ? localVers[GetVerType(type)] : string.Empty;
                    }
                    else
                    {
                        code = origVers.ContainsKey(GetVerType(type)) ? origVers[GetVerType(type)] : string.Empty;
                    }
                    break;
                case EVerType.eDataVer:
                    code = GetDBCVers();
                    break;
                default:
                    break;
            }

            return code;
        }
        /// <summary>
        /// Loads the version_info table and returns the last key enumerated from its map as text,
        /// or an empty string when the map is empty. A table whose only key is 105 gives "105".
        /// </summary>
        private String GetDBCVers()
        {
            String tempversion = string.Empty;
            Welvavex.Base.Db.version_info.LoadAllData();
            if (Welvavex.Base.Db.version_info.dataMap.Keys.Count > 0)
            {
                foreach (int key in Welvavex.Base.Db.version_info.dataMap.Keys)
                {
                    tempversion = key.ToString();
                }
            }
            return tempversion;
        }

        /// <summary>
        /// Only the resource flag counts: the result is true when the mask includes eResVer and the
        /// resource address from the last reply has not yet been cleared by EndChk.
        /// </summary>
        public bool IsVersNeedUpd(EVerType type)
        {
            #region Safeguards
            if (verAddr == null)
            {
                return false;
            }
            #endregion
            bool isUpdate = false;
            if (IsMask(type, EVerType.eResVer))
            {
                isUpdate = isUpdate || verAddr.ContainsKey(EVerType.eResVer);
            }

            return isUpdate;
        }

        public String GetFillSize()
        {
            return this.fileSize;
        }

        private bool VerCompare()
        {
            String a = string.Empty;
            String b = string.Empty;

            if (origVers.ContainsKey(codeVerStr))
            {
                a = origVers[codeVerStr];
            }

            if ( netVers.ContainsKey(codeVerStr))
            {
                b = netVers[codeVerStr];
            }
            
            String[]  aStrs = a.Split('.');
            String[]  bStrs = b.Split('.');

            for (int i = 0; i < 2; i++)  // 比较大号 如： 1.0.0.1 
            {
                int aInt = -1;
                int.TryParse(aStrs[i], out aInt);
                int bInt = -1;
                int.TryParse(bStrs[i], out bInt);
                if (aInt > bInt)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Resource versions are compared as integers: local 3 against packed 5 gives true. A value
        /// that fails to parse counts as 0. With no packed file nothing is copied.
        /// </summary>
        public bool IsNeedCopyVer()   // Local为空，或者，Local 资源版本号 < Orign资源版本号
        {
            if (localVers == null)
            {
           
                Logger.LogError(" localVers is Null!!!!!! ");
                return true;
            }

            #region Safeguards
            if (origVers == null)
            {
                Logger.Assert(false, "error! can't find version file[" + origVerFile + "]");
                return false;
            }
            #endregion

            String localV = string.Empty;
            String origV = string.Empty;

            if (localVers.ContainsKey(resVerStr))
            {
                localV = localVers[resVerStr];
            }
            if (origVers.ContainsKey(resVerStr))
            {
                origV = origVers[resVerStr];
            }

            int localInt = -1;
            int.TryParse(localV, out localInt);
            int origInt = -1;
            int.TryParse(origV, out origInt);
            if (localInt < origInt)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds the download list for the lowest-id batch. For each file index from 1 to num it
        /// adds a .zip and a .md5 address, unless that index's resource_i.txt marker already exists
        /// in persistent data. With base A, batch id 7, num 2 and no markers, the list is
        /// A/7/resource_1.zip, A/7/resource_1.md5, A/7/resource_2.zip and A/7/resource_2.md5. It
        /// returns null when no batches remain, and an empty array when resources are not masked or
        /// have no address.
        /// </summary>
        public String[] GetVersUpdUrl(EVerType type)
        {
            List<String> url = new List<string>();
            if (IsMask(type, EVerType.eResVer) && verAddr.ContainsKey(EVerType.eResVer))
            {
                // 升序排序
                resourceMax.Sort((left, right) => {
                    if (left.id > right.id)
                    {
                        return 1;
                    }
                    else if (left.id == right.id)
                    {
                        return 0;
                    }
                    return -1;
                });
                if (resourceMax.Count == 0)
                {
                   
                    return null;
                }
                // 取得首个文件夹的ID及文件个数
                cellMap Cell = resourceMax[0];
                int itemID = Cell.id;
                int itemNum = Cell.num;
                for (int i = 1; i <= itemNum; i++)
                {
                    String uri = verAddr[EVerType.eResVer] + '/' + itemID + "/resource_" + i + ".zip";
                    String uri2 = verAddr[EVerType.eResVer] + '/' + itemID + "/resource_" + i + ".md5";
                    // An existing marker leaves out both URLs of that index.
                    String resPath = IResFact.Inst().GetResPath(EResPathType.ePersData) + "/" + "resource_" + i + ".txt";
                    if (!File.Exists(resPath))
                    {
                        url.Add(uri);
                        url.Add(uri2);
                    }
                }
            }
         
            return url.ToArray();
        }

        /// <summary>
        /// With withFileName false the result is the bare directory, which ClearLocalDir uses.
        /// Types other than these two return an empty string.
        /// </summary>
        public String GetVerFilePath(EResPathType type, bool withFileName = true)
        {
            String path = string.Empty;
            switch (type)
            {
                case EResPathType.ePersData:
                    path = Application.persistentDataPath + (withFileName ? localVerFile : string.Empty);
                    break;
                case EResPathType.ePackData:
                    path = Application.streamingAssetsPath + (withFileName ? origVerFile : string.Empty);
                    break;
            }

            return path;
        }

        /// <summary>
        /// Drops the front batch and reports whether another remains. It relies on GetVersUpdUrl
        /// having sorted the list, so the removed batch is the one whose URLs were just built. With
        /// ids 7 and 8, the first call removes 7 and returns true; the next removes 8 and returns
        /// false.
        /// </summary>
        public bool HasNewVer()
        {
            #region Safeguards
            if (resourceMax.Count == 0)
            {
                return false;
            }
            #endregion
            resourceMax.RemoveAt(0);
            return resourceMax.Count > 0;
        }
        #endregion

        #region private;
        /// <summary>
        /// A flags test: it is true when src and tar share any bit, so a combined mask matches each
        /// of its parts.
        /// </summary>
        private bool IsMask(EVerType src, EVerType tar)
        {
            return (0 != ((int)src & (int)tar));
        }

        /// <summary>
        /// Replaces netVers with the reply and records the size and force flag. An address is added
        /// only when non-empty, and Dictionary.Add throws if the same type is still present from an
        /// earlier reply that EndChk never cleared. The batch list is replaced only together with a
        /// resource address, and it takes the reply's list object itself.
        /// </summary>
        private void UpdateNetVer(STCcheckVer cVer)
        {
            if (cVer == null)
            {
                Logger.Assert(false, "error! CheckVersion Get Nothing! ");
                return;
            }
            this.fileSize = cVer.FileSize;
            this.needUpadta = cVer.Force;
            netVers.Clear();
            netVers.Add(codeVerStr, cVer.AppVer);
            netVers.Add(resVerStr, cVer.ResourceVer);

            #region Debug
            Logger.LogError("UPDATE! net version appVer[" + netVers["appVer"] + "]");
            Logger.LogError("UPDATE! net version resourceVer[" + netVers["resourceVer"] + "]");
            #endregion

            if (!string.IsNullOrEmpty(cVer.AppAdd))
            {
                verAddr.Add(EVerType.eCodeVer, cVer.AppAdd);
            }
            if (!string.IsNullOrEmpty(cVer.ResourceAdd))
            {
                verAddr.Add(EVerType.eResVer, cVer.ResourceAdd);
                resourceMax = cVer.ResourceMax;
            }

        }

        /// <summary>
        /// Maps a type to its file key; eDataVer or any other type asserts and gives an empty
        /// string.
        /// </summary>
        private String GetVerType(EVerType type)
        {
            String ver = string.Empty;
            switch (type)
            {
                case EVerType.eCodeVer:
                    ver = codeVerStr;
                    break;
                case EVerType.eResVer:
                    ver = resVerStr;
                    break;
                default:
                    Logger.Assert(false, "error! Unknown EVerType = " + type.ToString());
                    break;
            }

            return ver;
        }

        /// <summary>
        /// The inverse mapping: an unknown string asserts and gives eNone.
        /// </summary>
        private EVerType GetVerType(String type)
        {
            EVerType vType = EVerType.eNone;
            switch (type)
            {
                case "appVer":
                    vType = EVerType.eCodeVer;
                    break;
                case "resourceVer":
                    vType = EVerType.eResVer;
                    break;
                default:
                    Logger.Assert(false, "error! Unknown VerType string = " + type);
                    break;
            }

            return vType;
        }

        /// <summary>
        /// Parses each non-empty line into a single dictionary through SplitOneVerStr. Null or
        /// empty input gives null, which callers treat as a missing file.
        /// </summary>
        private Dictionary<String, String> GetVerStr(String[] srcStrs)
        {
            if (null == srcStrs || 0 >= srcStrs.Length)
            {
                Debug.LogError(" GetVerStr srcStrs is Null || length <=0! ");
                return null;
            }
            Dictionary<String, String> retDic = new Dictionary<string, string>();
            foreach (String aline in srcStrs)
            {
                if (String.IsNullOrEmpty(aline))
                {
                    continue;
                }
                SplitOneVerStr(aline, retDic);
            }
            return retDic;
        }

        /// <summary>
        /// "resourceVer:12;" becomes key resourceVer and value 12 once ';' is removed. A line
        /// without ':' is skipped, text after a second ':' is dropped, and a repeated key makes Add
        /// throw.
        /// </summary>
        private void SplitOneVerStr(String line, Dictionary<String, String> srcDic)
        {
            String[] seconds = null;
            seconds = line.Split(secondSpliteChar);
            #region Safeguards
            if (seconds == null || 2 > seconds.Length)
            {
                return;
            }
            #endregion
            String key = seconds[0];
            String value = seconds[1];
            value = value.Replace(spliteChar.ToString(), string.Empty);
            srcDic.Add(key, value);
        }

        /// <summary>
        /// Reads the packed file through the resource factory's ePackData reader rather than File
        /// APIs.
        /// </summary>
        private Dictionary<String, String> ReadOrigVer()
        {
            String[] lines = null;
            lines = IResFact.Inst().ReadTxtFile(EResPathType.ePackData, GetVerFilePath(EResPathType.ePackData, true));
    
            return GetVerStr(lines);
        }

        /// <summary>
        /// Returns null when the persisted file is absent, which IsNeedCopyVer treats as needing a
        /// copy from the packed versions.
        /// </summary>
        private Dictionary<String, String> ReadLocalVer()
        {
            String[] lines = null;
            String path = GetVerFilePath(EResPathType.ePersData, true);
            FileInfo fi = new FileInfo(path);
            if (!fi.Exists)
            {

                Logger.LogWarning("warning! local ver file not exists!");
                return null;
            }
            lines = File.ReadAllLines(path);
            return GetVerStr(lines);
        }

        /// <summary>
        /// Rewrites the persisted file from localVers in the key:value; form that SplitOneVerStr
        /// reads back. Any old file is deleted and the directory created first. An IOException only
        /// asserts, leaving the file absent or partly written, and closing the writer in finally
        /// flushes the lines.
        /// </summary>
        private void WriteLocalVerFile()
        {
            Dictionary<String, String> dic = localVers;
            FileInfo fi = new FileInfo(GetVerFilePath(EResPathType.ePersData, true));

            StreamWriter fs = null;
            #region Safeguards
            if (fi == null || dic == null)
            {
                return;
            }
            #endregion
            try
            {
                #region Safeguards
                if (fi.Exists)
                {
                    fi.Delete();
                }
                #endregion
                #region Safeguards
                if (!Directory.Exists(fi.DirectoryName))
                {
                    Directory.CreateDirectory(fi.DirectoryName);
                }
                #endregion
                FileStream outStream = File.Create(fi.FullName);
                fs = new StreamWriter(outStream);
                foreach (var item in dic)
                {
                    fs.WriteLine(item.Key + secondSpliteChar + item.Value + spliteChar);
                }
                return;
            }
            catch (IOException exp)
            {
                Logger.Assert(false, exp.ToString());
                return;
            }
            finally
            {
                #region Safeguards
                if (fs != null)
                {
                    fs.Close();
                }
                #endregion
            }
        }

        /// <summary>
        /// Empties the persistent directory that holds the version file, subdirectories included,
        /// then restarts the resource factory and runs resetCb once its Start reports completion. A
        /// null callback only asserts, so nothing runs after it.
        /// </summary>
        private void WriteAllLocalFile(Void_Void resetCb)
        {
            FileInfo sourceFileInfo = new FileInfo(GetVerFilePath(EResPathType.ePersData, true));
            DirectoryInfo sourceDirectoryInfo = sourceFileInfo.Directory;

            DeleteAll(sourceDirectoryInfo);
            Logger.LogMsg("Start copy Res files!");
            if (sourceFileInfo.Exists)
            {
                Logger.LogError(" fi exists!! ");
                sourceFileInfo.Delete();
            }

            IResFact.Inst().ShutDown();
            IResFact.Inst().Start(() =>
            {
                #region Safeguards
                if (resetCb != null)
                {
                    resetCb();
                } 
                else
                {
                    Logger.Assert(false, "ErrorErrorErrorError   WriteAllLocalFile resetCb is Null! App will stop here!");
                }
                #endregion
            });
        }

       
        /// <summary>
        /// Deletes every file and every subdirectory tree under source but keeps source itself.
        /// </summary>
        private void DeleteAll(DirectoryInfo source)
        {
            #region Safeguards
            if (source == null)
            {
                Logger.LogError(" sourceDirectoryInfo is Null! ");
                return;
            }
            #endregion
            FileInfo[] aFiles = source.GetFiles();
            foreach (var fi in aFiles)
            {
                fi.Delete();
            }

            DirectoryInfo[] dires = source.GetDirectories();
            foreach (var dir in dires)
            {
                dir.Delete(true);
            }
        }

        /// <summary>
        /// Does the same clearing as DeleteAll, starting from the path string. If any delete
        /// throws, it asserts and returns false.
        /// </summary>
        private bool ClearLocalDir()
        {
            string path = GetVerFilePath(EResPathType.ePersData, false);
            try
            {
                path = path.Trim().ToString();
                //判断文件夹是否还存在
                if (Directory.Exists(path))
                {
                    string[] dirs = Directory.GetDirectories(path);
                    string[] files = Directory.GetFiles(path);
                    foreach (string tempFile in files)
                    {
                        //直接当文件夹下的文件处理
                        File.Delete(tempFile);
                    }
                    foreach (string tempdir in dirs)
                    {
                        //递归删除文件夹
                        Directory.Delete(tempdir,true);
                    }
                }

                Logger.LogMsg("UPDATE! ClearLocalDir succeed!");
                return true;
            }
            catch (Exception e)
            {
                Logger.Assert(false, String.Format("error! {0}", e.Message));
                return false;
            }
        }
        #endregion
    }
}
