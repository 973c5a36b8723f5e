/*
 * Animates a label counting from 0 up to a target. SetNumberInfo starts a run. Update then
 * alternates between the running state, which advances the number once, and a waiting state that
 * lasts stepTime in real time. Clear ends the run once the target is shown. Timing uses
 * Time.realtimeSinceStartup, so Time.timeScale does not slow it.
 */
using UnityEngine;

public class IncreaseNumber : MonoBehaviour {
	public UILabel numberLabel;
	bool increase = false;	// 是否增加
	int curNum = 0;	// 当前显示值
	int maxNum = 0; // 显示最大值
	int stepNum = 0;// 每次递增值
	float startTime = 0;// 计时开始
	float stepTime = 0;	// 每次递增需要时间
	float totalTime = 2.3f;	// 总递增需要时间
	EIncreaseState increaseState = EIncreaseState.eNone;
	float stepTime_default = 0.04f;
	int stepCoe = 1;	// 随着num增加动态适应增加的步长
	float stepTime_per = 0.01f;// 步数增幅
	float stepTime_Ten = 0.1f;

	#region life circle
	void Start()
	{
		if(null == numberLabel)
		{
			numberLabel = gameObject.GetComponent( typeof(UILabel)) as UILabel;
		}
	}
	// Update is called once per frame
	void Update () {
		if (increase)
		{
			if(EIncreaseState.eRunning == increaseState)
			{
				if (curNum < maxNum)
				{
					FreshNum();
				}
			}
			else
			{
				// The wait ends stepTime seconds after the last step, and the next frame advances
				// the number.
				if(startTime + stepTime <= Time.realtimeSinceStartup)
				{
					increaseState = EIncreaseState.eRunning;
				}
			}
		}
	}

	#endregion
	void FreshNum()
	{
		// Without a label the run is stopped and reset.
		if(null == numberLabel)
		{
			increase = false;
			Clear();
			return;
		}
		// Each step adds stepNum * stepCoe. Example with target 25: the number goes 1 to 9, and at
		// 10 AddStepCoe makes stepCoe 11 and rewrites the value to (10/11)*11 + 25%11 = 3. It then
		// goes 14, then 25, where it is capped.
		curNum += stepNum * stepCoe;
		if(curNum >= maxNum)
		{
			curNum = maxNum;
		}
		else
		{
			AddStepCoe(ref curNum ,maxNum);
		}
		numberLabel.text = "" + curNum;
		startTime = Time.realtimeSinceStartup;
		increaseState = EIncreaseState.eWaiting;
		if(curNum == maxNum)
		{
			// Clear resets curNum to 0 while the label keeps showing the target.
			Clear();
		}
	}

	bool AddStepCoe(ref int aNum, int finalNum)
	{
		// The step grows only when the number has more digits than the current step.
		if(aNum.ToString().Length > stepCoe.ToString().Length)
		{
			stepCoe *= 11;
			int temp = (aNum/stepCoe) * stepCoe;
			aNum = temp + finalNum % stepCoe;
			return true;
		}
		return false;
	}

	// 暂时固定递增每步时间
	float GetTotalTime(int aMaxNum)
	{
		return 1.0f;
	}

	// 设置相关信息，并返回总时长
	public float SetNumberInfo(int aMaxNum)
	{
		// A target of zero or less logs a warning, returns 0 and starts nothing.
		if(aMaxNum <= 0)
		{
			Welvavex.Base.Util.Logger.LogWarning("increase Num -- maxNum is <= 0");
			return 0f;
		}
		curNum = 0;
		maxNum = aMaxNum;
		stepNum = 1;
		increaseState = EIncreaseState.eRunning;
		startTime = Time.realtimeSinceStartup;
		totalTime = GetTotalTime(aMaxNum);
		// Steps are 0.02 s apart, and the returned total of 1 second does not depend on the
		// target.
		stepTime = 0.02f;
		increase = true;
		stepCoe = 1;
		return totalTime;
	}

	public void Clear()
	{
		increase = false;
		increaseState = EIncreaseState.eNone;
		curNum = 0;
		maxNum = 0;
		stepNum = 0;
		startTime = 0;
	}
}
