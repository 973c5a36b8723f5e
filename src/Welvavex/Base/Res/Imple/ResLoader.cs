/*
 * Runs named WWW downloads with a cap on how many run at once. A request for a name joins the task
 * already running or waiting under that name; otherwise a new task starts at once if fewer than
 * MAX_WWW_COUNT are running, or else waits. Update, called each frame, first moves waiting tasks
 * into free slots, then finishes, releases and drops done or failed tasks, then ticks the rest.
 * URLs come from the owner's CacheMgr, with the CDN path prepended when one is set, and finished
 * data goes back to CacheMgr for local caching.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Base.Time;

namespace Welvavex.Base.Res.Imple
{
    /// <summary>
    /// 资源加载管理器，目前支持从指定路径加载
    /// </summary>
    public class ResLoader
    {
        //正在进行的下载请求,    key为name
        private Dictionary<string, DownloadTask> downloadMap = new Dictionary<string, DownloadTask>();
        //正在等待的下载请求,    key为name
        private Dictionary<string, DownloadTask> waitMap = new Dictionary<string, DownloadTask>();

        #region NOTE public
        public ResLoader(ResMgr owner)
        {
            this.Owner = owner;
        }

        public ResMgr Owner { get; set; }

        public void Start()
        {
        }

        public void Shutdown()
        {
            // Both maps are emptied without FinishTask or Release, so listeners of pending tasks
            // are not called.
            CancelDownload();
        }

        /// <summary>
        /// Only running tasks report progress; a waiting or unknown name gives 0.
        /// </summary>
        public float GetProgress(string name)
        {
            if (name == null)
            {
                return 0f;
            }
            if (!this.downloadMap.ContainsKey(name))
            {
                return 0f;
            }
            return this.downloadMap[name].Progress;
        }

        private void CancelDownload()
        {
            this.downloadMap.Clear();
            this.waitMap.Clear();
        }

        /// <summary>
        /// 每帧调用
        /// 更新www下载状态
        /// </summary>
        public void Update()
        {
            // Waiting tasks move first, so a task promoted this frame is also checked and ticked
            // this frame. Slots freed by tasks finishing this frame are filled only on the next
            // frame.
            this.UpdateWaitMap();
            this.UpdateDownloadMap();
        }
        /// <summary>
        /// 加载www(file)的请求
        /// 完成后会回调func
        /// </summary>
        /// <param name="name"></param>
        /// <param name="func"></param>
        public void AddWWWFileDownloadTask(string name, WWWFileDownloadTask.LoadFinishFunc func, bool forceRemote = false)
        {
            // An empty name is dropped, and func is never called.
            if (name == null || name == string.Empty)
            {
                return;
            }
            WWWFileDownloadTask wWWFileDownloadTask = null;
            // Both maps hold DownloadTask, so the cast assumes anything stored under this name is
            // a WWWFileDownloadTask. A joining caller's forceRemote is ignored; the existing task
            // keeps its own.
            if (this.downloadMap.ContainsKey(name))
            {
                wWWFileDownloadTask = (WWWFileDownloadTask)this.downloadMap[name];
            }
            else
            {
                if (this.waitMap.ContainsKey(name))
                {
                    wWWFileDownloadTask = (WWWFileDownloadTask)this.waitMap[name];
                }
                else
                {
                    wWWFileDownloadTask = new WWWFileDownloadTask();
                    wWWFileDownloadTask.Init(this, name, forceRemote);
                    this.AddTask(name, wWWFileDownloadTask);
                }
            }
            // If the task is in the middle of FinishTask, AddListener calls func at once instead
            // of queuing it.
            wWWFileDownloadTask.AddListener(func);
        }
        /// <summary>
        /// 通过相对CDN的相对资源查找路径，并设置www下载资源
        /// </summary>
        public WWW GetWWWFromUrl(string name, bool bundle)
        {
            string url = this.Owner.CacheMgr.AvailableUrl(name);

            // A CDN is in use only when RES_CDN_PATH is non-empty. The final URL is then
            // RES_CDN_PATH followed by the encoded URL from CacheMgr; otherwise the CacheMgr URL
            // is used as it is.
            bool bEnableCDN = !string.IsNullOrEmpty(ResDefine.GetInstance().RES_CDN_PATH);
            url = bEnableCDN ? ResDefine.GetInstance().RES_CDN_PATH + this.Owner.CacheMgr.EncodeUrl(url) : url;
            return new WWW(url);
        }
        /// <summary>
        /// 直接产生远程资源有关的WWW
        /// </summary>
        public WWW GetRemoteWWWFromUrl(string name)
        {
            // Same as GetWWWFromUrl, but starts from CacheMgr's remote URL for the name.
            string url = this.Owner.CacheMgr.RemoteFileUrl(name);

            bool bEnableCDN = !string.IsNullOrEmpty(ResDefine.GetInstance().RES_CDN_PATH);
            url = bEnableCDN ? ResDefine.GetInstance().RES_CDN_PATH + this.Owner.CacheMgr.EncodeUrl(url) : url;
            return new WWW(url);
        }
        /// <summary>
        /// 成功下载完WWW回调函数
        /// 缓存下载资源到file目录下
        /// </summary>
        /// <param name="www">指定WWW</param>
        public void WWWDownloadFinish(WWW www)
        {
            this.Owner.CacheMgr.CacheToLocalStorage(www);
        }
        /// <summary>
        /// 跟新准备中列表->正在下载列表
        /// </summary>
        private void UpdateWaitMap()
        {
            if (this.waitMap.Count == 0)
            {
                return;
            }
            List<string> movedNames = new List<string>();
            foreach (KeyValuePair<string, DownloadTask> current in this.waitMap)
            {
                // Stops as soon as the cap is reached. For example, with MAX_WWW_COUNT 4, 3
                // running and 5 waiting, only the first waiting task in enumeration order moves.
                if (this.downloadMap.Count >= ResDefine.GetInstance().MAX_WWW_COUNT)
                {
                    break;
                }
                this.AddDownloadTask(current.Key, current.Value);
                movedNames.Add(current.Key);
            }
            // Removal happens after the loop because changing a Dictionary while enumerating it
            // throws InvalidOperationException.
            foreach (string movedName in movedNames)
            {
                this.waitMap.Remove(movedName);
            }
        }
        /// <summary>
        /// 检查下载进度
        /// 下载完成->根据完成状态做处理
        /// </summary>
        private void UpdateDownloadMap()
        {
            if (this.downloadMap.Count == 0)
            {
                return;
            }
            List<string> doneNames = new List<string>();
            List<DownloadTask> doneTasks = new List<DownloadTask>();
            foreach (KeyValuePair<string, DownloadTask> current in this.downloadMap)
            {
                // A task counts as finished on an error as well as on completion, so failed tasks
                // also reach FinishTask and their listeners.
                if (current.Value.Error != null || current.Value.IsDone)
                {
                    doneTasks.Add(current.Value);
                    doneNames.Add(current.Key);
                    if (current.Value.Error != null)
                    {
                        Welvavex.Base.Util.Logger.LogError(string.Concat(new string[]
						{
							"Download task error! name=",
							current.Value.Name,
							"url=",
							current.Value.Url,
							"error=",
							current.Value.Error,
							"text=",
							current.Value.Text
						}));
                    }
                }
            }
            // Finished names leave the map before any listener runs, so a listener that asks for
            // one again (e.g. a retry after an error) starts a new task instead of joining the
            // finished one. Every finished task runs FinishTask before any is released, since
            // Release clears the WWW that FinishTask and its listeners read.
            foreach (string doneName in doneNames)
            {
                this.downloadMap.Remove(doneName);
            }
            foreach (DownloadTask doneTask in doneTasks)
            {
                doneTask.FinishTask();
            }
            foreach (DownloadTask doneTask in doneTasks)
            {
                doneTask.Release();
            }
            // Runs after finished tasks are removed, so only tasks still running get their
            // per-frame stall check.
            foreach (DownloadTask runningTask in this.downloadMap.Values)
            {
                runningTask.Update();
            }
        }
        /// <summary>
        /// 添加下载任务
        /// 通过最大WWW判断添加到等待列表or直接下载
        /// </summary>
        private void AddTask(string name, DownloadTask task)
        {
            // New tasks go straight to a running slot while any is free; the wait map is used only
            // when all MAX_WWW_COUNT slots are taken.
            if (this.downloadMap.Count < ResDefine.GetInstance().MAX_WWW_COUNT)
            {
                this.AddDownloadTask(name, task);
            }
            else
            {
                this.AddWaitTask(name, task);
            }
        }
        /// <summary>
        /// 添加下载任务到下载列表
        /// </summary>
        private void AddDownloadTask(string name, DownloadTask task)
        {
            if (this.downloadMap.ContainsKey(name))
            {
                return;
            }
            // The request is built before the task enters the map, so the task always has a WWW by
            // the time UpdateDownloadMap reads its properties.
            task.ReqWWW();
            this.downloadMap.Add(name, task);
        }
        /// <summary>
        /// 添加下载任务到等待列表
        /// </summary>
        private void AddWaitTask(string name, DownloadTask task)
        {
            // A second task under a name already waiting is dropped; AddWWWFileDownloadTask avoids
            // this by joining the existing task.
            if (this.waitMap.ContainsKey(name))
            {
                return;
            }
            this.waitMap.Add(name, task);
        }
        #endregion
    }
}
