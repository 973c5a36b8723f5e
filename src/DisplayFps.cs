/*
 * Draws a red frame-rate readout and, while the stage manager is in the boot stage, a panel for
 * choosing a server or play mode. show() creates one persistent GameObject carrying this
 * component. Update averages frames over a time window, and DrawFps prints that average from
 * OnGUI. Boot-stage buttons either set the gate connector's IP and port and call StageBoot.Login,
 * or load standalone data, load the Home scene, or start the gate server. The ReLogin button
 * dispatches SERVER_CLOSE_SOCKET in every stage.
 */
using UnityEngine;
using System;
using Welvavex.Base;
using Welvavex.Base.Util;
using Welvavex.Base.NetWork;
using Welvavex.Base.NetWork.Impl;
using Welvavex.Base.Event;
using GUI = UnityEngine.GUI;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;

class DisplayFps:MonoBehaviour
{
    public GUISkin myskin;
	/// <summary>
	/// Length in seconds of each averaging window used by Update.
	/// </summary>
	public float itsTimeBetweenMeasurePoints = 2.0f;
	
	long lastTick;
	long interval;
    float itsFPS;
	int itsFrameCounter = 0;
	float itsLastMeasurePoint = 0.0f;
	float timer = 0;
	float fpsForShow = 0;
    
    /// <summary>
    /// Paired by index with labels; the loop bounds on hosts, so labels needs at least as many
    /// entries. "Link Http!", "Native" and "QuickPlay" are matched by string in OnGUI instead of
    /// being used as hosts.
    /// </summary>
    private string[] hosts = 
	{ "192.168.1.201","192.168.1.132","192.168.1.143", "192.168.1.183", "203.0.113.10", "203.0.113.11", "192.168.1.203", "Link Http!", "Native","QuickPlay" };
     private string[] labels = 
	 { string.Empty,"Ann :","Ben :", "Cal :", "Old :", "New :", "Design :", string.Empty, string.Empty,string.Empty};
    
	private static DisplayFps mInstance = null;
	
	/// <summary>
	/// Creates the object only while mInstance is null, and DontDestroyOnLoad keeps it across scene
	/// loads, so repeated calls add no second copy.
	/// </summary>
	public static void show()
	{
		if(null == mInstance)
		{
			GameObject sFpsShower = new GameObject("fps");
			mInstance = sFpsShower.AddComponent<DisplayFps>();
			
			GameObject.DontDestroyOnLoad(sFpsShower);
		}
	}
	
    public string inputIP = String.Empty;
    public string inputPORT = String.Empty;
	void Start()
	{
        
	}
	void OnGUI () 
	{
		DrawFps();

        
        if (GUI.Button (new Rect (550, 60, 200, 100), "ReLogin\n"+inputIP+"\n"+inputPORT+"\n"+SocketClientImplWithPomelo.lastMsg))
        {
            EventSystem.Instance().DispatchEvent("SERVER_CLOSE_SOCKET", null);

        }
        if( StageMgr.GetInstance().currType == EStageType.eStageBoot)
        {
            inputIP= GUI.TextField(new Rect(400, 400, 200, 50), inputIP, 90);
            inputPORT = GUI.TextField(new Rect(500, 400, 200, 50), inputPORT, 90);

            if (GUI.Button(new Rect(600, 300, 100, 100), "GoGoGo"))
            {
                GateServerConnector.GetInstance()._gameServerIP = inputIP;
                // inputPORT must hold an integer; Convert.ToInt32 throws FormatException on other
                // text, including an empty field.
                GateServerConnector.GetInstance()._gameServerPort = Convert.ToInt32(inputPORT);
                StageBoot sStageBoot = StageMgr.GetInstance().GetStageInstanceByType(EStageType.eStageBoot) as StageBoot;

                sStageBoot.Login();
            }

            int x = 0;
            int y = 0;
            // Buttons stack 100 px apart and wrap into a new column 220 px right once y reaches
            // 400, giving four per column: the ten entries fill columns of 4, 4 and 2.
            for (int i = 0,count = hosts.Length; i < count; i++)
            {
                if (GUI.Button(new Rect(50+x, 50 + y, 180, 50), labels[i]+hosts[i]))
                {
                    if ("Native" == hosts[i])
                    {
                        LocalUserData.GetInstance().LoadDataForStandAlone();
                        LocalUserData.GetInstance().CurUserLogionState = EUserLoginState.eNative;
                        StageMgr.GetInstance().ChangeStage(EStageType.eStageHome, null);
                        SysUtil.isSingle = true;
                    }
                    else if ("QuickPlay" == hosts[i])
                    {
                        Application.LoadLevel("Home");
                        Destroy(this);
                    }
                    else if ("Link Http!" == hosts[i])
                    {
                        StageBoot sStageBoot = StageMgr.GetInstance().GetStageInstanceByType(EStageType.eStageBoot) as StageBoot;
                        sStageBoot.GateServerStart();
                    }
                    else
                    {
                        GateServerConnector.GetInstance()._gameServerIP = hosts[i];
                        // Listed hosts always use port 3051, unlike the manually typed port above.
                        GateServerConnector.GetInstance()._gameServerPort = 3051;
                        StageBoot sStageBoot = StageMgr.GetInstance().GetStageInstanceByType(EStageType.eStageBoot) as StageBoot;

                        sStageBoot.Login();
                    }
                }
                y += 100;
                if (y >= 400)
                {
                    y = 0;
                    x += 220;
                }   
            }
        }
	}
	
	void Update()
	{
        itsFrameCounter++;
        
		
		// Example: 120 frames counted over 2.0 s gives itsFPS = 60, then the counter and window
		// start reset.
		if (Time.time - itsLastMeasurePoint > itsTimeBetweenMeasurePoints)
        {
			itsFPS = itsFrameCounter / (Time.time - itsLastMeasurePoint);
			itsFrameCounter = 0;
			itsLastMeasurePoint = Time.time;
		}
	}
	
	/// <summary>
	/// Measures the wall-clock gap since the previous call and refreshes fpsForShow at most every
	/// 0.5 s.
	/// </summary>
	void UpdateTick()
    {
		long tick = System.DateTime.Now.Ticks;
		
		interval = tick - lastTick;
		
		lastTick = tick;
		
		if(Time.time - timer > 0.5f)
		{
			fpsForShow = MilliSecToFps(TickToMilliSec(interval));
			timer = Time.time;
		}
	}
	
	public static int MilliSecToFps(long time)
    {
		
		// Integer division, so time must be at least 1 ms; 16 ms gives 1000 / 16 = 62.
		return 1000 / (int)time;
	}
	
	public static long TickToMilliSec(long tick)
    {
		// DateTime ticks are 100 ns, so 10,000 make a millisecond; 166,667 ticks give 16 ms.
		return tick /10000 ;
	}
	
	private void DrawFps()
	{
		// Set on every draw, lifting the frame-rate target to 1000 while this component is
		// drawing.
		Application.targetFrameRate = 1000;
		Color sOldColor = GUI.color;
		
		GUI.color = Color.red;
		GUI.skin = myskin;
        GUI.Label(new Rect(Screen.width - 256, 96, 256, 64),"fps: " + (itsFPS));
		
		// Restores the previous color so later GUI calls are not drawn red.
		GUI.color = sOldColor;
	}
}
