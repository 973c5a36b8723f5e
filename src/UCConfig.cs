/*
 * Holds shared settings and status flags as public static fields that any code can read or
 * overwrite, with no locking; each field starts at a fixed default.
 */
using UnityEngine;

public static class UCConfig 
{
	public static int cpid = 0;

    public static int gameid = 0;

    public static int serverid = 0;

    public static string servername = string.Empty;

    public static bool debugMode = false;

    public static int logLevel = 2;

    public static bool enablePayHistory = false;

    public static bool enableLogout = false;

    public static int orientation = 1;

    public static int loginUISwitch = 1;

    public static bool inited = false;

    /// <summary>
    /// Starts at zero; nothing in this class changes it.
    /// </summary>
    public static int initRetryTimes = 0;

    public static bool logined = false;
}
