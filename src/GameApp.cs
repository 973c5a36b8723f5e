/*
 * A plain class with Unity-style lifecycle methods that a host calls through. Start times the
 * device setup, configures logging and player settings, then starts the shared logic object.
 * Update, Shutdown and pause go straight to that object.
 */
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Logic;
public class GameApp
{
	private ILogic logic;

	public void Awake()
	{
      
	}

	public void Start()
	{
		SysUtil.SetDumpLastTimeNow();
		Device.initDeviceInfo();
		SysUtil.DumpLastTimeInterval("do : InitDeviceInfo");
		// The level flags combine with |, so debug, error, message and warning output are all
		// enabled together.
		LoggerFactory.GetInstance().SetLogLevel(LogLevel.eDebug|LogLevel.eError|LogLevel.eMesg|LogLevel.eWarning);
		LoggerFactory.GetInstance().SetLogMedia(LogMedia.eUnityMedia);
		Logger.Start();

		SysUtil.DumpLastTimeInterval("do : LoggerStart!");

		Application.runInBackground = false;    // you should not set it to true !
		Application.targetFrameRate = 30;           // set FPS to 30
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// With vSyncCount at 0, the frame cap comes from targetFrameRate.
		QualitySettings.vSyncCount = 0;                 // show FPS in VSync count times
        QualitySettings.antiAliasing = 2;

		ILogicFactory.GetInstance().Start();
	}

	public void Update()
	{
		ILogicFactory.GetInstance().Update();
	}

	public void Shutdown()
	{
		ILogicFactory.GetInstance().Shutdown();
	}

	public void OnApplicationPause(bool pause)
	{
		ILogicFactory.GetInstance().OnApplicationPause(pause);
	}

    public void OnApplicationFocus(bool focue)
    {
    }

}
