/*
 * Drives a loading screen. SetPercent clamps a progress value and writes it to a child slider and
 * its percent label. Three delegate fields let other code hook in: updateHandler runs on each
 * Update, and OnAnimPlayFin and OnAnimRevPlayFin pass the forward and reverse animation-finished
 * events on to their handlers when something calls them.
 */
using UnityEngine;

public class LoadingProgressHandler : MonoBehaviour {
    public delegate void TUpdateHandler();

    /// <summary>
    /// Any value below LOADING_BEGIN is raised to it, so the bar is never fully empty. The
    /// companion constant below sets the upper snap point.
    /// </summary>
    const float LOADING_BEGIN = 0.01f;          //进度值的起始值
    const float LOADING_FINISH = 0.99f;         //进度条值达到此值时，进度值会直接跳到1
	/// <summary>
	/// Update invokes this every frame while it is assigned. Setting it to null stops the per-frame
	/// calls.
	/// </summary>
	public TUpdateHandler updateHandler;
    public TUpdateHandler onAnimPlayFin ;
    public TUpdateHandler onAnimRevPlayFin;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if(updateHandler != null)
        {
            updateHandler();
        }
	}

    /// <summary>
    /// 设置加载进度（0~1之间的数值）
    /// </summary>
    /// <param name="aPercent"></param>
    public void SetPercent(float aPercent)
    {
        // Example: 0.995 becomes 1 and shows 100%, 0 becomes 0.01 and shows 1%, and 0.5 is left as
        // is and shows 50%.
        if (aPercent > LOADING_FINISH)
            aPercent = 1;
        else if (aPercent < LOADING_BEGIN)
            aPercent = LOADING_BEGIN;

        //设置进度条
        Transform sliderGo = transform.FindChild("Slider");
        if (null != sliderGo)
        {
            UISlider slider = sliderGo.GetComponent(typeof(UISlider)) as UISlider;
            slider.sliderValue = aPercent;
        }

        //设置百分比文字
        Transform percentGo = transform.FindChild("Slider/LabelPercent");
        if (null != percentGo)
        {
            UILabel clipLab = percentGo.GetComponent(typeof(UILabel)) as UILabel;
            // The int cast truncates rather than rounds, so 0.567 shows 56%, not 57%.
            clipLab.text = ((int)(aPercent * 100)).ToString() + "%";
        }
    }

    /// <summary>
    /// 正向动画播放完成事件
    /// </summary>
    public void OnAnimPlayFin()
    {
        if(onAnimPlayFin != null)
        {
            onAnimPlayFin();
        }
    }

    /// <summary>
    /// 反向动画播放完成事件
    /// </summary>
    public void OnAnimRevPlayFin()
    {
        if(onAnimRevPlayFin != null)
        {
            onAnimRevPlayFin();
        }
    }
}
