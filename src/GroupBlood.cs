/*
 * Drives the battle HUD bars. There are two side health bars whose full scales are captured at
 * Start. There is also an energy strip whose x scale shows the fractional part of an energy value,
 * or fills over time while StartFresh is active. GetInstance finds the component through the
 * static go that Start records.
 */
using Welvavex.Base.Util;
using Welvavex.Logic.CoDef;

using UnityEngine;

using Welvavex.Base.Time;

public class GroupBlood : MonoBehaviour
{
	public Transform blood_tran_A;
	public Transform blood_tran_B;
	public UILabel label_a;
	public UILabel label_b;
	public int blood_a_int = 100;
	public int blood_b_int = 100;
	public int blood_a_max_int = 100;
	public int blood_b_max_int = 100;
	public Vector3 scale_A;
	public Vector3 scale_B;
	public Vector3 maxScale_A;
	public Vector3 maxScale_B;
	
	#region energy
	public Transform energy_tran_A;
	public Transform energy_tran_B;
	int energyAMax = 10;
	int energyBMax = 10;
	int energyATop;
	int energyBTop;
	float energyScaleX_A;
	float energyScaleX_B;
	float energyMaxScale_A;
	float energyMaxScale_B;
	#endregion
	
	#region 	 static instence
	public static GroupBlood instance = null;
	public Transform[] buffA;
	public Transform[] buffB;
	public static GameObject go = null;

	void Start()
	{
		// The scene's authored scales are taken as both current and full size, and
		// InitAfterDestroy restores to these.
		if (null != blood_tran_A && null != blood_tran_B)
		{
			scale_A = blood_tran_A.localScale;
			maxScale_A = blood_tran_A.localScale;
			scale_B = blood_tran_B.localScale;
			maxScale_B = blood_tran_B.localScale;
		}

		if (null == GroupBlood.instance)
		{
			// go is recorded only while instance is unset, and GetInstance later resolves the
			// component from it.
			GroupBlood.go = base.gameObject;
		}
		// If no transform is linked, the maximum falls back to 100. If one is, its authored x
		// width is kept as the maximum and the bar starts almost empty at 0.01.
		energyScaleX_A = 0.01f;
		energyMaxScale_A = 100.0f;
		if (null != this.energy_tran_A)
		{
			energyMaxScale_A = this.energy_tran_A.localScale.x;
			this.energy_tran_A.localScale = new Vector3(energyScaleX_A, energy_tran_A.localScale.y, energy_tran_A.localScale.z);
		}
		energyScaleX_B = 0.01f;
		energyMaxScale_B = 100.0f;
		if (null != this.energy_tran_B)
		{
			energyMaxScale_B = this.energy_tran_B.localScale.x;
			this.energy_tran_B.localScale = new Vector3(energyScaleX_B, energy_tran_B.localScale.y, energy_tran_B.localScale.z);
		}
	}
	#endregion
	
	#region static ref
	public static GroupBlood GetInstance()
	{
		// Before any Start has recorded go this returns null. After that, the first call caches
		// the component.
		if(null == GroupBlood.instance && null != GroupBlood.go)
		{
			GroupBlood.instance = GroupBlood.go.GetComponent<GroupBlood>();
		}
		return GroupBlood.instance;
	}
	#endregion
	
	/// <summary>
	/// Returns both health bars to their captured full scale and both labels to "100".
	/// </summary>
	public void InitAfterDestroy()
	{
		if (null != blood_tran_A && null != blood_tran_B)
		{
			blood_tran_A.localScale = maxScale_A;
			blood_tran_B.localScale = maxScale_B;
			scale_A.x = maxScale_A.x;
			scale_B.x = maxScale_B.x;
		}
		if (null != label_a && null != label_b)
		{
			label_a.text = "100";
			label_b.text = "100";
		}
	}
	
	#region blood
	public void ScaleBlood(float d, float totalHp, EPlayerSide side)
	{
	}
	#endregion
	
	#region energy
	public void FreshEnergy(float pEnergy_sideA)
	{
		if(null == energyALabel)
		{
			Logger.Assert(false, " Energy Label  is Null!");
			return;
		}
		// Casting to int truncates, so the label shows whole points and the strip shows the
		// remainder. Example: 3.75 gives the label "3" and small = (37.5 - 30) * 0.1 = 0.75.
		int num = (int)pEnergy_sideA;
		energyALabel.text = num.ToString();
		
		if(null == energyStrip)
		{
			Logger.Assert(null != energyStrip, this.GetType().ToString() + " energyStrip is null!!!");
			return;
		}
		float small = pEnergy_sideA * 10.0f - num * 10.0f;
		small *= 0.1f;
		
		// A whole value such as 5.0 leaves a remainder of 0, and the strip is then set to 0.001
		// instead.
		if(0 >= small)
		{
			small = 0.001f;
		}
		// Vector3.zero marks the scale as not yet captured. The first use copies the strip's own
		// scale, so its y and z are kept.
		if(Vector3.zero == energyStripScale)
		{
			energyStripScale = energyStrip.transform.localScale;
		}
		energyStripScale.x = small;

		energyStrip.transform.localScale = energyStripScale;
	}
	
	public GameObject energyStrip;
	Vector3 energyStripScale = Vector3.zero;
	
	public UILabel energyALabel;
	bool freshEnergy = false;
	/// <summary>
	/// Setting the flag makes Update grow the strip every frame until StopEnergy clears it.
	/// </summary>
	public void StartFresh(float oneDotTime)
	{
		freshEnergy = true;
	}
	
	public void StopEnergy()
	{
		freshEnergy = false;
	}

	float tempGroupStep = 0;
	private void FreshEnergy()
	{
		if(null == energyStrip)
		{
			// A missing strip also stops the per-frame refresh, so Update stops calling in here.
			freshEnergy = false;
			return;
		}
		if(Vector3.zero == energyStripScale)
		{
			energyStripScale = energyStrip.transform.localScale;
		}
		// The strip grows by a third of full width per second, scaled by the game clock's time
		// scale. At scale 1 it goes from 0 to full in 3 seconds, then is clamped at 1.
		energyStripScale.x += Time.deltaTime*0.33333334f * Clock.GetInstance().GetCShapeTimeScale();
		if(1 < energyStripScale.x)
		{
			energyStripScale.x = 1;
		}
		energyStrip.transform.localScale = energyStripScale;
	}
	
	
	#endregion
	void Update()
	{
		if(freshEnergy)
		{
			FreshEnergy();
			return;
		}
	}
}
