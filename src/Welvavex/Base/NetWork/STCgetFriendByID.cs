/*
 * Reads a server reply describing one friend looked up by ID. On ErrorCode.OK with a present
 * friend key, Parse passes that object to playerFriend.Parse and stores the result. Otherwise
 * Friend stays as it was, which is null on a fresh instance.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgetFriendByID : STCObject
    {
        private playerFriend friend;

        public STCgetFriendByID() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("friend"))
                    {
                        // A friend value that is not a JSON object becomes null through the as
                        // cast before it reaches playerFriend.Parse.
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
