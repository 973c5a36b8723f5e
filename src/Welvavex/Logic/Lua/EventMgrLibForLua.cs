/*
 * Lets Lua scripts register event names with ids into static dictionaries shared by the whole
 * process, along with a debug function that only writes a log line.
 */
using System.Collections.Generic;
using UnityEngine;
using UniLua;

namespace Welvavex.Logic.Lua
{
    /// <summary>
	/// event lib.
	/// </summary>
	public static class EventMgrLibForLua
    {
        public const string LIB_NAME = "eventmgrforlua.cs";

        // events id
        public static Dictionary<string, string> eventsDic = new Dictionary<string, string>();
        public static Dictionary<string, int> eventsIdDic = new Dictionary<string, int>();
        /// <summary>
        /// Unlike eventsDic, this dictionary keeps the latest id registered for an event name.
        /// </summary>
        public static Dictionary<string, string> eventsTempDic = new Dictionary<string, string>();

        public static int OpenLib(ILuaState lua)
        {
            NameFuncPair[] define_arr = new NameFuncPair[]
			{
				new NameFuncPair("registerEvent",RegisterEvent),
				new NameFuncPair("eventMgrLibDebug",EventMgrLibDebug),
			};
            lua.L_NewLib(define_arr);
            return 1;
        }

        
        public static int RegisterEvent(ILuaState lua)
        {
            string evArgName = lua.L_CheckString(1);
            string evArgId = lua.L_CheckString(2);

            // eventsDic keeps the first id given for a name, and later calls with that name leave
            // it unchanged. After registerEvent("click","1") and then registerEvent("click","2"),
            // eventsDic holds "1" and eventsTempDic holds "2".
            if (!eventsDic.ContainsKey(evArgName))
            {
                eventsDic.Add(evArgName, evArgId);
            }

            eventsTempDic[evArgName] = evArgId;

            return 0;
        }

        public static int EventMgrLibDebug(ILuaState lua)
        {
            Debug.Log("EventMgrLibDebug");            
            return 0;            
        }

    };
}
