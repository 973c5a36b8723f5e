/*
 * Reads a server reply describing one friend found by nickname, parsed the same way as the lookup
 * by ID. After an OK code, a present friend object is handed to playerFriend.Parse and kept for
 * the Friend property.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgetFriendByNickname : STCObject
    {
        private playerFriend friend;

        public STCgetFriendByNickname() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                // The result code is read before anything else. Any non-OK value skips the
                // payload, so Friend keeps its earlier value.
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("friend"))
                    {
                        JsonObject json_friend = jo["friend"] as JsonObject;
                        friend = playerFriend.Parse(json_friend);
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

        public playerFriend Friend
        {
            get { return friend; }
        }
    }
}
