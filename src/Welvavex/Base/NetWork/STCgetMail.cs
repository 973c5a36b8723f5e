/*
 * Reads a server reply listing mails. Parse stores the result code and, only on ErrorCode.OK with
 * a mails key, turns every array element into a playerMail via playerMail.Parse, keeping the
 * server's order.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgetMail : STCObject
    {
        private List<playerMail> mails = new List<playerMail>();

        public STCgetMail() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("mails"))
                    {
                        // An empty array leaves the list empty, and so does a missing key on a
                        // fresh instance, so Mails cannot tell the two apart.
                        List<object> json_mails = jo["mails"] as List<object>;
                        foreach (JsonObject joObj in json_mails)
                        {
                            mails.Add(playerMail.Parse(joObj));
                        }
                    }
                }
            } catch (KeyNotFoundException e)
            {
                Util.Logger.LogError("STC Parse KeyNotFoundException  " + e.ToString());
            } catch (Exception e)
            {
                Util.Logger.LogError("STC Parse exception  " + e.ToString());
            }

            return code;
        }

        public List<playerMail> Mails
        {
            get { return mails; }
        }
    }
}
