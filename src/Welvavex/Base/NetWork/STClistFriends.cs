/*
 * Reads the JSON reply to listFriends into the current friends, the pending applicants and the
 * friend limit. The code is read first, and the three optional keys are read only when it is OK.
 * Any exception is logged, not thrown, and Parse returns the code already read, so an OK code can
 * come back with fields only partly filled.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to listFriends: the friends, the players asking to be friends and the list's limit.
    /// </summary>
    public class STClistFriends : STCObject
    {
        /// <summary>
        /// Both lists are appended to and never cleared, so each instance holds the entries of
        /// every Parse call made on it.
        /// </summary>
        private List<playerFriend> friends = new List<playerFriend>();
        private List<playerFriend> applying = new List<playerFriend>();
        /// <summary>
        /// maxFriend stays 0 when the key is missing, so a caller cannot tell an absent limit from
        /// a limit of zero.
        /// </summary>
        private int maxFriend;

        public STClistFriends()
        {
        }

        /// <summary>
        /// The fields are read only on an OK code, and each is optional.
        /// </summary>
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    // Keys are read in the order friends, applying, maxFriend. A failure in the
                    // friends list stops the later reads, so applying stays empty and maxFriend
                    // stays 0.
                    if (jo.ContainsKey("friends"))
                    {
                        List<object> ls = jo["friends"] as List<object>;
                        foreach (JsonObject j in ls)
                        {
                            friends.Add(playerFriend.Parse(j));
                        }
                    }
                    if (jo.ContainsKey("applying"))
                    {
                        List<object> ls = jo["applying"] as List<object>;
                        foreach (JsonObject j in ls)
                        {
                            applying.Add(playerFriend.Parse(j));
                        }
                    }
                    if (jo.ContainsKey("maxFriend"))
                    {
                        this.maxFriend = Convert.ToInt32(jo["maxFriend"]);
                    }
                }
            }
            catch (KeyNotFoundException e)
            {
                Logger.LogError("STC Parse KeyNotFoundException  " + e.ToString());
            }
            catch (System.Exception ex)
            {
                Logger.LogError("STC Parse exception  " + ex.ToString());
            }
            return this.code;
        }

        public List<playerFriend> Friends
        {
            get { return this.friends; }
        }

        public List<playerFriend> Applying
        {
            get { return this.applying; }
        }

        public int MaxFriend
        {
            get { return this.maxFriend; }
        }
    }
}
