/*
 * Pairs an outgoing message object with its callback, which is held as a plain object.
 */
using System;

namespace Welvavex.Base.NetWork
{
    public class CachedMsgData
    {
        public CTSObject msgObj;
        public System.Object cb;
        public CachedMsgData (CTSObject aMsg, System.Object aCb)
	    {
            msgObj = aMsg;
            cb = aCb;
	    }
    }
}
