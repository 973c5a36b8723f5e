/*
 * Declares bit-flag enums for log destinations, severities and detail, plus the logger contract
 * that uses them. The setters take plain int masks, so callers combine enum members with | and
 * cast to int. SendLogFileToServer returns an IEnumerator, the form Unity's StartCoroutine
 * accepts.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Welvavex.Base.Util
{
    [Flags]
    public enum ELogMedia
    {
        eConsoleWindow = (1 << 0),
        eScreen = (1 << 1),
        eLogFile = (1 << 2),
        eAll = (eConsoleWindow | eScreen | eLogFile)
    };

    [Flags]
    public enum ELogLevel
    {
        eMessage = (1 << 0),
        eWarning = (1 << 1),
        eError = (1 << 2),
        eException = (1 << 3),
        eAll = (eMessage | eWarning | eError | eException)
    };

    [Flags]
    public enum ELogContent
    {
        eContent = (1 << 0),
        eCallStack = (1 << 1),
        eAll = (eContent | eCallStack),
    };

    public interface ILogger
    {
        void Start();
        void Shutdown();
        bool Assert(bool flag, string logMsg = "");
        void LogMsg(string msg);
        void LogWarning(string warning);
        void LogError(string error);
        void LogException(System.Exception ex);
        /// <summary>
        /// The default is (int)eAll = 1|2|4 = 7, so a call with no argument turns on console,
        /// screen and file at once.
        /// </summary>
        void SetLogMedia(int media = (int)(ELogMedia.eAll));
        void SetLogLevel(int level = (int)(ELogLevel.eAll));
        void SetLogContent(int content = (int)(ELogContent.eAll));
        IEnumerator SendLogFileToServer();
    };

}
