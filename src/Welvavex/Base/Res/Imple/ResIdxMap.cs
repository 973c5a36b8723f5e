/*
 * Index from resource name to the bundle that contains it, filled from "res:bundle" text lines or
 * from single Register calls. Both paths skip empty names and keep the first mapping when a
 * resource repeats. Lookups answer which bundle holds a resource and which bundles are listed at
 * all. Shutdown empties the index.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Welvavex.Base.Res.Imple
{
    public class ResIdxMap
    {
        // resName -> bundleName
        private Dictionary<string, string> bundleMap = new Dictionary<string, string>();
		
		public ResIdxMap()
		{
			// should NOT call Unity API in multi-thread environment
		}
		
        public void Start()
        {
			// should NOT call Unity API in multi-thread environment
		}

        public void Shutdown()
        {
            Clear();
        }

        public void Clear()
        {
            bundleMap.Clear();
        }

        /// <summary>
        /// Null or empty names and already-registered resources are rejected with a warning, so the
        /// first bundle given for a resource is the one kept.
        /// </summary>
        public void Register(string res, string bundle)
        {
            if (res == null || res == string.Empty)
            {
                Welvavex.Base.Util.Logger.LogWarning("register res bundle, res name is illegal");
                return;
            }
            if (bundle == null || bundle == string.Empty)
            {
                Welvavex.Base.Util.Logger.LogWarning("register res bundle, bundle name is illegal");
                return;
            }
            if (bundleMap.ContainsKey(res))
            {
                Welvavex.Base.Util.Logger.LogWarning("register res bundle idx duplicated: " + res + ":" + bundle);
                return;
            }
            bundleMap.Add(res, bundle);
            Debug.Log("ResIdxMap Register : "+res+","+bundle);
        }

        public string[] GetAssets()
        {
            // The array is sized from Count and filled by one pass over the keys, so it holds
            // every resource exactly once.
            string[] lstAssets = new string[bundleMap.Count];
            int i = 0;
            foreach (string res in bundleMap.Keys)
            {
                lstAssets[i++] = res;
            }
            return lstAssets;
        }

        public string[] GetBundles()
        {
            // Several resources can share a bundle, so List.Contains removes repeats. Each value
            // is compared against the list so far, which takes quadratic time in the number of
            // entries.
            List<string> lstBundles = new List<string>();
            foreach (string bundle in bundleMap.Values)
            {
                if (!lstBundles.Contains(bundle))
                {
                    lstBundles.Add(bundle);
                }
            }
            return lstBundles.ToArray();
        }

        /// <summary>
        /// Returns null both for an empty name and for an unknown resource.
        /// </summary>
        public string GetBundle(string res)
        {
            if (string.IsNullOrEmpty(res))
            {
                return null;
            }
            if (!bundleMap.ContainsKey(res))
            {
                return null;
            }
            return bundleMap[res];
        }

        public bool HasRes(string path)
        {
            // Looks up only the file-name part, so "ui/main.prefab" matches the key "main.prefab".
            // An empty result, such as a path ending in '/', gives false.
            string fileName = System.IO.Path.GetFileName(path);
            if (string.IsNullOrEmpty(fileName)) return false;
            return bundleMap.ContainsKey(fileName);
        }

        public bool HasBundle(string bundle)
        {
            if (string.IsNullOrEmpty(bundle)) return false;
            // ContainsValue scans every entry, so each call takes time linear in the map size.
            return bundleMap.ContainsValue(bundle);
        }

        public void Parse(string data)
        {
            Debug.Log("ResIdxMap Parse : " + data);
            if (string.IsNullOrEmpty(data))
            {
                return;
            }
            string[] lines = data.Split('\n');
            if (lines == null || lines.Length == 0)
            {
                return;
            }
            foreach (var line in lines)
            {
                // Lines with no ':' or more than one, such as "a:b:c", are skipped. Trim also
                // removes a trailing '\r' from CRLF text.
                var ary = line.Split(':');
                if (ary == null || ary.Length != 2)
                {
                    continue;
                }
                string res = ary[0].Trim();
                string bundleName = ary[1].Trim();
                if (string.IsNullOrEmpty(res) || string.IsNullOrEmpty(bundleName))
                {
                    continue;
                }
                // A repeated resource keeps its first bundle, the same rule Register follows.
                if (bundleMap.ContainsKey(res))
                {
                    Util.Logger.LogWarning("duplicate idx find: " + res);
                    continue;
                }
                bundleMap.Add(res, bundleName);
            }
        }
    }
}
