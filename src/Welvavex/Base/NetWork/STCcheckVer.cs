/*
 * Parses the version-check reply into a list of resource entries plus strings for the resource and
 * app versions, their addresses, the app file size and the force-upgrade flag. All scalar values
 * are kept as strings, so any number comparison or conversion happens outside this class.
 */
using System;
using SimpleJson;
using System.Collections.Generic;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
	public class STCcheckVer:STCObject
	{
		/// <summary>
		/// Starts empty at construction and is only appended to during Parse, so a second Parse on
		/// the same instance adds to it.
		/// </summary>
		private List<cellMap> resourceMax=new List<cellMap>();
		private string resourceVer;//主动的资源版本号
		private string resourceAdd;//资源包地址
		private string appVer;//主动包版本号
		private string appAdd;//主动包地址
		private string fileSize;//主动包文件大小
		private string force;//是否强制升级 1 是 0 否

		public STCcheckVer ()
		{
		}
		
		public override ErrorCode Parse (JsonObject jo)
		{
			try {
				code = (ErrorCode)Convert.ToInt32 (jo ["code"]);
				if (code == ErrorCode.OK) {
					if(jo.ContainsKey("resourceMax")){
						List<object> ls = jo ["resourceMax"] as List<object>;
						// Each element is cast to JsonObject. A non-object element throws into the
						// general handler and leaves every later field unset.
						foreach (JsonObject j in ls) {
							resourceMax.Add(cellMap.Parse(j));				
						}
					}
					if(jo.ContainsKey("resourceVer")){
						this.resourceVer = jo["resourceVer"] as string;
					}
					if(jo.ContainsKey("resourceAdd")){
						this.resourceAdd = jo["resourceAdd"] as string;
					}
					if(jo.ContainsKey("appVer")){
						this.appVer = jo["appVer"] as string;
					}
					if(jo.ContainsKey("appAdd")){
						this.appAdd = jo["appAdd"] as string;
					}
					// Unlike the keys above, fileSize and force are read without a ContainsKey
					// check. A reply lacking them throws into the KeyNotFoundException handler;
					// the fields read before stay set, and Parse still returns the OK code already
					// stored.
					this.fileSize = jo["fileSize"] as string;
					this.force = jo["force"] as string;

				}
			} catch (KeyNotFoundException ex) {
				Logger.LogError ("STC Parse KeyNotFoundException  " + ex.ToString ());
			} catch (Exception ex) {
				Logger.LogError ("STC Parse exception  " + ex.ToString ());
			}
			
			return code;
		}
		
		public List<cellMap> ResourceMax {
			get { return this.resourceMax; }
		}
		
		public string ResourceVer {
			get { return this.resourceVer; }
		}
		
		public string ResourceAdd {
			get { return this.resourceAdd; }
		}
		
		public string AppVer {
			get { return this.appVer; }
		}
		
		public string AppAdd {
			get { return this.appAdd; }
		}
		
		public string FileSize {
			get { return this.fileSize; }
		}
		
		public string Force {
			get { return this.force; }
		}
	}
}
