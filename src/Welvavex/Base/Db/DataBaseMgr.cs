/*
 * Owns the pair of SQLite connections used for game table data. Start first lets PrepareDbFile
 * turn a bundle found in the data folder into the database file. It then opens both connections on
 * that one file, and IsMgrInited reports whether this succeeded. Shutdown closes and drops both
 * connections.
 */
using System;
using System.IO;
using Welvavex.Base.Util;
using Welvavex.Base.Res;

namespace Welvavex.Base.Db
{
	public class DataBaseMgr
	{
		private const string STATIC_DB_LOCAL	= "static_client.bytes";
		private const string STATIC_DB_ORIG		= "static_client.bytes";
		private const string STATIC_DB_BUNDLE	= "game_conf.bundle";
		
		private static DataBaseMgr instance;
		private DataBaseMgr()
		{
		}
		
		private DbAccess sdba = null; //static db
		public DbAccess staticDBA
		{
			get{return sdba;}
		}
		
		private DbAccess ddba = null; //dynamic db
		public DbAccess dynamicDBA
		{
			get{return ddba;}
		}
		
		/// <summary>
		/// Creates the instance on the first call; every later call returns that same object.
		/// </summary>
		public static DataBaseMgr GetInstance()
		{
			if(instance == null)
			{
				instance = new DataBaseMgr();
			}
			return instance;
		}
		
		/// <summary>
		/// The flag is set only when the database file exists after preparation; otherwise no
		/// connection opens and both accessors stay null.
		/// </summary>
		public void Start()
		{
			if(PrepareDbFile()) {
				ConnectDB();
				_isMgrInited = true;
			}
		}
		
		/// <summary>
		/// Expects a completed Start, because it calls into both connections without a null check.
		/// </summary>
		public void Shutdown()
		{
			_isMgrInited = false;
			sdba.CloseSqlConnection();
			sdba = null;
			ddba.CloseSqlConnection();
			ddba = null;
		}
		
		bool _isMgrInited = false;
		public bool IsMgrInited() {
			return _isMgrInited;
		}
		
		private bool PrepareDbFile() {
				//无论是否存在，每次启动都解压
				//静态数据极少更改基本不可能，所以性能应该不是问题
				if (File.Exists(GetLocalBundlePath())) {
					ExtractBundleToDb();
					DelBundleFile();
				}
			// Result depends only on the database file, so a first run with neither bundle nor
			// database returns false.
			return File.Exists(GetLocalDbPath());
		}
		
		private string GetLocalBundlePath() {
			string rt_path = IResFact.Inst().GetResPath(EResPathType.kResPath_DataProj);
			return rt_path + "/" + STATIC_DB_BUNDLE;
		}
		
		private string GetLocalDbPath() {
			string rt_path = IResFact.Inst().GetResPath(EResPathType.kResPath_DataProj);
			return rt_path + "/" + STATIC_DB_LOCAL;
		}
		
		private string GetOrigBundlePath() {
			string rt_path = IResFact.Inst().GetResPath(EResPathType.kResPath_Origin);
			return rt_path + "/" + STATIC_DB_BUNDLE;
		}
		
		private void ExtractBundleToDb() {
			string assetName = GetLocalDbPath();
			AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(assetName, false);
			try
			{
				UnityEngine.TextAsset staticDbBundle = null;
				staticDbBundle = assetRef.Asset as UnityEngine.TextAsset;
				// Failures here, such as a null asset or a non-text asset, go to Logger.Assert
				// instead of being thrown, so the bundle is still deleted afterward.
				File.WriteAllBytes(GetLocalDbPath(), staticDbBundle.bytes);
			}catch(Exception e)
			{
				Logger.Assert(false, e.ToString());
			}
		}
		
		private void DelBundleFile() {
			File.Delete(GetLocalBundlePath());
		}
		
		private bool CpyOrigBundleToLocal() {
			try
			{
				IResFact.Inst().CpyFile
				(EResPathType.kResPath_Origin, GetOrigBundlePath(), GetLocalBundlePath());
				return true;
			} catch(Exception e)
			{
				Logger.Assert(false, e.ToString());
			}
			return false;
		}
		
		private void ConnectDB() {
			// Each connection gets its own DbAccess, so each keeps its own command and reader
			// state.
			sdba = new DbAccess("Data Source=" + GetLocalDbPath());
			ddba = new DbAccess("Data Source=" + GetLocalDbPath()); //the dynamic tables live in the same file
		}
	}
}
