/*
 * Looks up the game server's address over HTTP before the game connects. BeginHttp calls Connect,
 * which fetches a JSON reply from the entry URL. Parse stores the IP, the port and a notice text,
 * and OnGetServerInfo_HttpEnd then either runs the callback set by AttachOnGetHttpEndCb or treats
 * the request as failed. All of this lives on the single instance from GetInstance, so the
 * callback should be attached before BeginHttp. Any exception during the request or the parse is
 * recorded as GatewayTimeout. Such a failure gets timed automatic retries, and after that a
 * message box lets the player retry.
 */
using UnityEngine;
using System;
using System.IO;
using System.Net;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;
using Welvavex.Base.Time;
using Welvavex.Logic.UI.Frame;

//向http服务器获取主服务器IP/PORT
public class GateServerConnector
{
    /// <summary>
    /// Automatic retries allowed before the message box appears; with 3, the fourth failure in a
    /// row shows the box.
    /// </summary>
    private const int ConnectMaxTime = 3;

    public string entryUrl = "http://gate.example:2099/entry?os=android&pf=original";
    private string defaultIP = "203.0.113.10";
    private int defaultPORT = 3051;

    public string _gameServerIP = string.Empty;
    /// <summary>
    /// -1 marks an unknown port, and ClearIP and NetReachable both rely on this value.
    /// </summary>
    public int _gameServerPort = -1;

    private string _serverMsg = string.Empty;
    private string _urlInMsg = string.Empty;

    private Void_Void onGetHttpEnd;
    private string str_response = string.Empty;

    /// <summary>
    /// Counts automatic retries and is reset to zero only when the message box is shown.
    /// </summary>
    private int connectTime = 0;

    /// <summary>
    /// Outcome of the last request; GatewayTimeout also stands for any exception caught in Connect.
    /// </summary>
    private HttpStatusCode httpCode; 

    //服务器中info的key
    private string urlJsonKey = "add";
    private string msgJsonKey = "msg";
    private string urlSign = "<url>";

    /// <summary>
    /// Request timeout in milliseconds, the unit HttpWebRequest.Timeout takes.
    /// </summary>
    private int HTTP_TIMEOUT = 4000;

    private static GateServerConnector instance;

    private GateServerConnector()
    {

    }
    //服务器IP地址
    public string gameServerIP
    {
        get
        {
            return _gameServerIP;
        }
    }
    //服务器连接端口
    public int gameServerPort
    {
        get
        {
            return _gameServerPort;
        }
    }
    //服务器提示信息
    public string serverMsg
    {
        get
        {
            return _serverMsg;
        }
        set
        {
            _serverMsg = value;
        }
    }
    //服务器提示信息中携带的url
    public string urlInMsg
    {
        get
        {
            return _urlInMsg;
        }
    }
    //使用默认IP
    public void UseDefaultIP()
    {
        this._gameServerIP = defaultIP;
        this._gameServerPort = defaultPORT;
    }
    //清空IP
    public void ClearIP()
    {
        this._gameServerIP = String.Empty;
        this._gameServerPort = -1;
    }
    //网络可达
    public bool NetReachable()
    {
        // True once both an IP and a port are set, for example by Parse or UseDefaultIP; ClearIP
        // sets the values this check rejects.
        return _gameServerPort != -1 && !string.IsNullOrEmpty(_gameServerIP);
    }

    /// <summary>
    /// Lazily creates the one instance, so its retry counter and the parsed address persist across
    /// requests.
    /// </summary>
    public static GateServerConnector GetInstance()
    {
        if (instance == null)
        {
            instance = new GateServerConnector();
        }

        return instance;
    }
    //http访问完毕的回调
    public void AttachOnGetHttpEndCb(Void_Void aOnGetHttpEnd)
    {
        // Replaces any earlier callback; it runs after every request that did not end in one of
        // the two timeout statuses.
        this.onGetHttpEnd = aOnGetHttpEnd;
    }
    //开始访问http
    public void BeginHttp()
    {
        this.Connect();
    }

