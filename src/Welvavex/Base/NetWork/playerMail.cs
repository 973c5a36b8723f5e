/*
 * Builds one mail from a JSON object: header fields first, then the four attachment ids, then the
 * four counts, each copied only when its key is present. Parse catches every exception inside its
 * try, logs it, and returns the object with whatever it had read.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// One mail with up to four attached items (idN with numN).
    /// </summary>
    public class playerMail
    {
        public int id;
        public int type;
        public string title;
        public string sender;
        public string contents;
        public int gapTime;
        public int isread;
        /// <summary>
        /// Attachment slot n pairs idN with numN. An absent slot reads as 0 in both fields.
        /// </summary>
        public int id1;
        public int id2;
        public int id3;
        public int id4;
        public int num1;
        public int num2;
        public int num3;
        public int num4;

        public playerMail()
        {
        }

        /// <summary>
        /// Keys that are absent leave their field at its default. A failure is logged and the
        /// fields read so far are kept.
        /// </summary>
        public static playerMail Parse(JsonObject jo)
        {
            // Made before the try, so even a null jo returns a mail with every field at its
            // default instead of an exception.
            playerMail tmpObj = new playerMail();
            try
            {
                if (jo.ContainsKey("id"))
                    tmpObj.id = Convert.ToInt32(jo["id"]);
                if (jo.ContainsKey("type"))
                    tmpObj.type = Convert.ToInt32(jo["type"]);
                if (jo.ContainsKey("title"))
                    tmpObj.title = Convert.ToString(jo["title"]);
                if (jo.ContainsKey("sender"))
                    tmpObj.sender = Convert.ToString(jo["sender"]);
                if (jo.ContainsKey("contents"))
                    tmpObj.contents = Convert.ToString(jo["contents"]);
                // gapTime is taken as a plain Int32. A fractional value such as 7.5 is rounded to
                // even, giving 8.
                if (jo.ContainsKey("gapTime"))
                    tmpObj.gapTime = Convert.ToInt32(jo["gapTime"]);
                if (jo.ContainsKey("isread"))
                    tmpObj.isread = Convert.ToInt32(jo["isread"]);
                // All ids are read before any count, so one bad id stops the counts too. With id3
                // set to "x", id1 and id2 are kept, but id3, id4 and num1 through num4 stay 0.
                if (jo.ContainsKey("id1"))
                    tmpObj.id1 = Convert.ToInt32(jo["id1"]);
                if (jo.ContainsKey("id2"))
                    tmpObj.id2 = Convert.ToInt32(jo["id2"]);
                if (jo.ContainsKey("id3"))
                    tmpObj.id3 = Convert.ToInt32(jo["id3"]);
                if (jo.ContainsKey("id4"))
                    tmpObj.id4 = Convert.ToInt32(jo["id4"]);
                if (jo.ContainsKey("num1"))
                    tmpObj.num1 = Convert.ToInt32(jo["num1"]);
                if (jo.ContainsKey("num2"))
                    tmpObj.num2 = Convert.ToInt32(jo["num2"]);
                if (jo.ContainsKey("num3"))
                    tmpObj.num3 = Convert.ToInt32(jo["num3"]);
                if (jo.ContainsKey("num4"))
                    tmpObj.num4 = Convert.ToInt32(jo["num4"]);
            }
            catch (Exception ex)
            {
                Logger.LogError("TOC Parse exception  " + ex.ToString());
            }
            return tmpObj;
        }
    }
}
