/*
 * Animates an on-screen combo counter built from one sprite per digit. Combo sets a target count
 * and a step time. Update then calls BeginUpdateNum, which shows the current count and advances it
 * by perCount, and UpdateNum, which replays the "flyout" animation and stamps startTime. runState
 * moves from eRunning to eWait after per seconds, or when OnAnimOver fires, and that starts the
 * next step. Once the count passes maxC, eWait holds for delayTime and CloseCombo hides the
 * counter. Awake must resolve the child objects first, because later calls use them without null
 * checks.
 */
using UnityEngine;

/// <summary>
/// Combo number.
/// 
/// 1.place this script on the ComboNum gameObject, which having uilabel and uiscale components
/// </summary>
public class ComboNum : MonoBehaviour {
	public enum ComboState{
		eRunning = 0,
		eBack			,
		eWait			,
		eNone	
	}
	
	/// <summary>
	/// the perfect position of the UILabel based on the localPosition of Hithit !!!
	/// </summary>
	public float[] numPosx = new float[]{0f,-45,-21,0f,0f,0f,0f,0f,0f};
	
	private int index = -1;
	/// <summary>
	/// Upper bound in seconds on the whole count; Combo shortens per when steps of defaultPer would
	/// take longer than this.
	/// </summary>
	private float maxTime = 1.5f;
	/// <summary>
	/// Seconds the final number stays on screen in eWait before CloseCombo runs.
	/// </summary>
	private float delayTime = 2.5f;
	/// <summary>
	/// Amount curC advances per step; Combo raises it for large targets so they finish in fewer
	/// steps.
	/// </summary>
	private int perCount = 1;
	
	private ComboState runState = ComboState.eNone;
	
	public UISprite[] numSprites;
	
	public Transform comboPos;
	
	private GameObject targetGo;
	private GameObject numRoot;
	private GameObject killSignGo;
	private UISprite us;
	
	// animation entry
	private Animation uLabelAnim;
	// animation state
	private AnimationState uiAnimState;
	private float curTime = 0f;

	private int maxC = 0;
	private int curC = 1;

    private float tempTime;
    private float xSpeed;
    private float xlen;

    private float defaultPer = 0.2f;    // * N --> ok!
    /// <summary>
    /// Seconds each displayed number is held before Update moves on; Combo sets it to defaultPer or
    /// to maxTime / maxC.
    /// </summary>
    private float per = 0.02f;    // max 0.02 cur

    int animTimerId = -1;
    float startTime;

    void Awake ()
    {
        targetGo = this.gameObject;		
        numRoot = targetGo.transform.FindChild("num/numX").gameObject;
	    us = targetGo.transform.FindChild("num/hit").GetComponent(typeof(UISprite)) as UISprite;
	    killSignGo = us.gameObject;  

		// Each LocPos child supplies the x offset for one more digit: child 0 fills numPosx[1] for
		// one-digit counts and child 1 fills numPosx[2], so LocPos must have at most
		// numPosx.Length - 1 children.
		Transform locPos = targetGo.transform.FindChild("LocPos");
        for (int i = 0, len = locPos.GetChildCount(); i < len; i++)
        {
			numPosx[i + 1] = locPos.GetChild(i).localPosition.x;
		}

		killSignGo.SetActiveRecursively(false);
        
        uLabelAnim = targetGo.GetComponent<Animation>();       
        // get animation state
		uiAnimState = uLabelAnim["flyout"];
        xSpeed = this.uiAnimState.speed;
        xlen = this.uiAnimState.length;

		int childCount = numRoot.transform.GetChildCount();
		numSprites = new UISprite[childCount];
		for (int i = 0 ; i < childCount ;++i){
			// numSprites[0] is child "num1", [1] is "num2" and so on; SetText puts the units digit
			// in index 0.
			numSprites[i] = (numRoot.transform.FindChild("num" + (i + 1).ToString()).GetComponent(typeof(UISprite))) as UISprite;
		}
    }
    
	void Start () 
    {       
	}

    void Update()
    {
		// While digits remain, a non-running state starts the next step, and a running step ends
		// once per seconds have passed since startTime.
		if (curC <= maxC)
		{
			if (runState != ComboState.eRunning)
			{   
				BeginUpdateNum();
				UpdateNum(Welvavex.Base.Time.Clock.GetInstance().GetUnityDeltaTime());
			}
			else
			{
				// A near-zero per ends each step at once, so the count advances every frame.
				if (per <= 0.00001f)
				{
					runState = ComboState.eWait;
				}
				else if (startTime + per <= Welvavex.Base.Util.MathUtil.GetUnityTime())
				{
					runState = ComboState.eWait;
				}
			}
		}
		else if (runState == ComboState.eWait)
		{
			// Counting is finished; tempTime, which BeginUpdateNum resets, measures the hold
			// before the counter closes.
			if (tempTime >= delayTime)
			{
				tempTime = 0;
				this.CloseCombo();
			}
			else
			{
				tempTime += Welvavex.Base.Time.Clock.GetInstance().GetUnityDeltaTime();
			}
		}
    }

