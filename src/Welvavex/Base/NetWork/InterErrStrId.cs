/*
 * Numbers client-side network states from 100 to 111, a range that overlaps no ErrorCode value.
 */
using UnityEngine;

namespace Welvavex.Base.NetWork {
public enum InterErrStrId
{
	OK = 100,
	NET_NOT_EXIST = 101,
	NET_CONNECT_FAIL = 102,
	VER_NOT_MATCH = 103,
	NEED_FORCE_UPDATE = 104,
	SERVER_MAINTAIN = 105,
	PLAT_UNMATCH = 106,
    MULTI_LOGIN = 107,
    NET_KICK = 108,
    NET_ANOMALY = 109,
    NET_FATAL_ERR = 110,
    NET_FATAL_ERR_PING = 111,
}
}
