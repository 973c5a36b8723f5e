using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace Welvavex.Base.Util
{
    public class SysUtil
    {
        /// <summary>
        /// True when the game plays offline (single player), without the server.
        /// </summary>
        public static bool isSingle = false;

        private static Stopwatch dumpWatch = Stopwatch.StartNew();
        private static long lastDumpMs = 0;

        /// <summary>
        /// Starts the interval that the next DumpLastTimeInterval reports.
        /// </summary>
        public static void SetDumpLastTimeNow()
        {
            lastDumpMs = dumpWatch.ElapsedMilliseconds;
        }

        /// <summary>
        /// Logs the milliseconds since the last dump (or SetDumpLastTimeNow) with the message, and
        /// starts the next interval.
        /// </summary>
        public static void DumpLastTimeInterval(string msg)
        {
            long now = dumpWatch.ElapsedMilliseconds;
            Logger.LogMsg(msg + " : " + (now - lastDumpMs) + " ms");
            lastDumpMs = now;
        }

        public static bool TryParseIntValue(string str, out int value)
        {
            return int.TryParse(str, out value);
        }

        /// <summary>
        /// Whether the combined flags hold every bit of flag.
        /// </summary>
        public static bool IsCombineFlag(int flags, int flag)
        {
            return (flags & flag) == flag;
        }

        /// <summary>
        /// Index of the transform nearest to pos, or -1 for an empty list.
        /// </summary>
        public static int MinSquareDistance(List<Transform> transList, Vector3 pos)
        {
            int idx = -1;
            float min = float.MaxValue;
            for (int i = 0; i < transList.Count; ++i)
            {
                float sqr = (transList[i].position - pos).sqrMagnitude;
                if (sqr < min)
                {
                    min = sqr;
                    idx = i;
                }
            }
            return idx;
        }
    }
}
