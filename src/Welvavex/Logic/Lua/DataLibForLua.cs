/*
 * Registers a Lua library that holds one function, getBattleResultProperty, and returns its table
 * as the single result.
 */
using UniLua;

using Welvavex.Base.Util;
using UnityEngine;
using Welvavex.Logic.UData;
using Welvavex.Logic.CoDef;
namespace Welvavex.Logic.Lua
{
    /// <summary>
	/// 游戏数据结构库，提供操作游戏数据结构的函数.
    /// 玩家，关卡，装备，技能等
	/// </summary>
    public static class DataLibForLua
    {
        public const string LIB_NAME = "datalibforlua.cs";

        public static int OpenLib(ILuaState lua)
        {
            NameFuncPair[] define_arr = new NameFuncPair[]
			{
				new NameFuncPair("getBattleResultProperty",GetBattleResultProperty),
			};
            lua.L_NewLib(define_arr);

            return 1;
        }

        public static int GetBattleResultProperty(ILuaState lua)
        {
            string property = lua.L_CheckString(1);
            float v = 0;

            // The property name is checked to be a string but not used further; the result is the
            // text form of v, which is 0, so Lua receives "0".
            lua.PushString(v.ToString());
            return 1;
        }
    };
}
