/*
 * Sends log output to Unity's Debug log and, when the file media bit is set, to a per-session text
 * file under Application.persistentDataPath. The Log* methods filter each message by a level bit
 * mask and print it with Debug.Log, LogWarning or LogError. Start registers
 * ProcessExceptionReportHandler with Application.RegisterLogCallback, so every message Unity logs,
 * including these, comes back through that handler and is appended to the file opened by
 * CreateLogFile. Start must run before any file output can happen, and Shutdown closes the file.
 * SendLogFileToServer is a coroutine that gzips one .log file and posts it, deleting the file on
 * an OK reply.
 */
using UnityEngine;

using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.IO;


using Ionic.Zlib;

namespace Welvavex.Base.Util.Impl
{
    class LoggerImplForUnity : ILogger
    {
        /// <summary>
        /// Bit masks tested with AND by CanLogOutLevel and CanLogOutMedia; all set at the start.
        /// </summary>
        private int curLogLevel = (int)ELogLevel.eAll;
        /// <summary>
        /// Media mask read in Start and in the log callback; clearing the file bit before Start
        /// means no file is created at all.
        /// </summary>
        private int curLogMedia = (int)ELogMedia.eAll;
        private int curLogContent = (int)ELogContent.eAll;

        /// <summary>
        /// Counts the log callbacks that passed the duplicate check.
        /// </summary>
        private uint count = 0;

        private FileStream outStream;
        private StreamWriter writer;
        /// <summary>
        /// Previous condition and stack trace from the log callback, compared so an immediate
        /// repeat of the same entry is dropped.
        /// </summary>
        private string lastCondition = null;
        private string lastStackTrace = null;

        /// <summary>
        /// Static buffer that holds only the current callback's entry: it is filled, written out,
        /// then cleared within the same handler call.
        /// </summary>
        private static List<string> cacheMsg = new List<string>();

        private static string logServerUrl = "http://reports.example:2099/report";

        public LoggerImplForUnity()
        {
        }

        public void Start()
        {
            if (CanLogOutMedia(ELogMedia.eLogFile))
            {
                CreateLogFile();
            }

            // Registered after the file is opened, so the first messages Unity reports can already
            // be written.
            Application.RegisterLogCallback(ProcessExceptionReportHandler);
        }
        
        public void Shutdown()
        {
            if( writer != null )
            {                
                DateTime now = DateTime.Now;
                // Closes the brace opened by the header in CreateLogFile, so a cleanly shut down
                // file reads as one braced block.
                writer.Write("end log (" + now.Year + "-" + now.Month + "-" + now.Day + "-" 
                    + now.Hour + "-" + now.Minute + "-" + now.Second + ")}\n");
            }

            if( writer != null )
            {
                // The writer is closed before the stream it wraps, and both fields are set to null
                // so a second Shutdown does nothing.
                writer.Close();
                writer = null;
            }

            if( outStream != null )
            {
                outStream.Close();
                outStream = null;
            }
        }

        /// <summary>
        /// Returns flag unchanged so the call can guard a branch; only a false flag logs, at error
        /// level, with the calling sequence appended.
        /// </summary>
        public bool Assert(bool flag, string logMsg = "")
        {
            if (!flag)
            {
                Log("error:" + logMsg + "\n" + GetCallStack.CallingSequence(), ELogLevel.eError);
            }

            return flag;
        }

        public void LogMsg(string msg)
        {
            Log("msg:\n" + msg, ELogLevel.eMessage);
        }

        public void LogWarning(string warning)
        {
            Log("warning:\n" + warning, ELogLevel.eWarning);
        }

        public void LogError(string error)
        {
            Log("error:\n" + error, ELogLevel.eError);
        }

        public void LogException(Exception ex)
        {
            LogException(ex, null);
        }

        public void LogException(Exception ex, string msg)
        {
            string info = "exception:\n"
                + "type: " + ex.GetType() + "\n"
                + "msg: " + ex.Message + "\n"
                + "target: " + (ex.TargetSite != null ? ex.TargetSite.Name : null) + "\n"
                + "source: " + ex.Source + "\n"
                + "stack:\n" + ex.StackTrace + "\n"
                + "detail info: " + msg + "\n";
            // Follows the InnerException chain to its end and appends type, message, target,
            // source and stack for each level; TargetSite can be null, hence the guard.
            for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
            {
                info += "\n" + "inner exception:\n" + "type: " + inner.GetType() + "\n"
                + "msg: " + inner.Message + "\n"
                + "target: " + (inner.TargetSite != null ? inner.TargetSite.Name : null) + "\n"
                + "source: " + inner.Source + "\n"
                + "stack:\n" + inner.StackTrace + "\n";
            }
            Log("exception begin------\n" + info + "exception end------\n", ELogLevel.eException);
        }

        /// <summary>
        /// Takes a raw bit mask: combine ELogMedia values with OR, because CanLogOutMedia tests
        /// them with AND.
        /// </summary>
        public void SetLogMedia(int media)
        {
            curLogMedia = media;
        }

        /// <summary>
        /// Same bit-mask form as SetLogMedia, tested by CanLogOutLevel.
        /// </summary>
        public void SetLogLevel(int level)
        {
            curLogLevel = level;
        }

        public void SetLogContent(int content)
        {
            curLogContent = content;
        }

