/*
 * Declares the contracts of the resource layer. They cover the kinds of resource path, a manager
 * that loads assets, scenes and WWW files by name and is ticked each frame, an updater that is
 * given download URLs, and an asset cache keyed by name. The asynchronous loads name their
 * callback as a target object plus a method name, and LoadListener resolves that pair by
 * reflection.
 */
namespace Welvavex.Base.Res
{	
	public enum EResPathType
	{
		eOrig,
		eLocal,
		ePersData,
		ePackData,
		eResPushPath,
		kResPath_Origin,
		kResPath_DataProj,
	}
	
	public interface IRes
    {
        void Start(Welvavex.Base.Util.Void_Void cb = null);
        void ShutDown();
        AssetRef LoadAssetImmediately(string name, bool useLocal = true);
        void LoadAssetAsync(string name, object target, string methodName, bool useLocal = true);
        void LoadSceneAsync(string name, object target, string methodName, bool useLocal = true);
        void LoadSceneAdditiveAsync(string name, object target, string methodName);
        void LoadSceneAdditive(string name);  
        void ReleaseSceneBundle(string name);
        void LoadWWWFile(string name, object target,string methodName, bool forceRemote = false);
        void Update();
        void GC();
        string GetResPath(EResPathType type);
		bool CpyFile(EResPathType srcType, string srcPath,string desPath);
		string[] ReadTxtFile(EResPathType srcType, string srcPath);
        void WriteDownFinishFile(string name);
    }
	
	public interface IResUpdater
	{
		/// <summary>
		/// In ResUpdImp the bool is the flag the downloader reports on completion, and the int is
		/// the value its progress handler passes; both are relayed through events.
		/// </summary>
		void Start(Welvavex.Base.Util.Void_Bool updFinCB, Welvavex.Base.Util.Void_Int downCB);
		void Shutdown();
		void AddUpdRes(string[] url, string savePath);
	}
	
	public interface IAssetCacher
	{
		void Register(string name, AssetRef asset);
		void Release(string name = null);
	}
}
