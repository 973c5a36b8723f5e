/*
 * Makes sure a bundle and its dependency bundles are downloaded before its listeners run.
 * GetRemoteBundles lists which of them the cache still marks remote. If none are remote, the
 * listener runs at once. Otherwise loadingMap keeps the pending names, funcMap keeps the
 * listeners, and a download is queued for each name. OnLoadFinish removes each finished name from
 * every pending list and calls the listeners of lists that become empty. Requests made during that
 * callback are parked in waitMap and handled by the next Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Util;


namespace Welvavex.Base.Res.Imple
{
	public class BundleMgr
	{
		//key:bundle name  value:listener list
		private Dictionary<string, List<BundleLoadListener>> funcMap = new Dictionary<string, List<BundleLoadListener>>();
		//key:bundle name  value:dep list
		private Dictionary<string, List<string>> loadingMap = new Dictionary<string, List<string>>();
		//waiting for updating bundle
		private Dictionary<string, List<BundleLoadListener>> waitMap = new Dictionary<string, List<BundleLoadListener>>();
		private ResMgr owner = null;
		private bool in_call_back = false;

		public BundleMgr(ResMgr owner)
		{
			this.owner = owner;
		}

		private ResLoader Loader
		{
			get { return owner.Loader; }
		}

		private ResCacheMgr CacheMgr
		{
			get { return owner.CacheMgr; }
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

		public void Update()
		{
			UpdateWaitMap();
		}

		internal void Clear()
		{
			loadingMap.Clear();
			funcMap.Clear();
		}

		public void GetBundle(string name, BundleLoadListener listener)
		{
			if (string.IsNullOrEmpty(name)) {
				Logger.LogError("illegal bundle name");
				return;
			}
			if (listener == null) {
				Logger.LogError("listener is null");
				return;
			}

			List<string> deps = GetRemoteBundles(name);

			if (deps.Count == 0) {
				listener.Invoke(new object[] { name });
				return;
			}
			// An empty pending list belongs to an entry OnLoadFinish has finished but not yet
			// removed, so this listener also runs directly.
			if (loadingMap.ContainsKey(name) && loadingMap[name].Count == 0) {
				listener.Invoke(new object[] { name });
				return;
			}

			//如果正在callback中, 就不需要往typeList里add, 也不用向WWW里add, 因为在callback里面就会去发起add
			if (in_call_back) {
				List<BundleLoadListener> typeList = null;
				if (waitMap.ContainsKey(name)) {
					typeList = waitMap[name];
				} else {
					typeList = new List<BundleLoadListener>();
					waitMap.Add(name, typeList);
				}
				typeList.Add(listener);
			}

			else if (loadingMap.ContainsKey(name)) {
				if (!funcMap.ContainsKey(name)) {
					Logger.LogError("bundle is loading but funcMap do not know:" + name);
				}
				funcMap[name].Add(listener);
			}

			else {
				// The same list is both the download set and the pending set that OnLoadFinish
				// shrinks.
				loadingMap.Add(name, deps);
				List<BundleLoadListener> typeList = new List<BundleLoadListener>();
				typeList.Add(listener);
				funcMap.Add(name, typeList);

				foreach (string dep in deps) {
					Loader.AddWWWFileDownloadTask(dep, OnLoadFinish, false);
				}
			}
		}

		private void OnLoadFinish(string name, WWW www)
		{
			in_call_back = true;

			List<string> removeList = new List<string>();
			foreach (string loading in loadingMap.Keys) {
				List<string> deps = loadingMap[loading];
				List<string> removeDeps = new List<string>();
				foreach (string dep in deps) {
					// For example, pending [d1, X] becomes [X] when d1 finishes and [] when X
					// finishes. At [] the listeners get "X" and the entry goes.
					if (dep == name) {
						removeDeps.Add(dep);
					}
				}

				foreach (string dep in removeDeps) {
					deps.Remove(dep);
				}

				if (deps.Count == 0) {
					foreach (BundleLoadListener listener in funcMap[loading]) {
						listener.Invoke(new object[] { loading });
					}
					removeList.Add(loading);
				}
			}

			foreach (string remove in removeList) {
				loadingMap.Remove(remove);
				funcMap.Remove(remove);
			}

			in_call_back = false;
		}

		private void UpdateWaitMap()
		{
			foreach (string name in waitMap.Keys) {
				// The remote list is recomputed because downloads may have finished since the
				// request was parked.
				List<string> deps = GetRemoteBundles(name);
				if (deps.Count == 0) {
					foreach (BundleLoadListener listener in waitMap[name]) {
						listener.Invoke(new object[] { name });
					}
				} else {
					if (loadingMap.ContainsKey(name)) {
						foreach (string dep in deps) {
							if (!loadingMap[name].Contains(dep)) {
								Logger.LogWarning("error: why dep not in local: " + dep + " : " + name);
								loadingMap[name].Add(dep);
							}
						}

						foreach (BundleLoadListener listener in waitMap[name]) {
							funcMap[name].Add(listener);
						}
					} else {
						loadingMap.Add(name, deps);
						funcMap.Add(name, waitMap[name]);
					}

					//我们将父bundle放在这下载是想先把父bundle加载下来
					foreach (string dep in deps) {
						// Downloads are queued again for every remote name, even ones already in
						// flight.
						Loader.AddWWWFileDownloadTask(dep, OnLoadFinish, false);
					}
				}
			}

			waitMap.Clear();
		}

		private List<string> GetRemoteBundles(string name)
		{ 
			string[] bundles = DepMap.GetDepBundles(name);
			List<string> deps = new List<string>();
			if (bundles != null)
				deps.AddRange(bundles);
			// The bundle goes last, after its dependencies, so their downloads are queued first.
			deps.Add(name);

			List<string> rtn = new List<string>();
			foreach (string nm in deps) {
				if (CacheMgr.IsUrlRemote(CacheMgr.AvailableUrl(nm))) {
					rtn.Add(nm);
				}
			}

			return rtn;
		}
	}
}
