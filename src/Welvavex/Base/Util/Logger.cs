/*
 * Static entry points that forward each call to one shared ILogger, which LoggerFactory creates on
 * first use as a LoggerImplForUnity. Only Start, Shutdown, Assert, LogMsg, LogWarning and LogError
 * are exposed here, so exception logging and the mask setters need the instance from GetInstance.
 */
using Welvavex.Base.Util.Impl;
using UnityEngine;

namespace Welvavex.Base.Util
{
    public class Logger
    {
        public static void Start()
        {
            LoggerFactory.GetInstance().Start();
        }

        public static void Shutdown()
        {
            LoggerFactory.GetInstance().Shutdown();
        }

        public static bool Assert(bool flag, string logMsg = "")
        {
            return LoggerFactory.GetInstance().Assert(flag, logMsg);
        }

        public static void LogMsg(string msg)
        {
            LoggerFactory.GetInstance().LogMsg(msg);
        }

        public static void LogWarning(string warning)
        {
            LoggerFactory.GetInstance().LogWarning(warning);
        }

        public static void LogError(string error)
        {
            LoggerFactory.GetInstance().LogError(error);
        }
    }
            
    public class LoggerFactory
    {
        private static ILogger instance;

        public static ILogger GetInstance()
        {
            // Created on the first request, then reused by every later call.
            if (instance == null)
            {
                instance = new LoggerImplForUnity();
            }
            return instance;
        }
    }
}
