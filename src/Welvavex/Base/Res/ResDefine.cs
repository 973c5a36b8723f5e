using System.IO;
using UnityEngine;
using Welvavex.Base.Util;


namespace Welvavex.Base.Res
{
	public class ResDefine
	{
		public int  MAX_WWW_COUNT     	   = 8;
		public long DEADTH_LINK_TIME  	   = 10 * 60 * 1000;   //过期时间由其本身决定
		/// <summary>
		/// In milliseconds: ResMgr.GC_Res adds deltaTime*1000 each frame and calls
		/// CacheMgr.SaveChanges once the sum passes this value, so 10000 is about ten seconds.
		/// </summary>
		public long GC_RES_TIMER			   = 10000;                                //更新垃圾资源时间间隔
		                                                            
        public string RES_LOCAL_PATH   	   = string.Empty;							  //本地资源目录
		public string RES_REMOTE_PATH      = string.Empty;
		public string RES_CDN_PATH         = string.Empty;                           //CDN资源根目录
                                                                                     
		public string LOCAL_CHECKSUM_FILE  = "checksum";							  //本地校验和文件
		public string REMOTE_CHECKSUM_FILE = "checksum.pck";	                      //服务器上校验和文件
		public string BUNDLE_INDEX_FILE    = "bundle_map.txt_idx.pck";                //服务器上压缩版的Index文件
		public string BUNDLE_INDEX_FILE_LOCAL = "bundle_map.txt_idx";                 //资源索引文件
		public string BUNDLE_DEP_FILE      = "bundle_dep.txt_idx.pck";                //服务器上压缩版的Dep文件
		public string BUNDLE_DEP_FILE_LOCAL = "bundle_dep.txt_idx";                   //Dep文件
		public string GAME_CONF_BUNDLE     = "game_conf.bundle";	                  //配置文件包
		public string RES_INIT_BUNDLES_INDEX = "init_bundles_index.pck";              //初始化资源包
		/// <summary>
		/// Left null here; nothing in this class reads it.
		/// </summary>
		public string RES_SERVER_URL_BY_LOGIN = null;                                  //登陆服务器给出的资源服务器URL
        public string RES_SERVER_URL = "http://203.0.113.51/project/develop/";         //资源服务器URL，理论上这个值都是从配置中心重新拿，但如果拿不到资源服务器，就用上面的RES_SERVER_URL_BY_LOGIN或此变量

		private static ResDefine instance;

		private ResDefine() 
		{
			Init();
		}

		/// <summary>
		/// Created on the first call; the constructor is private, so this is the only way to obtain
		/// the settings.
		/// </summary>
		public static ResDefine GetInstance()
		{
			if (instance == null)
			{
				instance = new ResDefine();
			}

			return instance;
		}

		private void Init ()
		{
			InitResPath();
		}

		private void InitResPath()
		{
			string localPath = string.Empty;
			string remotePath = string.Empty;
			string cdnPath = string.Empty;

			if (UnityEngine.Application.platform == RuntimePlatform.WindowsEditor || UnityEngine.Application.platform == RuntimePlatform.OSXEditor)
			{
				string resPath = "file://" + UnityEngine.Application.dataPath + "/../../bin/";
				resPath = Path.Combine(resPath, "res/webplayer");

				localPath = resPath;
				remotePath = resPath;
			}
			else if (UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer || UnityEngine.Application.platform == RuntimePlatform.OSXPlayer)
			{
				// CurrentDirectory has no trailing slash, so Path.Combine inserts the platform
				// separator before res/webplayer.
				string resPath = "file://" + System.Environment.CurrentDirectory;
				resPath = Path.Combine(resPath, "res/webplayer");

				localPath = resPath;
				remotePath = resPath;
			}
			else if (UnityEngine.Application.platform == RuntimePlatform.WindowsWebPlayer || UnityEngine.Application.platform == RuntimePlatform.OSXWebPlayer)
			{
                string resPath = "res/webplayer";

                localPath = resPath;
				remotePath = resPath;
			}
			else if(UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
			{
				string resPath = UnityEngine.Application.persistentDataPath;

				if (!Directory.Exists(resPath))
				{
					Directory.CreateDirectory(resPath);
				}

				resPath = "file://" + resPath;
				localPath = resPath;

				remotePath = Path.Combine("http://", RES_SERVER_URL);
				remotePath = Path.Combine(remotePath, "res/iphone");
			}
			else if(UnityEngine.Application.platform == RuntimePlatform.Android)
			{
				string resPath = UnityEngine.Application.persistentDataPath;

				if (!Directory.Exists(resPath))
				{
					Directory.CreateDirectory(resPath);
				}

				resPath = "file://" + resPath;
				localPath = resPath;

				remotePath = Path.Combine("http://", RES_SERVER_URL);
				remotePath = Path.Combine(remotePath, "res/android");
			}
			else
			{
				// Any other platform is left with an empty local path after this warning.
				Logger.LogWarning("unknownd platform: " + UnityEngine.Application.platform);
				localPath = string.Empty;
				remotePath = string.Empty;
			}
			
			// Only the local path is written back; RES_REMOTE_PATH and RES_CDN_PATH keep the
			// values they already had.
			RES_LOCAL_PATH = localPath;
		}
	}
}
