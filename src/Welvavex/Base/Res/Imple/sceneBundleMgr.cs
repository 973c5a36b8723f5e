/*
 * Loads a scene from its asset bundle and notifies SceneLoadListener callbacks. GetScene finds the
 * scene's bundle name in ResIdxMap and queues the listener under the scene name. It reuses the
 * held bundle when the same scene is asked for again, or else opens the bundle from its locally
 * cached file, and then starts Application.LoadLevelAsync. Only one scene bundle is held at a
 * time: switching to another unloads the previous one with Unload(true). OnLevelLoaded calls and
 * drops every listener queued under loadedSceneName.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base.Util;

namespace Welvavex.Base.Res.Imple
{
	/// <summary>
	/// 场景相关bundle加载管理
	/// </summary>
	public class SceneBundleMgr
	{
		private ResMgr owner;
		
		//场景加载回调列表
		//由于场景异步加载，所以此列表可以缓存很多关卡的异步回调，完成时回调
		//如果到完成加载后场景已不可见，可以用scn参数自己判断
		private Dictionary<string, List<SceneLoadListener>> scnListenerMap = new Dictionary<string, List<SceneLoadListener>>();
		//关卡加载状态
		private bool isSceneLoaded;
		//当前加载的关卡名字
		private string loadedSceneName;
		//当前加载的关卡bundle
		private AssetBundle loadedSceneBundle;	
		
		#region NOTE public
		public SceneBundleMgr(ResMgr owner)
		{
			this.owner = owner;
		}
		
		private ResCacheMgr CacheMgr
		{
			get{ return owner.CacheMgr;}
		}
		
		private ResLoader Loader
		{
			get{ return owner.Loader;}
		}
		
		private ResIdxMap IdxMap
		{
			get{ return owner.ResIdxMap;}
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
			// Queued listeners are dropped without being called.
			scnListenerMap.Clear();
			if(loadedSceneBundle != null)
			{
				// Unload(true) also unloads every object already loaded from the bundle.
				loadedSceneBundle.Unload(true);
				GameObject.Destroy(loadedSceneBundle);
				loadedSceneBundle = null;
			}			
		}
		
		public void OnLevelLoaded()
		{
			// isSceneLoaded is true only while the listeners below run. During that time a
			// GetScene call for the same scene calls its listener at once instead of loading
			// again.
			isSceneLoaded = true;
			
			string name = loadedSceneName;
			// A scene must have been requested before this runs, because a null loadedSceneName
			// makes ContainsKey throw ArgumentNullException.
			if(scnListenerMap.ContainsKey(name))
			{
				foreach (SceneLoadListener listener in scnListenerMap[name])
				{
					listener.Invoke(name);
				}			
				// Each listener is called once; the next load of this scene needs new
				// registrations.
				scnListenerMap.Remove(name);
			}
			
			isSceneLoaded = false;
		}
		/// <summary>
		/// 加载场景
		/// </summary>
		public void GetScene(string name, SceneLoadListener listener)
		{
			if(string.IsNullOrEmpty(name))
			{
				Logger.LogWarning("illegal scene name: " + name);
				return;
			}
			if(listener == null)
			{
				Logger.LogWarning("listener is null");
				return;
			}
			
			if(name == loadedSceneName && isSceneLoaded)
			{
				listener.Invoke(name);
				return;
			}
			
			string bdName = IdxMap.GetBundle(name);
			if(string.IsNullOrEmpty(bdName))
			{
				Logger.LogError("can not find bundle for scene: " + name);
				return;
			}
			
			// The listener is queued before the bundle is opened. If opening fails, the listener
			// stays queued until this scene next finishes loading.
			AddSceneLoadCallback(name, listener);
																		
			AssetBundle bundle = null;
			// Asking again for the scene already held reuses its bundle instead of reading the
			// file again.
			if(loadedSceneName == name)					
			{
				bundle = loadedSceneBundle;				
			}		
			//查找场景
			if(bundle == null)
			{
				bundle = this.GetBundle(bdName);
			}
			if(bundle != null)
			{
				DoLoadLevel(name, bundle, listener);	
			}
			else
			{
				Logger.LogError("there is no valid bundle for scene: " + name);
			}
		}
		#endregion
		
		#region NOTE private
		/// <summary>
		/// 将场景加载回调缓存起来
		/// </summary>
		private void AddSceneLoadCallback(string name, SceneLoadListener listener)
		{
			if(listener == null)
			{
				return;
			}
			
			List<SceneLoadListener> listeners = null;
			if(scnListenerMap.ContainsKey(name))
			{
				listeners = scnListenerMap[name];
			}
			else
			{
				listeners=  new List<SceneLoadListener>();
				scnListenerMap.Add(name, listeners);
			}
			
			if(!listeners.Contains(listener))
			{
				listeners.Add(listener);
			}
		}
		
		/// <summary>
		/// 异步加载场景
		/// </summary>
		private void DoLoadLevel(string name, AssetBundle bundle, SceneLoadListener listener)
		{
			AsyncOperation async = null;
			
			// With the held bundle, the listener gets no AsyncOperation; it is called only later,
			// by OnLevelLoaded.
			if(bundle == loadedSceneBundle)
			{
				loadedSceneName = name;
				async = Application.LoadLevelAsync(loadedSceneName);
			}
			else
			{
				//销毁之前的场景bundle
				if(loadedSceneBundle != null)
				{
					loadedSceneBundle.Unload(true);
					GameObject.Destroy(loadedSceneBundle);
					loadedSceneBundle = null;
				}
				
				loadedSceneName = name;
				loadedSceneBundle = bundle;
				async = Application.LoadLevelAsync(loadedSceneName);	
				
				// The listener receives the AsyncOperation at once so it can follow progress; the
				// call with only the name comes later from OnLevelLoaded.
				listener.Invoke(loadedSceneName, async);
			}			
		}
		
		//加载场景
		private AssetBundle GetBundle(string bdName)
		{
			// An empty path means CacheMgr has no local copy of the bundle, so the scene cannot
			// load.
			string localPath = CacheMgr.LocalFilePath(bdName);
			if(string.IsNullOrEmpty(localPath))
			{
				Logger.LogError("bundle is not in local file system: " + bdName);
				return null;
			}
			string path = CacheMgr.GetFilePath(localPath, bdName);
			AssetBundle bundle = AssetBundle.CreateFromFile(path);
			// Marked DontDestroyOnLoad so the level load this bundle starts does not destroy it.
			GameObject.DontDestroyOnLoad(bundle);
			
			return bundle;
		}
		#endregion
	}
}
