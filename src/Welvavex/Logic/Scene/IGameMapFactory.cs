/*
 * Lazily creates one shared GameMapMgr behind the IGameMap interface; ShutDown drops it so the
 * next GetInstance builds a new one.
 */
using Welvavex.Logic.Scene.Impl;

namespace Welvavex.Logic.Scene
{
	public class IGameMapFactory
	{
		public IGameMapFactory()
		{

		}

		private static IGameMap instance = null;

		//得到IGameMap实例
		public static IGameMap GetInstance()
		{
			if (instance == null)
			{
				instance = new GameMapMgr();
			}
			return instance;
		}
		
		//程序关闭，释放实例
		public static void ShutDown()
		{
			instance = null;
		}
	}
}
