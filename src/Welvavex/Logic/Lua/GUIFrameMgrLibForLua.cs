/*
 * Exposes two Lua functions that show or hide a GUI frame by integer id through the
 * GUIFrameMgrFactory singleton. The id is forwarded unchanged, so what happens for an unknown id
 * depends on the factory.
 */
using Welvavex.Base.UI;
using Welvavex.Logic.UI.Frame;

using UnityEngine;
using UniLua;

namespace Welvavex.Logic.Lua
{
    public static class GUIFrameMgrLibForLua
    {
        public const string LIB_NAME = "guiframemgrlibforlua.cs";

        public static int OpenLib(ILuaState lua)
        {
            NameFuncPair[] define_arr = new NameFuncPair[]
			{				
				new NameFuncPair("active",Active),
					new NameFuncPair("deActive",DeActive),
			};
            lua.L_NewLib(define_arr);
            return 1;
        }

        public static int Active(ILuaState lua)
        {
            int frameID = lua.L_CheckInteger( 1);
            GUIFrameMgrFactory.GetInstance().Active(frameID);

            return 0;
        }

        public static int DeActive(ILuaState lua)
        {
            int frameID = lua.L_CheckInteger( 1);

            GUIFrameMgrFactory.GetInstance().Deactive(frameID, true);

            return 0;
        }
    }
}
