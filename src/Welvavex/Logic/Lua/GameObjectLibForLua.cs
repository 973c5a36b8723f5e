/*
 * Lets Lua refer to scene objects through integer ids issued by GUIFrameMgrFactory. The find
 * function registers a name under a frame uid and returns an id, which setActiveRecursively then
 * uses to look the object up. Lua never holds a GameObject itself, only this id.
 */
using Welvavex.Base.UI;
using Welvavex.Logic.UI.Frame;

using UnityEngine;
using UniLua;

namespace Welvavex.Logic.Lua
{
    public static class GameObjectLibForLua
    {
        public const string LIB_NAME = "gameobjectforlua.cs";

        public static int OpenLib(ILuaState lua)
        {
            NameFuncPair[] define_arr = new NameFuncPair[]
			{
				new NameFuncPair("find",Find),
				new NameFuncPair("setActiveRecursively",SetActiveRecursively),
				new NameFuncPair("gameObjectLibDebug",GameObjectLibDebug),
			};
            lua.L_NewLib(define_arr);
            return 1;
        }

        public static int Find(ILuaState lua)
        {
            string goName = lua.L_CheckString(1);
            int uid = lua.L_CheckInteger(2);

            int goID = -1;
            // The id from the factory is pushed as it is; the starting value of -1 is always
            // replaced by it.
            goID = GUIFrameMgrFactory.GetInstance().InsertGameObjectsDic(goName, uid);

            lua.PushInteger(goID);

            return 1;
        }

        public static int SetActiveRecursively(ILuaState lua)
        {
            int goID = lua.L_CheckInteger( 1);
            int isActive = lua.L_CheckInteger( 2);

            GameObject go = null;
            go = GUIFrameMgrFactory.GetInstance().FindGameObject(goID);

            // An id the factory cannot resolve makes the call do nothing; any nonzero flag
            // activates the object and all its children.
            if (go != null)
            {
                if (isActive == 0)
                {
                    go.SetActiveRecursively(false);
                }
                else
                {
                    go.SetActiveRecursively(true);
                }
            }

            return 0;

        }

        public static int GameObjectLibDebug(ILuaState lua)
        {
            Debug.Log("GameObjectLibDebug");

            return 0;
        }

    }
}
