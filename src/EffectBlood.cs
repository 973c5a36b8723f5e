/*
 * Drives a health bar by scaling the x of the tBlood transform in proportion to curHp / maxHp,
 * using the scale captured in Awake as the full-health size. SetScale updates the bar and shows
 * it. Update hides the bar after 10 seconds without a SetScale call, and AlwaysHidden prevents it
 * from being shown.
 */
using UnityEngine;
/// <summary>
/// Effect blood.
/// description:
///    eg. blood above Creature（red bar）
/// </summary>
public class EffectBlood : EffectBase
{
	public delegate void OnBloody(float percent);
	public delegate void OnBloodyOver();

	public OnBloody OnBloodyCb;
	public OnBloodyOver OnBloodyOverCb;
	public Transform bloodTransform;
	public Transform tBlood;
	public Transform tBloodBox;

	public float maxHp = 100f;
	public float curHp;
	private float displayTime;
	private Vector3 maxScale;
    private Vector3 curScale;
	private bool isDisplay;
	
	public bool AlwaysHidden;
	
	public void init(float hp)
	{
		maxHp = hp;
		curHp = maxHp;
	}

	public void DisplayBlood(bool flag)
    {
		// AlwaysHidden only blocks showing; requests to hide still go through.
		if (AlwaysHidden && flag)
		{
			return;
		}
        if (null != bloodTransform)
        {
			isDisplay = flag;
            bloodTransform.gameObject.SetActiveRecursively(flag);
        }
    }

    public void SetScale(float  x)
    {
		if (0 >= x){
			DisplayBlood(false);
			return;
		}
		
		if (x > maxHp) {
			x = maxHp;
		}

		curHp = x;
		// Example: maxHp 100, x 25 and a full width of 2 give 0.5. With maxHp 0, x is clamped to 0
		// and 0/0 is NaN, so the 0.01 floor applies.
		this.curScale.x = (x/maxHp) * maxScale.x;
		if (float.IsNaN(curScale.x) || this.curScale.x <= 0.00001f)
        {
			this.curScale.x = 0.01f;
        }
		
        this.tBlood.localScale = this.curScale;
		// Restarting the timer keeps the bar visible for another 10 seconds.
		displayTime = 0f;
        if (!isDisplay)
		{
			DisplayBlood(true);
		}
    }

    private void Awake()
    {
        if (null == this.bloodTransform)
        {
            this.bloodTransform = this.gameObject.transform.FindChild("bloodSpriteGroup");
        }
        if (null == this.tBloodBox)
        {
            this.tBloodBox = this.gameObject.transform.FindChild("bloodSpriteGroup/blood_box");
        }
        if (null == this.tBlood)
        {
            this.tBlood = this.gameObject.transform.FindChild("bloodSpriteGroup/blood_pro");
        }
        this.DisplayBlood(false);
        if (null == this.tBlood)
        {
            Welvavex.Base.Util.Logger.LogError((null == this.gameObject) ? 
			                             "the whole GameObject is Null!" : 
			                             "bloodPro is Null !this.gameObject.name:" + this.gameObject.name);
            return;
        }
		// This is the full-health scale; the y and z of curScale keep these values.
		maxScale = this.tBlood.localScale;
        curScale = this.tBlood.localScale;
    }
	
	void Update(){
		if (isDisplay) {
			displayTime += Time.deltaTime;
			if (displayTime > 10f){
				DisplayBlood(false);
				displayTime = 0f;
			}
		}
	}
}
