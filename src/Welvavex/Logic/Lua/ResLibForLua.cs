/*
 * Gives Lua a loadPrefab function that starts an asynchronous asset load on behalf of a GUI frame.
 */
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.Util;
using Welvavex.Logic.UI.Frame;

using UnityEngine;
using UniLua;

namespace Welvavex.Logic.Lua
{
    public static class ResLibForLua
    {
        public const string LIB_NAME = "reslibforlua.cs";

        public static int OpenLib(ILuaState lua)
        {
            NameFuncPair[] define_arr = new NameFuncPair[]
			{				
				new NameFuncPair("loadPrefab",LoadPrefab),				
			};
            lua.L_NewLib(define_arr);
            return 1;
        }

        ///  加载资源 需要输入资源的路径，和使用的frame Id
        public static int LoadPrefab(ILuaState lua)
        {
            string resFullPath = lua.L_CheckString(1);
            int uid = lua.L_CheckInteger(2);

            // The frame with the given uid has to be a LuaFrame; if it is any other type, the cast
            // throws InvalidCastException.
            Welvavex.Base.UI.Impl.LuaFrame frame = (Welvavex.Base.UI.Impl.LuaFrame)GUIFrameMgrFactory.GetInstance().GetFrame(uid);
            // The load is only started here, and the function returns before the asset arrives;
            // the frame receives the asset through its OnLoadFinished method.
            IResFact.Inst().LoadAssetAsync(resFullPath, frame, "OnLoadFinished", true);

            return 0;
        }   

    }
}
