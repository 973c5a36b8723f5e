/*
 * Activates targetObj and its whole hierarchy on OnAction, when assigned.
 */
using UnityEngine;

public class ShowStageCB: MonoBehaviour
{
	public GameObject targetObj;
	public void OnAction()
	{
		if(null != targetObj)
		{
			targetObj.SetActiveRecursively(true);
		}
	}
}
