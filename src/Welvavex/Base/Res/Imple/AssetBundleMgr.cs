/*
 * Keeps three reference-counted tables: loaded assets, the bundles that directly hold them, and
 * the dependency bundles those bundles need. GetAsset maps an asset name to its bundle through the
 * index map, loads that bundle and its dependencies synchronously from the local resource path if
 * they are not held yet, then loads the asset and records it with count 0. Callers raise and lower
 * asset counts through AddAssetRef and SubAssetRef. Update must run regularly: it removes assets
 * at 0 and releases their bundle, then unloads bundles at 0 and releases their dependencies, then
 * unloads dependencies at 0, so a release cascades through all three tables in one call.
 * SceneLoadListener only accepts callbacks taking (string, AsyncOperation).
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Time;
using System.IO;
using Welvavex.Base.Util;
using Object = UnityEngine.Object;


namespace Welvavex.Base.Res.Imple
{

	//用于管理AssetBundle
	public class AssetBundleMgr
	{
		//资源信息
		private class AssetInfo
		{
			public string name = string.Empty;
			/// <summary>
			/// References held by callers. A new asset starts at 0, and at 0 the next Update drops
			/// it from assetMap and releases one count on its bundle.
			/// </summary>
			public int count = 0;
			public Object asset = null;
		}

		//资源包信息
		private class AssetBundleInfo
		{
			public string name = string.Empty;
			/// <summary>
			/// Number of assets loaded from this bundle: the first GetAsset sets 1, and each later
			/// new asset taken from it adds 1.
			/// </summary>
			public int count = 0;
			public AssetBundle bundle = null;
			/// <summary>
			/// Dependency names from the dependency map; each holds one count in baseBundleMap
			/// while this bundle is held.
			/// </summary>
			public string[] childBundles = null;
		}

		//资源包信息
		public class BundleInfo
		{
			public string name = null;
			public int count = 0;
			public AssetBundle bundle = null;

			public override string ToString ()
			{
				// Needs a non-null bundle; an entry whose CreateBundle failed keeps a null bundle.
				return "name: " + this.name + ", ref count: " + this.count + ", bundle: " + this.bundle.name;
			}
		}

		//基础资源包信息
		private class BaseBundleInfo
		{
			public string name = string.Empty;
			/// <summary>
			/// Number of held entries in assetBundleMap whose childBundles list this name.
			/// </summary>
			public int count = 0;
			public AssetBundle bundle = null;
		}

		private Dictionary<string, AssetBundleInfo> assetBundleMap = new Dictionary<string, AssetBundleInfo>();
		private Dictionary<string, BaseBundleInfo> baseBundleMap = new Dictionary<string, BaseBundleInfo>();
		/// <summary>
		/// Keyed by file name only, because GetAsset strips the directory before lookup and insert.
		/// </summary>
		private Dictionary<string, AssetInfo> assetMap = new Dictionary<string, AssetInfo>();
		private ResMgr owner = null;

		public AssetBundleMgr(ResMgr owner)
		{
			this.owner = owner;
		}

		private ResCacheMgr CacheMgr
		{
			get { return owner.CacheMgr; }
		}

		private ResLoader Loader
		{
			get { return owner.Loader; }
		}

		private ResIdxMap IdxMap
		{
			get { return owner.ResIdxMap; }
		}

		private BundleDepMap DepMap
		{
			get { return owner.BundleDepMap; }
		}

		public void Start()
		{
		}

		public void Shutdown()
		{
			Clear();
		}

		/// <summary>
		/// Order matters. Assets released here lower bundle counts that DoUnloadBundle reads next,
		/// and that in turn lowers dependency counts for DoUnloadBaseBundle, so a freed asset can
		/// unload its whole chain in one frame.
		/// </summary>
		public void Update()
		{
			DoUnloadAsset();
			DoUnloadBundle();
			DoUnloadBaseBundle();
		}

		/// <summary>
		/// Ignores every count: destroys all assets, unloads all bundles with their loaded objects,
		/// then asks Unity to free what is no longer referenced.
		/// </summary>
		public void Clear()
		{
			Logger.LogMsg("clear all res...");

			foreach (AssetInfo ai in assetMap.Values) {
				GameObject.DestroyImmediate(ai.asset, true);
			}
			assetMap.Clear();

			foreach (AssetBundleInfo ai in assetBundleMap.Values) {
				if (ai.bundle == null) continue;
				ai.bundle.Unload(true);
				GameObject.DestroyImmediate(ai.bundle, true);
			}
			assetBundleMap.Clear();

			foreach (BaseBundleInfo ai in baseBundleMap.Values) {
				if (ai.bundle == null) continue;
				ai.bundle.Unload(true);
				GameObject.DestroyImmediate(ai.bundle, true);
			}
			baseBundleMap.Clear();

			Resources.UnloadUnusedAssets();
		}

		/// <summary>
		/// Runs synchronously. It adds one reference before invoking the listener with [name,
		/// asset], so the listener owns that reference and must release it.
		/// </summary>
		public void GetAssetAsync(string name, AssetLoadListener listener)
		{
			if (listener == null) {
				Logger.LogWarning("listener is null");
				return;
			}

			AssetRef asset = GetAsset(name);
			if (asset == null) {
				Logger.LogError("load asset failed: " + name);
				return;
			}
			asset.AddRef();
			listener.Invoke(new object[] { name, asset });
		}

		/// <summary>
		/// The returned handle adds no reference. A caller that never calls AddRef loses the asset
		/// at the next Update.
		/// </summary>
		public AssetRef GetAsset(string name)
		{
			if (string.IsNullOrEmpty(name)) {
				Logger.LogWarning("asset name is ileagal");
				return null;
			}

			// For example, "ui/icon" becomes "icon", so assets with the same file name in
			// different folders share one entry.
			name = Path.GetFileName(name);

			// Already loaded: the bundle count is not touched again.
			if (assetMap.ContainsKey(name)) {
				return new AssetRefImpl(this, name);
			}

			string bundle = IdxMap.GetBundle(name);
			if (string.IsNullOrEmpty(bundle)) {
				Logger.LogError("no bundle for asset: " + name);
				return null;
			}

			AssetBundleInfo abi = null;
			if (assetBundleMap.ContainsKey(bundle)) {
				abi = assetBundleMap[bundle];
				// The bundle is held, so only the count for the newly loaded asset is added.
				abi.count++;
				return CreateAsset(name, abi.bundle);
			}

			abi = new AssetBundleInfo();
			abi.name = bundle;
			abi.count = 1;
			// Dependencies are loaded or counted before the bundle itself; an existing dependency
			// just gains one count.
			abi.childBundles = DepMap.GetDepBundles(bundle);
			if (abi.childBundles != null) {
				foreach (string cb in abi.childBundles) {
					if (baseBundleMap.ContainsKey(cb)) {
						if (baseBundleMap[cb].bundle == null)
							Logger.LogWarning("null bundle: " + cb);
						baseBundleMap[cb].count++;
					} else {
						BaseBundleInfo bbi = new BaseBundleInfo();
						bbi.name = cb;
						bbi.count = 1;
						bbi.bundle = CreateBundle(cb);
						baseBundleMap.Add(cb, bbi);
					}
				}
			}

			// If loading fails, the entry is still stored with a null bundle, and CreateAsset then
			// returns null.
			abi.bundle = CreateBundle(bundle);
			assetBundleMap.Add(bundle, abi);

			return CreateAsset(name, abi.bundle);
		}

		public List<BundleInfo> GetAliveBundles()
		{
			List<BundleInfo> bis = new List<BundleInfo>();

			foreach (BaseBundleInfo abi in baseBundleMap.Values) {
				BundleInfo bi = new BundleInfo();
				bi.name = abi.name;
				bi.count = abi.count;
				bi.bundle = abi.bundle;
				bis.Add(bi);
			}

			foreach (AssetBundleInfo abi in assetBundleMap.Values) {
				BundleInfo bi = new BundleInfo();
				bi.name = abi.name;
				bi.count = abi.count;
				bi.bundle = abi.bundle;
				bis.Add(bi);
			}

			return bis;
		}

		/// <summary>
		/// Lists held bundles with count above 0 as name#count: followed by dep#exist#count| or
		/// dep#miss#0| for each dependency. The base count is the number of distinct dependency
		/// names.
		/// </summary>
		public string GetBundleMemSnapshot()
		{
			string str = "bundle_mem_snap_shot_begin\n";
			
			int bundleCount = 0;
			int baseBundleCount = 0;
			List<string> baseBundleList = new List<string>();

			foreach (AssetBundleInfo abi in assetBundleMap.Values) {
				if (abi.count <= 0) {
					continue;
				}

				string line = abi.name + "#" + abi.count + ":";

				if (abi.childBundles != null) {
					foreach (string bundle in abi.childBundles) {
						if (baseBundleMap.ContainsKey(bundle)) {
							line += bundle + "#exist#" + baseBundleMap[bundle].count + "|";
						} else {
							line += bundle + "#miss#" + "0" + "|";
						}

						if (!baseBundleList.Contains(bundle)) {
							baseBundleList.Add(bundle);
							baseBundleCount++;
						}
					}
				}

				bundleCount++;
				str += line + "\n";
			}

			str += "bundle count: " + bundleCount + "\n";
			str += "base bundle count: " + baseBundleCount + "\n";
			str += "bundle_mem_snap_shot_end\n";
			return str;
		}

		/// <summary>
		/// One line per asset with count above 0, as name#count:bundle, plus totals of those assets
		/// and their distinct bundles.
		/// </summary>
		public string GetAssetMemSnapshot()
		{
			string str = "asset_mem_snap_shot_begin\n";
			int assetCount = 0;
			int bundleCount = 0;
			List<string> bundleList = new List<string>();

			foreach (AssetInfo ai in assetMap.Values) {
				if (ai.count <= 0) {
					continue;
				}

				string bundle = IdxMap.GetBundle(ai.name);
				string line = ai.name + "#" + ai.count + ":" + bundle;

				str += line + "\n";
				assetCount++;
				if (!bundleList.Contains(bundle)) {
					bundleList.Add(bundle);
					bundleCount++;
				}
			}

			str += "asset count: " + assetCount + "\n";
			str += "bundle count: " + bundleCount + "\n";
			str += "asset_mem_snap_shot_end\n";
			return str;
		}

		public void DumpUnreleasedAsset()
		{
			foreach (var ai in assetMap) {
				if (ai.Value.count > 0) {
					Logger.LogWarning("Warning! Found Unreleased asset [" + ai.Key + "] refCount = " + ai.Value.count);
				}
			}
		}

		internal void AddAssetRef(string name)
		{
			if (string.IsNullOrEmpty(name)) {
				Logger.LogWarning("illegal asset name");
				return;
			}
			if (!assetMap.ContainsKey(name)) {
				Logger.LogWarning("not exist asset: " + name);
				return;
			}
			assetMap[name].count++;
		}

		internal void SubAssetRef(string name)
		{
			if (string.IsNullOrEmpty(name)) {
				Logger.LogWarning("illegal asset name");
				return;
			}
			if (!assetMap.ContainsKey(name)) {
				Logger.LogWarning("not exist asset: " + name);
				return;
			}
			// Clamped at 0, so extra releases do nothing but leave the asset due for removal.
			assetMap[name].count--;
			if (assetMap[name].count < 0) {
				assetMap[name].count = 0;
			}
		}

		internal bool IsAssetAlive(string name)
		{
			if (string.IsNullOrEmpty(name)) {
				return false;
			}
			return assetMap.ContainsKey(name);
		}

		internal AssetRef CreateAsset(string name, AssetBundle bundle)
		{
			if (bundle == null) {
				Logger.LogError("bundle is null for res: " + name);
				return null;
			}

			// Loads by the stripped file name.
			Object obj = bundle.Load(name);
			if (obj == null) {
				Logger.LogError("load asset failed: " + name + ":" + bundle.name);
				return null;
			}

			// Keeps the asset alive across scene loads; only Clear and bundle unloading end it.
			GameObject.DontDestroyOnLoad(obj);

			AssetInfo ai = new AssetInfo();
			ai.name = name;
			ai.count = 0;
			ai.asset = obj;
			// Starts at 0, so the asset exists only until the next Update unless a reference is
			// added.
			assetMap.Add(name, ai);

			return new AssetRefImpl(this, name);
		}

		internal AssetBundle CreateBundle(string bdName)
		{
			// Builds the path as local resource root + "/" + bundle name; the file is read
			// synchronously.
			string path = IResFact.Inst().GetResPath(EResPathType.eLocal) + "/" + bdName;
			if (string.IsNullOrEmpty(path)) {
				Logger.LogError("bundle is not in local file system: " + bdName);
				return null;
			}
			AssetBundle bundle = AssetBundle.CreateFromFile(path);
			if (bundle == null) {
				Logger.LogError("create bundle failed: " + bdName);
				return null;
			}
			GameObject.DontDestroyOnLoad(bundle);

			return bundle;
		}

		//这个方法供场景加载使用, 因为场景加载需要传入bundle对象而不是资产名
		internal AssetBundle GetBundleForAsset(string name)
		{
			// Returns only a bundle already in assetBundleMap. It neither loads nor counts, so the
			// bundle lasts only while some asset from it is still held.
			if (string.IsNullOrEmpty(name)) {
				return null;
			}
			string bdName = IdxMap.GetBundle(name);
			if (string.IsNullOrEmpty(bdName)) {
				return null;
			}
			if (!assetBundleMap.ContainsKey(bdName)) {
				return null;
			}
			return assetBundleMap[bdName].bundle;
		}

		internal Object _GetAssetObj(string name)
		{
			if (!assetMap.ContainsKey(name)) {
				Logger.LogWarning("not exist asset: " + name);
				return null;
			}

			return assetMap[name].asset;
		}

		internal int _GetAssetCount(string name)
		{
			if (!assetMap.ContainsKey(name)) {
				Logger.LogWarning("not exist asset: " + name);
				return 0;
			}

			return assetMap[name].count;
		}

		private void DoUnloadAsset()
		{
			// Keys are collected and removed after the loop because changing a Dictionary while
			// enumerating it throws InvalidOperationException.
			List<string> removeList = new List<string>();
			foreach (string key in assetMap.Keys) {
				AssetInfo ai = assetMap[key];
				if (ai.count > 0) {
					continue;
				}
				removeList.Add(key);

				string bdName = IdxMap.GetBundle(key);
				// Each removed asset takes back the one count its load added to its bundle.
				ReleaseBundle(bdName);
			}

			foreach (string key in removeList) {
				assetMap.Remove(key);
			}
		}

		private void ReleaseBundle(string name)
		{
			if (string.IsNullOrEmpty(name)) {
				Logger.LogWarning("can not find bundle: " + name);
				return;
			}
			if (!assetBundleMap.ContainsKey(name)) {
				Logger.LogWarning("bundle not cache: " + name);
				return;
			}

			assetBundleMap[name].count--;
			if (assetBundleMap[name].count < 0) {
				assetBundleMap[name].count = 0;
			}
		}

		/// <summary>
		/// Unloads bundles at 0 and passes one release to each dependency; removal waits until
		/// after enumeration for the same reason as in DoUnloadAsset.
		/// </summary>
		private void DoUnloadBundle()
		{
			List<string> removeList = new List<string>();
			foreach (string key in assetBundleMap.Keys) {
				AssetBundleInfo abi = assetBundleMap[key];
				if (abi.count > 0) {
					continue;
				}
				//debug
				Logger.LogMsg("unload assetbundle: " + key);

				if (abi.bundle != null) {
					// Unload(true) also destroys the objects already loaded from this bundle.
					abi.bundle.Unload(true);
					GameObject.DestroyImmediate(abi.bundle, true);
				}
				abi.bundle = null;
				removeList.Add(key);

				if (abi.childBundles != null) {
					foreach (string cb in abi.childBundles) {
						Logger.LogMsg("release child assetbundle: " + cb);
						ReleaseBaseBundle(cb);
					}
				}
			}

			foreach (string key in removeList) {
				assetBundleMap.Remove(key);
			}
		}

		private void ReleaseBaseBundle(string name)
		{
			if (string.IsNullOrEmpty(name)) {
				Logger.LogWarning("can not find bundle: " + name);
				return;
			}
			if (!baseBundleMap.ContainsKey(name)) {
				Logger.LogWarning("bundle not cache: " + name);
				return;
			}

			baseBundleMap[name].count--;
			if (baseBundleMap[name].count < 0) {
				baseBundleMap[name].count = 0;
			}
		}

		/// <summary>
		/// Dependencies at 0 are unloaded last, after DoUnloadBundle has released them in the same
		/// Update.
		/// </summary>
		private void DoUnloadBaseBundle()
		{
			List<string> removeList = new List<string>();
			foreach (string key in baseBundleMap.Keys) {
				BaseBundleInfo abi = baseBundleMap[key];
				if (abi.count > 0) {
					continue;
				}
				//debug
				Logger.LogMsg("unload base assetbundle: " + key);

				if (abi.bundle != null) {
					abi.bundle.Unload(true);
					GameObject.DestroyImmediate(abi.bundle, true);
				}
				abi.bundle = null;
				removeList.Add(key);
			}

			foreach (string key in removeList) {
				baseBundleMap.Remove(key);
			}
		}
	}

	public class SceneLoadListener : LoadListener
	{
		public SceneLoadListener(object target, string methodName)
			: base(target, methodName)
		{
		}

		public SceneLoadListener(object target, System.Reflection.MethodInfo method)
			: base(target, method)
		{
		}

		/// <summary>
		/// Requires exactly two parameters, string then AsyncOperation, before the base check runs.
		/// </summary>
		protected override bool CheckParam(System.Reflection.MethodInfo info)
		{
			System.Reflection.ParameterInfo[] parms = info.GetParameters();
			if (parms == null || parms.Length != 2) {
				LogParamError();
				return false;
			}
			if (parms[0].ParameterType != typeof(string)) {
				LogParamError();
				return false;
			}
			if (parms[1].ParameterType != typeof(AsyncOperation)) {
				LogParamError();
				return false;
			}
			return base.CheckParam(info);
		}

		private void LogParamError()
		{
			Logger.LogError("method parameter error!\nwe need 1 parameter: string");
		}
	}
}