    /// <summary>
    /// With isNew the count restarts from _beginC toward _maxC; otherwise _maxC is added to the
    /// current target and counting continues from curC.
    /// </summary>
    public void Combo(int _maxC, bool isNew, int _beginC = 1)
    {
		if (isNew){
			ClearC(0,_beginC);
            this.maxC = _maxC;
        }
        else
        {			
            this.maxC += _maxC;
        }

		// Example: a new combo of 20 gives 0.2 × 20 = 4 > 1.5, so per = 1.5 / 20 = 0.075 s; a
		// combo of 5 gives 1.0, so per stays 0.2.
		if (this.defaultPer * _maxC > maxTime){
			per = maxTime / maxC;
		}else {
			per = defaultPer;
		}
        // Example: maxC 65 gives (int)(65 / 30f) = 2, so perCount = 3; any target of 30 or less
        // steps by 1.
        if (this.maxC > 30)
        {
            int times = (int)(this.maxC / 30f);
            perCount = times + 1;
        }
        else
        {
            perCount = 1;
        }
        // Reactivates the whole counter, including the hit sign and digit root hidden by
        // CloseCombo; the digits are then hidden until the next BeginUpdateNum calls SetText.
        this.targetGo.SetActiveRecursively(true);        
        int len = this.numSprites.Length;		
        for (int i = 0; i < len; i++)
        {
            GameObject go = this.numSprites[i].gameObject;
            go.SetActiveRecursively(false);
        }       
		this.MoveNumPos(maxC);
        this.tempTime = 0f;
    }

	/// <summary>
	/// based on number
	/// </summary>
	private void MoveNumPos(int maxC)
	{
		Welvavex.Base.Util.Logger.Assert(killSignGo != null , "Combo kill sign null!");
		Vector3 v = numRoot.transform.localPosition;

		// Picks the offset by the target's digit count: maxC 7 uses numPosx[1] and maxC 150 uses
		// numPosx[3].
		v.x = numPosx[maxC.ToString().Length];

		numRoot.transform.localPosition = v;
	}

    private void ClearC(int _maxC = 0, int _beginC = 1)
    {
        this.maxC = _maxC;
        this.curC = _beginC;
		this.SetText(curC.ToString());
    }    

    /// <summary>
    /// Returning to eNone with maxC 0 and curC 1 keeps Update idle until the next Combo.
    /// </summary>
    private void CloseCombo()
    {
        this.runState = ComboState.eNone;
        this.tempTime = 0f;
        this.maxC = 0;
        this.curC = 1;
		
		SetText("0");
		numRoot.SetActiveRecursively(false);
		us.gameObject.SetActiveRecursively(false);
    }
    

    #region Update numSprites
    /// <summary>
    /// Shows curC before advancing it, then clamps to maxC when fewer than perCount remain so the
    /// final total gets displayed. Example with maxC 65 and perCount 3: after 61 is shown, curC
    /// becomes 64, which exceeds 62, so it is set to 65; after 65 is shown, curC reaches 68 and the
    /// state becomes eWait.
    /// </summary>
    private void BeginUpdateNum()
    {
        SetText(curC.ToString());
        // Resetting here makes the closing delay count from the last step.
        tempTime = 0f;
        this.curC += perCount;
		if (this.curC <= maxC)
		{
            if (this.curC > this.maxC - perCount&& curC <= maxC)
            {
                this.curC = this.maxC;
            }
            this.runState = ComboState.eRunning;          
		}
		else
		{
			runState = ComboState.eWait;
		}
    }
    
    /// <summary>
    /// Only a step that BeginUpdateNum marked eRunning replays "flyout"; startTime is set on each
    /// such step even if the animation is still playing.
    /// </summary>
    private void UpdateNum(float delta)
    {
        if (runState  == ComboState.eRunning){
			if (!uLabelAnim.IsPlaying("flyout")) {
                uiAnimState.wrapMode = WrapMode.Once;
                uLabelAnim.Play("flyout");
            }
			startTime = Welvavex.Base.Util.MathUtil.GetUnityTime();
        }
    }   
    #endregion

    #region Other
	/// <summary>
	/// Setting eWait lets the next Update start the following step before per has elapsed.
	/// </summary>
	public void OnAnimOver()
	{
		runState = ComboState.eWait;
	}

    public void OnAnimOver(float x)
    { 
    }
    
    /// <summary>
    /// Writes characters right to left. For "123", len is 2, so numSprites[2] gets "1", [1] gets
    /// "2" and [0] gets "3", and sprites from index 3 up are hidden. Each character becomes a
    /// sprite name, and the string must not be longer than numSprites.
    /// </summary>
    public void SetText(string curNum)
    {
        char[] chars = curNum.ToCharArray();

        int len = chars.Length - 1;
		
        int i = 0;
        GameObject go = null;
        for (; i <= len; i++)
        {
            char c = chars[i];
            go = numSprites[len-i].gameObject;

            if (!go.active)
            {
                go.SetActiveRecursively(true);
            }

            numSprites[len-i].spriteName = c+ string.Empty;
        }
        
        len = numSprites.Length;
        for (; i < len; i++)
        {
            numSprites[i].gameObject.SetActiveRecursively(false);
        }
    }
    #endregion
}
