/*
 * Holds build-wide flags in a lazily created singleton; isDebug starts as Unity's
 * Debug.isDebugBuild and can be overwritten later.
 */
namespace Welvavex.Base.Util
{
    public class UtilDefine
    {
        private static UtilDefine instance;

        private UtilDefine()
        {
            Init();
        }

        public bool isDebug { get; set; }

        public static UtilDefine GetInstance()
        {
            if (instance == null)
            {
                instance = new UtilDefine();
            }

            return instance;
        }

        private void Init()
        {
            isDebug = UnityEngine.Debug.isDebugBuild;
        }
    }
}
