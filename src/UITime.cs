/*
 * Shows a minutes:seconds time on two UILabels, keeping the time, the started flag and the
 * time-over callback in static fields that every UITime instance shares. SetTime stores new values
 * and redraws. Destroy clears the flags and callback and puts the time back to 3:00 without
 * destroying any object. GetInstance finds the component through go, which only Start assigns, so
 * some instance must have started first. Update is empty, so nothing here counts the time down.
 */
using UnityEngine;
using Welvavex.Base.Time;

public class UITime : MonoBehaviour
{

    public delegate void OnTimeOver();
    public const int INIT_MINUTE = 3;
    public const int INIT_SECOND = 0;
    private static int int_second = INIT_SECOND;
    /// <summary>
    /// Starts at INIT_MINUTE and INIT_SECOND; Destroy resets to them.
    /// </summary>
    private static int int_minute = INIT_MINUTE;

    public const int MAX_INT = 59;

    public static GameObject go;
    public UILabel minute;
    public UILabel second;
    public static bool Begin = false;

    public static OnTimeOver TimeOverCb;
    private static UITime instance;

    /// <summary>
    /// Caches the first lookup; before any Start has run, go is null and the GetComponent call
    /// fails.
    /// </summary>
    public static UITime GetInstance()
    {
        if (null == instance)
        {
            instance = go.GetComponent<UITime>();
        }
        return instance;
    }

    // Use this for initialization
    void Start()
    {
        // Redraws from the shared static values, so a newly started instance shows a time that was
        // set earlier.
        reFreshMinute();
        reFreshSecond();
        go = gameObject;
    }

    private static bool timeOver = false; //是否时间到

    private float tempTime;
    // Update is called once per frame
    void Update()
    {
    }

    #region 设定时间
    public void SetTime(int minute, int second)
    {
        int_second = second;
        int_minute = minute;
        reFreshMinute();
        reFreshSecond();
    }
    #endregion


    #region 刷新时间
    /// <summary>
    /// Pads to two digits: 5 shows "05" and 12 shows "12"; minutes are not padded.
    /// </summary>
    private void reFreshSecond()
    {
        if (null != second)
        {
            second.text = int_second < 10 ? "0" + int_second.ToString() : int_second.ToString();
        }
       
    }
    private void reFreshMinute()
    {
        if (null != minute)
        {
            minute.text = int_minute.ToString();
        }
    }
    #endregion

    public void Destroy()
    {
        Begin = false;
        timeOver = false;
        TimeOverCb = null;

        int_minute = INIT_MINUTE;
        int_second = INIT_SECOND;

        reFreshMinute();
        reFreshSecond();
    }
}
