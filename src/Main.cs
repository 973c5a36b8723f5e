/*
 * Unity entry component that creates a GameApp in Awake and forwards Start, Update, quit, pause
 * and focus to it, the later callbacks only once it exists. Start also launches the opening movie
 * and log upload coroutines and starts the platform layer before the app. A memory warning unloads
 * unused assets and forces a collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Welvavex.Base.Util;
using Welvavex.Base.Plat;
using UnityEngine;

public class Main : MonoBehaviour
{
    GameApp app;

    void Awake()
    {
        app = new GameApp();
        app.Awake();
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(PlayerVideo());
        StartCoroutine(LoggerFactory.GetInstance ().SendLogFileToServer());
        PlatformFactory.GetInstance().Start();
        app.Start();
    }

    /// <summary>
    /// Waits for the end of the frame before playing the full-screen movie; CancelOnInput lets a
    /// touch skip it.
    /// </summary>
    private IEnumerator PlayerVideo()
    {
        yield return new WaitForEndOfFrame();
        Handheld.PlayFullScreenMovie("VideoFild/OpeningMovie.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
        yield return new WaitForEndOfFrame();
    }

    // Update is called once per frame
    void Update()
    {
        if (app != null)
        {
            app.Update();
        }
    }

    void OnApplicationQuit()
    {
        if (app != null)
        {
            app.Shutdown();
        }
    }

    void OnIOSMemoryWaring(string msg)
    {
        Logger.LogWarning("---------IOS waring!" + msg);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    void OnApplicationPause(bool pause)
    {
        if (app != null)
        {
            app.OnApplicationPause(pause);
        }
    }

    void OnApplicationFocus(bool force)
    {
        if (app != null)
        {
            app.OnApplicationFocus(force);
        }
    }
}
