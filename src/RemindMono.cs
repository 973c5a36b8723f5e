/*
 * Shows a reminder marker and count while signCount is positive. Hidden stores the count, toggles
 * the marker and label, and writes the number. Update re-syncs the marker's active state with the
 * stored count each frame, and OnEnable hides the marker first.
 */
using UnityEngine ;

public class RemindMono : MonoBehaviour {

	public GameObject childRe;
	public UILabel numberLable;

	private UISprite childSpitePath;

	private int signCount;


	void OnEnable()
	{
		if(childRe != null	)
			childRe.SetActive(false);
	}
	
	void Update()
	{
		if(childRe.activeSelf != (0 < signCount) == true	)
			childRe.SetActive(0 < signCount);
	}

	public void Hidden(int aSignCount)
	{
		signCount = aSignCount;

		if(null != childRe)
		{
			childRe.SetActiveRecursively(0 < signCount);
		}

		if(null != numberLable)
		{
			numberLable.enabled = 0 < signCount;
			if(0 < signCount)
			{
				numberLable.text = signCount.ToString();
			}
		}
	}

}
