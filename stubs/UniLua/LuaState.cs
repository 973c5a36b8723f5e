// Replacement of the UniLua library, written from the game's callers: the Lua state behind
// ILuaState, a thin layer over the KeraLua package (native Lua 5.4).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Text;
using KeraLua;
using UnityEngine;

namespace UniLua
{
    public class LuaState : ILuaState
    {
        private const int LUA_MULTRET = -1;

        // C# functions reach Lua through this wrapper: the C# side never raises a Lua error itself
        // (a native longjmp must not cross managed frames), it returns false and a message, and
        // the wrapper raises the error in Lua.
        private const string WRAP_CHUNK =
            "local function check(ok, ...)\n" +
            "    if not ok then error((...), 2) end\n" +
            "    return ...\n" +
            "end\n" +
            "return function(f)\n" +
            "    return function(...) return check(f(...)) end\n" +
            "end\n";

        private readonly KeraLua.Lua m_L;
        private readonly LuaState m_main;
        // The delegates handed to native Lua, kept alive for the life of the state.
        private readonly List<LuaFunction> m_keepAlive;
        private readonly int m_wrapRef;
        // A C# exception thrown inside a function Lua called; rethrown to the C# caller once
        // Lua has unwound, as the managed UniLua let such exceptions through.
        private ExceptionDispatchInfo m_pending;

        public LuaState()
        {
            m_L = new KeraLua.Lua(false);
            m_L.Encoding = Encoding.UTF8;
            m_main = this;
            m_keepAlive = new List<LuaFunction>();
            m_L.LoadString(WRAP_CHUNK, "=UniLua");
            m_L.Call(0, 1);
            m_wrapRef = m_L.Ref(LuaRegistry.Index);
        }

        // A coroutine of the main state.
        private LuaState(KeraLua.Lua thread, LuaState main)
        {
            m_L = thread;
            m_main = main;
            m_keepAlive = main.m_keepAlive;
            m_wrapRef = main.m_wrapRef;
        }

        private class LuaArgException : Exception
        {
            public LuaArgException(int narg, string extramsg)
                : base(string.Format("bad argument #{0} ({1})", narg, extramsg))
            {
            }
        }

        private LuaFunction MakeFunction(CSharpFunctionDelegate func, bool wrapped)
        {
            LuaFunction f = delegate (IntPtr ptr)
            {
                LuaState state = ptr == m_main.m_L.Handle ? m_main : new LuaState(KeraLua.Lua.FromIntPtr(ptr), m_main);
                try
                {
                    int n = func(state);
                    if (!wrapped)
                    {
                        return n;
                    }
                    state.m_L.PushBoolean(true);
                    state.m_L.Insert(-(n + 1));
                    return n + 1;
                }
                catch (Exception e)
                {
                    if (!(e is LuaArgException) || !wrapped)
                    {
                        m_main.m_pending = ExceptionDispatchInfo.Capture(e);
                    }
                    if (!wrapped)
                    {
                        return 0;
                    }
                    state.m_L.PushBoolean(false);
                    state.m_L.PushString(e.Message);
                    return 2;
                }
            };
            m_keepAlive.Add(f);
            return f;
        }

        private void PushCSharpFunction(CSharpFunctionDelegate func)
        {
            m_L.RawGetInteger(LuaRegistry.Index, m_wrapRef);
            m_L.PushCFunction(MakeFunction(func, true));
            m_L.Call(1, 1);
        }

        private void ThrowPending()
        {
            ExceptionDispatchInfo pending = m_main.m_pending;
            if (pending != null)
            {
                m_main.m_pending = null;
                pending.Throw();
            }
        }

        public void L_OpenLibs()
        {
            m_L.OpenLibs();
        }

        /// <summary>Opens a library once (package.loaded[moduleName]), leaving it on the stack.</summary>
        public void L_RequireF(string moduleName, CSharpFunctionDelegate openFunc, bool global)
        {
            m_L.RequireF(moduleName, MakeFunction(openFunc, false), global);
            ThrowPending();
        }

        /// <summary>Pushes a new table holding the given functions.</summary>
        public void L_NewLib(NameFuncPair[] define)
        {
            m_L.CreateTable(0, define.Length);
            foreach (NameFuncPair pair in define)
            {
                PushCSharpFunction(pair.func);
                m_L.SetField(-2, pair.name);
            }
        }

        /// <summary>
        /// Runs a script file; a relative name is looked up under LuaRoot in the streaming assets
        /// folder. Its results stay on the stack, or the error message on failure.
        /// </summary>
        public ThreadStatus L_DoFile(string filename)
        {
            string path = Path.Combine(Application.streamingAssetsPath, "LuaRoot", filename);
            LuaStatus status = m_L.LoadFile(path);
            if (status != LuaStatus.OK)
            {
                return (ThreadStatus)status;
            }
            return PCall(0, LUA_MULTRET, 0);
        }

        public int L_Ref(int t)
        {
            return m_L.Ref((LuaRegistry)t);
        }

        public string L_CheckString(int narg)
        {
            if (!m_L.IsStringOrNumber(narg))
            {
                throw new LuaArgException(narg, "string expected, got " + m_L.TypeName(narg));
            }
            return m_L.ToString(narg, false);
        }

        public int L_CheckInteger(int narg)
        {
            long? v = m_L.ToIntegerX(narg);
            if (v == null)
            {
                if (m_L.IsNumber(narg))
                {
                    throw new LuaArgException(narg, "number has no integer representation");
                }
                throw new LuaArgException(narg, "number expected, got " + m_L.TypeName(narg));
            }
            return (int)v.Value;
        }

        public ThreadStatus PCall(int numArgs, int numResults, int errFunc)
        {
            LuaStatus status = m_L.PCall(numArgs, numResults, errFunc);
            ThrowPending();
            return (ThreadStatus)status;
        }

        public void GetField(int index, string key)
        {
            m_L.GetField(index, key);
        }

        public void RawGetI(int index, int n)
        {
            m_L.RawGetInteger(index, n);
        }

        public int GetTop()
        {
            return m_L.GetTop();
        }

        public bool Next(int index)
        {
            return m_L.Next(index);
        }

        public void Pop(int n)
        {
            m_L.Pop(n);
        }

        public void PushNil()
        {
            m_L.PushNil();
        }

        public void PushString(string s)
        {
            m_L.PushString(s);
        }

        public void PushInteger(int n)
        {
            m_L.PushInteger(n);
        }

        public bool IsTable(int index)
        {
            return m_L.IsTable(index);
        }

        public bool IsFunction(int index)
        {
            return m_L.IsFunction(index);
        }

        public string ToString(int index)
        {
            return m_L.ToString(index, false);
        }

        public double ToNumber(int index)
        {
            return m_L.ToNumber(index);
        }

        public int ToInteger(int index)
        {
            return (int)m_L.ToInteger(index);
        }
    }
}
