// Replacement of the UniLua library, written from the game's callers: the API the game uses,
// as a thin layer over the KeraLua package (native Lua 5.4). Only what the game calls.
namespace UniLua
{
    /// <summary>A C# function callable from Lua; it returns how many results it pushed.</summary>
    public delegate int CSharpFunctionDelegate(ILuaState state);

    /// <summary>Status of a load or protected call (the Lua 5.4 values).</summary>
    public enum ThreadStatus
    {
        LUA_OK = 0,
        LUA_YIELD = 1,
        LUA_ERRRUN = 2,
        LUA_ERRSYNTAX = 3,
        LUA_ERRMEM = 4,
        LUA_ERRERR = 5,
        LUA_ERRFILE = 6,
    }

    public static class LuaDef
    {
        /// <summary>Pseudo-index of the registry (Lua 5.4: -LUAI_MAXSTACK - 1000).</summary>
        public const int LUA_REGISTRYINDEX = -1000000 - 1000;
    }

    /// <summary>A library entry: the name Lua sees and the C# function behind it.</summary>
    public class NameFuncPair
    {
        public string name;
        public CSharpFunctionDelegate func;

        public NameFuncPair(string name, CSharpFunctionDelegate func)
        {
            this.name = name;
            this.func = func;
        }
    }

    public interface ILuaState
    {
        void L_OpenLibs();
        void L_RequireF(string moduleName, CSharpFunctionDelegate openFunc, bool global);
        void L_NewLib(NameFuncPair[] define);
        ThreadStatus L_DoFile(string filename);
        int L_Ref(int t);
        string L_CheckString(int narg);
        int L_CheckInteger(int narg);
        ThreadStatus PCall(int numArgs, int numResults, int errFunc);
        void GetField(int index, string key);
        void RawGetI(int index, int n);
        int GetTop();
        bool Next(int index);
        void Pop(int n);
        void PushNil();
        void PushString(string s);
        void PushInteger(int n);
        bool IsTable(int index);
        bool IsFunction(int index);
        string ToString(int index);
        double ToNumber(int index);
        int ToInteger(int index);
    }

    public static class LuaAPI
    {
        public static ILuaState NewState()
        {
            return new LuaState();
        }
    }
}
