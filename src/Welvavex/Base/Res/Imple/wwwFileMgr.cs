/*
 * Merges requests for the same WWW file into one ResLoader download. The first listener for a name
 * creates the map entry and starts the download; later listeners only join the list. funcMap holds
 * normal requests and rtFuncMap holds forceRemote ones, and both share the single OnLoadFinish
 * callback. Because ResLoader merges tasks by name alone, a remote request may join a normal
 * download of the same name.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base.Util;

namespace Welvavex.Base.Res.Imple
{
	/// <summary>
	/// WWW文件下载管理器
	/// </summary>
	public class WWWFileMgr
	{
		private ResMgr owner;
		
		//优先查找本地www
		//name wwwloadfunclist
		//通过name
		private Dictionary<string, List<WWWLoadListener>> funcMap = new Dictionary<string, List<WWWLoadListener>>();
		private Dictionary<string, List<WWWLoadListener>> rtFuncMap = new Dictionary<string, List<WWWLoadListener> >();
		#region NOTE public
		public WWWFileMgr(ResMgr owner)
		{
			this.owner = owner;
		}
			
		private ResLoader Loader
		{
			get{ return owner.Loader;}
		}
			
		public void Start()
		{
			
		}
		
		public void Shutdown()
		{
			Clear();
		}
		
		public void Clear()
		{
			funcMap.Clear();
			rtFuncMap.Clear();
		}
		
		public void GetWWWFile(string name, WWWLoadListener listener)
		{
			AddWWWTask(name, listener, funcMap );
		}
		public void GetRemoteWWWFile(string name, WWWLoadListener listener)
		{
			AddWWWTask(name, listener, rtFuncMap, true);
		}
		#endregion
		
		#region NOTE private
		/// <summary>
		/// 将WWW资源加载请求缓存起来
		/// </summary>
		private void AddWWWTask(string name, WWWLoadListener listener, Dictionary<string ,List<WWWLoadListener>> map, bool forceRemote = false)
		{
			if(string.IsNullOrEmpty(name))
			{
				Logger.LogWarning("illeagal www name");
				return;
			}
			if(listener == null)
			{
				Logger.LogWarning("listener is null");
				return;
			}
			
			if(map.ContainsKey(name))
			{
				// A listener that joins an existing entry starts no new download.
				map[name].Add(listener);
				return;
			}
			else
			{
				List<WWWLoadListener> list = new  List<WWWLoadListener>();
				list.Add(listener);
				map.Add(name, list);
				// forceRemote takes effect only if ResLoader has no task under this name yet;
				// otherwise the request joins that task.
				Loader.AddWWWFileDownloadTask(name, OnLoadFinish, forceRemote);
			}
		}
			
		/// <summary>
		/// WWW加载完毕
		/// </summary>
		private void OnLoadFinish(string name, WWW www)
		{
			if(funcMap.ContainsKey(name) &&
				funcMap[name].Count > 0)
			{
				// Taken out of the map before the listeners run, so one that asks for the name
				// again (e.g. a retry after an error) starts a new request.
				List<WWWLoadListener> listeners = funcMap[name];
				funcMap.Remove(name);
				foreach (WWWLoadListener listener in listeners)
				{
					listener.Invoke(name, www);
				}
			}
			
			// Remote listeners are called only when the finished WWW's URL decodes to a remote
			// one. Otherwise they stay queued, and because the entry still exists, later
			// GetRemoteWWWFile calls for this name only join it.
			if(rtFuncMap.ContainsKey(name) &&
				rtFuncMap[name].Count > 0 && 
				this.owner.CacheMgr.IsUrlRemote( owner.CacheMgr.DecodeUrl( www.url) )
				)
			{
				List<WWWLoadListener> listeners = rtFuncMap[name];
				rtFuncMap.Remove(name);
				foreach(WWWLoadListener listener in listeners)
				{
					listener.Invoke(name, www);
				}
			}
		}
		#endregion
	}
}