        /// <summary>
        /// Coroutine that must be driven by StartCoroutine, since it yields on the web request.
        /// </summary>
        public IEnumerator SendLogFileToServer()
        {
            DirectoryInfo di = new DirectoryInfo(Application.persistentDataPath);
            FileInfo[] allfile = di.GetFiles("*.log");
            if (allfile == null || allfile.Length < 1)
            {
                yield break;
            }

            // Sends only the last entry of the GetFiles array; any other .log files stay on disk.
            int targetFileId = allfile.Length - 1;

            if (!allfile[targetFileId].Exists)
            {
                yield break;
            }

            FileStream fs = allfile[targetFileId].OpenRead();
            byte[] buffer = new byte[fs.Length];
            int count = fs.Read(buffer, 0, buffer.Length);
            // A short read stops the upload without sending anything.
            if (count != buffer.Length)
            {
                fs.Close();
                yield break;
            }

            fs.Close();


            MemoryStream ms = new MemoryStream();
            // leaveOpen is true so ms still holds the compressed bytes after the gzip stream is
            // closed, which flushes the final block.
            GZipStream compressedzipStream = new GZipStream(ms, CompressionMode.Compress, true);
            compressedzipStream.Write(buffer, 0, buffer.Length);
            compressedzipStream.Close();

            WWWForm postData = new WWWForm();
            postData.AddBinaryData("uid", System.Text.Encoding.Default.GetBytes(SystemInfo.deviceName));
            postData.AddBinaryData("UDID", System.Text.Encoding.Default.GetBytes(SystemInfo.deviceUniqueIdentifier));
            postData.AddBinaryData("crashreport", ms.ToArray());

            WWW www = new WWW(logServerUrl, postData);
            yield return www;

            // The file is deleted only when the request had no error and the body is exactly OK;
            // otherwise it stays for a later attempt.
            if (www.error == null && www.text.Equals("OK"))
            {
                allfile[targetFileId].Delete();
            }
        }

        // 处理崩溃报告
        private void ProcessExceptionReportHandler(string condition, string stackTrace, LogType type)
        {
            // Only the immediately previous pair is remembered: the sequence A, A, B writes A once
            // and then B, but A, B, A writes all three.
            if (lastCondition == condition && lastStackTrace == stackTrace)
            {
                return;
            }

            lastCondition = condition;
            lastStackTrace = stackTrace;

            string msg = "{ condition : <" + condition + ">\n" + "stackTrace : < " + stackTrace + "> },\n";
            cacheMsg.Add(msg);

            // Has no effect if CreateLogFile never ran, because writeCacheMsg2File returns while
            // writer is null.
            if (CanLogOutMedia(ELogMedia.eLogFile))
            {
                writeCacheMsg2File();
            }

            if (CanLogOutMedia(ELogMedia.eScreen))
            {
                writeCacheMsg2Screen();
            }

            cacheMsg.Clear();
            ++count;
        }

        private void writeCacheMsg2Screen()
        {
            int nCacheMsgCount = cacheMsg.Count;
            for (int i = 0; i < nCacheMsgCount; ++i)
            {
            }
        }

        private void writeCacheMsg2File()
        {
            if (writer == null)
            {
                return;
            }

            int nCacheMsgCount = cacheMsg.Count;
            for (int i = 0; i < nCacheMsgCount; ++i)
            {
                writer.WriteLine(cacheMsg[i]);
            }
        }

        /// <summary>
        /// Every level is routed to the Unity console; file output follows through the registered
        /// log callback.
        /// </summary>
        private void Log(string msg, ELogLevel ty)
        {
            Console(msg, ty);
        }

        // 第一种输出媒体,控制台
        private void Console(string msg, ELogLevel ty)
        {
            if (!CanLogOutLevel(ty))
            {
                return;
            }

            // eException uses LogError so exceptions appear with error severity; any unlisted
            // level falls back to Debug.Log.
            switch (ty)
            {
                case ELogLevel.eMessage:
                    Debug.Log(msg);
                    break;
                case ELogLevel.eWarning:
                    Debug.LogWarning(msg);
                    break;
                case ELogLevel.eError:
                    Debug.LogError(msg);
                    break;
                case ELogLevel.eException:
                    Debug.LogError(msg);
                    break;
                default:
                    Debug.Log(msg);
                    break;
            }
        }

        private void CreateLogFile()
        {
            DateTime now = DateTime.Now;
            // Date parts are not zero-padded, and because the name only goes down to the second,
            // FileMode.Create overwrites a file made in the same second.
            string fileName = "report" + now.Year + "-" + now.Month + "-" + now.Day + "-"
                + now.Hour + "-" + now.Minute + "-" + now.Second + ".log";

            string path = Application.persistentDataPath + "/" + fileName;

            outStream = new FileStream(path, FileMode.Create);            
            writer = new StreamWriter(outStream);
            // AutoFlush pushes each write to disk at once, so the file keeps everything written
            // even if the process ends without Shutdown.
            writer.AutoFlush = true;

            writer.Write( "{ begin log -------\n" );           
        }

        public void PrintScreen(string text)
        {
        }

        private bool CanLogOutLevel(ELogLevel level)
        {
            // True when any of the level's bits is set in the mask; a level whose bits SetLogLevel
            // has cleared is dropped silently.
            return (0 != (this.curLogLevel & (int)level));
        }

        private bool CanLogOutMedia(ELogMedia media)
        {
            return (0 != (this.curLogMedia & (int)media));
        }
    }
}
