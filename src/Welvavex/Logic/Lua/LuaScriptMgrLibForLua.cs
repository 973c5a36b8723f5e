/*
 * Keeps two static lists, filled from Lua, of script names and of frame ids. Each list holds a
 * value at most once, in the order it was first registered. Both lists live for the whole process,
 * and nothing in this class removes entries.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UniLua;

namespace Welvavex.Logic.Lua
{
    public static class LuaScriptMgrLibForLua
    {
        public const string LIB_NAME = "luascriptmgrforlua.cs";

        public static List<string> scriptsList = new List<string>();
        public static List<int> frameIDList = new List<int>();

        public static int OpenLib(ILuaState lua)
        {
            NameFuncPair[] define_arr = new NameFuncPair[]
			{				
				new NameFuncPair("registerScripts",RegisterScripts),
                new NameFuncPair("registerScriptsID",RegisterScriptsID),
            
			};
            lua.L_NewLib(define_arr);
            return 1;
        }

        public static int RegisterScripts(ILuaState lua)
        {
            string scriptName = lua.L_CheckString(1);

            // A linear scan with ordinal, case-sensitive comparison, so "Main" and "main" become
            // two entries; a repeat returns without changing the list.
            for( int a = 0;a<scriptsList.Count;a++)
            {
                if (scriptName.Equals(scriptsList[a]))
                {
                    return 0;                 
                }
            }
            scriptsList.Add(scriptName);


            return 0;
        }

        public static int RegisterScriptsID(ILuaState lua)
        {
            int frameID = lua.L_CheckInteger( 1);

            // Same rule for frame ids: registering 5, 3 and then 5 leaves the list as 5, 3.
            for (int a = 0; a < frameIDList.Count; a++)
            {
                if (frameIDList[a] == frameID )
                {                   
                    return 0;
                }
            }
            frameIDList.Add(frameID);

            return 0;
        }

    }
}
