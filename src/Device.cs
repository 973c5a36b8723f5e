/*
 * Collects device facts from Unity's SystemInfo, Screen and Application into static fields and one
 * shared deviceInfo object, and builds the request and JSON payloads that carry them.
 * initDeviceInfo must run first: until it does, OS, UUID, osVer and the deviceInfo fields stay
 * empty or default, so CheckDevice sends an empty Os and getOsVer returns an empty string.
 * getDeviceInfo does not read those fields; it queries Unity directly and adds fixed literal
 * strings. GetServerState turns a server state id into localized text.
 */
using SimpleJson;

using Welvavex.Base.NetWork;

using UnityEngine;

public static class Device {
    public static string osVer = string.Empty;

    public static string DeviceModel = string.Empty;

    public static int graphicsMemorySize;
    public static string graphicsDeviceName;
    public static string deviceName;

    /// <summary>
    /// Filled in place by initDeviceInfo and never replaced, so any caller holding this object sees
    /// the values of the latest call.
    /// </summary>
    public static deviceInfo device = new deviceInfo();
    public static string UUID = string.Empty;

    public static string OS = string.Empty;

    /// <summary>
    /// Os is read at call time, so it is empty unless initDeviceInfo has already run; Platform is
    /// the same literal that getPublishPlatform returns.
    /// </summary>
    public static CTScheckVer CheckDevice()
    {
        return  new CTScheckVer()
        {
            Os = OS,
           Platform = "original",
            ResourceVer = "1.0.0",
            AppVer = "1.0.0",
        };
    }

    public static void initDeviceInfo()
    {
        DeviceModel = UnityEngine.SystemInfo.deviceModel;
        UUID = UnityEngine.SystemInfo.deviceUniqueIdentifier;
        // Both the macOS editor and the macOS player map to "ios"; any platform not listed, such
        // as the Windows editor, ends in the "osx" branch.
        if (Application.platform == RuntimePlatform.Android)
        {
            OS = "android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            OS = "ios";
        }
        else if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
        {
            OS = "ios";
        }
        else if(Application.platform == RuntimePlatform.WindowsPlayer)
        {
            OS = "win";
        }
        else
        {
            OS = "osx";
        }

        osVer = SystemInfo.operatingSystem;

        // Screen.dpi is a float and the cast truncates it, e.g. 326.7 becomes 326.
        device.dpi = (int)Screen.dpi;
        device.width = Screen.width;
        device.height = Screen.height;
        device.gpMem = SystemInfo.graphicsMemorySize;
        device.graphics = SystemInfo.graphicsDeviceName;
        device.mem = SystemInfo.systemMemorySize;
        device.model = SystemInfo.deviceModel;
        device.osVer = osVer;
        device.cpuCount = SystemInfo.processorCount;
        device.cpuModel = SystemInfo.processorType;
        device.uuid = UUID;
    }

    // SDK需要用到的设备信息字符串
    public static JsonObject getDeviceInfo()
    {
        JsonObject ret = new JsonObject();

        ret["loginType"] = "why? loginType";
        ret["os"] = Application.platform.ToString();
        ret["osVersion"] = "test1.0";
        // Always the enum member name "eUnknown", not a value read from the running device.
        ret["platform"] = eOperatingPlatform.eUnknown.ToString();
        ret["deviceName"] = SystemInfo.deviceName;
        ret["loginID"] = "loginid 111";
        ret["token"] = "tokennull";

        return ret;
    }

    public static string getOsVer () {
        return osVer;
    }

    public static string getPublishPlatform()
    {
        return "original";
    }

    public enum eOperatingPlatform : int
    {
        eUnknown = 0,

        e91,

        e360,

        eXiaomi,

        eAppstore,
    };

    /// <summary>
    /// Ids 0 to 3 map in order to text ids 70102 to 70105, e.g. 2 gives 70104; any other id,
    /// negatives included, falls through to 70101.
    /// </summary>
    public static string GetServerState(int stateId) {
        switch(stateId) {
            case 0:
                return Welvavex.Base.MLan.MLangMgr.Inst().GetText( 70102);
            case 1:
                return Welvavex.Base.MLan.MLangMgr.Inst().GetText(70103);
            case 2:
                return Welvavex.Base.MLan.MLangMgr.Inst().GetText(70104);
            case 3:
                return Welvavex.Base.MLan.MLangMgr.Inst().GetText(70105);
            default:
                return Welvavex.Base.MLan.MLangMgr.Inst().GetText(70101);
        }
    }
}
