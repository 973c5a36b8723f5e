/*
 * Counts durationTime down once a second on a UILabel as mm:ss while isUpdata is true, stopping at
 * zero. Awake, Start and OnEnable all call Init, and the inited flag lets only the first call
 * start the repeat.
 */
using UnityEngine;

/// <summary>
/// 计数器UI
/// </summary>
[RequireComponent(typeof(UILabel))]
public class TimeCountDown : MonoBehaviour {

    public int durationTime = 0;

    private UILabel label;

    private int timerId = -1;

    public bool isUpdata = true;

    private bool inited = false;

    void Awake()
    {
        label = GetComponent<UILabel>();
        Init();
    }

    void Start()
    {
        Init();
    }

    void OnEnable()
    {
        Init();
    }

    void OnDestroy()
    {
        inited = false;
    }

    private void Init()
    {
        if(inited)
        {
            return;
        }
        inited = true;
        // The first tick runs at once, so a durationTime of 10 shows 00:09 straight away.
        InvokeRepeating("CountDown", 0f, 1f);
    }

    private void CountDown()
    {
        if (isUpdata)
        {
            if (durationTime == 0)
            {
                durationTime = 0;
            }
            else
            {
                durationTime--;
            }
            ShowTime(durationTime);
        }
    }
    /// <summary>
    /// 时间转换
    /// </summary>
    public void ShowTime(int sec)
    {
        // 125 seconds gives 2 and 5, shown as 02:05; minutes past 99 keep all their digits, so
        // 6000 gives 100:00.
        int minute = sec / 60;
        int second = sec % 60;

        string min = string.Empty;
        string sse = string.Empty;

        if (minute < 10)
        {
            min = "0" + minute.ToString();
        }
        else
        {
            min = minute.ToString();
        }

        if (second < 10)
        {
            sse = "0" + second.ToString();
        }
        else
        {
            sse = second.ToString();
        }

        string time = string.Format("{0}:{1}", min, sse);

        label.text = time;
    }
}
