/*
 * Creates one GUIFrameMgrImpl on the first GetInstance call and returns that same object on every
 * later call.
 */
using Welvavex.Base.UI.Impl;

namespace Welvavex.Base.UI
{
    public class GUIFrameMgrFactory
    {
        private static GUIFrameMgr instance = null;

        public static GUIFrameMgr GetInstance()
        {
            if (instance == null)
            {
                instance = new GUIFrameMgrImpl();
            }
            return instance;
        }
    }
}
