/*
 * Coordinates resource loading through one lazily created shared manager. It owns the index and
 * dependency maps, the loader, the cache and the WWW, bundle, asset and scene managers, gives each
 * a back-reference, starts them and drives them from Update every frame. Assets and scenes come
 * straight from Resources or the level loader when useLocal is set, and otherwise through the
 * bundle managers. Bundle-backed requests are grouped by bundle name, so only the first one
 * triggers a bundle load. When the bundle arrives, its callback passes every waiting listener on;
 * asset listeners go through a wait list that Update replays.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Util;



namespace Welvavex.Base.Res.Imple
{
    public class ResMgr
    {
		private static ResMgr instance;

		private BundleDepMap depMap;
		private ResIdxMap idxMap;
		private ResLoader loader;
		private ResCacheMgr cacheMgr;
		private WWWFileMgr wwwMgr;
		private BundleMgr bundleMgr;
		private AssetBundleMgr assetMgr;
		private SceneBundleMgr scnMgr;

		/// <summary>
		/// Milliseconds since the last cache save, advanced by GC_Res.
		/// </summary>
		private long gc_timer;

		/// <summary>
		/// Bundle name, then asset name, then the listeners waiting for that bundle. An entry lives
		/// from the first request until OnLoadBundle removes it, and its presence is what stops a
		/// second GetBundle for the same bundle.
		/// </summary>
		private Dictionary<string, Dictionary<string, List<AssetLoadListener>>> asyncAssetMap = new Dictionary<string, Dictionary<string, List<AssetLoadListener>>>();
		/// <summary>
		/// Same shape for scene requests; OnLoadSceneBundle empties it.
		/// </summary>
		private Dictionary<string, Dictionary<string, List<SceneLoadListener>>> asyncSceneMap = new Dictionary<string, Dictionary<string, List<SceneLoadListener>>>();
        //for delayed call back asset
        private List<AssetInfo> funcList = new List<AssetInfo>();
        /// <summary>
        /// Filled only by OnLoadBundle and moved into funcList by UpdateWaitList. Entries queued
        /// while funcList is being enumerated land here instead, so that foreach is never modified
        /// mid-loop.
        /// </summary>
        private List<AssetInfo> waitList = new List<AssetInfo>();

        /// <summary>
        /// Every subsystem receives this manager, but none is started here; Start must be called
        /// afterwards, as GetInstance does.
        /// </summary>
        public ResMgr()
        {
            depMap = new BundleDepMap();
            idxMap = new ResIdxMap();
            loader = new ResLoader(this);
            cacheMgr = new ResCacheMgr(this);
            wwwMgr = new WWWFileMgr(this);
            bundleMgr = new BundleMgr(this);

            assetMgr = new AssetBundleMgr(this);
            scnMgr = new SceneBundleMgr(this);
        }

		public BundleDepMap BundleDepMap
		{
			get { return depMap; }
		}

		public ResIdxMap ResIdxMap
		{
			get { return idxMap; }
		}

		public ResLoader Loader
		{
			get { return loader; }
		}

		public ResCacheMgr CacheMgr
		{
			get { return cacheMgr; }
		}
		
		public WWWFileMgr WWWFileMgr
		{
			get { return wwwMgr; }
		}

		public BundleMgr BundleMgr
		{
			get { return bundleMgr; }
		}

		public AssetBundleMgr AssetBundleMgr
		{
			get { return assetMgr; }
		}

		public SceneBundleMgr SceneBundleMgr
		{
			get { return scnMgr; }
		}

		public static ResMgr GetInstance()
        {
            if (instance == null)
            {
                instance = new ResMgr();
				// Start runs after instance is assigned, so a subsystem that calls GetInstance
				// from its own Start gets this object instead of building a second one.
				instance.Start();
            }

            return instance;
        }

		public void Start()
		{
			depMap.Start();
			idxMap.Start();
			loader.Start();
			cacheMgr.Start();
			wwwMgr.Start();
			bundleMgr.Start();
			assetMgr.Start();
			scnMgr.Start();
		}
		
		/// <summary>
		/// Stops the fetching managers first, then the loader and cache, then the index and
		/// dependency maps, roughly the reverse of Start.
		/// </summary>
		public void Shutdown()
		{
			asyncAssetMap.Clear();

			wwwMgr.Shutdown();
			bundleMgr.Shutdown();
			assetMgr.Shutdown();
			scnMgr.Shutdown();

			loader.Shutdown();
			cacheMgr.Shutdown();

			idxMap.Shutdown();
			depMap.Shutdown();
		}

        public void Update()
        {
			GC_Res();

            bundleMgr.Update();
			assetMgr.Update();
            loader.Update();
			// UpdateWaitList runs before UpdateCallbackList, so listeners handed over by
			// OnLoadBundle up to this point are re-requested within the same call.
			UpdateWaitList();
            UpdateCallbackList();
        }

		public void GC()
		{
            Logger.LogWarning("ResMgr.GC  StartTiem: " + UnityEngine.Time.realtimeSinceStartup);
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            Logger.LogWarning("ResMgr.GC  EndTiem: " + UnityEngine.Time.realtimeSinceStartup);
		}

		public void OnLevelLoaded()
		{
			scnMgr.OnLevelLoaded();
		}

		public void GetWWWFile(string name, WWWLoadListener listener, bool forceRemote)
		{
            if (forceRemote)
            {
                wwwMgr.GetRemoteWWWFile(name, listener);
            }
            else
            {
                wwwMgr.GetWWWFile(name, listener);
            }
		}

		public void GetBundle(string name, BundleLoadListener listener)
		{
			bundleMgr.GetBundle(name, listener);
		}

		public void GetAssetAsync(string name, AssetLoadListener listener, bool useLocal)
		{
			// The local path resolves synchronously: the listener is called with { name, AssetRef
			// } before this method returns.
			if (useLocal)
			{
				AssetRef ar = GetAssetFromResources(name);
				listener.Invoke(new object[] { name, ar });
			}
			else
			{
				GetAssetAsyncFromAssetBundleMgr(name, listener);
			}
		}
		private void GetAssetAsyncFromAssetBundleMgr(string name, AssetLoadListener listener)
		{
			assetMgr.GetAssetAsync(name, listener);
		}
		private void GetAssetAsyncFromBundleMgr(string name, AssetLoadListener listener)
		{
			if (string.IsNullOrEmpty(name))
			{
				Logger.LogWarning("invalid asset name");
				return;
			}
			
			// Only the file name is indexed, so 'ui/icons/a.png' is looked up as 'a.png'.
			name = Path.GetFileName(name);

			string bd_name = ResIdxMap.GetBundle(name);

			if (string.IsNullOrEmpty(bd_name))
			{
				Logger.LogWarning("no bundle for asset: " + name);
				return;
			}

			// The bundle has already been requested, so the listener is only added and no second
			// GetBundle is issued.
			if (asyncAssetMap.ContainsKey(bd_name))
			{
				var asset_map = asyncAssetMap[bd_name];

				if (asset_map.ContainsKey(name))
				{
					asset_map[name].Add(listener);
				}
				else
				{
					var list = new List<AssetLoadListener>();
					list.Add(listener);
					asset_map.Add(name, list);
				}
			}
			else
			{
				var list = new List<AssetLoadListener>();
				list.Add(listener);
				var m = new Dictionary<string, List<AssetLoadListener>>();
				m.Add(name, list);
				asyncAssetMap.Add(bd_name, m);

				// The callback is named as a string; OnLoadBundle later looks up the finished
				// bundle under this same bd_name key.
				bundleMgr.GetBundle(bd_name, new BundleLoadListener(this,"OnLoadBundle"));
            }
		}

		private AssetRef GetAssetFromResources(string name)
		{
			// The macOS editor's disk is usually case-insensitive, so a wrongly cased name can
			// still load there; this check asserts on exact case.
			if (UnityEngine.Application.platform == RuntimePlatform.OSXEditor)
			{
				CheckFileExistWithCaseSensitive(name);
			}

			string path = Path.GetDirectoryName(name);
			string file_name = Path.GetFileNameWithoutExtension(name);

			string extName = Path.GetExtension(name);

			Logger.Assert(extName != string.Empty, "error! load resources mabye failed, cause no extend name found in path=" + name);
			
			// Resources.Load takes the path without its extension: 'ui/icon.png' becomes
			// 'ui/icon', and 'hero.prefab' with no folder becomes 'hero'.
			name = path + ((path.Length <= 0) ? string.Empty : "/") + file_name;

            UnityEngine.Object loaded_asset = Resources.Load(name);

            if (!Logger.Assert(null != loaded_asset, "error! Resources.Load(" + name + ") failed!"))
            {
                // When the load fails, the placeholder chosen by extension is wrapped instead; it
                // can itself be null if the default asset is missing too.
                loaded_asset = LoadDefaultPrefab(extName);
            }


            return new AssetRefForNoneBundle(loaded_asset, name);
		}

		private bool CheckFileExistWithCaseSensitive(string name)
		{
			string loc = "Assets/Resources/" + name;

			// Path.GetFullPath resolves the path against the current directory, which in the
			// editor is the project folder.
			string full_path = Path.GetFullPath(loc);

			string dir_name = Path.GetDirectoryName(full_path);
            string[] files = Directory.GetFiles(dir_name);

			bool find = false;

			for (int i = 0, imax = files.Length; i < imax; ++i)
			{
				// Directory.GetFiles reports names with their on-disk casing, so this exact string
				// comparison fails when only the case differs.
				if (files[i] == full_path)
				{
					find = true;
					break;
				}
			}
            
			return Logger.Assert(find, "error! can not find file " + full_path + ", the possible reason is case sensitive");
		}

		private UnityEngine.Object LoadDefaultPrefab(string extName)
		{
			UnityEngine.Object asset = null;
			// The extension match is case-sensitive: '.png' gets the default texture, while '.PNG'
			// or any other extension gets the default prefab.
			if(extName == ".png")
			{
				asset = Resources.Load("Default/defaultTexture");
				Logger.Assert(null != asset, "error! LoadDefaultPrefab(Default/defaultTexture) failed!");
			}
			else
			{
				asset = Resources.Load("Default/defaultPrefab");
				Logger.Assert(null != asset, "error! LoadDefaultPrefab(Default/defaultPrefab) failed!");
			}

			return asset;
		}

		public void GetSceneAdditiveAsync(string name, SceneLoadListener listener)
		{
			// The listener gets the AsyncOperation at once, before the scene has finished loading.
			AsyncOperation ao = Application.LoadLevelAdditiveAsync(name);
			listener.Invoke(new object[] { name, ao });
		}

		public void GetSceneAdditive(string name)
		{
			Application.LoadLevelAdditive(name);

		}

		public void ReleaseSceneBundle(string name)
		{
		}


		public void ReleaseAssetBundle(string name)
		{
		}

		private void GetSceneAdditiveUsingBundle(string name, SceneLoadListener listenner)
		{
		}

		public void GetSceneAsync(string name, SceneLoadListener listener, bool useLocal)
		{
			if (useLocal)
			{
				// Same immediate hand-off as GetSceneAdditiveAsync; the operation may still be
				// running when the listener sees it.
				AsyncOperation ao = Application.LoadLevelAsync(name);
				listener.Invoke(new object[] { name, ao });
			}
			else
			{
				GetSceneAsyncUsingBundle(name, listener);
			}
		}
		
		private void GetSceneAsyncUsingBundle(string name, SceneLoadListener listener)
		{
			if (string.IsNullOrEmpty(name))
			{
				Logger.LogWarning("invalid scene name");
				return;
			}

			string bd_name = ResIdxMap.GetBundle(name);

			if (string.IsNullOrEmpty(bd_name))
			{
				// Unlike the asset path, a missing scene bundle is logged as an error.
				Logger.LogError("no bundle for scene: " + name);
				return;
			}

			if (asyncSceneMap.ContainsKey(bd_name))
			{
				var scene_map = asyncSceneMap[bd_name];

				if (scene_map.ContainsKey(name))
				{
					scene_map[name].Add(listener);
				}
				else
				{
					var list = new List<SceneLoadListener>();
					list.Add(listener);
					scene_map.Add(name, list);
				}
			}
			else
			{
				var list = new List<SceneLoadListener>();
				list.Add(listener);
				var m = new Dictionary<string, List<SceneLoadListener>>();
				m.Add(name, list);
				asyncSceneMap.Add(bd_name, m);

				// Only the first request for a bundle starts its load and dumps unreleased assets;
				// later requests only append their listener.
				bundleMgr.GetBundle(bd_name, new BundleLoadListener(this, "OnLoadSceneBundle"));
				this.AssetBundleMgr.DumpUnreleasedAsset();
			}
		}

		public AssetRef GetAsset(string name, bool useLocal)
		{
			if (useLocal)
			{
				return GetAssetFromResources(name);
			}
			else
			{
				return assetMgr.GetAsset(name);
			}
		}

		public void GetScene(string name, SceneLoadListener listener)
		{
			scnMgr.GetScene(name, listener);
		}

		internal void OnLevelLoadFinish()
		{
			scnMgr.OnLevelLoaded();
		}

		/// <summary>
		/// Receives a bundle name, not an asset name. Listeners are not called here: each asset and
		/// listener pair is queued, then re-requested from Update through assetMgr.GetAssetAsync.
		/// </summary>
		private void OnLoadBundle(string name)
		{
			if (!asyncAssetMap.ContainsKey(name))
			{
				Logger.LogError("unknown bundle: " + name);
				return;
			}

			foreach (var key in asyncAssetMap[name].Keys)
			{
				foreach (var e in asyncAssetMap[name][key])
				{
                    waitList.Add(new AssetInfo(key,e));
				}
			}

			// Removing the entry means a later request for this bundle starts a fresh GetBundle.
			asyncAssetMap.Remove(name);
		}

		private void OnLoadSceneBundle(string name)
		{
			if (!asyncSceneMap.ContainsKey(name))
			{
				Logger.LogError("unknown bundle: " + name);
				return;
			}

			foreach (var key in asyncSceneMap[name].Keys)
			{
				foreach (var e in asyncSceneMap[name][key])
				{
					// Scene listeners go to the scene manager straight away, with no deferral.
					scnMgr.GetScene(key, e);
				}
			}

			asyncSceneMap.Remove(name);
		}
		
		private void GC_Res()
		{
			// At 60 fps, deltaTime*1000 is about 16.7, truncated to 16. After 626 frames the timer
			// reaches 10016, which passes 10000, so SaveChanges runs and the timer restarts from
			// zero.
			gc_timer += (long)(UnityEngine.Time.deltaTime * 1000);
			
			if (gc_timer > ResDefine.GetInstance().GC_RES_TIMER)
			{
				CacheMgr.SaveChanges();
				gc_timer = 0L;
			}
		}

        //异步下载ab包后设置连接 延迟回调设置
        private void UpdateWaitList()
        {
            if (waitList.Count <= 0) return;

            funcList.AddRange(waitList);

            waitList.Clear();
        }

        private void UpdateCallbackList()
        {
            if (funcList.Count <= 0) return;

            foreach (var e in funcList)
            {
                // The bundle is loaded by now, so the asset manager resolves the request and
                // answers the listener itself.
                assetMgr.GetAssetAsync(e.name, e.listener);
            }

            funcList.Clear();
        }

        /// <summary>
        /// Pairs an asset name with the listener waiting for it while the pair sits in waitList or
        /// funcList.
        /// </summary>
        class AssetInfo
        {
            public string name;
            public AssetLoadListener listener;

            public AssetInfo(string name,AssetLoadListener listener)
            {
                this.name = name;
                this.listener = listener;
            }
        }
    }
}
