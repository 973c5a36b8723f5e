/*
 * Reads the JSON reply to recommendFriends into a list of suggested players, each built by
 * playerFriend.Parse. The list is filled only on an OK code. Failures are logged, and the code is
 * returned.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to recommendFriends: players the server suggests.
    /// </summary>
    public class STCrecommendFriends : STCObject
    {
        private List<playerFriend> friends = new List<playerFriend>();

        public STCrecommendFriends()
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
                    if (jo.ContainsKey("friends"))
                    {
                        // If friends is not an array, ls is null and the foreach throws into the
                        // general catch. The list is appended to and never cleared, so repeated
                        // Parse calls on one instance add duplicates.
                        List<object> ls = jo["friends"] as List<object>;
                        foreach (JsonObject j in ls)
                        {
                            friends.Add(playerFriend.Parse(j));
                        }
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
    }
}
