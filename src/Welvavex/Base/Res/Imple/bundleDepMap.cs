/*
 * Maps each bundle name to the names of the bundles it depends on. The map is filled by Register
 * or by Parse from a text index; the first entry for a name wins, and later duplicates are logged
 * and dropped. GetDepBundles returns the array held in the map itself, or null for an empty or
 * unknown name.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base.Util;

namespace Welvavex.Base.Res.Imple
{
	/// <summary>
	/// bundle reference map
	/// 根据每个bundle的依赖关系来
	/// </summary>
	public class BundleDepMap
	{
		//资源map
		public Dictionary<string, string[]> depMap = new Dictionary<string, string[]>();	
		
		#region NOTE public
		public BundleDepMap()
		{
			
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
			depMap.Clear();
		}
		/// <summary>
		/// 注册bundle依赖
		/// </summary>
		public void Register(string bundle, string[] deps)
		{
			// Bundles without dependencies are not stored, so GetDepBundles returns null both for
			// them and for unknown names.
			if(string.IsNullOrEmpty(bundle) || deps == null || deps.Length == 0)
			{
				return;
			}
			if(depMap.ContainsKey(bundle))
			{
				Logger.LogWarning("duplicate: " + bundle);
				return;
			}
			depMap.Add(bundle, deps);
		}
		public string[] GetBundles()
		{
			// Names come out in the Dictionary's enumeration order.
			string[] bdNames = new string[depMap.Count];
			int counter = 0;
			foreach (string bdName in depMap.Keys)
			{
				bdNames[counter++] = bdName;	
			}
			return bdNames;
		}
		public string[] GetDepBundles(string name)
		{
			if(string.IsNullOrEmpty(name))
			{
				return null;
			}
			
			if(!depMap.ContainsKey(name))
			{
				return null;
			}
			
			return depMap[name];
		}
				
		/// <summary>
		/// bundle依赖关系索引字符串解析
		/// 形如：
		/// bundleName1:dependences1|dependences2\nbundleName2:dependences1|dependences2...
		/// </summary>
		public void Parse(string data)
		{
			if(string.IsNullOrEmpty(data))
			{
				return;
			}	
			
			// Splitting only on '\n' leaves a trailing '\r' on Windows line endings, and the Trim
			// calls below remove it.
			string[] lines = data.Split(new char[]{'\n'});
			if(lines == null || lines.Length == 0)
			{
				return;
			}
			
			foreach (string line in lines)
			{
				string[] pair = line.Split(new char[]{':'});
				// A line needs exactly one colon. For example, "a:b:c" splits into three parts and
				// the line is skipped.
				if(pair == null || pair.Length != 2)
				{
					continue;
				}
				
				// Only the two ends of each part are trimmed, so spaces around the colon do not
				// matter.
				string key = pair[0].Trim();
				string val = pair[1].Trim();
				if(string.IsNullOrEmpty(key) || string.IsNullOrEmpty(val))
				{
					continue;
				}
				
				if(depMap.ContainsKey(key))
				{
					Logger.LogWarning("duplicate bundle dep: " + key);
					continue;
				}
				
				string[] deps = val.Split(new char[]{'|'});
				if(deps == null || deps.Length == 0)
				{
					continue;
				}
				
				List<string> list = new List<string>();
				foreach (string dep in deps)
				{
					// Empty pieces are dropped; for example, "a||b" gives ["a","b"].
					if(string.IsNullOrEmpty(dep))
					{
						continue;
					}
					list.Add(dep.Trim());
				}
				
				// Unlike Register, this can store an empty array; for example, "x:|" gives key "x"
				// with no dependencies.
				depMap.Add(key, list.ToArray());
			}			
		}	
		#endregion
	}
}
