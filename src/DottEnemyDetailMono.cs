/*
 * Shows health bars for a fixed set of enemy slots. Callers fill slots with SetOneEnemyBlood, then
 * call Fresh. Fresh puts titleStr into the title's "#" placeholder and hides the slots above the
 * highest one filled. showIndex carries that highest index between the two calls, and Fresh resets
 * it, so each round of fills should end with one Fresh.
 */
using System;

using Welvavex.Base.MLan;
using Welvavex.Base.Util;

using Welvavex.Logic.Role.CoDef;

using UnityEngine;

public class DottEnemyDetailMono : MonoBehaviour {
	public GameObject[] enemys;
	public UILabel title;
	[HideInInspector]
	public string titleStr;
	int showIndex = 0;
	string heroBloodStr = "GuardTowerBloodSmall/blood_hero";
	string armyBloodStr = "GuardTowerBloodSmall/blood_army";
	int maxIndex = 5;
	#region construct
	public DottEnemyDetailMono():base()
	{

	}
	#endregion
	#region public
	/// <summary>
	/// heroBlood and armyBlood are passed straight to the sliders as fill values.
	/// The highest index set is remembered so Fresh knows which slots to keep.
	/// </summary>
	public void SetOneEnemyBlood(int index, float heroBlood, float armyBlood)
	{
		// An index past the array is logged and ignored, so nothing is shown and showIndex does
		// not change.
		if(index >= enemys.Length)
		{
			Logger.Assert(false, " SetOneEnemyBlood out of rang index:" + index);
			return;
		}
		GameObject go = enemys[index];
		go.SetActive(true);
		UISlider bloodSlider;
		bloodSlider = go.transform.FindChild(heroBloodStr).GetComponent(typeof(UISlider)) as UISlider;
		Welvavex.Logic.UI.Frame.UICommonUtil.SetSliderValue(bloodSlider, heroBlood);
		bloodSlider = go.transform.FindChild(armyBloodStr).GetComponent(typeof(UISlider)) as UISlider;
		Welvavex.Logic.UI.Frame.UICommonUtil.SetSliderValue(bloodSlider, armyBlood);
		if(index > showIndex)
		{
			showIndex = index;
		}
	}

	public void Fresh()
	{
		if(null != title)
		{
			Logger.Assert(false, " title.text:" + title.text + " titleStr:" + titleStr);
			title.text = title.text.Replace("#",titleStr);
		}
		showIndex = Mathf.Min(enemys.Length, showIndex);
		// Hides the slots from showIndex + 1 up to maxIndex - 1. If slots 0 and 2 were filled,
		// slots 3 and 4 are hidden and slot 1 keeps whatever state it had.
		for(int i = showIndex + 1; i < maxIndex; ++i)
		{
			if(null != enemys[i])
			{
				enemys[i].SetActive(false);
			}
		}
		// Resetting here means the next round of fills decides on its own which slots stay
		// visible.
		showIndex = 0;
	}
	#endregion
	#region private
	void OnDestroy()
	{
		showIndex = 0 ;
		showIndex = 5;
	}
	#endregion
}
