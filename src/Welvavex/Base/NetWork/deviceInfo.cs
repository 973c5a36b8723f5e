/*
 * Holds a device profile of eleven fields, five strings and six ints. toJsonObject writes it out
 * in full. Parse reads it back key by key, skipping absent keys and logging the first exception
 * while returning what was filled.
 */
using Welvavex.Base.Util;
using SimpleJson;


namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Entity deviceInfo
    /// </summary>
    public class deviceInfo
    {
        /// <summary>
        /// 系统版本
        /// </summary>
        public string osVer;
        /// <summary>
        /// 设备型号，同userAgent
        /// </summary>
        public string model;
        /// <summary>
        /// 内存
        /// </summary>
        public int mem;
        /// <summary>
        /// 显卡型号
        /// </summary>
        public string graphics;
        /// <summary>
        /// 显存
        /// </summary>
        public int gpMem;
        /// <summary>
        /// 屏幕高度
        /// </summary>
        public int height;
        /// <summary>
        /// 屏幕宽度
        /// </summary>
        public int width;
        /// <summary>
        /// 屏幕像素密度
        /// </summary>
        public int dpi;
        /// <summary>
        /// CPU型号
        /// </summary>
        public string cpuModel;
        /// <summary>
        /// CPU核心数
        /// </summary>
        public int cpuCount;
        /// <summary>
        /// 唯一标识，IMEI等
        /// </summary>
        public string uuid;

        public deviceInfo()
        {
        }

        public JsonObject toJsonObject()
        {
            // Every key is written in field order, with null strings and zero ints included, so
            // the receiver always sees all eleven keys.
            JsonObject jo = new JsonObject();
            jo.Add("osVer", osVer);
            jo.Add("model", model);
            jo.Add("mem", mem);
            jo.Add("graphics", graphics);
            jo.Add("gpMem", gpMem);
            jo.Add("height", height);
            jo.Add("width", width);
            jo.Add("dpi", dpi);
            jo.Add("cpuModel", cpuModel);
            jo.Add("cpuCount", cpuCount);
            jo.Add("uuid", uuid);

            return jo;
        }

        /// <summary>
        /// Absent keys keep their defaults, null for strings and zero for ints. A null jo throws on
        /// the first ContainsKey and is logged, giving an all-default record.
        /// </summary>
        public static deviceInfo Parse(JsonObject jo)
        {
            deviceInfo rec = new deviceInfo();
            try
            {

				if(jo.ContainsKey("osVer"))
				{
					// String fields use as string, so a non-string value such as a number becomes
					// null with no error.
					rec.osVer = jo["osVer"] as string;
				}

				if(jo.ContainsKey("model"))
				{
					rec.model = jo["model"] as string;
				}

				if(jo.ContainsKey("mem"))
				{
                	// mem and gpMem are 32-bit ints. A value above int.MaxValue (2147483647)
                	// throws OverflowException, is logged, and leaves graphics and every later
                	// field at its default.
                	rec.mem = System.Convert.ToInt32(jo["mem"]);
				}

				if(jo.ContainsKey("graphics"))
				{
					rec.graphics = jo["graphics"] as string;
				}

				if(jo.ContainsKey("gpMem"))
				{
                	rec.gpMem = System.Convert.ToInt32(jo["gpMem"]);
				}

				if(jo.ContainsKey("height"))
				{
                	// height, width and dpi are stored as sent. Under Convert.ToInt32 a fractional
                	// height of 720.5 rounds to 720 and 721.5 rounds to 722.
                	rec.height = System.Convert.ToInt32(jo["height"]);
				}

				if(jo.ContainsKey("width"))
				{
                	rec.width = System.Convert.ToInt32(jo["width"]);
				}

				if(jo.ContainsKey("dpi"))
				{
                	rec.dpi = System.Convert.ToInt32(jo["dpi"]);
				}

				if(jo.ContainsKey("cpuModel"))
				{
					rec.cpuModel = jo["cpuModel"] as string;
				}

				if(jo.ContainsKey("cpuCount"))
				{
                	rec.cpuCount = System.Convert.ToInt32(jo["cpuCount"]);
				}

				if(jo.ContainsKey("uuid"))
				{
					rec.uuid = jo["uuid"] as string;
				}

            }
            catch (System.Exception e)
            {
                Logger.LogError("TOC Parse exception  " + e.ToString());
            }
            return rec;
        }
    } // end deviceInfo
}