    /// <summary>
    /// Runs synchronously: GetResponse blocks the calling thread until a reply arrives or the
    /// timeout passes, and every path ends in OnGetServerInfo_HttpEnd.
    /// </summary>
    private void Connect()
    {
        Logger.LogMsg(" GetHttp! ");

        float start = Time.realtimeSinceStartup * 1000.0f;

		// An environment variable, when set, takes precedence over entryUrl.
		string url = System.Environment.GetEnvironmentVariable("WELVAVEX_ENTRY_URL") ?? this.entryUrl;

        HttpWebRequest myHttpWebRequest = null;
        HttpWebResponse httpWebResponse = null;
        try
        {
            myHttpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            myHttpWebRequest.Timeout = HTTP_TIMEOUT;
            httpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
            httpCode = httpWebResponse.StatusCode;
            // A non-OK status clears the address so NetReachable turns false; the callback still
            // runs unless the status is RequestTimeout.
            if (httpCode != HttpStatusCode.OK)
            {
                this.ClearIP();
                httpWebResponse.Close();
                Logger.Assert(false, " http link error!" + httpWebResponse.StatusCode.ToString());
            }
            else
            {
                Stream stream = httpWebResponse.GetResponseStream();

                StreamReader streamReader = new StreamReader(stream);

                str_response = streamReader.ReadToEnd();

                Logger.LogMsg("http message: " + str_response);

                SimpleJson.JsonObject jsonObj = SimpleJson.SimpleJson.DeserializeObject(str_response) as SimpleJson.JsonObject;
                // Parse can throw on a malformed address, and that lands in the catch below, which
                // then starts a retry.
                this.Parse(jsonObj);

                stream.Close();
                streamReader.Close();
                httpWebResponse.Close();
            }
        }
        catch (Exception e)
        {
            Logger.Assert(false, e.StackTrace);
            // Forcing this code sends every kind of failure to NetworkConnectFailed.
            httpCode = HttpStatusCode.GatewayTimeout;
            this.ClearIP();
        }
        finally
        {
            if (httpWebResponse != null)
            {
                httpWebResponse.Close();
            }
        }

        float end = Time.realtimeSinceStartup * 1000.0f;

        UnityEngine.Debug.Log("Http Time : " + (end - start).ToString());

        this.OnGetServerInfo_HttpEnd();
    }

    /// <summary>
    /// A missing key leaves its field unchanged. An empty address returns early, so the msg key is
    /// then not read. For example, "a:1" gives IP "a" and port 1.
    /// </summary>
    private void Parse(JsonObject jsonObj)
    {
        if (jsonObj != null)
        {
            if (jsonObj.ContainsKey(urlJsonKey))
            {
                string srcServerIPPort = jsonObj[urlJsonKey] as string;

                if (string.IsNullOrEmpty(srcServerIPPort))
                {
                    Logger.LogWarning("No Ip and Port form HttpServer!");
                    return;
                }
                else
                {
                    // Only the first two parts are used; a value without ':' or with a non-numeric
                    // port throws here, and Connect handles that as a failed request.
                    string[] _temp = srcServerIPPort.Split(':');
                    this._gameServerIP = _temp[0];
                    this._gameServerPort = int.Parse(_temp[1]);

                    this._gameServerIP = _temp[0];
                    this._gameServerPort = int.Parse(_temp[1]);
                }

                UnityEngine.Debug.Log(str_response);
                UnityEngine.Debug.Log("IP : " + _gameServerIP);
                UnityEngine.Debug.Log("PORT : " + _gameServerPort);
            }

            if (jsonObj.ContainsKey(msgJsonKey))
            {
                string srcMsg = jsonObj[msgJsonKey] as string;
                // A msg value that is not a string gives null here and throws, which ends in
                // Connect's catch.
                if (srcMsg.Contains(urlSign))
                {
                    // Only the first marker splits the text. What comes before it becomes
                    // serverMsg and what comes after it becomes urlInMsg: "hi<url>x" gives "hi"
                    // and "x".
                    int index = srcMsg.IndexOf(urlSign);
                    this._serverMsg = srcMsg.Substring(0, index);
                    this._urlInMsg = srcMsg.Substring(index + urlSign.Length);

                    this._serverMsg = srcMsg.Substring(0, index);
                    this._urlInMsg = srcMsg.Substring(index + urlSign.Length);

                    Logger.LogWarning("serverMsg_http : " + _urlInMsg);
                }
                else
                {
                    this._serverMsg = srcMsg;
                }
            }
        }
    }

    private void OnGetServerInfo_HttpEnd()
    {
        // Only the two timeout codes count as failure; any other result, including other non-OK
        // statuses, goes to the callback.
        if (httpCode == HttpStatusCode.GatewayTimeout || httpCode == HttpStatusCode.RequestTimeout)
        {
            this.NetworkConnectFailed();
        }
        else if (onGetHttpEnd != null)
        {
            onGetHttpEnd();
        }
    }

    private void NetworkConnectFailed()
    {
        // Over three failures the counter goes from 0 to 1, 2 and then 3, each failure scheduling
        // a retry; the next failure resets it and asks the player.
        if (connectTime < ConnectMaxTime)
        {
            connectTime++;
            OnManualReConnect();
        }
        else
        {
            connectTime = 0;
            // The OK button runs OnManualReConnect, which begins a fresh series of automatic
            // retries.
            MessageBox.Show(Welvavex.Base.MLan.MLangMgr.Inst().GetInterErrStr(Welvavex.Base.NetWork.InterErrStrId.NET_CONNECT_FAIL), EMsgBoxType.eOkBtn, OnManualReConnect, null);
        }
    }

    private void OnManualReConnect()
    {
        int timer;
        // Schedules Connect through a timer with a delay argument of 1000 instead of calling it
        // directly; the timer id is not kept.
        TimerFactory.GetInstance().CreateAndStart(1000, Connect, out timer, false, true, true);
    }
}
